SELECT inCodigo, teCodigo, teDescricao, teUtilizador
FROM tbWebS_FamiliasStd
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
  AND (@teCodigo = '' OR teCodigo = @teCodigo)
  AND (@teUtilizador = '' OR teUtilizador = @teUtilizador)
ORDER BY teDescricao, inCodigo
LIMIT @inicio, @numeroRegistos
