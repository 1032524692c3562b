SELECT c.inEntidade AS inCliente, cl.teNome, SUM(c.moTotal_Liquido) AS moTotal
FROM tbVendas_Cabecalhos c
JOIN tbClientes cl ON cl.inCodigo = c.inEntidade
WHERE c.dhData_Emissao >= CURDATE() - INTERVAL 6 MONTH
GROUP BY c.inEntidade, cl.teNome
ORDER BY moTotal DESC, c.inEntidade
LIMIT @numeroRegistos
