SELECT *
FROM tbVendas_Guias_Linhas
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@inDocumento_Numero = 0 OR inGuia_Numero = @inDocumento_Numero)
  AND (@teDocumento_Tipo = '' OR teGuia_Tipo = @teDocumento_Tipo)
  AND (@teReferencia = '' OR teReferencia LIKE CONCAT('%', @teReferencia, '%'))
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
  AND (@inEntidade = 0 OR inEntidade = @inEntidade)
ORDER BY teGuia_Tipo, inGuia_Numero, inNumero_Linha, inCodigo
