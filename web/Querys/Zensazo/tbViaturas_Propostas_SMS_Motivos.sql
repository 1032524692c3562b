SELECT inCodigo, teDescricao
FROM tbViaturas_Propostas_SMS_Motivos
WHERE (@id = 0 OR inCodigo = @id)
ORDER BY inCodigo
LIMIT @inicio, @numeroRegistos
