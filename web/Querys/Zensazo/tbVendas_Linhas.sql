SELECT *
FROM tbVendas_Linhas
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@inDocumento_Numero = 0 OR inDocumento_Numero = @inDocumento_Numero)
  AND (@teDocumento_Tipo = '' OR teDocumento_Tipo = @teDocumento_Tipo)
  AND (@teReferencia = '' OR teReferencia LIKE CONCAT('%', @teReferencia, '%'))
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
  AND (@inEntidade = 0 OR inEntidade = @inEntidade)
  AND (@tePosicao = '' OR tePosicao = @tePosicao)
ORDER BY teDocumento_Tipo, inDocumento_Numero, inNumero_Linha, inCodigo
