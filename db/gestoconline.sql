-- Database gestoconline: the online portal's own tables (settings Global_ConnectionGestocOnline and Global_ConnectionZensazoOnline).
CREATE TABLE IF NOT EXISTS tbSlides (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Designacao VARCHAR(100) NOT NULL,
  Ordem INT NOT NULL DEFAULT 0,
  Caminho VARCHAR(255) NOT NULL DEFAULT '',
  Ativo TINYINT(1) NOT NULL DEFAULT 1,
  UtilizadorCriacao VARCHAR(50) NULL,
  UtilizadorAlteracao VARCHAR(50) NULL,
  DataCriacao DATETIME NULL,
  DataAlteracao DATETIME NULL
);

CREATE TABLE IF NOT EXISTS tbTipoAnexos (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Designacao VARCHAR(100) NOT NULL UNIQUE,
  Ativo TINYINT(1) NOT NULL DEFAULT 1,
  UtilizadorCriacao VARCHAR(50) NULL,
  UtilizadorAlteracao VARCHAR(50) NULL,
  DataCriacao DATETIME NULL,
  DataAlteracao DATETIME NULL
);

CREATE TABLE IF NOT EXISTS tbDocumentacao (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  IdTipoAnexo INT NOT NULL,
  Designacao VARCHAR(100) NOT NULL,
  Ordem INT NOT NULL DEFAULT 0,
  Caminho VARCHAR(255) NOT NULL DEFAULT '',
  Ativo TINYINT(1) NOT NULL DEFAULT 1,
  UtilizadorCriacao VARCHAR(50) NULL,
  UtilizadorAlteracao VARCHAR(50) NULL,
  DataCriacao DATETIME NULL,
  DataAlteracao DATETIME NULL,
  FOREIGN KEY (IdTipoAnexo) REFERENCES tbTipoAnexos (Id)
);

CREATE TABLE IF NOT EXISTS tbPesquisasClientes (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  IdCliente INT NOT NULL DEFAULT 0,
  UtilizadorPesquisa VARCHAR(50) NOT NULL DEFAULT '',
  NomeCliente VARCHAR(150) NOT NULL DEFAULT '',
  TermoPesquisa VARCHAR(150) NOT NULL DEFAULT '',
  Data DATETIME NOT NULL,
  Comprado TINYINT(1) NOT NULL DEFAULT 0,
  Existe TINYINT(1) NOT NULL DEFAULT 0,
  NumeroRegistos INT NOT NULL DEFAULT 0
);
