SELECT c.byFilial,
  SUM(c.dhData_Emissao >= @dataDe AND c.dhData_Emissao < DATE_ADD(@dataAte, INTERVAL 1 DAY)) AS inDocumentos,
  SUM(CASE WHEN c.dhData_Emissao >= @dataDe AND c.dhData_Emissao < DATE_ADD(@dataAte, INTERVAL 1 DAY) THEN c.moTotal_Liquido ELSE 0 END) AS moTotal,
  SUM(CASE WHEN c.dhData_Emissao >= @dataPeriodoDe AND c.dhData_Emissao < DATE_ADD(@dataPeriodoAte, INTERVAL 1 DAY) THEN c.moTotal_Liquido ELSE 0 END) AS moTotal_Periodo,
  SUM(CASE WHEN c.dhData_Emissao >= @dataPeriodoDe AND c.dhData_Emissao < DATE_ADD(@dataPeriodoFim, INTERVAL 1 DAY) THEN c.moTotal_Liquido ELSE 0 END) AS moTotal_Acumulado
FROM tbVendas_Cabecalhos c
WHERE FIND_IN_SET(c.teDocumento_Tipo, @tiposDocumento) > 0
  AND c.inEntidade = @inCliente
  AND ((c.dhData_Emissao >= @dataDe AND c.dhData_Emissao < DATE_ADD(@dataAte, INTERVAL 1 DAY))
    OR (c.dhData_Emissao >= @dataPeriodoDe AND c.dhData_Emissao < DATE_ADD(GREATEST(@dataPeriodoAte, @dataPeriodoFim), INTERVAL 1 DAY)))
GROUP BY c.byFilial
ORDER BY c.byFilial
