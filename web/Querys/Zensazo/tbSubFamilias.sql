SELECT inCodigo, teDescricao, inFamilia
FROM tbSubFamilias
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@inFamilia = 0 OR inFamilia = @inFamilia)
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
ORDER BY inCodigo
LIMIT @inicio, @numeroRegistos
