SELECT inCodigo, inMarca, teDescricao
FROM tbViaturas_Modelos
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
  AND (@inMarca = 0 OR inMarca = @inMarca)
ORDER BY teDescricao, inCodigo
LIMIT @inicio, @numeroRegistos
