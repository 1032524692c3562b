SELECT r.byCodigo, r.teDescricao, f.byFilial
FROM tbRotas r
JOIN tbRotas_Filiais f ON f.byRota = r.byCodigo
WHERE (@byCodigo = 0 OR r.byCodigo = @byCodigo)
  AND (@byFilial = 0 OR f.byFilial = @byFilial)
ORDER BY f.byFilial, r.byCodigo
