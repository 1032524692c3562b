-- Database bd_requisiciones (issue 13): the purchasing program's SQL Server database (Web.config
-- ComprasConnection, database "BD_REQUISICIONES"), reached through the SQL Server stand-in (stubs/SqlServer).
-- The bd_renvemex procedures of SHOP_ListaCompraManager and the invoice apportionment read it too.

-- UTIL_UnidadNegocioManager, FIN_CtrlXmlApportionmentManager: business units and their segments.
CREATE TABLE IF NOT EXISTS UnidadNegocio (
  id_unidadNegocio INT NOT NULL PRIMARY KEY,
  nombre_UnidadNegocio VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS SegmentoNegocio (
  Id_SegmentoNegocio INT NOT NULL PRIMARY KEY,
  segmentoNegocio VARCHAR(100) NOT NULL,
  id_UnidadNegocio INT NOT NULL
);

-- SHOP_ListaCompraManager: requisitions, their lines and the purchase lines bought for them (with
-- the invoice, Xml_Id, that billed them).
CREATE TABLE IF NOT EXISTS Requisicion (
  id_requi INT NOT NULL PRIMARY KEY,
  Solicitante VARCHAR(150) NULL,
  Autorizacion VARCHAR(150) NULL,
  AutorizacionCompras VARCHAR(150) NULL,
  Id_SegmentoNegocio INT NULL
);

CREATE TABLE IF NOT EXISTS RequisicionDetalle (
  id_detalle INT NOT NULL PRIMARY KEY,
  id_requi INT NOT NULL,
  prod_nombre VARCHAR(250) NOT NULL,
  cantidad INT NOT NULL,
  motivo VARCHAR(500) NULL
);

CREATE TABLE IF NOT EXISTS ListaCompra (
  id_ListaCompra INT NOT NULL PRIMARY KEY,
  id_detalle INT NOT NULL,
  cantidad INT NOT NULL,
  cantidad_recibida INT NOT NULL DEFAULT 0,
  fecha_concretada DATETIME NULL,
  Xml_Id INT NULL
);

DELIMITER //
-- UTIL_UnidadNegocioManager.GetAllBy: the business units.
CREATE OR REPLACE PROCEDURE SHOP_GetUnidadNegocio()
BEGIN
  SELECT u.id_unidadNegocio, u.nombre_UnidadNegocio FROM UnidadNegocio u ORDER BY u.id_unidadNegocio;
END //
DELIMITER ;

-- issue 15: CTRA_BudgetManager: the departments (LoadNamesDepartments, CargarDepartamentos,
-- GetIdDepartament, and the budget procedures of db/bd_renvemex.sql), each in a business unit.
CREATE TABLE IF NOT EXISTS Departamento (
  id_departamento INT NOT NULL PRIMARY KEY,
  Alias VARCHAR(100) NOT NULL,
  id_UnidadNegocio INT NOT NULL
);
