SELECT afi.byArmazem, afi.inFornecedor, f.teNome AS teFornecedor_Nome
FROM tbArmazens_Fornecedores_Internos afi
LEFT JOIN tbFornecedores f ON f.inCodigo = afi.inFornecedor
WHERE (@byArmazem IS NULL OR afi.byArmazem = @byArmazem)
  AND (@inFornecedor IS NULL OR afi.inFornecedor = @inFornecedor)
ORDER BY afi.byArmazem, afi.inFornecedor
