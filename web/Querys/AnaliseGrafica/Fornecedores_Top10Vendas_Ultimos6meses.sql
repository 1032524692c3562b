SELECT c.inFornecedor AS inFornecedor, cl.teNome, SUM(c.moTotal_Liquido) AS moTotal
FROM tbCompras_Cabecalhos c
JOIN tbFornecedores cl ON cl.inCodigo = c.inFornecedor
WHERE c.dhData_Emissao >= CURDATE() - INTERVAL 6 MONTH
GROUP BY c.inFornecedor, cl.teNome
ORDER BY moTotal DESC, c.inFornecedor
LIMIT @numeroRegistos
