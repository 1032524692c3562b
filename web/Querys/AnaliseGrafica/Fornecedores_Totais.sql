SELECT YEAR(dhData_Emissao) AS inAno, MONTH(dhData_Emissao) AS inMes, SUM(moTotal_Liquido) AS moTotal
FROM tbCompras_Cabecalhos
WHERE YEAR(dhData_Emissao) = YEAR(CURDATE())
GROUP BY YEAR(dhData_Emissao), MONTH(dhData_Emissao)
ORDER BY inAno, inMes
