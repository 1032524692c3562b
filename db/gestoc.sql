-- Database gestoc: the Gestoc/Zensazo tables (settings Global_ConnectionGestoc and Global_ConnectionZensazo).
CREATE TABLE IF NOT EXISTS tbGlobais (
  teDesignacao VARCHAR(100) NOT NULL PRIMARY KEY,
  teValor VARCHAR(500) NULL
);

CREATE TABLE IF NOT EXISTS tbZonas (
  byCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

-- Issue 4, group Z4 (first half): treasury, accounting, payment terms and methods, drawers, VAT, tables.

CREATE TABLE IF NOT EXISTS tbCCOutDocumentos (
  teCodigo VARCHAR(20) NOT NULL,
  teDescricao VARCHAR(250) NULL,
  inNumerador INT NOT NULL DEFAULT 0,
  teNumExterno VARCHAR(100) NULL,
  teFiliais_Numeradores VARCHAR(100) NULL,
  PRIMARY KEY (teCodigo)
);

CREATE TABLE IF NOT EXISTS tbCCOutHistorico (
  inOrdem INT NOT NULL DEFAULT 0,
  teDocTipo VARCHAR(100) NULL,
  inDocNumero INT NOT NULL DEFAULT 0,
  teDocNumExterno VARCHAR(100) NULL,
  byTipo INT NOT NULL DEFAULT 0,
  dhData_Execucao DATETIME NULL,
  teDescricao VARCHAR(250) NULL,
  nmRubricaMovimento INT NOT NULL DEFAULT 0,
  moDebito DECIMAL(18,2) NOT NULL DEFAULT 0,
  moCredito DECIMAL(18,2) NOT NULL DEFAULT 0,
  moTotal DECIMAL(18,2) NOT NULL DEFAULT 0,
  byFilial INT NOT NULL DEFAULT 0,
  byOperador_Numero INT NOT NULL DEFAULT 0,
  PRIMARY KEY (inOrdem)
);

CREATE TABLE IF NOT EXISTS tbConDocumentos (
  teCodigo VARCHAR(20) NOT NULL,
  byNumero INT NOT NULL DEFAULT 0,
  teDescricao VARCHAR(250) NULL,
  inNumerador INT NOT NULL DEFAULT 0,
  byRubrica INT NOT NULL DEFAULT 0,
  teRubDescricao VARCHAR(250) NULL,
  byGrupo INT NOT NULL DEFAULT 0,
  teGruDescricao VARCHAR(250) NULL,
  loCaixa TINYINT(1) NOT NULL DEFAULT 0,
  loBancos TINYINT(1) NOT NULL DEFAULT 0,
  loTransferencia TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (teCodigo, byNumero)
);

CREATE TABLE IF NOT EXISTS tbConMovimentos (
  teMovTipo VARCHAR(20) NOT NULL,
  inMovNumero INT NOT NULL DEFAULT 0,
  teMovNumExterno VARCHAR(100) NULL,
  teDescricao VARCHAR(250) NULL,
  teConta VARCHAR(100) NULL,
  teConDescricao VARCHAR(250) NULL,
  teEntTipo VARCHAR(100) NULL,
  inEntNumero INT NOT NULL DEFAULT 0,
  teEntNome VARCHAR(100) NULL,
  teComplementares VARCHAR(100) NULL,
  moDebito DECIMAL(18,2) NOT NULL DEFAULT 0,
  moCredito DECIMAL(18,2) NOT NULL DEFAULT 0,
  moSaldo DECIMAL(18,2) NOT NULL DEFAULT 0,
  moNumerario DECIMAL(18,2) NOT NULL DEFAULT 0,
  loEfectivo TINYINT(1) NOT NULL DEFAULT 0,
  dhDatEfectivacao DATETIME NULL,
  inAleDias INT NOT NULL DEFAULT 0,
  loReconciliado TINYINT(1) NOT NULL DEFAULT 0,
  inDocReconciliacao INT NOT NULL DEFAULT 0,
  loDebitar TINYINT(1) NOT NULL DEFAULT 0,
  loCaixa TINYINT(1) NOT NULL DEFAULT 0,
  loBancos TINYINT(1) NOT NULL DEFAULT 0,
  loTransferencia TINYINT(1) NOT NULL DEFAULT 0,
  loTransferido TINYINT(1) NOT NULL DEFAULT 0,
  loPagamento TINYINT(1) NOT NULL DEFAULT 0,
  loDocumentado TINYINT(1) NOT NULL DEFAULT 0,
  loDevolvido TINYINT(1) NOT NULL DEFAULT 0,
  dhData DATETIME NULL,
  dhData_Execucao DATETIME NULL,
  dhDatDocumento DATETIME NULL,
  dhDatMovimento DATETIME NULL,
  dhDatValor DATETIME NULL,
  teCabTipo VARCHAR(100) NULL,
  inCabNumero INT NOT NULL DEFAULT 0,
  teDocTipo VARCHAR(100) NULL,
  inDocNumero INT NOT NULL DEFAULT 0,
  teDevTipo VARCHAR(100) NULL,
  inDevNumero INT NOT NULL DEFAULT 0,
  byOperador INT NOT NULL DEFAULT 0,
  byPerfil INT NOT NULL DEFAULT 0,
  loLetra TINYINT(1) NOT NULL DEFAULT 0,
  teLetTipo VARCHAR(100) NULL,
  inLetNumero INT NOT NULL DEFAULT 0,
  inViatura INT NOT NULL DEFAULT 0,
  byFuncionario INT NOT NULL DEFAULT 0,
  inCatDias INT NOT NULL DEFAULT 0,
  inCCNumero INT NOT NULL DEFAULT 0,
  teCCTipo VARCHAR(100) NULL,
  byFilial INT NOT NULL DEFAULT 0,
  inDocDocumentacao INT NOT NULL DEFAULT 0,
  dhHora DATETIME NULL,
  teTransferencia_Tipo VARCHAR(100) NULL,
  inTransferencia_Numero INT NOT NULL DEFAULT 0,
  inExportacao INT NOT NULL DEFAULT 0,
  loInapto TINYINT(1) NOT NULL DEFAULT 0,
  inMoeda INT NOT NULL DEFAULT 0,
  nuCambio DECIMAL(18,6) NOT NULL DEFAULT 0,
  nuCambio_Actual DECIMAL(18,6) NOT NULL DEFAULT 0,
  bySeccao INT NOT NULL DEFAULT 0,
  teSecDescricao VARCHAR(250) NULL,
  byRubrica INT NOT NULL DEFAULT 0,
  teRubDescricao VARCHAR(250) NULL,
  byGrupo INT NOT NULL DEFAULT 0,
  teGruDescricao VARCHAR(250) NULL,
  PRIMARY KEY (teMovTipo, inMovNumero)
);

CREATE TABLE IF NOT EXISTS tbConRubricas (
  inCodigo INT NOT NULL DEFAULT 0,
  teDescricao VARCHAR(250) NULL,
  byGrupo INT NOT NULL DEFAULT 0,
  teGruDescricao VARCHAR(250) NULL,
  PRIMARY KEY (inCodigo)
);

CREATE TABLE IF NOT EXISTS tbFinanceiros_Linhas (
  inCodigo INT NOT NULL DEFAULT 0,
  inLinha INT NOT NULL DEFAULT 0,
  teCabecalho_Tipo VARCHAR(100) NULL,
  inCabecalho_Numero INT NOT NULL DEFAULT 0,
  dhCabecalho_Data DATETIME NULL,
  teDocumento_Tipo VARCHAR(100) NULL,
  inDocumento_Numero INT NOT NULL DEFAULT 0,
  dhDocumento_Emissao DATETIME NULL,
  dhDocumento_Vencimento DATETIME NULL,
  byDocumento_Condicao_Pagamento INT NOT NULL DEFAULT 0,
  teEntidade_Tipo VARCHAR(100) NULL,
  inEntidade_Numero INT NOT NULL DEFAULT 0,
  teEntidade_Nome VARCHAR(100) NULL,
  teDescricao VARCHAR(250) NULL,
  inRubrica INT NOT NULL DEFAULT 0,
  inFuncionario_Numero INT NOT NULL DEFAULT 0,
  teTelefone VARCHAR(100) NULL,
  teViatura VARCHAR(100) NULL,
  moPagar DECIMAL(18,2) NOT NULL DEFAULT 0,
  moReceber DECIMAL(18,2) NOT NULL DEFAULT 0,
  nuIva_Taxa DECIMAL(18,6) NOT NULL DEFAULT 0,
  moReceber_Iva_Valor DECIMAL(18,2) NOT NULL DEFAULT 0,
  moReceber_Liquido DECIMAL(18,2) NOT NULL DEFAULT 0,
  moPagar_Iva_Valor DECIMAL(18,2) NOT NULL DEFAULT 0,
  moPagar_Liquido DECIMAL(18,2) NOT NULL DEFAULT 0,
  byOperador INT NOT NULL DEFAULT 0,
  loContrapartida TINYINT(1) NOT NULL DEFAULT 0,
  loImpressao TINYINT(1) NOT NULL DEFAULT 0,
  byFilial INT NOT NULL DEFAULT 0,
  inExportacao INT NOT NULL DEFAULT 0,
  inCentro_Custo INT NOT NULL DEFAULT 0,
  PRIMARY KEY (inCodigo, inLinha)
);

CREATE TABLE IF NOT EXISTS tbCondicoes_Pagamento (
  byCodigo INT NOT NULL DEFAULT 0,
  teDescricao VARCHAR(250) NULL,
  byValor INT NOT NULL DEFAULT 0,
  PRIMARY KEY (byCodigo)
);

CREATE TABLE IF NOT EXISTS tbMeiLiquidacao (
  byCodigo INT NOT NULL DEFAULT 0,
  teDescricao VARCHAR(250) NULL,
  loFinanceira TINYINT(1) NOT NULL DEFAULT 0,
  loWeb_Ativo TINYINT(1) NOT NULL DEFAULT 0,
  byMovimento INT NOT NULL DEFAULT 0,
  teConta VARCHAR(100) NULL,
  teConDescricao VARCHAR(250) NULL,
  bySeccao INT NOT NULL DEFAULT 0,
  teSecDescricao VARCHAR(250) NULL,
  byPerfil INT NOT NULL DEFAULT 0,
  loPagamento TINYINT(1) NOT NULL DEFAULT 0,
  loLetra TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (byCodigo)
);

CREATE TABLE IF NOT EXISTS tbGavetas (
  inCodigo INT NOT NULL DEFAULT 0,
  teDescricao VARCHAR(250) NULL,
  inFilial INT NOT NULL DEFAULT 0,
  PRIMARY KEY (inCodigo)
);

CREATE TABLE IF NOT EXISTS tbGaveta_Movimentos (
  inCodigo INT NOT NULL DEFAULT 0,
  teDocumento_Tipo VARCHAR(100) NULL,
  inDocumento_Numero INT NOT NULL DEFAULT 0,
  inFilial INT NOT NULL DEFAULT 0,
  inCaixa INT NOT NULL DEFAULT 0,
  byOperador INT NOT NULL DEFAULT 0,
  dhData DATETIME NULL,
  teDescricao VARCHAR(250) NULL,
  moValor DECIMAL(18,2) NOT NULL DEFAULT 0,
  moSaldo DECIMAL(18,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (inCodigo)
);

CREATE TABLE IF NOT EXISTS tbTipos_Contas (
  inCodigo INT NOT NULL DEFAULT 0,
  teDescricao VARCHAR(250) NULL,
  PRIMARY KEY (inCodigo)
);

CREATE TABLE IF NOT EXISTS tbCentros_Custo (
  inCodigo INT NOT NULL DEFAULT 0,
  teDescricao VARCHAR(250) NULL,
  PRIMARY KEY (inCodigo)
);

CREATE TABLE IF NOT EXISTS tbIva (
  byCodigo INT NOT NULL DEFAULT 0,
  teDescricao VARCHAR(250) NULL,
  nuTaxa DECIMAL(18,6) NOT NULL DEFAULT 0,
  PRIMARY KEY (byCodigo)
);

CREATE TABLE IF NOT EXISTS tbMesas (
  inCodigo INT NOT NULL DEFAULT 0,
  teCodigo VARCHAR(100) NULL,
  teDescricao VARCHAR(250) NULL,
  inFilial INT NOT NULL DEFAULT 0,
  inZona INT NOT NULL DEFAULT 0,
  loOcupada TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (inCodigo)
);
