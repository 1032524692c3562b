SELECT c.byVendedor,
  SUM(l.moPreco_Total_Descontado) AS moVendas,
  SUM(CASE WHEN FIND_IN_SET(c.teDocumento_Tipo, @documentosEncomendas) > 0 THEN l.moCompra_Preco * l.nuQuantidade ELSE 0 END) AS moCustos_Preparacao,
  SUM(CASE WHEN FIND_IN_SET(c.teDocumento_Tipo, @documentosBonus) > 0 THEN l.moPreco_Total_Descontado ELSE 0 END) AS moBonus,
  SUM(CASE WHEN c.teDocumento_Tipo = @documentoCSU THEN l.moPreco_Total_Descontado ELSE 0 END) AS moCSU
FROM tbVendas_Cabecalhos c
JOIN tbVendas_Linhas l ON l.teDocumento_Tipo = c.teDocumento_Tipo AND l.inDocumento_Numero = c.inDocumento_Numero
LEFT JOIN tbArtigos a ON a.inNumero = l.inArtigo
WHERE (@vendedores = '' OR FIND_IN_SET(c.byVendedor, @vendedores) > 0)
  AND (@inFamilia = 0 OR a.inFamilia = @inFamilia)
  AND c.dhData_Emissao >= @dataDe AND c.dhData_Emissao < DATE_ADD(@dataAte, INTERVAL 1 DAY)
GROUP BY c.byVendedor
ORDER BY c.byVendedor
