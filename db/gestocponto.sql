-- Database gestocponto: the time-clock tables (settings Global_ConnectionGestocPonto and Global_ConnectionZensazoPonto).
CREATE TABLE IF NOT EXISTS tbTempos (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inFuncionario INT NOT NULL,
  dhInicio DATETIME NOT NULL,
  dhFim DATETIME NULL,
  teDocumento_Tipo VARCHAR(10) NOT NULL DEFAULT '',
  inDocumento_Numero INT NOT NULL DEFAULT 0,
  inOcupacao INT NOT NULL DEFAULT 0
);

-- Third wave, helper w6 (src/OfiMaster OfiTemposFuncionarios_Logic with the time-clock connection): the employees and their branch.
CREATE TABLE IF NOT EXISTS tbFuncionarios (
  byCodigo SMALLINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teNome VARCHAR(100) NOT NULL,
  byFilial SMALLINT NOT NULL DEFAULT 0
);
