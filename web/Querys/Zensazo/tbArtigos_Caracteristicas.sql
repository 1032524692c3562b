SELECT inNumero, inArtigo, teDescricao, teValor
FROM tbArtigos_Caracteristicas
WHERE (@inNumero = 0 OR inNumero = @inNumero)
  AND (@inArtigo = 0 OR inArtigo = @inArtigo)
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
ORDER BY inNumero
