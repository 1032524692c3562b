SELECT d.teDescricao AS Descricao, SUM(l.nuQuantidade) AS Quantidade, SUM(l.moPreco_Total_Liquido) AS Valor
FROM tbCompras_Linhas l
JOIN tbCompras_Cabecalhos c ON c.teDocumento_Tipo = l.teDocumento_Tipo AND c.inDocumento_Numero = l.inDocumento_Numero
JOIN tbArtigos a ON a.inNumero = l.inArtigo
JOIN tbFamilias d ON d.inCodigo = a.inFamilia
WHERE (@fornecedor = 0 OR c.inFornecedor = @fornecedor)
GROUP BY d.inCodigo, d.teDescricao
