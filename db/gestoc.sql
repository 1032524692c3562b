-- Database gestoc: the Gestoc/Zensazo tables (settings Global_ConnectionGestoc and Global_ConnectionZensazo).
CREATE TABLE IF NOT EXISTS tbGlobais (
  teDesignacao VARCHAR(100) NOT NULL PRIMARY KEY,
  teValor VARCHAR(500) NULL
);

CREATE TABLE IF NOT EXISTS tbZonas (
  byCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

-- Issue 5, first half (group Z3): clients, their contacts, groups, addresses, third parties, contacts and visits,
-- and the tables that the client charts read: sales headers and lines (also group Z1's), articles and their
-- families, subfamilies, brands and groups (also group Z5's), with only the columns that these queries use.
CREATE TABLE IF NOT EXISTS tbClientes (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teNome VARCHAR(150) NOT NULL,
  teContribuinte VARCHAR(20) NULL,
  teMorada VARCHAR(150) NULL,
  inCodigo_Postal INT NOT NULL DEFAULT 0,
  inLocalidade INT NOT NULL DEFAULT 0,
  teTelefone VARCHAR(30) NULL,
  teContacto VARCHAR(100) NULL,
  teSMS VARCHAR(30) NULL,
  teMail VARCHAR(150) NULL,
  inGrupo INT NOT NULL DEFAULT 0,
  byVendedor INT NOT NULL DEFAULT 0,
  teCategoria VARCHAR(20) NULL,
  byPreco INT NOT NULL DEFAULT 1,
  byExpedicao INT NOT NULL DEFAULT 0,
  nuDesconto DECIMAL(7,3) NOT NULL DEFAULT 0,
  moLimite_Dinheiro DECIMAL(14,2) NOT NULL DEFAULT 0,
  inLimite_Dias INT NOT NULL DEFAULT 0,
  loValor_Liquido TINYINT(1) NOT NULL DEFAULT 0,
  loMercado_Nacional TINYINT(1) NOT NULL DEFAULT 1,
  loAutorizo_Transmissao_Dados TINYINT(1) NOT NULL DEFAULT 0,
  teNumero_Identificacao VARCHAR(30) NULL,
  dhNumero_Identificacao_Data_Validade DATETIME NULL,
  loInativo TINYINT(1) NOT NULL DEFAULT 0,
  loAlterado TINYINT(1) NOT NULL DEFAULT 0,
  teEntidadeId VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS tbClientes_Contactos (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inCliente INT NOT NULL,
  teNome VARCHAR(100) NOT NULL,
  teTelefone VARCHAR(30) NULL,
  teEmail VARCHAR(150) NULL
);

CREATE TABLE IF NOT EXISTS tbClientes_Grupos (
  inCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbMoradas (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inEntidade INT NOT NULL,
  teEntidade_Tipo VARCHAR(10) NOT NULL,
  teMorada VARCHAR(150) NOT NULL,
  teCodigo_Postal VARCHAR(20) NULL,
  teLocalidade VARCHAR(100) NULL
);

CREATE TABLE IF NOT EXISTS tbTerceiros (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teNome VARCHAR(150) NOT NULL,
  teContribuinte VARCHAR(20) NULL,
  teMorada VARCHAR(150) NULL,
  teTelefone VARCHAR(30) NULL
);

CREATE TABLE IF NOT EXISTS tbContactos (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teNome VARCHAR(150) NOT NULL,
  inCliente INT NULL,
  teTelefone VARCHAR(30) NULL,
  teEmail VARCHAR(150) NULL
);

CREATE TABLE IF NOT EXISTS tbContactos_Visitas (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inContacto INT NOT NULL,
  dhData DATETIME NOT NULL,
  teObservacoes VARCHAR(500) NULL
);

CREATE TABLE IF NOT EXISTS tbVendas_Cabecalhos (
  teDocumento_Tipo VARCHAR(10) NOT NULL,
  inDocumento_Numero INT NOT NULL,
  inEntidade INT NOT NULL,
  dhData_Emissao DATETIME NOT NULL,
  moTotal_Liquido DECIMAL(14,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (teDocumento_Tipo, inDocumento_Numero)
);

CREATE TABLE IF NOT EXISTS tbVendas_Linhas (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDocumento_Tipo VARCHAR(10) NOT NULL,
  inDocumento_Numero INT NOT NULL,
  inArtigo INT NOT NULL,
  nuQuantidade DECIMAL(14,3) NOT NULL DEFAULT 0,
  moTotal_Liquido DECIMAL(14,2) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbArtigos (
  inNumero INT NOT NULL PRIMARY KEY,
  teReferencia VARCHAR(50) NOT NULL,
  inFamilia INT NULL,
  inSubFamilia INT NULL,
  inMarca INT NULL,
  inGrupo INT NULL
);

CREATE TABLE IF NOT EXISTS tbFamilias (
  inCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbSubFamilias (
  inCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbMarcas (
  inCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbArtigos_Grupos (
  inCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);
