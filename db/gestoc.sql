-- Database gestoc: the Gestoc/Zensazo tables (settings Global_ConnectionGestoc and Global_ConnectionZensazo).
CREATE TABLE IF NOT EXISTS tbGlobais (
  teDesignacao VARCHAR(100) NOT NULL PRIMARY KEY,
  teValor VARCHAR(500) NULL
);

CREATE TABLE IF NOT EXISTS tbZonas (
  byCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

-- Issue 4, group Z4 (second half): localities, postcodes, sub-zones, routes, shipping, reasons, documentation,
-- document series, signatures, sales channels.
CREATE TABLE IF NOT EXISTS tbLocalidades (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbCodigos_Postais (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbSubZonas (
  byCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL,
  byZona INT NOT NULL
);

CREATE TABLE IF NOT EXISTS tbRotas (
  byCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbExpedicoes (
  byCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL,
  nmValorPortes DECIMAL(12,2) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbExpedicao_Tabela (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  byMeio INT NOT NULL,
  nuPeso_Inferior DECIMAL(12,3) NOT NULL,
  nuPeso_Superior DECIMAL(12,3) NOT NULL,
  moTabela DECIMAL(12,2) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbMotivos (
  inCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(200) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbMotivos_Anulacao (
  inCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(200) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbMotivos_Isencao_IVA (
  inCodigo INT NOT NULL PRIMARY KEY,
  teCodigo VARCHAR(10) NOT NULL,
  teDescricao VARCHAR(300) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbDocumentacao (
  inCodigo INT NOT NULL PRIMARY KEY,
  teChave VARCHAR(100) NOT NULL,
  teDescricao TEXT NULL
);

CREATE TABLE IF NOT EXISTS tbDocumentos_Serie (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teTipo_Entidade VARCHAR(20) NOT NULL,
  teDocumento_Tipo VARCHAR(10) NOT NULL,
  byFilial INT NOT NULL,
  teSerie VARCHAR(50) NOT NULL,
  teCodigo_Unico_Validacao VARCHAR(100) NULL,
  inNumerador INT NOT NULL DEFAULT 0,
  UNIQUE KEY (teTipo_Entidade, teDocumento_Tipo, byFilial)
);

CREATE TABLE IF NOT EXISTS tbTemp_Assinaturas_Documentos (
  teDocumentoTipo VARCHAR(10) NOT NULL,
  inDocumentoNumero INT NOT NULL,
  teAssinatura VARCHAR(500) NOT NULL,
  teAssinaturaResponsavel VARCHAR(500) NOT NULL,
  loAutorizoTratamentoDados TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (teDocumentoTipo, inDocumentoNumero)
);

CREATE TABLE IF NOT EXISTS tbCanal_Venda (
  inCodigo INT NOT NULL PRIMARY KEY,
  teDesignacao VARCHAR(100) NOT NULL
);
