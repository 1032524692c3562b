SELECT inCodigo, inMarca, teCodigo, teDescricao, nuDesconto
FROM tbMarcas_Descontos
WHERE (@inMarca = 0 OR inMarca = @inMarca)
  AND (@teCodigo = '' OR teCodigo = @teCodigo OR (@teCodigoContido AND teCodigo LIKE CONCAT('%', @teCodigo, '%')))
ORDER BY inCodigo
LIMIT @inicio, @numeroRegistos
