SELECT a.inNumero AS inArtigo, a.teReferencia, a.teDesignacao, a.moPreco_Venda, a.byIva
FROM tbViaturas_Extras x
JOIN tbArtigos a ON a.inNumero = x.inArtigo
WHERE (@referencia = '' OR a.teReferencia LIKE CONCAT(IF(@referenciaContida, '%', ''), @referencia, '%'))
ORDER BY a.teReferencia, a.inNumero
LIMIT @inicio, @numeroRegistos
