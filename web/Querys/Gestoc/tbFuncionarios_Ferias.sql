SELECT inCodigo, inFuncionario, dhInicio, dhFim, loAprovado, loRejeitado, teObservacoes
FROM tbFuncionarios_Ferias
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@excluiCodigo = 0 OR inCodigo <> @excluiCodigo)
  AND (@inFuncionario IS NULL OR @inFuncionario = 0 OR inFuncionario = @inFuncionario)
  AND (@dataFim IS NULL OR dhInicio < @dataFim)
  AND (@dataIni IS NULL OR dhFim > @dataIni)
  AND (@loAprovado IS NULL OR loAprovado = @loAprovado)
  AND (@loRejeitado IS NULL OR loRejeitado = @loRejeitado)
ORDER BY dhInicio, inCodigo
LIMIT @inicio, @numeroRegistos
