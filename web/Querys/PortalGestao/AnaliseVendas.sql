SELECT c.byFilial, c.teDocumento_Tipo, COUNT(*) AS inDocumentos, SUM(c.moTotal_Liquido) AS moTotal
FROM tbVendas_Cabecalhos c
WHERE FIND_IN_SET(c.teDocumento_Tipo, @tiposDocumento) > 0
  AND (@byFilial = 0 OR c.byFilial = @byFilial)
  AND c.dhData_Emissao >= @dataDe AND c.dhData_Emissao < DATE_ADD(@dataAte, INTERVAL 1 DAY)
GROUP BY c.byFilial, c.teDocumento_Tipo
ORDER BY c.byFilial, c.teDocumento_Tipo
