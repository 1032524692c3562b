SELECT d.inCodigo AS inMarca, d.teDescricao, SUM(l.nuQuantidade) AS nuQuantidade, SUM(l.moTotal_Liquido) AS moTotal
FROM tbVendas_Linhas l
JOIN tbVendas_Cabecalhos c ON c.teDocumento_Tipo = l.teDocumento_Tipo AND c.inDocumento_Numero = l.inDocumento_Numero
JOIN tbArtigos a ON a.inNumero = l.inArtigo
JOIN tbMarcas d ON d.inCodigo = a.inMarca
WHERE c.inEntidade = @inEntidade
  AND YEAR(c.dhData_Emissao) = YEAR(CURDATE())
GROUP BY d.inCodigo, d.teDescricao
ORDER BY moTotal DESC, d.inCodigo
LIMIT 10
