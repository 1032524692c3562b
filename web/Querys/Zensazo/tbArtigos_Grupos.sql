SELECT inCodigo, teDescricao
FROM tbArtigos_Grupos
WHERE (@id = 0 OR inCodigo = @id)
  AND (@designacao = '' OR teDescricao LIKE CONCAT('%', @designacao, '%'))
ORDER BY inCodigo
LIMIT @inicio, @numeroRegistos
