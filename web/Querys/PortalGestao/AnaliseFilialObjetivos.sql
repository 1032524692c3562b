SELECT o.byFilial, o.inAno, o.inMes, SUM(o.moValor) AS moObjetivo,
  (SELECT COALESCE(SUM(c.moTotal_Liquido), 0) FROM tbVendas_Cabecalhos c
   WHERE c.byFilial = o.byFilial AND YEAR(c.dhData_Emissao) = o.inAno AND MONTH(c.dhData_Emissao) = o.inMes
     AND FIND_IN_SET(c.teDocumento_Tipo, @tiposDocumento) > 0
     AND c.dhData_Emissao >= @dataDe AND c.dhData_Emissao < DATE_ADD(@dataAte, INTERVAL 1 DAY)) AS moRealizado
FROM tbFiliais_Objetivos o
WHERE (@byFilial = 0 OR o.byFilial = @byFilial)
  AND o.inAno * 100 + o.inMes BETWEEN YEAR(@dataDe) * 100 + MONTH(@dataDe) AND YEAR(@dataAte) * 100 + MONTH(@dataAte)
GROUP BY o.byFilial, o.inAno, o.inMes
ORDER BY o.byFilial, o.inAno, o.inMes
