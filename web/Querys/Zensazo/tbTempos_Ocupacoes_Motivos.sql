SELECT inCodigo, inOcupacao, teDescricao
FROM tbTempos_Ocupacoes_Motivos
WHERE (@inOcupacao = 0 OR inOcupacao = @inOcupacao)
ORDER BY teDescricao, inCodigo
