SELECT byCodigo, teDescricao
FROM tbZonas
WHERE (@byCodigo = 0 OR byCodigo = @byCodigo)
  AND (@descricao = '' OR teDescricao LIKE CONCAT('%', @descricao, '%'))
ORDER BY byCodigo
LIMIT @inicio, @numeroRegistos
