SELECT byCodigo, teDescricao, byZona
FROM tbSubZonas
WHERE (@byCodigo = 0 OR byCodigo = @byCodigo)
  AND (@byZona = 0 OR byZona = @byZona)
  AND (@descricao = '' OR teDescricao LIKE CONCAT('%', @descricao, '%'))
ORDER BY byCodigo
LIMIT @inicio, @numeroRegistos
