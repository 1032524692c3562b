SELECT inCodigo, inEntidade, teEntidade_Tipo, teMorada, teCodigo_Postal, teLocalidade
FROM tbMoradas
WHERE inEntidade = @inEntidade
  AND teEntidade_Tipo = @teEntidade_Tipo
ORDER BY inCodigo
