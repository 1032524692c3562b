SELECT COALESCE(a.inGrupo, 0) AS inGrupo, COALESCE(g.teDescricao, '') AS teGrupo, @inCliente AS inCliente,
  SUM(l.nuQuantidade) AS nuQuantidade, SUM(l.moPreco_Total_Descontado) AS moTotal
FROM tbVendas_Cabecalhos c
JOIN tbVendas_Linhas l ON l.teDocumento_Tipo = c.teDocumento_Tipo AND l.inDocumento_Numero = c.inDocumento_Numero
LEFT JOIN tbArtigos a ON a.inNumero = l.inArtigo
LEFT JOIN tbArtigos_Grupos g ON g.inCodigo = a.inGrupo
WHERE FIND_IN_SET(c.teDocumento_Tipo, @tiposDocumento) > 0
  AND (@byFilial = 0 OR c.byFilial = @byFilial)
  AND (@inCliente = 0 OR c.inEntidade = @inCliente)
  AND (@teGrupo = '' OR g.teDescricao = @teGrupo)
  AND c.dhData_Emissao >= @dataDe AND c.dhData_Emissao < DATE_ADD(@dataAte, INTERVAL 1 DAY)
GROUP BY COALESCE(a.inGrupo, 0), COALESCE(g.teDescricao, '')
ORDER BY moTotal DESC, inGrupo
LIMIT @inicio, @numeroRegistos
