SELECT inCodigo, teDescricao, loTecdoc, inTecdoc
FROM tbMarcas
WHERE (@id = 0 OR inCodigo = @id)
  AND (@designacao = '' OR teDescricao LIKE CONCAT('%', @designacao, '%'))
  AND (@tecdoc IS NULL OR loTecdoc = @tecdoc)
ORDER BY inCodigo
LIMIT @inicio, @numeroRegistos
