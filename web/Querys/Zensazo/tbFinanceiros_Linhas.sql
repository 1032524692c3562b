SELECT inCodigo, inLinha, teCabecalho_Tipo, inCabecalho_Numero, dhCabecalho_Data, teDocumento_Tipo, inDocumento_Numero,
       dhDocumento_Emissao, dhDocumento_Vencimento, byDocumento_Condicao_Pagamento, teEntidade_Tipo, inEntidade_Numero,
       teEntidade_Nome, teDescricao, inRubrica, inFuncionario_Numero, teTelefone, teViatura, moPagar, moReceber, nuIva_Taxa,
       moReceber_Iva_Valor, moReceber_Liquido, moPagar_Iva_Valor, moPagar_Liquido, byOperador, loContrapartida, loImpressao,
       byFilial, inExportacao, inCentro_Custo
FROM tbFinanceiros_Linhas
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@inLinha = 0 OR inLinha = @inLinha)
  AND (@teCabecalho_Tipo = '' OR teCabecalho_Tipo = @teCabecalho_Tipo)
  AND (@inCabecalho_Numero = 0 OR inCabecalho_Numero = @inCabecalho_Numero)
ORDER BY inCodigo, inLinha
