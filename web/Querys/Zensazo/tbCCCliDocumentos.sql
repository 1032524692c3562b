SELECT teCodigo, teDescricao, byTipo, byProcesso, teTipo_Conta, teDocumento_Fiscal, teSerie, inNumerador, teNumExterno,
       teFiliais_Numeradores, loCredito, loDebito, loFinanceiro, loPendente, loCredito_Limite, loConMeiPagamento, loAssinatura,
       teRequisicao_Documento, teDocumentos_Liquidacao, loStock_Movimenta, loStock_Entrada, loRequisicoes_Movimenta,
       loRequisicoes_Entrada, teLocal_Carga, teLocal_Descarga, meMensagem, loMensagem_Imprime, meRosto, meGarantia,
       inRubrica_Mercadorias, loTransporte_Imprime
FROM tbCCCliDocumentos
WHERE (@teCodigo = '' OR teCodigo = @teCodigo)
  AND (@consulta <> 'IntegracaoInterna' OR loIntegracao_Interna = 1)
ORDER BY teCodigo
