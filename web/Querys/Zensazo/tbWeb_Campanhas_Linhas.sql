SELECT inCodigo, inCampanha, inArtigo, nuDesconto
FROM tbWeb_Campanhas_Linhas
WHERE (@inRegisto = 0 OR inCodigo = @inRegisto)
  AND (@inCampanha = 0 OR inCampanha = @inCampanha)
ORDER BY inCampanha, inCodigo
LIMIT @inicio, @numeroRegistos
