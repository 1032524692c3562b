SELECT inCodigo, teMatricula, byOperador, dhData, nuLitros, moValor, inQuilometros
FROM tbWebViaturas_Combustivel
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@teMatricula = '' OR teMatricula = @teMatricula)
  AND (@byOperador = 0 OR byOperador = @byOperador)
  AND (@dataIni IS NULL OR dhData >= DATE(@dataIni))
  AND (@dataFim IS NULL OR dhData < DATE(@dataFim) + INTERVAL 1 DAY)
ORDER BY dhData DESC, inCodigo DESC
LIMIT @inicio, @numeroRegistos
