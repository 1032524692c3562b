SELECT inCodigo, teDescricao, inFilial
FROM tbGavetas
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
  AND (@inFilial = 0 OR inFilial = @inFilial)
ORDER BY inCodigo
