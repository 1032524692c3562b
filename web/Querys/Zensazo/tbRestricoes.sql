SELECT inCodigo, byTipo, teEntidade_Tipo, inEntidade, loSuspenso, loCredito, byCondicao_Pagamento, moLimite_Dinheiro, inLimite_Dias
FROM tbRestricoes
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@inEntidade = 0 OR inEntidade = @inEntidade)
  AND (@byTipo = 0 OR byTipo = @byTipo)
  AND (@teEntidade_Tipo = '' OR teEntidade_Tipo = @teEntidade_Tipo)
ORDER BY inCodigo
