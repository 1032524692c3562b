SELECT *
FROM tbCompras_Guias_Linhas
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@inGuia_Numero = 0 OR inGuia_Numero = @inGuia_Numero)
  AND (@teGuia_Tipo = '' OR teGuia_Tipo = @teGuia_Tipo)
  AND (@teReferencia = '' OR teReferencia LIKE CONCAT('%', @teReferencia, '%'))
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
  AND (@inEntidade = 0 OR inEntidade = @inEntidade)
ORDER BY inGuia_Numero, inCodigo
