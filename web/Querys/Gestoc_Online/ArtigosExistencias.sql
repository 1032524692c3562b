SELECT COALESCE(SUM(nuStock_Real), 0) AS Quantidade,
       COALESCE(SUM(nuStock_Real * moPreco_Custo_Medio) / NULLIF(SUM(nuStock_Real), 0), 0) AS PrecoCustoMedio,
       COALESCE(SUM(nuStock_Real * moPreco_Custo) / NULLIF(SUM(nuStock_Real), 0), 0) AS PrecoCusto,
       COALESCE(SUM(nuStock_Real * moPreco_Custo_Medio), 0) AS Total
FROM tbArtigos
WHERE nuStock_Real > 0
