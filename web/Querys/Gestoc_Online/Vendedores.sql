SELECT byCodigo AS byNumero, teNome
FROM tbFuncionarios
WHERE loVendedor = 1 AND loInactivo = 0
  AND (@nome = '' OR teNome LIKE CONCAT('%', @nome, '%'))
ORDER BY teNome
