SELECT a.inCodigo, a.inArtigo, a.inArtigo_Relacionado, r.teReferencia, r.teDesignacao
FROM tbArtigos_Relacionados a
LEFT JOIN tbArtigos r ON r.inNumero = a.inArtigo_Relacionado
WHERE a.inArtigo = @inArtigo
ORDER BY a.inCodigo
