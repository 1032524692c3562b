SELECT inCodigo, teDocumento_Tipo, inDocumento_Numero, inArtigo, teReferencia, teDescricao, nuQuantidade, moPreco_Unitario, moTotal_Liquido
FROM tbVendas_Linhas_Temp
WHERE inDocumento_Numero = @inDocumento_Numero
  AND teDocumento_Tipo = @teDocumento_Tipo
ORDER BY inCodigo
