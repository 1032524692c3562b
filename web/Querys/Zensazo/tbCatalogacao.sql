SELECT inCatalogo, inArtigo
FROM tbCatalogacao
WHERE (@inCatalogo = 0 OR inCatalogo = @inCatalogo)
  AND (@inArtigo = 0 OR inArtigo = @inArtigo)
ORDER BY inCatalogo, inArtigo
