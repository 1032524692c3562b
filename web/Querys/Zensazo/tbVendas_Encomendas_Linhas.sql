SELECT l.*, m.teDescricao AS nmDescricaoMarca, s.teLocalizacao AS nmLocalizacaoArtigo, a.teReferencia_Segunda AS nmReferenciaSegunda
FROM tbVendas_Encomendas_Linhas l
LEFT JOIN tbArtigos a ON a.inNumero = l.inArtigo
LEFT JOIN tbMarcas m ON m.inCodigo = a.inMarca
LEFT JOIN tbStocks s ON s.inArtigo = l.inArtigo AND s.byArmazem = l.byArmazem
WHERE (@inCodigo = 0 OR l.inCodigo = @inCodigo)
  AND (@inDocumento_Numero = 0 OR l.inEncomenda_Numero = @inDocumento_Numero)
  AND (@teDocumento_Tipo = '' OR l.teEncomenda_Tipo = @teDocumento_Tipo)
  AND (@teReferencia = '' OR l.teReferencia LIKE CONCAT('%', @teReferencia, '%'))
  AND (@teDescricao = '' OR l.teDescricao LIKE CONCAT('%', @teDescricao, '%'))
  AND (@inEntidade = 0 OR l.inEntidade = @inEntidade)
ORDER BY l.teEncomenda_Tipo, l.inEncomenda_Numero, l.inNumero_Linha, l.inCodigo
