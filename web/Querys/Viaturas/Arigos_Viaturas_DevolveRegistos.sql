SELECT a.inNumero AS inArtigo, a.teReferencia, a.teDesignacao, a.moPreco_Venda, a.nuStock_Real, a.byIva, v.teMatricula, v.inMarca, v.inModelo
FROM tbArtigos a
LEFT JOIN tbViaturas v ON v.inArtigo = a.inNumero
WHERE (@teReferencia = '' OR a.teReferencia LIKE CONCAT(@teReferencia, '%'))
  AND (@inArtigo = 0 OR a.inNumero = @inArtigo)
  AND (NOT @stock OR a.nuStock_Real > 0)
  AND (@inArtigoDiversos = 0 OR a.inNumero <> @inArtigoDiversos)
  AND (@inMarca = 0 OR v.inMarca = @inMarca)
  AND (@inModelo = 0 OR v.inModelo = @inModelo)
ORDER BY a.teReferencia, a.inNumero
LIMIT @inicio, @numeroRegistos
