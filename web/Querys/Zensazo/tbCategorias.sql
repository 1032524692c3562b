SELECT teCodigo, teDescricao
FROM tbCategorias
WHERE (@id = '' OR teCodigo = @id)
  AND (@descricao = '' OR teDescricao LIKE CONCAT('%', @descricao, '%'))
ORDER BY teDescricao, teCodigo
LIMIT @inicio, @numeroRegistos
