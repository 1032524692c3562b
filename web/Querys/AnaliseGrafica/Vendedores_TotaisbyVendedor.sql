SELECT YEAR(dhData_Emissao) AS inAno, MONTH(dhData_Emissao) AS inMes, SUM(moTotal_Liquido) AS moTotal
FROM tbVendas_Cabecalhos
WHERE byVendedor = @byVendedor
  AND FIND_IN_SET(teDocumento_Tipo, @tiposDocumento)
  AND YEAR(dhData_Emissao) = YEAR(CURDATE())
GROUP BY YEAR(dhData_Emissao), MONTH(dhData_Emissao)
ORDER BY inAno, inMes
