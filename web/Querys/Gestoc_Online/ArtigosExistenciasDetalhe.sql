SELECT inNumero, teReferencia, teDesignacao, moPreco_Custo_Medio, nuStock_Real,
       nuStock_Real * moPreco_Custo_Medio AS Total,
       COUNT(*) OVER () AS NumeroRegistos
FROM tbArtigos
WHERE nuStock_Real > 0
ORDER BY Total DESC, inNumero
LIMIT @inicio, @numeroRegistos
