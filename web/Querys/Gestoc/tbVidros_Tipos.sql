SELECT inCodigo, teDescricao
FROM tbVidros_Tipos
WHERE (@inCodigo = '' OR inCodigo = @inCodigo)
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
ORDER BY inCodigo
