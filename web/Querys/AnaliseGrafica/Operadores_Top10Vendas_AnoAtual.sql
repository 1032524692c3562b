SELECT c.byOperador, o.teNome, SUM(c.moTotal_Liquido) AS moTotal
FROM tbVendas_Cabecalhos c
JOIN tbOperadores o ON o.byNumero = c.byOperador
WHERE YEAR(c.dhData_Emissao) = YEAR(CURDATE())
GROUP BY c.byOperador, o.teNome
ORDER BY moTotal DESC, c.byOperador
LIMIT @numeroRegistos
