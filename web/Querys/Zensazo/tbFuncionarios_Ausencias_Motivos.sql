SELECT inCodigo, teDescricao
FROM tbFuncionarios_Ausencias_Motivos
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
ORDER BY teDescricao, inCodigo
