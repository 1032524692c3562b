SELECT inCodigo, teDescricao
FROM tbCentros_Custo
ORDER BY inCodigo
