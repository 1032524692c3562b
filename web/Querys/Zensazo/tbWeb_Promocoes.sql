SELECT inCodigo, teDescricao, dhDataInicio, dhDataFim
FROM tbWeb_Promocoes
WHERE (@inRegisto = 0 OR inCodigo = @inRegisto)
  AND (@dataFim IS NULL OR dhDataInicio < DATE_ADD(@dataFim, INTERVAL 1 DAY))
  AND (@dataIni IS NULL OR dhDataFim >= @dataIni)
ORDER BY dhDataInicio, inCodigo
LIMIT @inicio, @numeroRegistos
