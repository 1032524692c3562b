SELECT *
FROM tbVendas_Encomendas_Linhas
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@inDocumento_Numero = 0 OR inEncomenda_Numero = @inDocumento_Numero)
  AND (@teDocumento_Tipo = '' OR teEncomenda_Tipo = @teDocumento_Tipo)
  AND (@teReferencia = '' OR teReferencia LIKE CONCAT('%', @teReferencia, '%'))
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
  AND (@inEntidade = 0 OR inEntidade = @inEntidade)
ORDER BY teEncomenda_Tipo, inEncomenda_Numero, inNumero_Linha, inCodigo
