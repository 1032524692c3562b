SELECT inCodigo, inMotivo, teMensagem
FROM tbViaturas_Propostas_SMS
WHERE (@id = 0 OR inCodigo = @id)
  AND (@inMotivo = 0 OR inMotivo = @inMotivo)
ORDER BY inCodigo
LIMIT @inicio, @numeroRegistos
