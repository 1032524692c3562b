SELECT COALESCE(a.inFamilia, 0) AS inFamilia, COALESCE(f.teDescricao, '') AS teFamilia,
  SUM(l.moPreco_Total_Descontado) AS moVendas, SUM(l.moCompra_Preco * l.nuQuantidade) AS moCusto
FROM tbVendas_Cabecalhos c
JOIN tbVendas_Linhas l ON l.teDocumento_Tipo = c.teDocumento_Tipo AND l.inDocumento_Numero = c.inDocumento_Numero
LEFT JOIN tbArtigos a ON a.inNumero = l.inArtigo
LEFT JOIN tbFamilias f ON f.inCodigo = a.inFamilia
WHERE c.dhData_Emissao >= @dataDe AND c.dhData_Emissao < DATE_ADD(@dataAte, INTERVAL 1 DAY)
GROUP BY COALESCE(a.inFamilia, 0), COALESCE(f.teDescricao, '')
ORDER BY inFamilia
