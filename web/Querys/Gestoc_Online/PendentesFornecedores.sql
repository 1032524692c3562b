SELECT f.inCodigo, f.teNome, SUM(p.moPendente) AS Total
FROM tbCCForPendentes p
JOIN tbFornecedores f ON f.inCodigo = p.inFornecedor
GROUP BY f.inCodigo, f.teNome
HAVING SUM(p.moPendente) <> 0
ORDER BY Total DESC, f.teNome
