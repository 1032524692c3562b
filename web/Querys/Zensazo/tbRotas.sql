SELECT byCodigo, teDescricao
FROM tbRotas
ORDER BY byCodigo
