SELECT inCodigo, teDescricao
FROM tbViaturas_Marcas
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
ORDER BY teDescricao, inCodigo
LIMIT @inicio, @numeroRegistos
