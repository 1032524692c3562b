SELECT inCodigo, inArtigo, teCodigo, teDescricao
FROM tbCodigo_Nomenclatura
WHERE (@inArtigo = 0 OR inArtigo = @inArtigo)
  AND (@teCodigo = '' OR teCodigo LIKE CONCAT('%', @teCodigo, '%'))
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
ORDER BY inCodigo
LIMIT @inicio, @numeroRegistos
