SELECT inCodigo, teDescricao
FROM tbCodigos_Postais
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@teDescricao = '' OR teDescricao = @teDescricao)
ORDER BY teDescricao
LIMIT @inicio, @numeroRegistos
