SELECT i.inArtigo, a.teReferencia, a.teDesignacao, a.byIva, i.inCilindrada_Minima, i.inCilindrada_Maxima, i.moValor
FROM tbViaturas_IUC i
JOIN tbArtigos a ON a.inNumero = i.inArtigo
WHERE (@inArtigo = 0 OR i.inArtigo = @inArtigo)
  AND (@cilindrada IS NULL OR @cilindrada BETWEEN i.inCilindrada_Minima AND i.inCilindrada_Maxima)
ORDER BY i.inArtigo, i.inCilindrada_Minima
