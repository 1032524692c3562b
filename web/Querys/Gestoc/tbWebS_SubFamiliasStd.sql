SELECT inCodigo, inFamiliaStd, teCodigo, teDescricao, teUtilizador
FROM tbWebS_SubFamiliasStd
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@inFamiliaStd = 0 OR inFamiliaStd = @inFamiliaStd)
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
  AND (@teCodigo = '' OR teCodigo = @teCodigo)
  AND (@teUtilizador = '' OR teUtilizador = @teUtilizador)
ORDER BY teDescricao, inCodigo
LIMIT @inicio, @numeroRegistos
