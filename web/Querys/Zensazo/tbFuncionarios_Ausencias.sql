SELECT a.inCodigo, a.inFuncionario, a.inMotivo, m.teDescricao AS teMotivo, a.dhData_Inicio, a.dhData_Fim, a.teObservacoes,
       a.loAprovado, a.loRejeitado
FROM tbFuncionarios_Ausencias a
LEFT JOIN tbFuncionarios_Ausencias_Motivos m ON m.inCodigo = a.inMotivo
WHERE (@inCodigo = 0 OR a.inCodigo = @inCodigo)
  AND (@excluiCodigo = 0 OR a.inCodigo <> @excluiCodigo)
  AND (@inFuncionario = 0 OR a.inFuncionario = @inFuncionario)
  AND (@inMotivo = 0 OR a.inMotivo = @inMotivo)
  AND (@dataFim IS NULL OR a.dhData_Inicio < @dataFim)
  AND (@dataInicio IS NULL OR a.dhData_Fim > @dataInicio)
  AND (@loAprovado IS NULL OR a.loAprovado = @loAprovado)
  AND (@loRejeitado IS NULL OR a.loRejeitado = @loRejeitado)
ORDER BY a.dhData_Inicio, a.inCodigo
LIMIT @inicio, @numeroRegistos
