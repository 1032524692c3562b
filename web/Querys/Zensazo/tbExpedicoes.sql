SELECT byCodigo, teDescricao, nmValorPortes
FROM tbExpedicoes
WHERE (@byCodigo = 0 OR byCodigo = @byCodigo)
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
ORDER BY byCodigo
LIMIT @inicio, @numeroRegistos
