SELECT COALESCE(SUM(IF(COALESCE(d.loCredito, 0), -1, 1) * l.moTotal_Liquido), 0) AS ValorRapel,
       COALESCE(SUM(IF(COALESCE(d.loCredito, 0), -1, 1) * l.nuQuantidade), 0) AS QuantidadeRapel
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
