SELECT teMovTipo, inMovNumero, teMovNumExterno, teDescricao, teConta, teConDescricao, teEntTipo, inEntNumero, teEntNome, teComplementares,
       moDebito, moCredito, moSaldo, moNumerario, loEfectivo, dhDatEfectivacao, inAleDias, loReconciliado, inDocReconciliacao, loDebitar,
       loCaixa, loBancos, loTransferencia, loTransferido, loPagamento, loDocumentado, loDevolvido, dhData, dhData_Execucao, dhDatDocumento,
       dhDatMovimento, dhDatValor, teCabTipo, inCabNumero, teDocTipo, inDocNumero, teDevTipo, inDevNumero, byOperador, byPerfil, loLetra,
       teLetTipo, inLetNumero, inViatura, byFuncionario, inCatDias, inCCNumero, teCCTipo, byFilial, inDocDocumentacao, dhHora,
       teTransferencia_Tipo, inTransferencia_Numero, inExportacao, loInapto, inMoeda, nuCambio, nuCambio_Actual, bySeccao, teSecDescricao,
       byRubrica, teRubDescricao, byGrupo, teGruDescricao
FROM tbConMovimentos
WHERE (@teMovTipo = '' OR teMovTipo = @teMovTipo)
  AND (@inMovNumero = 0 OR inMovNumero = @inMovNumero)
  AND (@inDocNumero = 0 OR inDocNumero = @inDocNumero)
  AND (@teDocTipo = '' OR teDocTipo = @teDocTipo)
ORDER BY teMovTipo, inMovNumero
