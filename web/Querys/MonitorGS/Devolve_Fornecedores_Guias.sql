SELECT DISTINCT l.teFornecedor
FROM tbVendas_Guias_Linhas l
JOIN tbVendas_Cabecalhos c ON c.teDocumento_Tipo = l.teDocumento_Tipo AND c.inDocumento_Numero = l.inDocumento_Numero
WHERE FIND_IN_SET(l.teDocumento_Tipo, @tiposDocumento)
  AND IFNULL(l.teFornecedor, '') <> ''
  AND (@numeroDocumento = 0 OR l.inDocumento_Numero = @numeroDocumento)
  AND (@fornecedor = '' OR l.teFornecedor = @fornecedor)
  AND NOT FIND_IN_SET(l.teFornecedor, @fornecedoresExcluir)
  AND (@fornecedoresExternos IS NULL OR l.loFornecedor_Externo = @fornecedoresExternos)
  AND (@byFilial = 0 OR c.byFilial = @byFilial)
ORDER BY l.teFornecedor
