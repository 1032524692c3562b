SELECT COALESCE(a.inSubFamilia, 0) AS inSubFamilia, COALESCE(s.teDescricao, '') AS teSubFamilia,
  SUM(l.moPreco_Total_Descontado) AS moVendas, SUM(l.moCompra_Preco * l.nuQuantidade) AS moCusto
FROM tbVendas_Cabecalhos c
JOIN tbVendas_Linhas l ON l.teDocumento_Tipo = c.teDocumento_Tipo AND l.inDocumento_Numero = c.inDocumento_Numero
LEFT JOIN tbArtigos a ON a.inNumero = l.inArtigo
LEFT JOIN tbSubFamilias s ON s.inCodigo = a.inSubFamilia
WHERE c.dhData_Emissao >= @dataDe AND c.dhData_Emissao < DATE_ADD(@dataAte, INTERVAL 1 DAY)
GROUP BY COALESCE(a.inSubFamilia, 0), COALESCE(s.teDescricao, '')
ORDER BY inSubFamilia
