SELECT inOrdem, teDocTipo, inDocNumero, teDocNumExterno, byTipo, dhData_Execucao, teDescricao, nmRubricaMovimento,
       moDebito, moCredito, moTotal, byFilial, byOperador_Numero
FROM tbCCOutHistorico
WHERE (@teDocTipo = '' OR teDocTipo = @teDocTipo)
  AND (@inDocNumero = 0 OR inDocNumero = @inDocNumero)
  AND (@dataIni IS NULL OR dhData_Execucao >= @dataIni)
  AND (@dataFim IS NULL OR dhData_Execucao < DATE_ADD(@dataFim, INTERVAL 1 DAY))
  AND (@byFilial = 0 OR byFilial = @byFilial)
  AND (@byOperador = 0 OR byOperador_Numero = @byOperador)
ORDER BY dhData_Execucao DESC, inOrdem DESC
LIMIT @inicio, @numeroRegistos
