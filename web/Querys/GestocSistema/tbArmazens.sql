SELECT byCodigo, teDescricao
FROM tbArmazens
WHERE (@armazem = 0 OR byCodigo = @armazem)
ORDER BY byCodigo
