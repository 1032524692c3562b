SELECT inCodigo, inMarca, inModelo, inSerie, teDescricao, teCaminho
FROM tbViaturas_Imagens
WHERE (@inMarca = 0 OR inMarca = @inMarca)
  AND (@inModelo = 0 OR inModelo = @inModelo)
  AND (@inSerie = 0 OR inSerie = @inSerie)
ORDER BY inCodigo
