SELECT c.inFornecedor AS inFornecedor, cl.teNome, SUM(c.moTotal_Liquido) AS moTotal
FROM tbCompras_Cabecalhos c
JOIN tbFornecedores cl ON cl.inCodigo = c.inFornecedor
WHERE YEAR(c.dhData_Emissao) = YEAR(CURDATE())
GROUP BY c.inFornecedor, cl.teNome
ORDER BY moTotal DESC, c.inFornecedor
LIMIT @numeroRegistos
