SELECT c.inEntidade AS inCliente, cl.teNome, SUM(c.moTotal_Liquido) AS moTotal
FROM tbVendas_Cabecalhos c
JOIN tbClientes cl ON cl.inCodigo = c.inEntidade
WHERE YEAR(c.dhData_Emissao) = YEAR(CURDATE())
GROUP BY c.inEntidade, cl.teNome
ORDER BY moTotal DESC, c.inEntidade
LIMIT @numeroRegistos
