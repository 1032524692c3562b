-- Workshops portal (PortalDasOficinas / ZenreDex): database portaloficinas, setting PortalOficinas_ConnectionPortalOficinas
CREATE TABLE IF NOT EXISTS tbMembros (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  CodigoSoftware VARCHAR(50) NULL,
  Nome VARCHAR(200) NULL,
  BackgroundColor VARCHAR(20) NULL,
  BackgroundColorSelected VARCHAR(20) NULL,
  ForegoundColor VARCHAR(20) NULL,
  ForegoundColorSelected VARCHAR(20) NULL,
  Logotipo VARCHAR(500) NULL,
  ConnectionString VARCHAR(500) NULL
);

CREATE TABLE IF NOT EXISTS tbGruposUtilizadores (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  CodigoSoftware VARCHAR(50) NOT NULL DEFAULT '',
  Designacao VARCHAR(100) NOT NULL,
  EntidadeCliente TINYINT(1) NOT NULL DEFAULT 0,
  Ativo TINYINT(1) NOT NULL DEFAULT 1,
  Defeito TINYINT(1) NOT NULL DEFAULT 0,
  UtilizadorCriacao VARCHAR(50) NOT NULL,
  UtilizadorAlteracao VARCHAR(50) NOT NULL,
  DataCriacao DATETIME NOT NULL,
  DataAlteracao DATETIME NOT NULL
);

CREATE TABLE IF NOT EXISTS tbGruposUtilizadoresPaginas (
  IdGrupoUtilizador INT NOT NULL,
  ControllerPagina VARCHAR(100) NOT NULL,
  UtilizadorCriacao VARCHAR(50) NOT NULL,
  UtilizadorAlteracao VARCHAR(50) NOT NULL,
  DataCriacao DATETIME NOT NULL,
  DataAlteracao DATETIME NOT NULL,
  PRIMARY KEY (IdGrupoUtilizador, ControllerPagina)
);

CREATE TABLE IF NOT EXISTS tbUtilizadores (
  Utilizador VARCHAR(100) NOT NULL PRIMARY KEY,
  IdGrupoUtilizador INT NOT NULL,
  IdMembro INT NOT NULL DEFAULT 0,
  SenhaAcesso VARCHAR(200) NOT NULL,
  ChaveDesbloqueio VARCHAR(100) NOT NULL,
  Chave VARCHAR(100) NOT NULL,
  UltimoAcesso DATETIME NOT NULL,
  IdCliente INT NOT NULL DEFAULT 0,
  Ativo TINYINT(1) NOT NULL DEFAULT 1,
  NifRegisto VARCHAR(20) NOT NULL DEFAULT '',
  Email VARCHAR(100) NOT NULL DEFAULT '',
  Nome VARCHAR(200) NOT NULL DEFAULT '',
  Telemovel VARCHAR(20) NOT NULL DEFAULT '',
  Genero VARCHAR(20) NOT NULL DEFAULT '',
  AgregadoNumeroAdultos INT NOT NULL DEFAULT 0,
  AgregadoNumeroCriancas INT NOT NULL DEFAULT 0,
  ContaConfirmada TINYINT(1) NOT NULL DEFAULT 0,
  UtilizadorCriacao VARCHAR(50) NOT NULL,
  UtilizadorAlteracao VARCHAR(50) NOT NULL,
  DataCriacao DATETIME NOT NULL,
  DataAlteracao DATETIME NOT NULL
);

CREATE TABLE IF NOT EXISTS tbUtilizadoresHistoricoAcessos (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  GrupoUtilizador VARCHAR(100) NOT NULL,
  Utilizador VARCHAR(100) NOT NULL,
  IpExterno VARCHAR(50) NOT NULL,
  IpInterno VARCHAR(50) NOT NULL,
  DataAcesso DATETIME NOT NULL,
  NomeComputador VARCHAR(100) NOT NULL,
  Resultado VARCHAR(200) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbUtilizadoresLoginsExternos (
  Utilizador VARCHAR(100) NOT NULL,
  FornecedorLogin VARCHAR(50) NOT NULL,
  ChaveLogin VARCHAR(200) NOT NULL,
  UtilizadorCriacao VARCHAR(50) NOT NULL,
  UtilizadorAlteracao VARCHAR(50) NOT NULL,
  DataCriacao DATETIME NOT NULL,
  DataAlteracao DATETIME NOT NULL,
  PRIMARY KEY (Utilizador, FornecedorLogin)
);

CREATE TABLE IF NOT EXISTS tbCampanhas (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  IdMembro INT NOT NULL,
  Titulo VARCHAR(200) NOT NULL,
  SubTitulo VARCHAR(200) NOT NULL,
  Descricao TEXT NOT NULL,
  DataInicio DATETIME NOT NULL,
  DataFim DATETIME NOT NULL,
  Imagem VARCHAR(500) NOT NULL,
  Ativo TINYINT(1) NOT NULL DEFAULT 1,
  UtilizadorCriacao VARCHAR(50) NOT NULL,
  UtilizadorAlteracao VARCHAR(50) NOT NULL,
  DataCriacao DATETIME NOT NULL,
  DataAlteracao DATETIME NOT NULL
);
