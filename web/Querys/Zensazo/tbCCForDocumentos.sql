SELECT teCodigo, teDescricao, byTipo, teDocumento_Fiscal, teSerie, inNumerador, teNumExterno, teFiliais_Numeradores,
       loCredito, loDebito, loFinanceiro, loPendente, loConMeiPagamento, teRequisicao_Documento, teDocumentos_Liquidacao,
       loStock_Movimenta, loStock_Entrada, loPedidos_Movimenta, loPedidos_Entrada
FROM tbCCForDocumentos
WHERE (@teCodigo = '' OR teCodigo = @teCodigo)
  AND (@consulta <> 'IntegracaoInterna' OR loIntegracao_Interna = 1)
ORDER BY teCodigo
