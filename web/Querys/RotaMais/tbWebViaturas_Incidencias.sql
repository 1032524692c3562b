SELECT inCodigo, teMatricula, inMotivo, byOperador, dhData, teObservacoes
FROM tbWebViaturas_Incidencias
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@inMotivo = 0 OR inMotivo = @inMotivo)
  AND (@teMatricula = '' OR teMatricula = @teMatricula)
  AND (@dataIni IS NULL OR dhData >= DATE(@dataIni))
  AND (@dataFim IS NULL OR dhData < DATE(@dataFim) + INTERVAL 1 DAY)
ORDER BY dhData DESC, inCodigo DESC
LIMIT @inicio, @numeroRegistos
