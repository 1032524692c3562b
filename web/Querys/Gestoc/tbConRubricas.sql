SELECT inCodigo, teDescricao, byGrupo, teGruDescricao
FROM tbConRubricas
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
ORDER BY inCodigo
