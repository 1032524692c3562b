SELECT inCodigo, inMarca, inModelo, teDescricao
FROM tbWebViaturas_Modelos_Series
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@inMarca = 0 OR inMarca = @inMarca)
  AND (@inModelo = 0 OR inModelo = @inModelo)
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
ORDER BY teDescricao, inCodigo
LIMIT @inicio, @numeroRegistos
