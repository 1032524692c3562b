SELECT c.inCodigo, c.teNome, SUM(p.moPendente) AS Total
FROM tbCCCliPendentes p
JOIN tbClientes c ON c.inCodigo = p.inCliente
WHERE NOT FIND_IN_SET(p.teDocTipo, @excluidos)
GROUP BY c.inCodigo, c.teNome
HAVING SUM(p.moPendente) <> 0
ORDER BY Total DESC, c.teNome
