-- Database gestoconline: the online portal's own tables (settings Global_ConnectionGestocOnline and Global_ConnectionZensazoOnline).
CREATE TABLE IF NOT EXISTS tbSlides (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Designacao VARCHAR(100) NOT NULL,
  Ordem INT NOT NULL DEFAULT 0,
  Caminho VARCHAR(255) NULL,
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
  Caminho VARCHAR(255) NULL,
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
  UtilizadorPesquisa VARCHAR(50) NULL,
  NomeCliente VARCHAR(150) NULL,
  TermoPesquisa VARCHAR(150) NULL,
  Data DATETIME NOT NULL,
  Comprado TINYINT(1) NOT NULL DEFAULT 0,
  Existe TINYINT(1) NOT NULL DEFAULT 0,
  NumeroRegistos INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbGruposUtilizadores (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  CodigoSoftware VARCHAR(20) NULL,
  Designacao VARCHAR(100) NOT NULL,
  TipoEntidade INT NOT NULL DEFAULT 0,
  Ativo TINYINT(1) NOT NULL DEFAULT 1,
  UtilizadorCriacao VARCHAR(50) NULL,
  UtilizadorAlteracao VARCHAR(50) NULL,
  DataCriacao DATETIME NULL,
  DataAlteracao DATETIME NULL
);

CREATE TABLE IF NOT EXISTS tbUtilizadores (
  Utilizador VARCHAR(50) NOT NULL PRIMARY KEY,
  IdGrupoUtilizador INT NOT NULL,
  SenhaAcesso VARCHAR(255) NOT NULL,
  ChaveDesbloqueio VARCHAR(50) NOT NULL,
  ChaveAplicacao VARCHAR(50) NOT NULL,
  TipoEntidade INT NOT NULL DEFAULT 0,
  IdOperador INT NOT NULL DEFAULT 0,
  IdVendedor INT NOT NULL DEFAULT 0,
  IdCliente INT NOT NULL DEFAULT 0,
  IdUltimoArmazem INT NOT NULL DEFAULT 0,
  IdArmazem INT NOT NULL DEFAULT 0,
  UltimoAcesso DATETIME NULL,
  Termos TINYINT(1) NOT NULL DEFAULT 0,
  MostraPendentes TINYINT(1) NOT NULL DEFAULT 0,
  Email VARCHAR(150) NULL,
  Ativo TINYINT(1) NOT NULL DEFAULT 1,
  UtilizadorCriacao VARCHAR(50) NULL,
  UtilizadorAlteracao VARCHAR(50) NULL,
  DataCriacao DATETIME NULL,
  DataAlteracao DATETIME NULL
);

CREATE TABLE IF NOT EXISTS tbPaginas (
  Controller VARCHAR(50) NOT NULL,
  Pagina VARCHAR(50) NOT NULL,
  DesignacaoPagina VARCHAR(100) NULL,
  Menu VARCHAR(50) NULL,
  TextoMenu VARCHAR(100) NULL,
  OrdemMenu INT NOT NULL DEFAULT 0,
  PRIMARY KEY (Controller, Pagina)
);

CREATE TABLE IF NOT EXISTS tbGruposUtilizadoresPaginas (
  IdGrupoUtilizador INT NOT NULL,
  PaginaController VARCHAR(50) NOT NULL,
  PaginaPagina VARCHAR(50) NOT NULL,
  Ativo TINYINT(1) NOT NULL DEFAULT 1,
  UtilizadorCriacao VARCHAR(50) NULL,
  UtilizadorAlteracao VARCHAR(50) NULL,
  DataCriacao DATETIME NULL,
  DataAlteracao DATETIME NULL,
  PRIMARY KEY (IdGrupoUtilizador, PaginaController, PaginaPagina)
);

CREATE TABLE IF NOT EXISTS tbUtilizadoresHistoricoAcessos (
  Id VARCHAR(36) NOT NULL PRIMARY KEY,
  Utilizador VARCHAR(50) NULL,
  GrupoUtilizador VARCHAR(100) NULL,
  IpExterno VARCHAR(50) NULL,
  IpInterno VARCHAR(50) NULL,
  NomeComputador VARCHAR(100) NULL,
  DataAcesso DATETIME NOT NULL,
  Resultado VARCHAR(100) NULL
);

CREATE TABLE IF NOT EXISTS tbNotificacoes (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Titulo VARCHAR(150) NULL,
  Mensagem TEXT NULL,
  Data DATETIME NOT NULL
);

CREATE TABLE IF NOT EXISTS tbNotificacoesImagens (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  IdNotificacao INT NOT NULL,
  Imagem VARCHAR(500) NOT NULL,
  FOREIGN KEY (IdNotificacao) REFERENCES tbNotificacoes (Id)
);

CREATE TABLE IF NOT EXISTS tbNotificacoesUtilizadores (
  IdNotificacao INT NOT NULL,
  IdUtilizador INT NOT NULL,
  PRIMARY KEY (IdNotificacao, IdUtilizador),
  FOREIGN KEY (IdNotificacao) REFERENCES tbNotificacoes (Id)
);
