SELECT c.inFornecedor AS inFornecedor, cl.teNome,
       SUM(CASE WHEN c.dhData_Emissao >= CURDATE() - INTERVAL 6 MONTH THEN c.moTotal_Liquido ELSE 0 END) AS moTotal,
       SUM(CASE WHEN c.dhData_Emissao < CURDATE() - INTERVAL 1 YEAR THEN c.moTotal_Liquido ELSE 0 END) AS moTotalAnterior
FROM tbCompras_Cabecalhos c
JOIN tbFornecedores cl ON cl.inCodigo = c.inFornecedor
WHERE c.dhData_Emissao >= CURDATE() - INTERVAL 6 MONTH
   OR (c.dhData_Emissao >= CURDATE() - INTERVAL 18 MONTH AND c.dhData_Emissao < CURDATE() - INTERVAL 1 YEAR)
GROUP BY c.inFornecedor, cl.teNome
HAVING moTotal <> 0
ORDER BY moTotal DESC, c.inFornecedor
LIMIT @numeroRegistos
