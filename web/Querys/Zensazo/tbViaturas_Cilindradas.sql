SELECT inCodigo, teDescricao, inArtigo
FROM tbViaturas_Cilindradas
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
  AND (@inArtigo = 0 OR inArtigo = @inArtigo)
ORDER BY teDescricao, inCodigo
