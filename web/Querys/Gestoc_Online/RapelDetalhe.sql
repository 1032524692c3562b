SELECT l.teDocumento_Tipo AS TipoDocumento, l.inDocumento_Numero AS Documento, a.teReferencia AS Referencia, a.teDesignacao AS Designacao,
       IF(l.nuQuantidade = 0, 0, l.moTotal_Liquido / l.nuQuantidade) AS PrecoUnitario,
       IF(COALESCE(d.loCredito, 0), -1, 1) * l.nuQuantidade AS Quantidade,
       IF(COALESCE(d.loCredito, 0), -1, 1) * l.moTotal_Liquido AS Total,
       COUNT(*) OVER () AS NRegistos
FROM tbVendas_Linhas l
JOIN tbVendas_Cabecalhos c ON c.teDocumento_Tipo = l.teDocumento_Tipo AND c.inDocumento_Numero = l.inDocumento_Numero
JOIN tbArtigos a ON a.inNumero = l.inArtigo
LEFT JOIN tbCCCliDocumentos d ON d.teCodigo = c.teDocumento_Tipo
WHERE c.inEntidade = @cliente
  AND c.dhData_Emissao >= @dataInicio AND c.dhData_Emissao < @dataFim + INTERVAL 1 DAY
  AND (@grupo = 0 OR a.inGrupo = @grupo)
  AND (@familia = 0 OR a.inFamilia = @familia)
  AND (@subFamilia = 0 OR a.inSubFamilia = @subFamilia)
  AND (@marca = 0 OR a.inMarca = @marca)
  AND NOT FIND_IN_SET(l.inArtigo, @excluidos)
ORDER BY c.dhData_Emissao, l.teDocumento_Tipo, l.inDocumento_Numero, l.inCodigo
LIMIT @inicio, @numeroRegistos
