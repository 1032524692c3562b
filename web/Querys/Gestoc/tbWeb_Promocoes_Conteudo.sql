SELECT inCodigo, inPromocao, teCaminho
FROM tbWeb_Promocoes_Conteudo
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@inPromocao = 0 OR inPromocao = @inPromocao)
ORDER BY inPromocao, inCodigo
