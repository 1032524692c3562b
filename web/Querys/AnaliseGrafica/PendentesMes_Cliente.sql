SELECT YEAR(dhDatVencimento) AS inAno, MONTH(dhDatVencimento) AS inMes, SUM(moPendente) AS moPendente
FROM tbCCCliPendentes
WHERE inCliente = @inEntidade
  AND moPendente <> 0
GROUP BY YEAR(dhDatVencimento), MONTH(dhDatVencimento)
ORDER BY inAno, inMes
