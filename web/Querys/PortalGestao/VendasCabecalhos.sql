SELECT c.teDocumento_Tipo, c.inDocumento_Numero, c.inEntidade AS inCliente, c.teMatricula, c.byFilial, c.inEstado, c.byTipo,
  c.inCanal_Venda, c.inFecho_Numero, c.dhData_Emissao, c.moTotal_Liquido
FROM tbVendas_Cabecalhos c
WHERE (@inDocumento_Numero = 0 OR c.inDocumento_Numero = @inDocumento_Numero)
  AND (@tiposDocumento = '' OR FIND_IN_SET(c.teDocumento_Tipo, @tiposDocumento) > 0)
  AND (@teMatricula = '' OR c.teMatricula LIKE CONCAT('%', @teMatricula, '%'))
  AND (@byFilial = 0 OR c.byFilial = @byFilial)
  AND (@inEstado = -1 OR c.inEstado = @inEstado)
  AND (@dataDe IS NULL OR c.dhData_Emissao >= @dataDe)
  AND (@dataAte IS NULL OR c.dhData_Emissao < DATE_ADD(@dataAte, INTERVAL 1 DAY))
  AND (@dataInicio IS NULL OR c.dhData_Inicio >= @dataInicio)
  AND (@dataFim IS NULL OR c.dhData_Fim < DATE_ADD(@dataFim, INTERVAL 1 DAY))
  AND (@inCanal_Venda = 0 OR c.inCanal_Venda = @inCanal_Venda)
  AND (@fechado IS NULL OR (c.inFecho_Numero > 0) = @fechado)
ORDER BY c.dhData_Emissao DESC, c.teDocumento_Tipo, c.inDocumento_Numero
LIMIT @inicio, @numeroRegistos
