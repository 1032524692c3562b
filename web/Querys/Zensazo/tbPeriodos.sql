SELECT inCodigo, teDescricao, dhData_Inicio, dhData_Fim
FROM tbPeriodos
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
ORDER BY dhData_Inicio, inCodigo
