SELECT inCodigo, teDescricao, inMarca, dhDataInicio, dhDataFim
FROM tbWeb_Campanhas
WHERE (@inRegisto = 0 OR inCodigo = @inRegisto)
  AND (@inMarca = 0 OR inMarca = @inMarca)
  AND (@dataIni IS NULL OR dhDataInicio >= @dataIni)
  AND (@dataFim IS NULL OR dhDataFim < DATE_ADD(@dataFim, INTERVAL 1 DAY))
  AND (@entreDatas IS NULL OR (dhDataInicio < DATE_ADD(@entreDatas, INTERVAL 1 DAY) AND dhDataFim >= @entreDatas))
ORDER BY dhDataInicio, inCodigo
LIMIT @inicio, @numeroRegistos
