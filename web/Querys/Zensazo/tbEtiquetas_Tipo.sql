SELECT byCodigo, teDescricao
FROM tbEtiquetas_Tipo
WHERE (@id = 0 OR byCodigo = @id)
  AND (@descricao = '' OR teDescricao LIKE CONCAT('%', @descricao, '%'))
ORDER BY byCodigo
LIMIT @inicio, @numeroRegistos
