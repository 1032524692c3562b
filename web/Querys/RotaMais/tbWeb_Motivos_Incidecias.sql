SELECT inCodigo, teDescricao
FROM tbWeb_Motivos_Incidencias
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
ORDER BY teDescricao
