SELECT inCodigo, teDescricao
FROM tbEntidades_Garantias
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
ORDER BY teDescricao
