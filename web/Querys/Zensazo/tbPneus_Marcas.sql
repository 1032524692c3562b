SELECT inCodigo, teDescricao
FROM tbPneus_Marcas
WHERE (@id = 0 OR inCodigo = @id)
  AND (@descricao = '' OR teDescricao LIKE CONCAT('%', @descricao, '%'))
ORDER BY inCodigo
LIMIT @inicio, @numeroRegistos
