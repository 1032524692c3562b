SELECT a.inCodigo, a.inArtigo, a.inArtigo_Associado, a.nuQuantidade, r.teReferencia, r.teDesignacao
FROM tbArtigos_Associados a
LEFT JOIN tbArtigos r ON r.inNumero = a.inArtigo_Associado
WHERE a.inArtigo = @inArtigo
ORDER BY a.inCodigo
