SELECT inCodigo, inRapel, inArtigo
FROM tbRapel_Excecao
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@inRapel = 0 OR inRapel = @inRapel)
ORDER BY inCodigo
