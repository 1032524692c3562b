SELECT inCodigo, teDescricao
FROM tbAmbitos
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
ORDER BY inCodigo
LIMIT @inicio, @numeroRegistos
