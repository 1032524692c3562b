SELECT c.inEntidade AS inCliente, cl.teNome,
       SUM(CASE WHEN c.dhData_Emissao >= CURDATE() - INTERVAL 6 MONTH THEN c.moTotal_Liquido ELSE 0 END) AS moTotal,
       SUM(CASE WHEN c.dhData_Emissao < CURDATE() - INTERVAL 1 YEAR THEN c.moTotal_Liquido ELSE 0 END) AS moTotalAnterior
FROM tbVendas_Cabecalhos c
JOIN tbClientes cl ON cl.inCodigo = c.inEntidade
WHERE c.dhData_Emissao >= CURDATE() - INTERVAL 6 MONTH
   OR (c.dhData_Emissao >= CURDATE() - INTERVAL 18 MONTH AND c.dhData_Emissao < CURDATE() - INTERVAL 1 YEAR)
GROUP BY c.inEntidade, cl.teNome
HAVING moTotal <> 0
ORDER BY moTotal DESC, c.inEntidade
LIMIT @numeroRegistos
