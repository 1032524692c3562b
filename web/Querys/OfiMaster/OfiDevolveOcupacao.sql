SELECT inCodigo, teDescricao, loProdutiva
FROM tbTempos_Ocupacoes
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
ORDER BY inCodigo
