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

-- Issue 5 (group Z3, second half): customer current account (tbCCCli*), rappel and its exceptions.
CREATE TABLE IF NOT EXISTS tbCCCliDocumentos (
  teCodigo VARCHAR(10) NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL DEFAULT '',
  byTipo INT NOT NULL DEFAULT 0,
  byProcesso INT NOT NULL DEFAULT 0,
  teTipo_Conta VARCHAR(50) NOT NULL DEFAULT '',
  teDocumento_Fiscal VARCHAR(5) NOT NULL DEFAULT '',
  teSerie VARCHAR(20) NOT NULL DEFAULT '',
  inNumerador INT NOT NULL DEFAULT 0,
  teNumExterno VARCHAR(20) NOT NULL DEFAULT '',
  teFiliais_Numeradores VARCHAR(500) NOT NULL DEFAULT '',
  loBloqueado TINYINT(1) NOT NULL DEFAULT 0,
  loIntegracao_Interna TINYINT(1) NOT NULL DEFAULT 0,
  loCredito TINYINT(1) NOT NULL DEFAULT 0,
  loDebito TINYINT(1) NOT NULL DEFAULT 0,
  loFinanceiro TINYINT(1) NOT NULL DEFAULT 0,
  loPendente TINYINT(1) NOT NULL DEFAULT 0,
  loCredito_Limite TINYINT(1) NOT NULL DEFAULT 0,
  loConMeiPagamento TINYINT(1) NOT NULL DEFAULT 0,
  loAssinatura TINYINT(1) NOT NULL DEFAULT 0,
  teRequisicao_Documento VARCHAR(10) NOT NULL DEFAULT '',
  teDocumentos_Liquidacao VARCHAR(200) NOT NULL DEFAULT '',
  loStock_Movimenta TINYINT(1) NOT NULL DEFAULT 0,
  loStock_Entrada TINYINT(1) NOT NULL DEFAULT 0,
  loRequisicoes_Movimenta TINYINT(1) NOT NULL DEFAULT 0,
  loRequisicoes_Entrada TINYINT(1) NOT NULL DEFAULT 0,
  teLocal_Carga VARCHAR(100) NOT NULL DEFAULT '',
  teLocal_Descarga VARCHAR(100) NOT NULL DEFAULT '',
  meMensagem TEXT NULL,
  loMensagem_Imprime TINYINT(1) NOT NULL DEFAULT 0,
  meRosto TEXT NULL,
  meGarantia TEXT NULL,
  inRubrica_Mercadorias INT NOT NULL DEFAULT 0,
  loTransporte_Imprime TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbCCCliHistorico (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDocTipo VARCHAR(10) NOT NULL,
  inDocNumero INT NOT NULL,
  teDocNumExterno VARCHAR(20) NOT NULL DEFAULT '',
  dhDatEmissao DATETIME NOT NULL,
  dhDatVencimento DATETIME NOT NULL,
  byConPagamento INT NOT NULL DEFAULT 0,
  inCliente INT NOT NULL DEFAULT 0,
  inEntidade INT NOT NULL DEFAULT 0,
  teDescricao VARCHAR(200) NOT NULL DEFAULT '',
  byFuncionario INT NOT NULL DEFAULT 0,
  inViatura INT NOT NULL DEFAULT 0,
  byRubrica INT NOT NULL DEFAULT 0,
  meImprimir TEXT NULL,
  moCredito DECIMAL(15,2) NOT NULL DEFAULT 0,
  moDebito DECIMAL(15,2) NOT NULL DEFAULT 0,
  moBruto DECIMAL(15,2) NOT NULL DEFAULT 0,
  moLiquido DECIMAL(15,2) NOT NULL DEFAULT 0,
  loDesLiquido TINYINT(1) NOT NULL DEFAULT 0,
  nuDesPercentagem DECIMAL(9,4) NOT NULL DEFAULT 0,
  moDesValor DECIMAL(15,2) NOT NULL DEFAULT 0,
  moTotal DECIMAL(15,2) NOT NULL DEFAULT 0,
  moValPago DECIMAL(15,2) NOT NULL DEFAULT 0,
  loLiquidacao TINYINT(1) NOT NULL DEFAULT 0,
  loLiquidado TINYINT(1) NOT NULL DEFAULT 0,
  inOrdem INT NOT NULL DEFAULT 0,
  loLetras TINYINT(1) NOT NULL DEFAULT 0,
  teLetTipo VARCHAR(10) NOT NULL DEFAULT '',
  inLetNumero INT NOT NULL DEFAULT 0,
  teLetConta VARCHAR(30) NOT NULL DEFAULT '',
  byLetSeccao INT NOT NULL DEFAULT 0,
  byOperador_Numero INT NOT NULL DEFAULT 0,
  teOperador_Nome VARCHAR(100) NOT NULL DEFAULT '',
  teOperador_Chave VARCHAR(50) NOT NULL DEFAULT '',
  teValor_Extenso VARCHAR(300) NOT NULL DEFAULT '',
  teComplementar_Tipo VARCHAR(10) NOT NULL DEFAULT '',
  inComplementar_Numero INT NOT NULL DEFAULT 0,
  teContrapartida_Tipo VARCHAR(10) NOT NULL DEFAULT '',
  inContrapartida_Numero INT NOT NULL DEFAULT 0,
  dhData_Liquidacao DATETIME NULL,
  inTesouraria_Numero INT NOT NULL DEFAULT 0,
  byFilial INT NOT NULL DEFAULT 0,
  dhData_Execucao DATETIME NULL,
  loMensagem_Imprime TINYINT(1) NOT NULL DEFAULT 0,
  moRetencao DECIMAL(15,2) NOT NULL DEFAULT 0,
  teDocumento_Fornecedor VARCHAR(50) NOT NULL DEFAULT '',
  inExportacao INT NOT NULL DEFAULT 0,
  loPredatados TINYINT(1) NOT NULL DEFAULT 0,
  loInapto TINYINT(1) NOT NULL DEFAULT 0,
  byTipo INT NOT NULL DEFAULT 0,
  inMoeda INT NOT NULL DEFAULT 0,
  nuCambio DECIMAL(15,6) NOT NULL DEFAULT 1,
  teCodigo_Unico VARCHAR(100) NOT NULL DEFAULT '',
  dhData_Transferencia DATETIME NULL,
  nuPontosUsados DECIMAL(15,2) NOT NULL DEFAULT 0,
  UNIQUE KEY uqCCCliHistorico_Documento (teDocTipo, inDocNumero, byFilial)
);

CREATE TABLE IF NOT EXISTS tbCCCliLinhas (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDocTipo VARCHAR(10) NOT NULL,
  inDocNumero INT NOT NULL,
  inOrdem INT NOT NULL DEFAULT 0,
  teLiqTipo VARCHAR(10) NOT NULL DEFAULT '',
  inLiqNumero INT NOT NULL DEFAULT 0,
  teDescricao VARCHAR(200) NOT NULL DEFAULT '',
  moValor DECIMAL(15,2) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbCCCliPendentes (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDocTipo VARCHAR(10) NOT NULL,
  inDocNumero INT NOT NULL,
  teDocNumExterno VARCHAR(20) NOT NULL DEFAULT '',
  teConta VARCHAR(30) NOT NULL DEFAULT '',
  bySeccao INT NOT NULL DEFAULT 0,
  inCliente INT NOT NULL DEFAULT 0,
  inEntidade INT NOT NULL DEFAULT 0,
  dhDatEmissao DATETIME NOT NULL,
  dhDatVencimento DATETIME NOT NULL,
  teDescricao VARCHAR(200) NOT NULL DEFAULT '',
  moValor DECIMAL(15,2) NOT NULL DEFAULT 0,
  moLiquido DECIMAL(15,2) NOT NULL DEFAULT 0,
  moPendente DECIMAL(15,2) NOT NULL DEFAULT 0,
  inOrdem INT NOT NULL DEFAULT 0,
  teDocumentos_Liquidacao VARCHAR(200) NOT NULL DEFAULT '',
  loLetras TINYINT(1) NOT NULL DEFAULT 0,
  moPago DECIMAL(15,2) NOT NULL DEFAULT 0,
  byFilial INT NOT NULL DEFAULT 0,
  dhData_Execucao DATETIME NULL,
  loPredatados TINYINT(1) NOT NULL DEFAULT 0,
  byTipo INT NOT NULL DEFAULT 0,
  inMoeda INT NOT NULL DEFAULT 0,
  nuCambio DECIMAL(15,6) NOT NULL DEFAULT 1,
  UNIQUE KEY uqCCCliPendentes_Documento (teDocTipo, inDocNumero, byFilial)
);

CREATE TABLE IF NOT EXISTS tbRapel (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teNome VARCHAR(100) NOT NULL DEFAULT '',
  teEntidade_Tipo VARCHAR(20) NOT NULL DEFAULT '',
  inEntidade INT NOT NULL DEFAULT 0,
  teCategoria VARCHAR(50) NOT NULL DEFAULT '',
  dhData_Inicio DATETIME NOT NULL,
  dhData_Fim DATETIME NOT NULL,
  inArtigo_Grupo INT NOT NULL DEFAULT 0,
  inFamilia INT NOT NULL DEFAULT 0,
  inSubFamilia INT NOT NULL DEFAULT 0,
  inMarca INT NOT NULL DEFAULT 0,
  moTotal_Compras DECIMAL(15,2) NOT NULL DEFAULT 0,
  moTotal_Quantidade DECIMAL(15,2) NOT NULL DEFAULT 0,
  moTotal_Compras_Maximo DECIMAL(15,2) NOT NULL DEFAULT 0,
  moTotal_Quantidade_Maximo DECIMAL(15,2) NOT NULL DEFAULT 0,
  moPercentagem_Devolucao DECIMAL(9,4) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbRapel_Excecao (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inRapel INT NOT NULL,
  inArtigo INT NOT NULL DEFAULT 0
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

-- Issue 5, first half (group Z3): clients, their contacts, groups, addresses, third parties, contacts and visits,
-- and the tables that the client charts and the pending delivery notes read: sales headers and lines (also group
-- Z1's), articles and their families, subfamilies, brands and groups (also group Z5's), with only the columns
-- that these queries use.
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
  teEmail VARCHAR(150) NULL,
  teSegundo_Nome VARCHAR(150) NULL,
  teMorada VARCHAR(150) NULL,
  inLocalidade INT NOT NULL DEFAULT 0,
  inCodigo_Postal INT NOT NULL DEFAULT 0,
  teFax VARCHAR(30) NULL,
  teSite VARCHAR(150) NULL,
  teSMS VARCHAR(30) NULL,
  teContacto_Preferencial VARCHAR(50) NULL,
  byZona INT NOT NULL DEFAULT 0,
  bySubZona INT NOT NULL DEFAULT 0,
  teCategoria VARCHAR(20) NULL,
  byGestor INT NOT NULL DEFAULT 0,
  teContacto VARCHAR(100) NULL,
  teNib VARCHAR(50) NULL,
  inActividade INT NOT NULL DEFAULT 0,
  teContribuinte VARCHAR(20) NULL,
  byVendedor INT NOT NULL DEFAULT 0,
  meObservacoes TEXT NULL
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
  inEstado INT NOT NULL DEFAULT 0,
  loIntegrado TINYINT(1) NOT NULL DEFAULT 0,
  teRequisicao VARCHAR(100) NULL,
  teMatricula VARCHAR(100) NULL,
  byFilial INT NOT NULL DEFAULT 0,
  byOperador INT NOT NULL DEFAULT 0,
  inTipo_Servico INT NOT NULL DEFAULT 0,
  teExpedicao VARCHAR(50) NULL,
  teLocal_Descarga VARCHAR(100) NULL,
  teObservacoes VARCHAR(500) NULL,
  byArmazem INT NOT NULL DEFAULT 0,
  byCondicao_Pagamento INT NOT NULL DEFAULT 0,
  byExpedicao INT NOT NULL DEFAULT 0,
  byMoeda INT NOT NULL DEFAULT 0,
  byRubrica INT NOT NULL DEFAULT 0,
  byTipo INT NOT NULL DEFAULT 0,
  byVendedor INT NOT NULL DEFAULT 0,
  dhComissoes DATETIME NULL,
  dhData_Carga DATETIME NULL,
  dhData_Descarga DATETIME NULL,
  dhData_Execucao DATETIME NULL,
  dhData_Fim DATETIME NULL,
  dhData_Inicio DATETIME NULL,
  dhData_Liquidacao DATETIME NULL,
  dhData_Prevista_Entrega DATETIME NULL,
  dhData_Prevista_Reparacao DATETIME NULL,
  dhData_Sinistro DATETIME NULL,
  dhData_Vencimento DATETIME NULL,
  dhHora_Carga DATETIME NULL,
  dhHora_Descarga DATETIME NULL,
  dhHora_Prevista_Reparacao DATETIME NULL,
  dhHora_Sinistro DATETIME NULL,
  inAutorizador INT NOT NULL DEFAULT 0,
  inCanal_Venda INT NOT NULL DEFAULT 0,
  inCentro INT NOT NULL DEFAULT 0,
  inCliente INT NOT NULL DEFAULT 0,
  inExportacao INT NOT NULL DEFAULT 0,
  inFecho_Numero INT NOT NULL DEFAULT 0,
  inFornecedor INT NOT NULL DEFAULT 0,
  inPrecos_Imprimiu INT NOT NULL DEFAULT 0,
  inProduzido INT NOT NULL DEFAULT 0,
  inTesouraria_Numero INT NOT NULL DEFAULT 0,
  inVersao INT NOT NULL DEFAULT 0,
  loImprime TINYINT(1) NOT NULL DEFAULT 0,
  loLiquidado TINYINT(1) NOT NULL DEFAULT 0,
  loMostrar_Mensagem_Outras_Isencoes TINYINT(1) NOT NULL DEFAULT 0,
  loProducao_Terminada TINYINT(1) NOT NULL DEFAULT 0,
  loStock_Confirmado TINYINT(1) NOT NULL DEFAULT 0,
  loTransporte_Imprime TINYINT(1) NOT NULL DEFAULT 0,
  meDescricao_Sinistro TEXT NULL,
  meGarantia TEXT NULL,
  meLocal_Sinistro TEXT NULL,
  meMensagem TEXT NULL,
  meObservacoes TEXT NULL,
  meRosto TEXT NULL,
  meTrabalhos_Efectuar TEXT NULL,
  moAcerto DECIMAL(14,4) NOT NULL DEFAULT 0,
  moAdiantamento DECIMAL(14,4) NOT NULL DEFAULT 0,
  moMontagem_Friso_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moReferencia_Vidro_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moRetencao DECIMAL(14,4) NOT NULL DEFAULT 0,
  moTotal_Descontado DECIMAL(14,4) NOT NULL DEFAULT 0,
  moTotal_Desconto DECIMAL(14,4) NOT NULL DEFAULT 0,
  moTotal_Iva DECIMAL(14,4) NOT NULL DEFAULT 0,
  moTotal_Iva_Portes DECIMAL(14,4) NOT NULL DEFAULT 0,
  moTotal_Mercadoria DECIMAL(14,4) NOT NULL DEFAULT 0,
  moTotal_Portes DECIMAL(14,4) NOT NULL DEFAULT 0,
  moTotal_Servicos_Externos DECIMAL(14,4) NOT NULL DEFAULT 0,
  moTotal_Servicos_Internos DECIMAL(14,4) NOT NULL DEFAULT 0,
  moVidro_Origem_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  nuCambio DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Comercial DOUBLE NOT NULL DEFAULT 0,
  teAlteracoes VARCHAR(100) NULL,
  teAssinatura VARCHAR(500) NULL,
  teAssinatura_Dados VARCHAR(500) NULL,
  teCausa_Sinistro VARCHAR(100) NULL,
  teCodigo_Identificacao_AT VARCHAR(100) NULL,
  teCodigo_Postal VARCHAR(100) NULL,
  teContacto VARCHAR(100) NULL,
  teContribuinte VARCHAR(100) NULL,
  teEncomenda VARCHAR(100) NULL,
  teEntidade_Facturacao VARCHAR(100) NULL,
  teExpedicao_Descricao VARCHAR(100) NULL,
  teFecho_Tipo VARCHAR(100) NULL,
  teFuncionarios VARCHAR(100) NULL,
  teLocal_Carga VARCHAR(100) NULL,
  teLocal_Reparacao VARCHAR(100) NULL,
  teLocalidade VARCHAR(100) NULL,
  teMail VARCHAR(100) NULL,
  teMorada VARCHAR(500) NULL,
  teNome VARCHAR(100) NULL,
  teParametros_Sinistro VARCHAR(100) NULL,
  teProcesso VARCHAR(100) NULL,
  teQuilometros VARCHAR(100) NULL,
  teReferencia_Vidro VARCHAR(100) NULL,
  teResumo VARCHAR(100) NULL,
  teTelefone VARCHAR(100) NULL,
  teTelemovel VARCHAR(100) NULL,
  teEmail VARCHAR(100) NULL,
  dhData_Alteracao DATETIME NULL,
  teUrl_Fatura VARCHAR(500) NULL,
  teQrCode VARCHAR(500) NULL,
  teSerie VARCHAR(100) NULL,
  teCodigo_Unico VARCHAR(100) NULL,
  inEquipamento INT NOT NULL DEFAULT 0,
  inMotivo_Isencao INT NOT NULL DEFAULT 0,
  inRota INT NOT NULL DEFAULT 0,
  loEnviado TINYINT(1) NOT NULL DEFAULT 0,
  loRecepcao TINYINT(1) NOT NULL DEFAULT 0,
  teExportacao_Pagamentos VARCHAR(100) NULL,
  teReboque_Matricula VARCHAR(100) NULL,
  teReboque_Quilometros_Final VARCHAR(100) NULL,
  teReboque_Quilometros_Inicial VARCHAR(100) NULL,
  blQrCode LONGBLOB NULL,
  PRIMARY KEY (teDocumento_Tipo, inDocumento_Numero)
);

CREATE TABLE IF NOT EXISTS tbVendas_Linhas (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDocumento_Tipo VARCHAR(10) NOT NULL,
  inDocumento_Numero INT NOT NULL,
  inArtigo INT NOT NULL,
  nuQuantidade DECIMAL(14,3) NOT NULL DEFAULT 0,
  moTotal_Liquido DECIMAL(14,2) NOT NULL DEFAULT 0,
  byArmazem INT NOT NULL DEFAULT 0,
  inNumero_Linha INT NOT NULL DEFAULT 0,
  teReferencia VARCHAR(100) NULL,
  teReferencia_Fornecedor VARCHAR(100) NULL,
  teDescricao VARCHAR(250) NULL,
  teObservacoes VARCHAR(500) NULL,
  loRecolhida TINYINT(1) NOT NULL DEFAULT 0,
  dhData_Recolha DATETIME NULL,
  inOperador_Recolha INT NOT NULL DEFAULT 0,
  tePosicao VARCHAR(100) NULL,
  teComplementar_Marca VARCHAR(100) NULL,
  teComplementar_Referencia VARCHAR(100) NULL,
  inFuncionario INT NOT NULL DEFAULT 0,
  nuSeparados_Quantidade DOUBLE NOT NULL DEFAULT 0,
  teFornecedor VARCHAR(100) NULL,
  loFornecedor_Externo TINYINT(1) NOT NULL DEFAULT 0,
  inEncomenda_Codigo INT NOT NULL DEFAULT 0,
  inEncomenda_Numero INT NOT NULL DEFAULT 0,
  inGuia_Codigo INT NOT NULL DEFAULT 0,
  inGuia_Numero INT NOT NULL DEFAULT 0,
  loDocumento_Entrada TINYINT(1) NOT NULL DEFAULT 0,
  loDocumento_Saida TINYINT(1) NOT NULL DEFAULT 0,
  loEncomenda_Entrada TINYINT(1) NOT NULL DEFAULT 0,
  loEncomenda_Saida TINYINT(1) NOT NULL DEFAULT 0,
  loGuia_Entrada TINYINT(1) NOT NULL DEFAULT 0,
  loGuia_Saida TINYINT(1) NOT NULL DEFAULT 0,
  teEncomenda_Tipo VARCHAR(100) NULL,
  teGuia_Tipo VARCHAR(100) NULL,
  byCompras_Tipo INT NOT NULL DEFAULT 0,
  byFilial INT NOT NULL DEFAULT 0,
  byIntegracao_Tipo INT NOT NULL DEFAULT 0,
  byOperador INT NOT NULL DEFAULT 0,
  byPosto_Integrador INT NOT NULL DEFAULT 0,
  byVendedor INT NOT NULL DEFAULT 0,
  dhData DATETIME NULL,
  dhData_Execucao DATETIME NULL,
  dhData_Hora DATETIME NULL,
  inCentro INT NOT NULL DEFAULT 0,
  inCompra_Fornecedor INT NOT NULL DEFAULT 0,
  inCompra_Numero INT NOT NULL DEFAULT 0,
  inCompras_Codigo INT NOT NULL DEFAULT 0,
  inEntidade INT NOT NULL DEFAULT 0,
  inEquivalencia_Externa INT NOT NULL DEFAULT 0,
  inEstado INT NOT NULL DEFAULT 0,
  inMotivo_Isencao INT NOT NULL DEFAULT 0,
  inProduzido INT NOT NULL DEFAULT 0,
  inViatura INT NOT NULL DEFAULT 0,
  loAcumulacao TINYINT(1) NOT NULL DEFAULT 0,
  loComprado TINYINT(1) NOT NULL DEFAULT 0,
  loEnviado TINYINT(1) NOT NULL DEFAULT 0,
  loGenerico TINYINT(1) NOT NULL DEFAULT 0,
  loIntegrado TINYINT(1) NOT NULL DEFAULT 0,
  loMovimentou_Stock TINYINT(1) NOT NULL DEFAULT 0,
  loNumero_Serie TINYINT(1) NOT NULL DEFAULT 0,
  loProducao TINYINT(1) NOT NULL DEFAULT 0,
  loRequisitar TINYINT(1) NOT NULL DEFAULT 0,
  loSeparados TINYINT(1) NOT NULL DEFAULT 0,
  loServico_Externo TINYINT(1) NOT NULL DEFAULT 0,
  loServico_Interno TINYINT(1) NOT NULL DEFAULT 0,
  loStock TINYINT(1) NOT NULL DEFAULT 0,
  moCompra_Preco DECIMAL(14,4) NOT NULL DEFAULT 0,
  moDesconto_Comercial_Total_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moDesconto_Comercial_Unitario_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moDesconto_Linha_Total_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moDesconto_Linha_Unitario_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moDesconto_Total_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moDesconto_Unitario_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moIva_Total_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moIva_Unitario_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Medio DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Total_Bruto DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Total_Descontado DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Total_Descontado_Com_Iva DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Total_Liquido DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Bruto DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Bruto_Com_Iva DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Bruto_Real DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Bruto_Unico DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Descontado DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Liquido DECIMAL(14,4) NOT NULL DEFAULT 0,
  moRetencao DECIMAL(14,4) NOT NULL DEFAULT 0,
  nuAltura DOUBLE NOT NULL DEFAULT 0,
  nuCompra_Desconto DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Comercial_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Linha_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Linha_Primeiro_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Linha_Proposta_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Linha_Quarto_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Linha_Quinto_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Linha_Segundo_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Linha_Terceiro_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuIva_Taxa DOUBLE NOT NULL DEFAULT 0,
  nuLargura DOUBLE NOT NULL DEFAULT 0,
  nuRetencao_Taxa DOUBLE NOT NULL DEFAULT 0,
  nuTempo DOUBLE NOT NULL DEFAULT 0,
  teArtigo_Codigo VARCHAR(100) NULL,
  teComplementar_Serie VARCHAR(100) NULL,
  teCompra_Tipo VARCHAR(100) NULL,
  teProcesso VARCHAR(100) NULL,
  teRequisicao VARCHAR(100) NULL,
  teTempos VARCHAR(100) NULL,
  teUnidade VARCHAR(100) NULL
);

CREATE TABLE IF NOT EXISTS tbArtigos (
  inNumero INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teReferencia VARCHAR(50) NOT NULL,
  inFamilia INT NULL,
  inSubFamilia INT NULL,
  inMarca INT NULL,
  inGrupo INT NULL,
  teDesignacao VARCHAR(150) NULL,
  moPreco_Custo DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Venda DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Revenda DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Primeiro DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Segundo DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Terceiro DECIMAL(14,4) NOT NULL DEFAULT 0,
  nuStock_Real DOUBLE NOT NULL DEFAULT 0,
  nuRequisicoes DOUBLE NOT NULL DEFAULT 0,
  teCodigo VARCHAR(50) NULL,
  loStock TINYINT(1) NOT NULL DEFAULT 0,
  loInactivo TINYINT(1) NOT NULL DEFAULT 0,
  loServico_Interno TINYINT(1) NOT NULL DEFAULT 0,
  loServico_Externo TINYINT(1) NOT NULL DEFAULT 0,
  loGenerico TINYINT(1) NOT NULL DEFAULT 0,
  loSuspenso TINYINT(1) NOT NULL DEFAULT 0,
  loDestaque TINYINT(1) NOT NULL DEFAULT 0,
  loCozinha TINYINT(1) NOT NULL DEFAULT 0,
  loAlterado TINYINT(1) NOT NULL DEFAULT 0,
  byArtigo_Stock_Tipo INT NOT NULL DEFAULT 0,
  byIva INT NOT NULL DEFAULT 0,
  teUnidade VARCHAR(10) NULL,
  teReferencia_Segunda VARCHAR(50) NULL,
  teCatalogo_Referencia1 VARCHAR(50) NULL,
  teCatalogo_Referencia2 VARCHAR(50) NULL,
  teCatalogo_Referencia3 VARCHAR(50) NULL,
  teCatalogo_Referencia4 VARCHAR(50) NULL,
  teCatalogo_Referencia5 VARCHAR(50) NULL,
  teCodigo_Barras VARCHAR(50) NULL,
  teMarca_Auto VARCHAR(50) NULL,
  teModelo_Auto VARCHAR(50) NULL,
  teVidro_Tipo VARCHAR(10) NULL,
  teReferencia_Tecdoc VARCHAR(50) NULL,
  teReferencia_Primeira VARCHAR(50) NULL,
  teReferencia_Quarta VARCHAR(50) NULL,
  teAlteracao_Dados VARCHAR(250) NULL,
  meObservacoes TEXT NULL,
  loEcoValor TINYINT(1) NOT NULL DEFAULT 0,
  loNumero_Serie TINYINT(1) NOT NULL DEFAULT 0,
  moPreco_Custo_Medio DECIMAL(14,4) NOT NULL DEFAULT 0,
  nuPeso DOUBLE NOT NULL DEFAULT 0,
  inLocalizacao INT NOT NULL DEFAULT 0,
  teLocalizacao VARCHAR(100) NULL
);

CREATE TABLE IF NOT EXISTS tbFamilias (
  inCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbSubFamilias (
  inCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL,
  inFamilia INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbMarcas (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL,
  loTecdoc TINYINT(1) NOT NULL DEFAULT 0,
  inTecdoc INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbArtigos_Grupos (
  inCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

-- Group Z7 (second wave): vehicles, their brands/models/series, alerts, images, parts, web fleet fuel.

CREATE TABLE IF NOT EXISTS tbViaturas (
  teMatricula VARCHAR(20) NOT NULL PRIMARY KEY,
  inMarca INT NOT NULL DEFAULT 0,
  teMarca VARCHAR(100) NULL,
  inModelo INT NOT NULL DEFAULT 0,
  teModelo VARCHAR(100) NULL,
  teChassi VARCHAR(50) NULL,
  teCilindrada VARCHAR(20) NULL,
  teCombustivel VARCHAR(30) NULL,
  teTipo VARCHAR(30) NULL,
  teCor VARCHAR(30) NULL,
  dhData_Matricula DATETIME NULL,
  dhData_Livrete DATETIME NULL,
  teLivrete VARCHAR(50) NULL,
  inProprietario INT NOT NULL DEFAULT 0,
  teNome VARCHAR(150) NULL,
  teMorada VARCHAR(250) NULL,
  inLocalidade INT NOT NULL DEFAULT 0,
  inCodigo_Postal INT NOT NULL DEFAULT 0,
  teContribuinte VARCHAR(20) NULL,
  teMail VARCHAR(150) NULL,
  teTelefone VARCHAR(30) NULL,
  teSMS VARCHAR(30) NULL,
  teContacto VARCHAR(100) NULL,
  loAutorizo_Transmissao_Dados TINYINT(1) NOT NULL DEFAULT 0,
  teComplementar_1 VARCHAR(100) NULL,
  teComplementar_2 VARCHAR(100) NULL,
  teComplementar_3 VARCHAR(100) NULL,
  teComplementar_4 VARCHAR(100) NULL,
  teComplementar_6 VARCHAR(100) NULL,
  teComplementar_7 VARCHAR(100) NULL,
  teComplementar_8 VARCHAR(100) NULL,
  loInativo TINYINT(1) NOT NULL DEFAULT 0,
  dhData_Seguro DATETIME NULL,
  dhData_Inspecao DATETIME NULL,
  inEstado INT NOT NULL DEFAULT 0,
  inArtigo INT NOT NULL DEFAULT 0,
  byFilial INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbViaturas_Alertas (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teMatricula VARCHAR(20) NULL,
  teNatureza VARCHAR(5) NULL,
  inCliente INT NOT NULL DEFAULT 0,
  loActivo TINYINT(1) NOT NULL DEFAULT 1,
  byOrigem SMALLINT NOT NULL DEFAULT 0,
  teOperadores VARCHAR(250) NULL,
  dhData DATETIME NULL,
  dhAlarme DATETIME NULL,
  dhData_Fim DATETIME NULL,
  teResumo VARCHAR(250) NULL,
  meConteudo TEXT NULL,
  teDocTipo VARCHAR(10) NULL,
  inDocNumero INT NOT NULL DEFAULT 0,
  loTratado TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbViaturas_Cilindradas (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL,
  inArtigo INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbViaturas_Estados (
  inCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbViaturas_Garantias (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teMatricula VARCHAR(20) NOT NULL,
  teEntidadeGarantiaDesignacao VARCHAR(150) NOT NULL,
  teApolice VARCHAR(50) NULL,
  dhData_Inicio DATETIME NULL,
  dhData_Fim DATETIME NULL
);

CREATE TABLE IF NOT EXISTS tbViaturas_Imagens (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inMarca INT NOT NULL DEFAULT 0,
  inModelo INT NOT NULL DEFAULT 0,
  inSerie INT NOT NULL DEFAULT 0,
  teDescricao VARCHAR(150) NULL,
  teCaminho VARCHAR(250) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbViaturas_Marcas (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL UNIQUE
);

CREATE TABLE IF NOT EXISTS tbViaturas_Modelos (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inMarca INT NOT NULL,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbViaturas_Modelos_Series (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inMarca INT NOT NULL,
  inModelo INT NOT NULL,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbViaturas_Pecas (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teMatricula VARCHAR(20) NOT NULL,
  inArtigo INT NOT NULL,
  teDescricao VARCHAR(250) NULL,
  teReferencia VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS tbViaturas_Situacao (
  inCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbWebViaturas_Combustivel (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teMatricula VARCHAR(20) NOT NULL,
  byOperador INT NOT NULL DEFAULT 0,
  dhData DATETIME NOT NULL,
  nuLitros DECIMAL(10,2) NOT NULL DEFAULT 0,
  moValor DECIMAL(15,2) NOT NULL DEFAULT 0,
  inQuilometros INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbWebViaturas_Marcas (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL UNIQUE
);

CREATE TABLE IF NOT EXISTS tbWebViaturas_Modelos (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inMarca INT NOT NULL,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbWebViaturas_Modelos_Series (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inMarca INT NOT NULL,
  inModelo INT NOT NULL,
  teDescricao VARCHAR(100) NOT NULL
);

-- Group Z6 (src/Zensazo): catalogues & web publications
CREATE TABLE IF NOT EXISTS tbWebS_ArtigosImagens (
  inArtigo INT NOT NULL,
  inOrdem INT NOT NULL,
  teCaminho VARCHAR(255) NOT NULL,
  dhData DATETIME NULL,
  teUtilizador VARCHAR(50) NULL,
  PRIMARY KEY (inArtigo, inOrdem)
);

CREATE TABLE IF NOT EXISTS tbWebS_CatalogosArtigos (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inArtigo INT NOT NULL,
  teCampo1 VARCHAR(100) NULL, teCampo2 VARCHAR(100) NULL, teCampo3 VARCHAR(100) NULL, teCampo4 VARCHAR(100) NULL,
  teCampo5 VARCHAR(100) NULL, teCampo6 VARCHAR(100) NULL, teCampo7 VARCHAR(100) NULL, teCampo8 VARCHAR(100) NULL,
  teCampo9 VARCHAR(100) NULL, teCampo10 VARCHAR(100) NULL, teCampo11 VARCHAR(100) NULL, teCampo12 VARCHAR(100) NULL,
  teCampo13 VARCHAR(100) NULL, teCampo14 VARCHAR(100) NULL, teCampo15 VARCHAR(100) NULL, teCampo16 VARCHAR(100) NULL,
  teCampo17 VARCHAR(100) NULL, teCampo18 VARCHAR(100) NULL, teCampo19 VARCHAR(100) NULL, teCampo20 VARCHAR(100) NULL,
  teMatricula VARCHAR(20) NULL,
  nuStock DECIMAL(12,3) NOT NULL DEFAULT 0,
  dhData DATETIME NULL,
  teUtilizador VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS tbWebS_CatalogosDefinicoes (
  inFamilia INT NOT NULL,
  inSubFamilia INT NOT NULL,
  inContador INT NOT NULL DEFAULT 0,
  inPeso INT NOT NULL DEFAULT 0,
  loStd TINYINT(1) NOT NULL DEFAULT 0,
  loCustoJusto TINYINT(1) NOT NULL DEFAULT 0,
  loEbay TINYINT(1) NOT NULL DEFAULT 0,
  teDescricaoStd TEXT NULL,
  teDescricaoCustoJusto TEXT NULL,
  teDescricaoEbay TEXT NULL,
  teDescricaoFrances VARCHAR(255) NULL,
  PRIMARY KEY (inFamilia, inSubFamilia)
);

CREATE TABLE IF NOT EXISTS tbWebS_FamiliasStd (
  inCodigo INT NOT NULL PRIMARY KEY,
  teCodigo VARCHAR(50) NOT NULL,
  teDescricao VARCHAR(100) NOT NULL,
  teUtilizador VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS tbWebS_SubFamiliasStd (
  inCodigo INT NOT NULL PRIMARY KEY,
  inFamiliaStd INT NOT NULL,
  teCodigo VARCHAR(50) NOT NULL,
  teDescricao VARCHAR(100) NOT NULL,
  teUtilizador VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS tbWebS_StdAssociacaoSubFamilias (
  inFamilia INT NOT NULL,
  inSubFamilia INT NOT NULL,
  inSubFamiliaStd INT NOT NULL,
  PRIMARY KEY (inFamilia, inSubFamilia)
);

CREATE TABLE IF NOT EXISTS tbWebS_Publicacoes (
  inCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL,
  inProtocolo INT NOT NULL,
  moPercentagem DECIMAL(12,4) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbWebS_PublicacoesChaves (
  inPublicacao INT NOT NULL,
  teChave VARCHAR(50) NOT NULL,
  teValor VARCHAR(255) NULL,
  PRIMARY KEY (inPublicacao, teChave)
);

CREATE TABLE IF NOT EXISTS tbWebS_PublicacoesArtigos (
  inArtigo INT NOT NULL,
  inPublicacao INT NOT NULL,
  teCodigo VARCHAR(50) NULL,
  teUtilizador VARCHAR(50) NULL,
  dhData DATETIME NULL,
  PRIMARY KEY (inArtigo, inPublicacao)
);

CREATE TABLE IF NOT EXISTS tbCatalogos (
  inCodigo INT NOT NULL PRIMARY KEY,
  teReferencia1 VARCHAR(50) NULL,
  teReferencia2 VARCHAR(50) NULL,
  teReferencia3 VARCHAR(50) NULL,
  teReferencia4 VARCHAR(50) NULL,
  teReferencia5 VARCHAR(50) NULL,
  teDescricao VARCHAR(100) NULL
);

CREATE TABLE IF NOT EXISTS tbCatalogacao (
  inCatalogo INT NOT NULL,
  inArtigo INT NOT NULL,
  PRIMARY KEY (inCatalogo, inArtigo)
);

CREATE TABLE IF NOT EXISTS tbCategorias (
  teCodigo VARCHAR(20) NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbFiliais_Objetivos (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  byFilial SMALLINT NOT NULL,
  inAno INT NOT NULL,
  inMes INT NOT NULL,
  inFamilia INT NOT NULL DEFAULT 0,
  inSubfamilia INT NOT NULL DEFAULT 0,
  inArtigo_Grupo INT NOT NULL DEFAULT 0,
  inMarca INT NOT NULL DEFAULT 0,
  moValor DECIMAL(14,2) NOT NULL DEFAULT 0,
  nuQuantidade DECIMAL(12,3) NOT NULL DEFAULT 0
);

-- Group Z10 (src/Zensazo tbWeb_*): web portal accesses, appointments, campaigns, promotions, messages, documents, users
CREATE TABLE IF NOT EXISTS tbWeb_Acessos (
  inAplicacao INT NOT NULL,
  byOperador INT NOT NULL,
  PRIMARY KEY (inAplicacao, byOperador)
);

CREATE TABLE IF NOT EXISTS tbWeb_Agendamento (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  IdCliente INT NOT NULL,
  Matricula VARCHAR(20) NOT NULL,
  Estado INT NOT NULL,
  Data DATETIME NOT NULL,
  Observacoes VARCHAR(500) NULL,
  UtilizadorCriacao VARCHAR(100) NULL
);

CREATE TABLE IF NOT EXISTS tbWeb_Campanhas (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDescricao VARCHAR(200) NOT NULL,
  inMarca INT NOT NULL,
  dhDataInicio DATETIME NOT NULL,
  dhDataFim DATETIME NOT NULL
);

CREATE TABLE IF NOT EXISTS tbWeb_Campanhas_Linhas (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inCampanha INT NOT NULL,
  inArtigo INT NOT NULL,
  nuDesconto DECIMAL(9,2) NOT NULL,
  FOREIGN KEY (inCampanha) REFERENCES tbWeb_Campanhas (inCodigo)
);

CREATE TABLE IF NOT EXISTS tbWeb_FormatoDocumento (
  inId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDesignacao VARCHAR(100) NOT NULL,
  teFormato VARCHAR(20) NOT NULL,
  teObservacao VARCHAR(500) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbWeb_TipoDocumento (
  inId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDesignacao VARCHAR(100) NOT NULL,
  teObservacao VARCHAR(500) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbWeb_Documento (
  inId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inTipoDocumento INT NOT NULL,
  inFormatoDocumento INT NOT NULL,
  teDesignacao VARCHAR(100) NOT NULL,
  teObservacao VARCHAR(500) NOT NULL,
  teCaminho VARCHAR(500) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbWeb_DocumentosFiliais (
  inFilial INT NOT NULL,
  inArmazem INT NOT NULL,
  teDocumento_Tipo VARCHAR(10) NOT NULL,
  PRIMARY KEY (inFilial, inArmazem, teDocumento_Tipo)
);

CREATE TABLE IF NOT EXISTS tbWeb_Mensagens (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  byOperador_Envio INT NOT NULL,
  byOperador_Destino INT NOT NULL,
  teMensagem TEXT NOT NULL,
  dhData DATETIME NOT NULL,
  loLida TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbWeb_Mensagens_Oficina (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inCliente INT NOT NULL,
  teDocumento_Tipo VARCHAR(10) NULL,
  inDocumento_Numero INT NOT NULL DEFAULT 0,
  teMensagem TEXT NOT NULL,
  dhData DATETIME NOT NULL,
  loLida TINYINT(1) NOT NULL DEFAULT 0,
  loAceite TINYINT(1) NOT NULL DEFAULT 0,
  loBroadcast TINYINT(1) NOT NULL DEFAULT 0,
  teChave_Broadcast VARCHAR(100) NULL
);

CREATE TABLE IF NOT EXISTS tbWeb_Promocoes (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDescricao VARCHAR(200) NULL,
  dhDataInicio DATETIME NOT NULL,
  dhDataFim DATETIME NOT NULL
);

CREATE TABLE IF NOT EXISTS tbWeb_Promocoes_Conteudo (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inPromocao INT NOT NULL,
  teCaminho VARCHAR(500) NOT NULL,
  FOREIGN KEY (inPromocao) REFERENCES tbWeb_Promocoes (inCodigo)
);

CREATE TABLE IF NOT EXISTS tbWeb_Utilizadores (
  Utilizador VARCHAR(50) NOT NULL PRIMARY KEY,
  IdCliente INT NOT NULL,
  NifRegisto VARCHAR(20) NULL,
  Email VARCHAR(100) NULL,
  Nome VARCHAR(100) NULL,
  SenhaAcesso VARCHAR(200) NOT NULL,
  ChaveDesbloqueio VARCHAR(100) NOT NULL,
  Chave VARCHAR(100) NOT NULL DEFAULT '',
  Morada VARCHAR(250) NULL,
  CodigoPostal VARCHAR(20) NULL,
  Localidade VARCHAR(100) NULL,
  Telemovel VARCHAR(30) NULL,
  Genero VARCHAR(20) NULL,
  Ativo TINYINT(1) NOT NULL DEFAULT 1,
  ContaConfirmada TINYINT(1) NOT NULL DEFAULT 0,
  Validado TINYINT(1) NOT NULL DEFAULT 0
);

-- Z8: proposals, dossiers and workshop services
CREATE TABLE IF NOT EXISTS tbActividades (
  inCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NULL
);

CREATE TABLE IF NOT EXISTS tbAvaliacoes (
  inCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NULL
);

CREATE TABLE IF NOT EXISTS tbSeguradoras (
  inCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NULL
);

CREATE TABLE IF NOT EXISTS tbTipo_Servico (
  inCodigo INT NOT NULL PRIMARY KEY,
  teDesignacao VARCHAR(100) NULL
);

CREATE TABLE IF NOT EXISTS tbServicos_Grupos (
  inGrupo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teCodigo VARCHAR(20) NOT NULL UNIQUE,
  teDesignacao VARCHAR(100) NULL
);

CREATE TABLE IF NOT EXISTS tbServicos_Efectuar (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inGrupo INT NOT NULL DEFAULT 0,
  teDesignacao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbCabecalhos_Servicos (
  teDocumento_Tipo VARCHAR(10) NOT NULL,
  inDocumento_Numero INT NOT NULL,
  inServico INT NOT NULL,
  PRIMARY KEY (teDocumento_Tipo, inDocumento_Numero, inServico)
);

CREATE TABLE IF NOT EXISTS tbCabecalhos_checklist (
  teDocumento_tipo VARCHAR(10) NOT NULL,
  inDocumento_Numero INT NOT NULL,
  inParteViatura INT NOT NULL,
  teObservacoes VARCHAR(500) NULL,
  PRIMARY KEY (teDocumento_tipo, inDocumento_Numero, inParteViatura)
);

CREATE TABLE IF NOT EXISTS tbDossier (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teMatricula VARCHAR(20) NULL,
  teDocumento_Tipo VARCHAR(10) NULL,
  inDocumento_Numero INT NOT NULL DEFAULT 0,
  dhData DATETIME NULL
);

CREATE TABLE IF NOT EXISTS tbDossier_Conteudo (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inDossier INT NOT NULL,
  inParte INT NOT NULL DEFAULT 0,
  teChave VARCHAR(500) NULL,
  teDesignacao VARCHAR(200) NULL,
  teTipo VARCHAR(10) NULL,
  teGrupo VARCHAR(10) NULL,
  teOrigem VARCHAR(10) NULL,
  inProgenitor INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbEntidades_Garantias (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbTarefas_Predefinidas (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDescricao VARCHAR(200) NOT NULL,
  nuTempo DECIMAL(12,2) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbTarefas_Predefinidas_Grupos (
  inTarefa INT NOT NULL,
  inGrupo INT NOT NULL,
  PRIMARY KEY (inTarefa, inGrupo)
);

CREATE TABLE IF NOT EXISTS tbViatura_Propostas (
  teDocumento_Tipo VARCHAR(10) NOT NULL,
  inDocumento_Numero INT NOT NULL,
  inEstado INT NOT NULL DEFAULT 0,
  dhData DATETIME NULL,
  teCliente_Nome VARCHAR(200) NULL,
  teCliente_Contribuinte VARCHAR(20) NULL,
  teCliente_Contacto VARCHAR(50) NULL,
  inMarca INT NOT NULL DEFAULT 0,
  inModelo INT NOT NULL DEFAULT 0,
  inSerie INT NOT NULL DEFAULT 0,
  byFilial INT NOT NULL DEFAULT 0,
  byVendedor INT NOT NULL DEFAULT 0,
  PRIMARY KEY (teDocumento_Tipo, inDocumento_Numero)
);

CREATE TABLE IF NOT EXISTS tbViatura_Propostas_Conteudo (
  inRegisto INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inDocumento_Numero_Proposta INT NOT NULL,
  teDocumento_Tipo VARCHAR(10) NOT NULL,
  teCaminho VARCHAR(500) NULL,
  dhData_Criacao DATETIME NULL,
  byOperador INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbViatura_Propostas_Estados (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL,
  loInterno TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbViatura_Propostas_Estados_Historico (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDocumento_Tipo VARCHAR(10) NOT NULL,
  inDocumento_Numero INT NOT NULL,
  inEstado INT NOT NULL,
  dhData DATETIME NULL,
  byOperador INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbViaturas_Propostas_SMS_Motivos (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbViaturas_Propostas_SMS (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inMotivo INT NOT NULL,
  teMensagem VARCHAR(500) NOT NULL
);

-- Group Z9: employees, their groups, group services, schedules, tasks, holidays, holiday days, absences and their
-- reasons, public holidays, periods, time records, occupations and their reasons.
CREATE TABLE IF NOT EXISTS tbFuncionarios (
  byCodigo SMALLINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teNome VARCHAR(100) NOT NULL,
  teMail VARCHAR(100) NULL,
  teTelefone VARCHAR(30) NULL,
  byFilial SMALLINT NOT NULL DEFAULT 0,
  loInactivo TINYINT(1) NOT NULL DEFAULT 0,
  loVendedor TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbFuncionarios_Grupos (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbFuncionarios_Funcionario_Grupo (
  inFuncionario INT NOT NULL,
  inGrupo INT NOT NULL,
  PRIMARY KEY (inFuncionario, inGrupo)
);

CREATE TABLE IF NOT EXISTS tbFuncionarios_Grupo_Servico (
  inGrupo INT NOT NULL,
  inServico INT NOT NULL,
  PRIMARY KEY (inGrupo, inServico)
);

CREATE TABLE IF NOT EXISTS tbFuncionarios_Horario (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inFuncionario INT NOT NULL,
  byDia_Semana TINYINT UNSIGNED NOT NULL,
  dhInicio TIME NOT NULL,
  dhFim TIME NOT NULL
);

CREATE TABLE IF NOT EXISTS tbFuncionarios_Tarefas (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inFuncionario INT NOT NULL,
  teDocumento_Tipo VARCHAR(10) NOT NULL DEFAULT '',
  inDocumento_Numero INT NOT NULL DEFAULT 0,
  dhData_Inicio DATETIME NOT NULL,
  dhData_Fim DATETIME NOT NULL,
  teDescricao VARCHAR(255) NULL,
  inGrupo INT NOT NULL DEFAULT 0,
  loConcluida TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbFuncionarios_Ferias (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inFuncionario INT NOT NULL,
  dhInicio DATETIME NOT NULL,
  dhFim DATETIME NOT NULL,
  loAprovado TINYINT(1) NOT NULL DEFAULT 0,
  loRejeitado TINYINT(1) NOT NULL DEFAULT 0,
  teObservacoes VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS tbFuncionarios_Dias_Ferias (
  inFuncionario INT NOT NULL,
  inAno INT NOT NULL,
  inDias INT NOT NULL,
  PRIMARY KEY (inFuncionario, inAno)
);

CREATE TABLE IF NOT EXISTS tbFuncionarios_Ausencias_Motivos (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbFuncionarios_Ausencias (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inFuncionario INT NOT NULL,
  inMotivo INT NOT NULL,
  dhData_Inicio DATETIME NOT NULL,
  dhData_Fim DATETIME NOT NULL,
  teObservacoes VARCHAR(255) NULL,
  loAprovado TINYINT(1) NOT NULL DEFAULT 0,
  loRejeitado TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbFeriados (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  dhData_Feriado DATE NOT NULL UNIQUE,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbPeriodos (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL,
  dhData_Inicio DATETIME NOT NULL,
  dhData_Fim DATETIME NOT NULL
);

CREATE TABLE IF NOT EXISTS tbTempos (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inFuncionario INT NOT NULL,
  dhInicio DATETIME NOT NULL,
  dhFim DATETIME NULL,
  teDocumento_Tipo VARCHAR(10) NOT NULL DEFAULT '',
  inDocumento_Numero INT NOT NULL DEFAULT 0,
  inOcupacao INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbTempos_Ocupacoes (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL,
  loProdutiva TINYINT(1) NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS tbTempos_Ocupacoes_Motivos (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inOcupacao INT NOT NULL,
  teDescricao VARCHAR(100) NOT NULL
);

-- Group Z5: articles and stock (articles' satellites, stock, discounts, locations, classifications).
CREATE TABLE IF NOT EXISTS tbArtigos_Arrumo (
  inArtigo INT NOT NULL,
  byArmazem INT NOT NULL,
  inLocalizacao INT NOT NULL,
  loPrincipal TINYINT(1) NOT NULL DEFAULT 0,
  nuStock DECIMAL(14,3) NOT NULL DEFAULT 0,
  dhData_Alteracao DATETIME NULL,
  PRIMARY KEY (inArtigo, byArmazem, inLocalizacao)
);

CREATE TABLE IF NOT EXISTS tbArtigos_Associados (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inArtigo INT NOT NULL,
  inArtigo_Associado INT NOT NULL,
  nuQuantidade DECIMAL(14,3) NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS tbArtigos_Relacionados (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inArtigo INT NOT NULL,
  inArtigo_Relacionado INT NOT NULL
);

CREATE TABLE IF NOT EXISTS tbArtigos_Caracteristicas (
  inNumero INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inArtigo INT NOT NULL,
  teDescricao VARCHAR(100) NOT NULL,
  teValor VARCHAR(100) NULL
);

CREATE TABLE IF NOT EXISTS tbArtigos_Classificacoes (
  inCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbStocks (
  inArtigo INT NOT NULL,
  byArmazem INT NOT NULL,
  dhData_Saida DATETIME NULL,
  nuStock DECIMAL(14,3) NOT NULL DEFAULT 0,
  nuStock_Maximo DECIMAL(14,3) NOT NULL DEFAULT 0,
  nuStock_Minimo DECIMAL(14,3) NOT NULL DEFAULT 0,
  nuStock_Transito DECIMAL(14,3) NOT NULL DEFAULT 0,
  nuAcerto_Stock_Real DECIMAL(14,3) NOT NULL DEFAULT 0,
  nuEncomendas DECIMAL(14,3) NOT NULL DEFAULT 0,
  nuFalta DECIMAL(14,3) NOT NULL DEFAULT 0,
  nuPedidos DECIMAL(14,3) NOT NULL DEFAULT 0,
  nuRequisicoes DECIMAL(14,3) NOT NULL DEFAULT 0,
  nuPreEncomendas_Cliente_Quantidade DECIMAL(14,3) NOT NULL DEFAULT 0,
  nuPreEncomendas_Cliente_Desconto DECIMAL(7,3) NOT NULL DEFAULT 0,
  inPreEncomendas_Cliente_Codigo INT NOT NULL DEFAULT 0,
  moPreEncomendas_Cliente_Preco DECIMAL(14,4) NOT NULL DEFAULT 0,
  nuPreEncomendas_Fornecedor_Quantidade DECIMAL(14,3) NOT NULL DEFAULT 0,
  nuPreEncomendas_Fornecedor_Desconto DECIMAL(7,3) NOT NULL DEFAULT 0,
  inPreEncomendas_Fornecedor_Codigo INT NOT NULL DEFAULT 0,
  moPreEncomendas_Fornecedor_Preco DECIMAL(14,4) NOT NULL DEFAULT 0,
  tePreEncomendas_Fornecedor_Referencia VARCHAR(50) NULL,
  teLocalizacao VARCHAR(50) NULL,
  PRIMARY KEY (inArtigo, byArmazem)
);

CREATE TABLE IF NOT EXISTS tbMarcas_Descontos (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inMarca INT NOT NULL,
  teCodigo VARCHAR(20) NOT NULL,
  teDescricao VARCHAR(100) NULL,
  nuDesconto DECIMAL(7,3) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbDescontos (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inArtigo INT NOT NULL DEFAULT 0,
  inEntidade INT NOT NULL DEFAULT 0,
  teCategoria VARCHAR(20) NOT NULL DEFAULT '',
  inFamilia INT NOT NULL DEFAULT 0,
  inSubFamilia INT NOT NULL DEFAULT 0,
  inMarca INT NOT NULL DEFAULT 0,
  inArtigo_Grupo INT NOT NULL DEFAULT 0,
  tePreco_Tipo VARCHAR(1) NULL,
  nuIncremento DOUBLE NOT NULL DEFAULT 0,
  nuDesconto DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Segundo DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Terceiro DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Quarto DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Quinto DOUBLE NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbDescontos_Quantidade (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inDesconto INT NOT NULL,
  nuMinimo DOUBLE NOT NULL,
  nuMaximo DOUBLE NOT NULL,
  nuIncremento DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Primeiro DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Segundo DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Terceiro DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Quarto DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Quinto DOUBLE NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbLocalizacao (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL UNIQUE
);

CREATE TABLE IF NOT EXISTS tbCodigo_Nomenclatura (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inArtigo INT NOT NULL,
  teCodigo VARCHAR(20) NOT NULL,
  teDescricao VARCHAR(150) NULL
);

CREATE TABLE IF NOT EXISTS tbNumero_ONU (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inArtigo INT NOT NULL,
  teCodigo VARCHAR(20) NOT NULL,
  teDescricao VARCHAR(150) NULL
);

CREATE TABLE IF NOT EXISTS tbEtiquetas_Tipo (
  byCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbRestricoes (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  byTipo SMALLINT NOT NULL DEFAULT 0,
  teEntidade_Tipo VARCHAR(20) NOT NULL,
  inEntidade INT NOT NULL,
  loSuspenso TINYINT(1) NOT NULL DEFAULT 0,
  loCredito TINYINT(1) NOT NULL DEFAULT 0,
  byCondicao_Pagamento INT NOT NULL DEFAULT 0,
  moLimite_Dinheiro DECIMAL(14,2) NOT NULL DEFAULT 0,
  inLimite_Dias INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbPneus_Marcas (
  inCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbVidros_Tipos (
  inCodigo VARCHAR(10) NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbEquivalencias_Internas (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inArtigo INT NOT NULL,
  inComponente INT NOT NULL
);

-- The company's warehouses (src/GestocSistema tbArmazens_Logic): Global_ConnectionGestocSistema names this database too,
-- since tbArtigos_Logic also reads them through the Gestoc connection that it is given.
CREATE TABLE IF NOT EXISTS tbArmazens (
  byCodigo INT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL,
  byFilial SMALLINT NOT NULL DEFAULT 0
);

-- PelneRex (src/PelneRex, ~/Querys/RotaMais/ and ~/Querys/PelneRex/): fleet routes and vehicles, their movements and
-- documents, incidents, maintenance, and the files of incidents, maintenance and fuel records
CREATE TABLE IF NOT EXISTS tbRotas_Filiais (
  byRota INT NOT NULL,
  byFilial SMALLINT NOT NULL,
  PRIMARY KEY (byRota, byFilial)
);

CREATE TABLE IF NOT EXISTS tbRota_Cliente_Documentos (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inRota INT NOT NULL DEFAULT 0,
  byFilial SMALLINT NOT NULL DEFAULT 0,
  inCliente INT NOT NULL DEFAULT 0,
  teDocumento_Tipo VARCHAR(10) NOT NULL,
  inDocumento_Numero INT NOT NULL,
  inEstado INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbViaturas_Frota (
  teMatricula VARCHAR(20) NOT NULL PRIMARY KEY,
  teMarca VARCHAR(100) NULL,
  teModelo VARCHAR(100) NULL,
  byFilial SMALLINT NOT NULL DEFAULT 0,
  loInterna TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbWeb_Viaturas (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teMatricula VARCHAR(20) NOT NULL,
  byFilial SMALLINT NOT NULL DEFAULT 0,
  byOperador INT NOT NULL DEFAULT 0,
  inRota INT NOT NULL DEFAULT 0,
  dhSaida DATETIME NOT NULL,
  dhChegada DATETIME NULL,
  inQuilometrosSaida INT NOT NULL DEFAULT 0,
  inQuilometrosChegada INT NOT NULL DEFAULT 0,
  teObservacoes VARCHAR(250) NULL
);

CREATE TABLE IF NOT EXISTS tbWeb_Viaturas_Documentos (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inRegisto_Viatura INT NOT NULL,
  teDocumento_Tipo VARCHAR(10) NOT NULL,
  inDocumento_Numero INT NOT NULL,
  loEntregue TINYINT(1) NOT NULL DEFAULT 0,
  FOREIGN KEY (inRegisto_Viatura) REFERENCES tbWeb_Viaturas (inCodigo)
);

CREATE TABLE IF NOT EXISTS tbWeb_Viaturas_Documentos_Temp (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  byOperador SMALLINT NOT NULL DEFAULT 0,
  teDocumento_Tipo VARCHAR(10) NOT NULL,
  inDocumento_Numero INT NOT NULL,
  dhCriacao DATETIME NOT NULL
);

CREATE TABLE IF NOT EXISTS tbWeb_Motivos_Incidencias (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL UNIQUE
);

CREATE TABLE IF NOT EXISTS tbWebViaturas_Incidencias (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teMatricula VARCHAR(20) NOT NULL,
  inMotivo INT NOT NULL,
  byOperador INT NOT NULL DEFAULT 0,
  dhData DATETIME NOT NULL,
  teObservacoes VARCHAR(250) NULL,
  FOREIGN KEY (inMotivo) REFERENCES tbWeb_Motivos_Incidencias (inCodigo)
);

CREATE TABLE IF NOT EXISTS tbWebViaturas_Incidencias_Conteudo (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inIncidencia INT NOT NULL,
  teDesignacao VARCHAR(150) NULL,
  teCaminho VARCHAR(500) NOT NULL,
  FOREIGN KEY (inIncidencia) REFERENCES tbWebViaturas_Incidencias (inCodigo)
);

CREATE TABLE IF NOT EXISTS tbWebViaturas_Manutencoes (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teMatricula VARCHAR(20) NOT NULL,
  dhData DATETIME NOT NULL,
  teDescricao VARCHAR(250) NULL,
  moValor DECIMAL(15,2) NOT NULL DEFAULT 0,
  inQuilometros INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbWebViaturas_Manutencoes_Conteudo (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inManutencao INT NOT NULL,
  teDesignacao VARCHAR(150) NULL,
  teCaminho VARCHAR(500) NOT NULL,
  FOREIGN KEY (inManutencao) REFERENCES tbWebViaturas_Manutencoes (inCodigo)
);

CREATE TABLE IF NOT EXISTS tbWebViaturas_Combustivel_Conteudo (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inRegistoCombustivel INT NOT NULL,
  teDesignacao VARCHAR(150) NULL,
  teCaminho VARCHAR(500) NOT NULL,
  FOREIGN KEY (inRegistoCombustivel) REFERENCES tbWebViaturas_Combustivel (inCodigo)
);

-- src/Devolucoes (returns portal): incident types, reasons, states, their flows and user groups, incidents, their
-- history and contents, portal users and groups (the returns search also reads the delivery-note and order lines,
-- declared below with src/MonitorGuias).
CREATE TABLE IF NOT EXISTS tbWeb_DTiposIncidencia (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Descricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbWeb_DMotivosIncidencia (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TipoIncidencia INT NOT NULL,
  Descricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbWeb_DEstados (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Descricao VARCHAR(100) NOT NULL,
  Operacional TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbWeb_DEstadosIncidencia (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Estado INT NOT NULL,
  TipoIncidencia INT NOT NULL
);

CREATE TABLE IF NOT EXISTS tbWeb_DEstadosIncidenciaFlow (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Estado INT NOT NULL,
  TipoIncidencia INT NOT NULL,
  Flow INT NOT NULL,
  GrupoUtilizador INT NOT NULL
);

CREATE TABLE IF NOT EXISTS tbWeb_DGruposUtilizadores (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Descricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbWeb_DEstadosGruposUtilizadores (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Estado INT NOT NULL,
  GrupoUtilizador INT NOT NULL,
  UNIQUE KEY (Estado, GrupoUtilizador)
);

CREATE TABLE IF NOT EXISTS tbWeb_DUtilizadores (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  IdCliente INT NOT NULL DEFAULT 0,
  IdGrupoUtilizador INT NOT NULL DEFAULT 0,
  Utilizador VARCHAR(100) NOT NULL,
  SenhaAcesso VARCHAR(255) NULL,
  Ativo TINYINT(1) NOT NULL DEFAULT 1,
  Filial INT NOT NULL DEFAULT 0,
  DataCriacao DATETIME NULL,
  UtilizadorCriacao VARCHAR(100) NULL,
  DataAlteracao DATETIME NULL,
  UtilizadorAlteracao VARCHAR(100) NULL,
  UNIQUE KEY (Utilizador)
);

CREATE TABLE IF NOT EXISTS tbWeb_DIncidencias (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TipoIncidencia INT NOT NULL,
  Motivo INT NOT NULL DEFAULT 0,
  Estado INT NOT NULL DEFAULT 0,
  Cliente INT NOT NULL DEFAULT 0,
  Fornecedor INT NOT NULL DEFAULT 0,
  TipoDocumento VARCHAR(10) NULL,
  NumeroDocumento INT NOT NULL DEFAULT 0,
  IdArtigo INT NOT NULL DEFAULT 0,
  Referencia VARCHAR(50) NULL,
  Quantidade DECIMAL(14,3) NOT NULL DEFAULT 0,
  Observacoes VARCHAR(500) NULL,
  DataCriacao DATETIME NULL,
  UtilizadorCriacao VARCHAR(100) NULL,
  DataAlteracao DATETIME NULL,
  UtilizadorAlteracao VARCHAR(100) NULL
);

CREATE TABLE IF NOT EXISTS tbWeb_DHistoricoIncidencias (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  IdIncidencia INT NOT NULL,
  Estado INT NOT NULL,
  DataCriacao DATETIME NULL,
  UtilizadorCriacao VARCHAR(100) NULL,
  DataAlteracao DATETIME NULL,
  UtilizadorAlteracao VARCHAR(100) NULL
);

CREATE TABLE IF NOT EXISTS tbWeb_DConteudoIncidencias (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Incidencia INT NOT NULL,
  Caminho VARCHAR(500) NOT NULL,
  Observacoes VARCHAR(500) NULL,
  Estado INT NOT NULL DEFAULT 0,
  GuidUnico VARCHAR(50) NULL,
  DataCriacao DATETIME NULL,
  UtilizadorCriacao VARCHAR(100) NULL,
  DataAlteracao DATETIME NULL,
  UtilizadorAlteracao VARCHAR(100) NULL
);

-- Group Z2: purchases & suppliers (supplier current account, suppliers, internal suppliers of warehouses)
CREATE TABLE IF NOT EXISTS tbCCForDocumentos (
  teCodigo VARCHAR(10) NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL DEFAULT '',
  byTipo INT NOT NULL DEFAULT 0,
  teDocumento_Fiscal VARCHAR(5) NOT NULL DEFAULT '',
  teSerie VARCHAR(20) NOT NULL DEFAULT '',
  inNumerador INT NOT NULL DEFAULT 0,
  teNumExterno VARCHAR(20) NOT NULL DEFAULT '',
  teFiliais_Numeradores VARCHAR(500) NOT NULL DEFAULT '',
  loBloqueado TINYINT(1) NOT NULL DEFAULT 0,
  loIntegracao_Interna TINYINT(1) NOT NULL DEFAULT 0,
  loCredito TINYINT(1) NOT NULL DEFAULT 0,
  loDebito TINYINT(1) NOT NULL DEFAULT 0,
  loFinanceiro TINYINT(1) NOT NULL DEFAULT 0,
  loPendente TINYINT(1) NOT NULL DEFAULT 0,
  loConMeiPagamento TINYINT(1) NOT NULL DEFAULT 0,
  teRequisicao_Documento VARCHAR(10) NOT NULL DEFAULT '',
  teDocumentos_Liquidacao VARCHAR(200) NOT NULL DEFAULT '',
  loStock_Movimenta TINYINT(1) NOT NULL DEFAULT 0,
  loStock_Entrada TINYINT(1) NOT NULL DEFAULT 0,
  loPedidos_Movimenta TINYINT(1) NOT NULL DEFAULT 0,
  loPedidos_Entrada TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbCCForHistorico (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDocTipo VARCHAR(10) NOT NULL,
  inDocNumero INT NOT NULL,
  inFornecedor INT NOT NULL DEFAULT 0,
  teDocNumExterno VARCHAR(20) NULL DEFAULT '',
  dhDatEmissao DATETIME NOT NULL,
  dhDatVencimento DATETIME NOT NULL,
  byConPagamento INT NOT NULL DEFAULT 0,
  teDescricao VARCHAR(200) NULL DEFAULT '',
  byFuncionario INT NOT NULL DEFAULT 0,
  inViatura INT NOT NULL DEFAULT 0,
  byRubrica INT NOT NULL DEFAULT 0,
  meImprimir TEXT NULL,
  moCredito DECIMAL(15,2) NOT NULL DEFAULT 0,
  moDebito DECIMAL(15,2) NOT NULL DEFAULT 0,
  moBruto DECIMAL(15,2) NOT NULL DEFAULT 0,
  moLiquido DECIMAL(15,2) NOT NULL DEFAULT 0,
  loDesLiquido TINYINT(1) NOT NULL DEFAULT 0,
  nuDesPercentagem DECIMAL(9,4) NOT NULL DEFAULT 0,
  moDesValor DECIMAL(15,2) NOT NULL DEFAULT 0,
  moTotal DECIMAL(15,2) NOT NULL DEFAULT 0,
  moValPago DECIMAL(15,2) NOT NULL DEFAULT 0,
  loLiquidacao TINYINT(1) NOT NULL DEFAULT 0,
  loLiquidado TINYINT(1) NOT NULL DEFAULT 0,
  inOrdem INT NOT NULL DEFAULT 0,
  loLetras TINYINT(1) NOT NULL DEFAULT 0,
  teLetTipo VARCHAR(10) NULL DEFAULT '',
  inLetNumero INT NOT NULL DEFAULT 0,
  teLetConta VARCHAR(30) NULL DEFAULT '',
  byLetSeccao INT NOT NULL DEFAULT 0,
  byOperador_Numero INT NOT NULL DEFAULT 0,
  teOperador_Nome VARCHAR(100) NULL DEFAULT '',
  teOperador_Chave VARCHAR(50) NULL DEFAULT '',
  teValor_Extenso VARCHAR(300) NULL DEFAULT '',
  teComplementar_Tipo VARCHAR(10) NULL DEFAULT '',
  inComplementar_Numero INT NOT NULL DEFAULT 0,
  teContrapartida_Tipo VARCHAR(10) NULL DEFAULT '',
  inContrapartida_Numero INT NOT NULL DEFAULT 0,
  dhData_Liquidacao DATETIME NULL,
  inTesouraria_Numero INT NOT NULL DEFAULT 0,
  byFilial INT NOT NULL DEFAULT 0,
  dhData_Execucao DATETIME NULL,
  loMensagem_Imprime TINYINT(1) NOT NULL DEFAULT 0,
  teDocumento_Fornecedor VARCHAR(50) NULL DEFAULT '',
  inExportacao INT NOT NULL DEFAULT 0,
  loPredatados TINYINT(1) NOT NULL DEFAULT 0,
  loInapto TINYINT(1) NOT NULL DEFAULT 0,
  byTipo INT NOT NULL DEFAULT 0,
  inMoeda INT NOT NULL DEFAULT 0,
  nuCambio DECIMAL(15,6) NOT NULL DEFAULT 1,
  dhData_Transferencia DATETIME NULL,
  UNIQUE KEY uqCCForHistorico_Documento (teDocTipo, inDocNumero, byFilial)
);

CREATE TABLE IF NOT EXISTS tbCCForPendentes (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDocTipo VARCHAR(10) NOT NULL,
  inDocNumero INT NOT NULL,
  teDocNumExterno VARCHAR(20) NULL DEFAULT '',
  teConta VARCHAR(30) NULL DEFAULT '',
  bySeccao INT NOT NULL DEFAULT 0,
  inFornecedor INT NOT NULL DEFAULT 0,
  dhDatEmissao DATETIME NOT NULL,
  dhDatVencimento DATETIME NOT NULL,
  teDescricao VARCHAR(200) NULL DEFAULT '',
  moValor DECIMAL(15,2) NOT NULL DEFAULT 0,
  moLiquido DECIMAL(15,2) NOT NULL DEFAULT 0,
  moPendente DECIMAL(15,2) NOT NULL DEFAULT 0,
  inOrdem INT NOT NULL DEFAULT 0,
  teDocumentos_Liquidacao VARCHAR(200) NULL DEFAULT '',
  loLetras TINYINT(1) NOT NULL DEFAULT 0,
  moPago DECIMAL(15,2) NOT NULL DEFAULT 0,
  byFilial INT NOT NULL DEFAULT 0,
  dhData_Execucao DATETIME NULL,
  loPredatados TINYINT(1) NOT NULL DEFAULT 0,
  byTipo INT NOT NULL DEFAULT 0,
  inMoeda INT NOT NULL DEFAULT 0,
  nuCambio DECIMAL(15,6) NOT NULL DEFAULT 1,
  UNIQUE KEY uqCCForPendentes_Documento (teDocTipo, inDocNumero, byFilial)
);

CREATE TABLE IF NOT EXISTS tbFornecedores (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teNome VARCHAR(100) NOT NULL,
  teContribuinte VARCHAR(20) NULL DEFAULT '',
  teMorada VARCHAR(200) NULL DEFAULT '',
  teCodigo_Postal VARCHAR(20) NULL DEFAULT '',
  teLocalidade VARCHAR(100) NULL DEFAULT '',
  tePais VARCHAR(5) NULL DEFAULT 'PT',
  teTelefone VARCHAR(30) NULL DEFAULT '',
  teTelemovel VARCHAR(30) NULL DEFAULT '',
  teEmail VARCHAR(100) NULL DEFAULT '',
  byMercado_Tipo INT NOT NULL DEFAULT 0,
  loInactivo TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbArmazens_Fornecedores_Internos (
  byArmazem INT NOT NULL,
  inFornecedor INT NOT NULL,
  PRIMARY KEY (byArmazem, inFornecedor)
);

CREATE TABLE IF NOT EXISTS tbCompras_Cabecalhos (
  teDocumento_Tipo VARCHAR(10) NOT NULL,
  inDocumento_Numero INT NOT NULL,
  inFornecedor INT NOT NULL DEFAULT 0,
  teNome VARCHAR(100) NULL DEFAULT '',
  teContribuinte VARCHAR(100) NULL DEFAULT '',
  teMorada VARCHAR(100) NULL DEFAULT '',
  teCodigo_Postal VARCHAR(100) NULL DEFAULT '',
  teMatricula VARCHAR(100) NULL DEFAULT '',
  dhData_Emissao DATETIME NOT NULL,
  dhData_Vencimento DATETIME NULL,
  dhData_Execucao DATETIME NULL,
  dhData_Alteracao DATETIME NULL,
  byCondicao_Pagamento INT NOT NULL DEFAULT 0,
  moTotal_Mercadoria DECIMAL(15,2) NOT NULL DEFAULT 0,
  moTotal_Liquido DECIMAL(15,2) NOT NULL DEFAULT 0,
  byFilial INT NOT NULL DEFAULT 0,
  byArmazem INT NOT NULL DEFAULT 0,
  byTipo INT NOT NULL DEFAULT 0,
  byOperador INT NOT NULL DEFAULT 0,
  teSerie VARCHAR(100) NULL DEFAULT '',
  teCodigo_Unico VARCHAR(100) NULL DEFAULT '',
  teDocumento_Fornecedor VARCHAR(100) NULL DEFAULT '',
  inExportacao INT NOT NULL DEFAULT 0,
  inEstado INT NOT NULL DEFAULT 0,
  loFaturado TINYINT(1) NOT NULL DEFAULT 0,
  inFecho_Numero INT NOT NULL DEFAULT 0,
  teFecho_Tipo VARCHAR(100) NULL DEFAULT '',
  teUrl_Encomenda VARCHAR(500) NULL DEFAULT '',
  inNumero_Giaf INT NOT NULL DEFAULT 0,
  PRIMARY KEY (teDocumento_Tipo, inDocumento_Numero)
);

CREATE TABLE IF NOT EXISTS tbCompras_Linhas (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDocumento_Tipo VARCHAR(100) NULL DEFAULT '',
  inDocumento_Numero INT NOT NULL DEFAULT 0,
  byOperador INT NOT NULL DEFAULT 0,
  byFilial INT NOT NULL DEFAULT 0,
  byArmazem INT NOT NULL DEFAULT 0,
  inArtigo INT NOT NULL DEFAULT 0,
  teArtigo_Codigo VARCHAR(100) NULL DEFAULT '',
  teReferencia VARCHAR(100) NULL DEFAULT '',
  teDescricao VARCHAR(200) NULL DEFAULT '',
  teUnidade VARCHAR(100) NULL DEFAULT '',
  nuQuantidade DECIMAL(15,4) NOT NULL DEFAULT 0,
  nuDesconto_Linha_Percentagem DECIMAL(15,4) NOT NULL DEFAULT 0,
  nuDesconto_Percentagem DECIMAL(15,4) NOT NULL DEFAULT 0,
  nuDesconto_Linha_Primeiro_Percentagem DECIMAL(15,4) NOT NULL DEFAULT 0,
  nuIva_Taxa DECIMAL(15,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Bruto DECIMAL(15,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Descontado DECIMAL(15,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Liquido DECIMAL(15,4) NOT NULL DEFAULT 0,
  moPreco_Total_Bruto DECIMAL(15,4) NOT NULL DEFAULT 0,
  moPreco_Total_Descontado DECIMAL(15,4) NOT NULL DEFAULT 0,
  moPreco_Total_Liquido DECIMAL(15,4) NOT NULL DEFAULT 0,
  moDesconto_Linha_Unitario_Valor DECIMAL(15,4) NOT NULL DEFAULT 0,
  moDesconto_Linha_Total_Valor DECIMAL(15,4) NOT NULL DEFAULT 0,
  moDesconto_Total_Valor DECIMAL(15,4) NOT NULL DEFAULT 0,
  moIva_Unitario_Valor DECIMAL(15,4) NOT NULL DEFAULT 0,
  moIva_Total_Valor DECIMAL(15,4) NOT NULL DEFAULT 0,
  moPreco_Medio DECIMAL(15,4) NOT NULL DEFAULT 0,
  dhData DATETIME NULL,
  dhData_Execucao DATETIME NULL,
  dhData_Hora DATETIME NULL,
  teComplementar_Referencia VARCHAR(100) NULL DEFAULT '',
  tePosicao VARCHAR(100) NULL DEFAULT '',
  inEntidade INT NOT NULL DEFAULT 0,
  teVenda_Tipo VARCHAR(100) NULL DEFAULT '',
  inVenda_Numero INT NOT NULL DEFAULT 0,
  byVenda_Tipo INT NOT NULL DEFAULT 0,
  teGuia_Tipo VARCHAR(100) NULL DEFAULT '',
  inGuia_Numero INT NOT NULL DEFAULT 0,
  inGuia_Codigo INT NOT NULL DEFAULT 0,
  teEncomenda_Tipo VARCHAR(100) NULL DEFAULT '',
  inEncomenda_Numero INT NOT NULL DEFAULT 0,
  inEncomenda_Codigo INT NOT NULL DEFAULT 0,
  loDocumento_Entrada TINYINT(1) NOT NULL DEFAULT 0,
  loDocumento_Saida TINYINT(1) NOT NULL DEFAULT 0,
  loGuia_Entrada TINYINT(1) NOT NULL DEFAULT 0,
  loGuia_Saida TINYINT(1) NOT NULL DEFAULT 0,
  loEncomenda_Entrada TINYINT(1) NOT NULL DEFAULT 0,
  loEncomenda_Saida TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbCompras_Encomendas_Linhas (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teEncomenda_Tipo VARCHAR(100) NULL DEFAULT '',
  inEncomenda_Numero INT NOT NULL DEFAULT 0,
  byOperador INT NOT NULL DEFAULT 0,
  byFilial INT NOT NULL DEFAULT 0,
  byArmazem INT NOT NULL DEFAULT 0,
  inArtigo INT NOT NULL DEFAULT 0,
  teArtigo_Codigo VARCHAR(100) NULL DEFAULT '',
  teReferencia VARCHAR(100) NULL DEFAULT '',
  teDescricao VARCHAR(200) NULL DEFAULT '',
  teUnidade VARCHAR(100) NULL DEFAULT '',
  nuQuantidade DECIMAL(15,4) NOT NULL DEFAULT 0,
  nuDesconto_Linha_Percentagem DECIMAL(15,4) NOT NULL DEFAULT 0,
  nuDesconto_Percentagem DECIMAL(15,4) NOT NULL DEFAULT 0,
  nuDesconto_Linha_Primeiro_Percentagem DECIMAL(15,4) NOT NULL DEFAULT 0,
  nuIva_Taxa DECIMAL(15,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Bruto DECIMAL(15,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Descontado DECIMAL(15,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Liquido DECIMAL(15,4) NOT NULL DEFAULT 0,
  moPreco_Total_Bruto DECIMAL(15,4) NOT NULL DEFAULT 0,
  moPreco_Total_Descontado DECIMAL(15,4) NOT NULL DEFAULT 0,
  moPreco_Total_Liquido DECIMAL(15,4) NOT NULL DEFAULT 0,
  moDesconto_Linha_Unitario_Valor DECIMAL(15,4) NOT NULL DEFAULT 0,
  moDesconto_Linha_Total_Valor DECIMAL(15,4) NOT NULL DEFAULT 0,
  moDesconto_Total_Valor DECIMAL(15,4) NOT NULL DEFAULT 0,
  moIva_Unitario_Valor DECIMAL(15,4) NOT NULL DEFAULT 0,
  moIva_Total_Valor DECIMAL(15,4) NOT NULL DEFAULT 0,
  moPreco_Medio DECIMAL(15,4) NOT NULL DEFAULT 0,
  dhData DATETIME NULL,
  dhData_Execucao DATETIME NULL,
  dhData_Hora DATETIME NULL,
  teDocumento_Tipo VARCHAR(100) NULL DEFAULT '',
  inDocumento_Codigo INT NOT NULL DEFAULT 0,
  inDocumento_Numero INT NOT NULL DEFAULT 0,
  teGuia_Tipo VARCHAR(100) NULL DEFAULT '',
  inGuia_Numero INT NOT NULL DEFAULT 0,
  inGuia_Codigo INT NOT NULL DEFAULT 0,
  teComplementar_Referencia VARCHAR(100) NULL DEFAULT '',
  tePosicao VARCHAR(100) NULL DEFAULT '',
  inEntidade INT NOT NULL DEFAULT 0,
  loEncomenda_Entrada TINYINT(1) NOT NULL DEFAULT 0,
  loEncomenda_Saida TINYINT(1) NOT NULL DEFAULT 0,
  teVenda_Tipo VARCHAR(100) NULL DEFAULT '',
  inVenda_Numero INT NOT NULL DEFAULT 0,
  byVenda_Tipo INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbCompras_Guias_Linhas (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teGuia_Tipo VARCHAR(100) NULL DEFAULT '',
  inGuia_Numero INT NOT NULL DEFAULT 0,
  byOperador INT NOT NULL DEFAULT 0,
  byFilial INT NOT NULL DEFAULT 0,
  byArmazem INT NOT NULL DEFAULT 0,
  inArtigo INT NOT NULL DEFAULT 0,
  teArtigo_Codigo VARCHAR(100) NULL DEFAULT '',
  teReferencia VARCHAR(100) NULL DEFAULT '',
  teDescricao VARCHAR(200) NULL DEFAULT '',
  teUnidade VARCHAR(100) NULL DEFAULT '',
  nuQuantidade DECIMAL(15,4) NOT NULL DEFAULT 0,
  nuDesconto_Linha_Percentagem DECIMAL(15,4) NOT NULL DEFAULT 0,
  nuDesconto_Percentagem DECIMAL(15,4) NOT NULL DEFAULT 0,
  nuDesconto_Linha_Primeiro_Percentagem DECIMAL(15,4) NOT NULL DEFAULT 0,
  nuIva_Taxa DECIMAL(15,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Bruto DECIMAL(15,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Descontado DECIMAL(15,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Liquido DECIMAL(15,4) NOT NULL DEFAULT 0,
  moPreco_Total_Bruto DECIMAL(15,4) NOT NULL DEFAULT 0,
  moPreco_Total_Descontado DECIMAL(15,4) NOT NULL DEFAULT 0,
  moPreco_Total_Liquido DECIMAL(15,4) NOT NULL DEFAULT 0,
  moDesconto_Linha_Unitario_Valor DECIMAL(15,4) NOT NULL DEFAULT 0,
  moDesconto_Linha_Total_Valor DECIMAL(15,4) NOT NULL DEFAULT 0,
  moDesconto_Total_Valor DECIMAL(15,4) NOT NULL DEFAULT 0,
  moIva_Unitario_Valor DECIMAL(15,4) NOT NULL DEFAULT 0,
  moIva_Total_Valor DECIMAL(15,4) NOT NULL DEFAULT 0,
  moPreco_Medio DECIMAL(15,4) NOT NULL DEFAULT 0,
  dhData DATETIME NULL,
  dhData_Execucao DATETIME NULL,
  dhData_Hora DATETIME NULL,
  teComplementar_Referencia VARCHAR(100) NULL DEFAULT '',
  tePosicao VARCHAR(100) NULL DEFAULT '',
  inEntidade INT NOT NULL DEFAULT 0,
  teVenda_Tipo VARCHAR(100) NULL DEFAULT '',
  inVenda_Numero INT NOT NULL DEFAULT 0,
  byVenda_Tipo INT NOT NULL DEFAULT 0,
  teDocumento_Tipo VARCHAR(100) NULL DEFAULT '',
  inDocumento_Numero INT NOT NULL DEFAULT 0,
  inDocumento_Codigo INT NOT NULL DEFAULT 0,
  teEncomenda_Tipo VARCHAR(100) NULL DEFAULT '',
  inEncomenda_Numero INT NOT NULL DEFAULT 0,
  inEncomenda_Codigo INT NOT NULL DEFAULT 0,
  loGuia_Entrada TINYINT(1) NOT NULL DEFAULT 0,
  loGuia_Saida TINYINT(1) NOT NULL DEFAULT 0,
  loEncomenda_Entrada TINYINT(1) NOT NULL DEFAULT 0,
  loEncomenda_Saida TINYINT(1) NOT NULL DEFAULT 0
);

-- Third wave, helper w6: src/GestocSistema (scopes, companies, operators, operator profiles), src/OfiMaster,
-- src/Vendas, src/WsStocks, src/BravaTro, src/Notificacoes, src/MonitorGuias.
CREATE TABLE IF NOT EXISTS tbAmbitos (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbEmpresas (
  byCodigo SMALLINT NOT NULL PRIMARY KEY,
  teDesignacao_Primeira VARCHAR(150) NOT NULL,
  tePrefixo VARCHAR(10) NULL,
  teContribuinte VARCHAR(20) NULL,
  teMorada VARCHAR(150) NULL,
  teLocalidade VARCHAR(100) NULL,
  teCodigo_Postal VARCHAR(20) NULL,
  teTelefone VARCHAR(30) NULL,
  byArmazem SMALLINT NOT NULL DEFAULT 0,
  teLigacao_Externa VARCHAR(50) NULL,
  loDocumento_Controla_Credito TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbOperadores (
  byNumero SMALLINT NOT NULL PRIMARY KEY,
  byCodigo SMALLINT NOT NULL DEFAULT 0,
  teNome VARCHAR(50) NOT NULL,
  teSenha VARCHAR(50) NOT NULL DEFAULT '',
  teChave VARCHAR(50) NULL,
  teMail VARCHAR(100) NULL,
  inFuncionario INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbOperadores_Perfil (
  byCodigo SMALLINT NOT NULL PRIMARY KEY,
  teDescricao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbNotificacoes (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teNome VARCHAR(100) NOT NULL,
  teFuncionarios VARCHAR(500) NOT NULL DEFAULT '',
  teGrupos VARCHAR(500) NOT NULL DEFAULT '',
  teEmail_Geral VARCHAR(1000) NOT NULL DEFAULT '',
  loHtml TINYINT(1) NOT NULL DEFAULT 0,
  teModelo_Html VARCHAR(50) NOT NULL DEFAULT '',
  loActiva TINYINT(1) NOT NULL DEFAULT 1
);

-- The lines that an integration document (src/BravaTro) brought into each sales or purchase lines table (teTabela).
CREATE TABLE IF NOT EXISTS tbIntegracao_Documentos (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teTabela VARCHAR(30) NOT NULL,
  teDocumento_Tipo_Integracao VARCHAR(10) NOT NULL,
  inDocumento_Numero_Integracao INT NOT NULL,
  teDocumento_Tipo VARCHAR(10) NOT NULL,
  inDocumento_Numero INT NOT NULL,
  inLinha INT NOT NULL
);

-- Workshops portal V2 (src/PortalOficinasV2): quote requests made in the portal
CREATE TABLE IF NOT EXISTS tbWeb_Orcamentos (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  IdCliente INT NOT NULL,
  Matricula VARCHAR(20) NOT NULL,
  Descricao VARCHAR(1000) NULL,
  Data DATETIME NOT NULL,
  IdEstado INT NOT NULL DEFAULT 0,
  UtilizadorCriacao VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbWeb_Orcamentos_Linhas (
  teDocumento_Tipo VARCHAR(10) NOT NULL,
  inDocumento_Numero INT NOT NULL,
  inLinha INT NOT NULL,
  dhData DATETIME NOT NULL,
  PRIMARY KEY (teDocumento_Tipo, inDocumento_Numero, inLinha)
);

-- GestocOnline / ZensazoOnline (helper w3): the prospecting checklist of each contact.
CREATE TABLE IF NOT EXISTS tbContactos_Prospecao (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inContacto INT NOT NULL,
  inOrdem INT NOT NULL DEFAULT 0,
  teCondicao VARCHAR(150) NOT NULL,
  loEstado TINYINT(1) NOT NULL DEFAULT 0,
  teObservacoes VARCHAR(500) NULL
);

-- Group Z1 (sales documents): temporary headers and lines, order and delivery-note lines.
CREATE TABLE IF NOT EXISTS tbVendas_Cabecalhos_Temp (
  teDocumento_Tipo VARCHAR(10) NOT NULL,
  inDocumento_Numero INT NOT NULL,
  byTipo INT NOT NULL DEFAULT 0,
  byOperador INT NOT NULL DEFAULT 0,
  byFilial INT NOT NULL DEFAULT 0,
  inEntidade INT NOT NULL DEFAULT 0,
  dhData DATETIME NOT NULL,
  loAlterado TINYINT(1) NOT NULL DEFAULT 0,
  teAssinatura VARCHAR(200) NULL,
  inMesa INT NOT NULL DEFAULT 0,
  moTotal_Liquido DECIMAL(14,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (teDocumento_Tipo, inDocumento_Numero)
);

CREATE TABLE IF NOT EXISTS tbVendas_Linhas_Temp (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  teDocumento_Tipo VARCHAR(10) NOT NULL,
  inDocumento_Numero INT NOT NULL,
  inArtigo INT NULL,
  teReferencia VARCHAR(50) NULL,
  teDescricao VARCHAR(150) NULL,
  nuQuantidade DECIMAL(14,3) NOT NULL DEFAULT 0,
  moPreco_Unitario DECIMAL(14,4) NOT NULL DEFAULT 0,
  moTotal_Liquido DECIMAL(14,2) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbVendas_Encomendas_Linhas (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inArtigo INT NOT NULL DEFAULT 0,
  byArmazem INT NOT NULL DEFAULT 0,
  inNumero_Linha INT NOT NULL DEFAULT 0,
  loEncomenda_Entrada TINYINT(1) NOT NULL DEFAULT 0,
  loEncomenda_Saida TINYINT(1) NOT NULL DEFAULT 0,
  nuQuantidade DECIMAL(14,3) NOT NULL DEFAULT 0,
  teEncomenda_Tipo VARCHAR(100) NULL,
  byCompras_Tipo INT NOT NULL DEFAULT 0,
  byFilial INT NOT NULL DEFAULT 0,
  byIntegracao_Tipo INT NOT NULL DEFAULT 0,
  byOperador INT NOT NULL DEFAULT 0,
  byPosto_Integrador INT NOT NULL DEFAULT 0,
  byVendedor INT NOT NULL DEFAULT 0,
  dhData DATETIME NULL,
  dhData_Execucao DATETIME NULL,
  dhData_Hora DATETIME NULL,
  inCentro INT NOT NULL DEFAULT 0,
  inCompra_Fornecedor INT NOT NULL DEFAULT 0,
  inCompra_Numero INT NOT NULL DEFAULT 0,
  inCompras_Codigo INT NOT NULL DEFAULT 0,
  inDocumento_Codigo INT NOT NULL DEFAULT 0,
  inDocumento_Numero INT NOT NULL DEFAULT 0,
  inEncomenda_Codigo INT NOT NULL DEFAULT 0,
  inEncomenda_Numero INT NOT NULL DEFAULT 0,
  inEntidade INT NOT NULL DEFAULT 0,
  inEquivalencia_Externa INT NOT NULL DEFAULT 0,
  inEstado INT NOT NULL DEFAULT 0,
  inFuncionario INT NOT NULL DEFAULT 0,
  inGuia_Codigo INT NOT NULL DEFAULT 0,
  inGuia_Numero INT NOT NULL DEFAULT 0,
  inMotivo_Isencao INT NOT NULL DEFAULT 0,
  inProduzido INT NOT NULL DEFAULT 0,
  inViatura INT NOT NULL DEFAULT 0,
  loAcumulacao TINYINT(1) NOT NULL DEFAULT 0,
  loComprado TINYINT(1) NOT NULL DEFAULT 0,
  loDocumento_Entrada TINYINT(1) NOT NULL DEFAULT 0,
  loDocumento_Saida TINYINT(1) NOT NULL DEFAULT 0,
  loEnviado TINYINT(1) NOT NULL DEFAULT 0,
  loGenerico TINYINT(1) NOT NULL DEFAULT 0,
  loGuia_Entrada TINYINT(1) NOT NULL DEFAULT 0,
  loGuia_Saida TINYINT(1) NOT NULL DEFAULT 0,
  loIntegrado TINYINT(1) NOT NULL DEFAULT 0,
  loMovimentou_Stock TINYINT(1) NOT NULL DEFAULT 0,
  loNumero_Serie TINYINT(1) NOT NULL DEFAULT 0,
  loProducao TINYINT(1) NOT NULL DEFAULT 0,
  loRequisitar TINYINT(1) NOT NULL DEFAULT 0,
  loSeparados TINYINT(1) NOT NULL DEFAULT 0,
  loServico_Externo TINYINT(1) NOT NULL DEFAULT 0,
  loServico_Interno TINYINT(1) NOT NULL DEFAULT 0,
  loStock TINYINT(1) NOT NULL DEFAULT 0,
  moCompra_Preco DECIMAL(14,4) NOT NULL DEFAULT 0,
  moDesconto_Comercial_Total_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moDesconto_Comercial_Unitario_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moDesconto_Linha_Total_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moDesconto_Linha_Unitario_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moDesconto_Total_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moDesconto_Unitario_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moIva_Total_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moIva_Unitario_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Medio DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Total_Bruto DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Total_Descontado DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Total_Descontado_Com_Iva DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Total_Liquido DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Bruto DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Bruto_Com_Iva DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Bruto_Real DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Bruto_Unico DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Descontado DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Liquido DECIMAL(14,4) NOT NULL DEFAULT 0,
  moRetencao DECIMAL(14,4) NOT NULL DEFAULT 0,
  nuAltura DOUBLE NOT NULL DEFAULT 0,
  nuCompra_Desconto DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Comercial_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Linha_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Linha_Primeiro_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Linha_Proposta_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Linha_Quarto_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Linha_Quinto_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Linha_Segundo_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Linha_Terceiro_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuIva_Taxa DOUBLE NOT NULL DEFAULT 0,
  nuLargura DOUBLE NOT NULL DEFAULT 0,
  nuRetencao_Taxa DOUBLE NOT NULL DEFAULT 0,
  nuSeparados_Quantidade DOUBLE NOT NULL DEFAULT 0,
  nuTempo DOUBLE NOT NULL DEFAULT 0,
  teArtigo_Codigo VARCHAR(100) NULL,
  teComplementar_Marca VARCHAR(100) NULL,
  teComplementar_Referencia VARCHAR(100) NULL,
  teComplementar_Serie VARCHAR(100) NULL,
  teCompra_Tipo VARCHAR(100) NULL,
  teDescricao VARCHAR(250) NULL,
  teDocumento_Tipo VARCHAR(100) NULL,
  teGuia_Tipo VARCHAR(100) NULL,
  tePosicao VARCHAR(100) NULL,
  teProcesso VARCHAR(100) NULL,
  teReferencia VARCHAR(100) NULL,
  teReferencia_Fornecedor VARCHAR(100) NULL,
  teRequisicao VARCHAR(100) NULL,
  teTempos VARCHAR(100) NULL,
  teUnidade VARCHAR(100) NULL,
  moTotal_Liquido DECIMAL(14,4) NOT NULL DEFAULT 0,
  teObservacoes VARCHAR(500) NULL,
  loRecolhida TINYINT(1) NOT NULL DEFAULT 0,
  dhData_Recolha DATETIME NULL,
  inOperador_Recolha INT NOT NULL DEFAULT 0,
  teFornecedor VARCHAR(100) NULL,
  loFornecedor_Externo TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbVendas_Guias_Linhas (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inArtigo INT NOT NULL DEFAULT 0,
  byArmazem INT NOT NULL DEFAULT 0,
  inEncomenda_Codigo INT NOT NULL DEFAULT 0,
  inEncomenda_Numero INT NOT NULL DEFAULT 0,
  inGuia_Numero INT NOT NULL DEFAULT 0,
  inNumero_Linha INT NOT NULL DEFAULT 0,
  loEncomenda_Entrada TINYINT(1) NOT NULL DEFAULT 0,
  loEncomenda_Saida TINYINT(1) NOT NULL DEFAULT 0,
  loGuia_Entrada TINYINT(1) NOT NULL DEFAULT 0,
  loGuia_Saida TINYINT(1) NOT NULL DEFAULT 0,
  nuQuantidade DECIMAL(14,3) NOT NULL DEFAULT 0,
  teEncomenda_Tipo VARCHAR(100) NULL,
  teGuia_Tipo VARCHAR(100) NULL,
  byCompras_Tipo INT NOT NULL DEFAULT 0,
  byFilial INT NOT NULL DEFAULT 0,
  byIntegracao_Tipo INT NOT NULL DEFAULT 0,
  byOperador INT NOT NULL DEFAULT 0,
  byPosto_Integrador INT NOT NULL DEFAULT 0,
  byVendedor INT NOT NULL DEFAULT 0,
  dhData DATETIME NULL,
  dhData_Execucao DATETIME NULL,
  dhData_Hora DATETIME NULL,
  inCentro INT NOT NULL DEFAULT 0,
  inCompra_Fornecedor INT NOT NULL DEFAULT 0,
  inCompra_Numero INT NOT NULL DEFAULT 0,
  inCompras_Codigo INT NOT NULL DEFAULT 0,
  inDocumento_Codigo INT NOT NULL DEFAULT 0,
  inDocumento_Numero INT NOT NULL DEFAULT 0,
  inEntidade INT NOT NULL DEFAULT 0,
  inEquivalencia_Externa INT NOT NULL DEFAULT 0,
  inEstado INT NOT NULL DEFAULT 0,
  inFuncionario INT NOT NULL DEFAULT 0,
  inGuia_Codigo INT NOT NULL DEFAULT 0,
  inMotivo_Isencao INT NOT NULL DEFAULT 0,
  inProduzido INT NOT NULL DEFAULT 0,
  inViatura INT NOT NULL DEFAULT 0,
  loAcumulacao TINYINT(1) NOT NULL DEFAULT 0,
  loComprado TINYINT(1) NOT NULL DEFAULT 0,
  loDocumento_Entrada TINYINT(1) NOT NULL DEFAULT 0,
  loDocumento_Saida TINYINT(1) NOT NULL DEFAULT 0,
  loEnviado TINYINT(1) NOT NULL DEFAULT 0,
  loGenerico TINYINT(1) NOT NULL DEFAULT 0,
  loIntegrado TINYINT(1) NOT NULL DEFAULT 0,
  loMovimentou_Stock TINYINT(1) NOT NULL DEFAULT 0,
  loNumero_Serie TINYINT(1) NOT NULL DEFAULT 0,
  loProducao TINYINT(1) NOT NULL DEFAULT 0,
  loRequisitar TINYINT(1) NOT NULL DEFAULT 0,
  loSeparados TINYINT(1) NOT NULL DEFAULT 0,
  loServico_Externo TINYINT(1) NOT NULL DEFAULT 0,
  loServico_Interno TINYINT(1) NOT NULL DEFAULT 0,
  loStock TINYINT(1) NOT NULL DEFAULT 0,
  moCompra_Preco DECIMAL(14,4) NOT NULL DEFAULT 0,
  moDesconto_Comercial_Total_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moDesconto_Comercial_Unitario_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moDesconto_Linha_Total_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moDesconto_Linha_Unitario_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moDesconto_Total_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moDesconto_Unitario_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moIva_Total_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moIva_Unitario_Valor DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Medio DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Total_Bruto DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Total_Descontado DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Total_Descontado_Com_Iva DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Total_Liquido DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Bruto DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Bruto_Com_Iva DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Bruto_Real DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Bruto_Unico DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Descontado DECIMAL(14,4) NOT NULL DEFAULT 0,
  moPreco_Unitario_Liquido DECIMAL(14,4) NOT NULL DEFAULT 0,
  moRetencao DECIMAL(14,4) NOT NULL DEFAULT 0,
  nuAltura DOUBLE NOT NULL DEFAULT 0,
  nuCompra_Desconto DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Comercial_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Linha_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Linha_Primeiro_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Linha_Proposta_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Linha_Quarto_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Linha_Quinto_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Linha_Segundo_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Linha_Terceiro_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuDesconto_Percentagem DOUBLE NOT NULL DEFAULT 0,
  nuIva_Taxa DOUBLE NOT NULL DEFAULT 0,
  nuLargura DOUBLE NOT NULL DEFAULT 0,
  nuRetencao_Taxa DOUBLE NOT NULL DEFAULT 0,
  nuSeparados_Quantidade DOUBLE NOT NULL DEFAULT 0,
  nuTempo DOUBLE NOT NULL DEFAULT 0,
  teArtigo_Codigo VARCHAR(100) NULL,
  teComplementar_Marca VARCHAR(100) NULL,
  teComplementar_Referencia VARCHAR(100) NULL,
  teComplementar_Serie VARCHAR(100) NULL,
  teCompra_Tipo VARCHAR(100) NULL,
  teDescricao VARCHAR(250) NULL,
  teDocumento_Tipo VARCHAR(100) NULL,
  tePosicao VARCHAR(100) NULL,
  teProcesso VARCHAR(100) NULL,
  teReferencia VARCHAR(100) NULL,
  teReferencia_Fornecedor VARCHAR(100) NULL,
  teRequisicao VARCHAR(100) NULL,
  teTempos VARCHAR(100) NULL,
  teUnidade VARCHAR(100) NULL,
  moTotal_Liquido DECIMAL(14,4) NOT NULL DEFAULT 0,
  teObservacoes VARCHAR(500) NULL,
  loRecolhida TINYINT(1) NOT NULL DEFAULT 0,
  dhData_Recolha DATETIME NULL,
  inOperador_Recolha INT NOT NULL DEFAULT 0,
  teFornecedor VARCHAR(100) NULL,
  loFornecedor_Externo TINYINT(1) NOT NULL DEFAULT 0
);

-- RececaoAtiva (fourth wave, v6): check-ups and service groups/items of the active reception
CREATE TABLE IF NOT EXISTS tbWeb_CheckUpGrupos (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Designacao VARCHAR(100) NULL,
  Ativo TINYINT(1) NOT NULL DEFAULT 1
);
CREATE TABLE IF NOT EXISTS tbWeb_CheckUpItem (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  IdGrupo INT NOT NULL DEFAULT 0,
  Designacao VARCHAR(100) NULL,
  Ativo TINYINT(1) NOT NULL DEFAULT 1
);
CREATE TABLE IF NOT EXISTS tbWeb_DocumentoCheckUpcab (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  DocNumero INT NOT NULL,
  DocTipo VARCHAR(20) NOT NULL,
  Matricula VARCHAR(20) NULL,
  TextoLivre VARCHAR(1000) NULL,
  AvisosReparacao VARCHAR(1000) NULL,
  UtilizadorCriacao VARCHAR(100) NULL,
  DataCriacao DATETIME NULL,
  UtilizadorAlteracao VARCHAR(100) NULL,
  DataAlteracao DATETIME NULL,
  UNIQUE KEY (DocTipo, DocNumero)
);
CREATE TABLE IF NOT EXISTS tbWeb_DocumentoCheckUpLin (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  DocNumero INT NOT NULL,
  DocTipo VARCHAR(20) NOT NULL,
  IdCheckUpItem INT NOT NULL,
  Valor1 INT NOT NULL DEFAULT 0,
  Valor2 VARCHAR(500) NULL,
  UtilizadorCriacao VARCHAR(100) NULL,
  DataCriacao DATETIME NULL,
  UtilizadorAlteracao VARCHAR(100) NULL,
  DataAlteracao DATETIME NULL
);
CREATE TABLE IF NOT EXISTS tbWeb_ServicoGrupo (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Designacao VARCHAR(100) NULL,
  Ativo TINYINT(1) NOT NULL DEFAULT 1
);
CREATE TABLE IF NOT EXISTS tbWeb_ServicoItem (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  IdGrupo INT NOT NULL DEFAULT 0,
  Referencia VARCHAR(100) NOT NULL,
  Designacao VARCHAR(250) NULL
);
CREATE TABLE IF NOT EXISTS tbWeb_ServicoItemOR (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  DocTipo VARCHAR(20) NOT NULL,
  DocNum INT NOT NULL,
  Referencia VARCHAR(100) NOT NULL
);

-- Sucata (fourth wave, v7): scrap parts' history.

CREATE TABLE IF NOT EXISTS tbWebS_ArtigosHistorico (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inArtigo INT NOT NULL,
  teResultado VARCHAR(500) NULL,
  teUtilizador VARCHAR(50) NULL,
  dhData DATETIME NULL
);

CREATE TABLE IF NOT EXISTS tbWebS_ListagemStd (
  teCodigo VARCHAR(50) NOT NULL PRIMARY KEY
);

-- Viaturas (fourth wave, x3): the ISV and IUC brackets by cylinder capacity with their tax articles, and the
-- articles that are vehicle extras.

CREATE TABLE IF NOT EXISTS tbViaturas_ISV (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inArtigo INT NOT NULL,
  inCilindrada_Minima INT NOT NULL DEFAULT 0,
  inCilindrada_Maxima INT NOT NULL DEFAULT 0,
  moValor DECIMAL(14,4) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbViaturas_IUC (
  inCodigo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  inArtigo INT NOT NULL,
  inCilindrada_Minima INT NOT NULL DEFAULT 0,
  inCilindrada_Maxima INT NOT NULL DEFAULT 0,
  moValor DECIMAL(14,4) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS tbViaturas_Extras (
  inArtigo INT NOT NULL PRIMARY KEY
);
