SELECT byCodigo, teDescricao, byFilial
FROM tbArmazens
WHERE (@armazem = 0 OR byCodigo = @armazem)
ORDER BY byCodigo
