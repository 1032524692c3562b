SELECT l.*, m.teDescricao AS nmDescricaoMarca, s.teLocalizacao AS nmLocalizacaoArtigo, a.teReferencia_Segunda AS nmReferenciaSegunda
FROM tbVendas_Linhas l
LEFT JOIN tbArtigos a ON a.inNumero = l.inArtigo
LEFT JOIN tbMarcas m ON m.inCodigo = a.inMarca
LEFT JOIN tbStocks s ON s.inArtigo = l.inArtigo AND s.byArmazem = l.byArmazem
WHERE (@inCodigo = 0 OR l.inCodigo = @inCodigo)
  AND (@inDocumento_Numero = 0 OR l.inDocumento_Numero = @inDocumento_Numero)
  AND (@teDocumento_Tipo = '' OR l.teDocumento_Tipo = @teDocumento_Tipo)
  AND (@teReferencia = '' OR l.teReferencia LIKE CONCAT('%', @teReferencia, '%'))
  AND (@teDescricao = '' OR l.teDescricao LIKE CONCAT('%', @teDescricao, '%'))
  AND (@inEntidade = 0 OR l.inEntidade = @inEntidade)
  AND (@tePosicao = '' OR l.tePosicao = @tePosicao)
ORDER BY l.teDocumento_Tipo, l.inDocumento_Numero, l.inNumero_Linha, l.inCodigo
