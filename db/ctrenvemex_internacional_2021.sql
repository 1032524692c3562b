-- Database ctrenvemex_internacional_2021 (issue 15): the CONTPAQi company database that the finance
-- database reaches through the linked server in CTRA_BudgetManager.CargarCuentasContpaqAsociadas
-- ([GALDERO\SQLEXPRESS].[ctRENVEMEX_INTERNACIONAL_2021].[dbo].[cuentas], which the SQL Server
-- stand-in maps to this database), and that the budget procedures of db/bd_renvemex.sql read: its
-- accounts (IdPadre 0 for a top account) and the posted movements of its journal entries.
CREATE TABLE IF NOT EXISTS cuentas (
  Id INT NOT NULL PRIMARY KEY,
  Codigo VARCHAR(30) NOT NULL,
  Nombre VARCHAR(150) NOT NULL,
  IdPadre INT NOT NULL DEFAULT 0
);

-- TipoMovto 1 cargo (charge), 2 abono (credit).
CREATE TABLE IF NOT EXISTS movimientospoliza (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Ejercicio INT NOT NULL,
  Periodo INT NOT NULL,
  IdCuenta INT NOT NULL,
  TipoMovto INT NOT NULL,
  Importe DECIMAL(18,2) NOT NULL,
  Concepto VARCHAR(200) NULL
);
