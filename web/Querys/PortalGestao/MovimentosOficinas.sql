SELECT c.byFilial, c.teDocumento_Tipo, COUNT(*) AS inProcessos, SUM(c.moTotal_Mercadoria) AS moTotal_Mercadoria,
  SUM(c.moTotal_Servicos_Internos + c.moTotal_Servicos_Externos) AS moTotal_Servicos, SUM(c.moTotal_Liquido) AS moTotal_Liquido
FROM tbVendas_Cabecalhos c
WHERE FIND_IN_SET(c.teDocumento_Tipo, @tiposDocumento) > 0
  AND (@byFilial = 0 OR c.byFilial = @byFilial)
  AND c.dhData_Emissao >= @dataDe AND c.dhData_Emissao < DATE_ADD(@dataAte, INTERVAL 1 DAY)
GROUP BY c.byFilial, c.teDocumento_Tipo
ORDER BY c.byFilial, c.teDocumento_Tipo
