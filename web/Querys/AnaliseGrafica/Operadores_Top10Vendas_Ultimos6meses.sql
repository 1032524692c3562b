SELECT c.byOperador, o.teNome, SUM(c.moTotal_Liquido) AS moTotal
FROM tbVendas_Cabecalhos c
JOIN tbOperadores o ON o.byNumero = c.byOperador
WHERE c.dhData_Emissao >= CURDATE() - INTERVAL 6 MONTH
GROUP BY c.byOperador, o.teNome
ORDER BY moTotal DESC, c.byOperador
LIMIT @numeroRegistos
