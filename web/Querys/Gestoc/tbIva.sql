SELECT byCodigo, teDescricao, nuTaxa
FROM tbIva
WHERE (@nuTaxa IS NULL OR nuTaxa = @nuTaxa)
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
ORDER BY byCodigo
LIMIT @inicio, @numeroRegistos
