SELECT *
FROM tbStocks
WHERE inArtigo = @inArtigo
  AND (@byArmazem = 0 OR byArmazem = @byArmazem)
ORDER BY byArmazem
