SELECT inCodigo, teDescricao
FROM tbLocalidades
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@teDescricao = '' OR teDescricao = @teDescricao)
ORDER BY teDescricao
LIMIT @inicio, @numeroRegistos
