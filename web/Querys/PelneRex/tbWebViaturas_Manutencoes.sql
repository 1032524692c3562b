SELECT inCodigo, teMatricula, dhData, teDescricao, moValor, inQuilometros
FROM tbWebViaturas_Manutencoes
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@teMatricula = '' OR teMatricula = @teMatricula)
  AND (@dataIni IS NULL OR dhData >= DATE(@dataIni))
  AND (@dataFim IS NULL OR dhData < DATE(@dataFim) + INTERVAL 1 DAY)
ORDER BY dhData DESC, inCodigo DESC
LIMIT @inicio, @numeroRegistos
