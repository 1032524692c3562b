SELECT c.byFilial AS IdFilial, CONCAT('Filial ', c.byFilial) AS NomeFilial,
  COUNT(*) AS TotalProcessos,
  SUM(c.inFecho_Numero > 0) AS TotalProcessosFechados,
  SUM(c.inFecho_Numero = 0 AND c.inEstado = 2) AS TotalProcessosNaoAdjudicados,
  SUM(c.inFecho_Numero = 0 AND c.inEstado <> 2) AS TotalOutrosProcessos,
  SUM(CASE WHEN c.inFecho_Numero > 0 THEN c.moTotal_Liquido ELSE 0 END) AS ValorFaturado,
  SUM(c.moTotal_Servicos_Internos + c.moTotal_Servicos_Externos) AS ValorMaoObra,
  SUM(c.moTotal_Mercadoria - c.moTotal_Servicos_Internos - c.moTotal_Servicos_Externos) AS ValorPecas,
  SUM(CASE WHEN c.inFecho_Numero = 0 AND c.inEstado = 2 THEN c.moTotal_Liquido ELSE 0 END) AS ValorNaoAdjudicado
FROM tbVendas_Cabecalhos c
WHERE FIND_IN_SET(c.teDocumento_Tipo, @tiposDocumento) > 0
  AND (@byFilial = 0 OR c.byFilial = @byFilial)
  AND c.dhData_Emissao >= @dataDe AND c.dhData_Emissao < DATE_ADD(@dataAte, INTERVAL 1 DAY)
GROUP BY c.byFilial
ORDER BY c.byFilial
