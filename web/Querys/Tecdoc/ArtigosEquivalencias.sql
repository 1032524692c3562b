SELECT a.inNumero AS IdGestoc, m.inTecdoc AS IdMarcaTecdoc, a.teReferencia_Tecdoc AS ReferenciaTecDoc,
       a.teReferencia AS Referencia, a.teDesignacao AS Designacao, a.moPreco_Venda AS Preco, 0 AS Desconto,
       COALESCE(s.nuStock, 0) AS Stock
FROM tbArtigos a
JOIN tbMarcas m ON m.inCodigo = a.inMarca
LEFT JOIN tbStocks s ON s.inArtigo = a.inNumero AND s.byArmazem = @idArmazem
WHERE m.inTecdoc = @idMarca AND UPPER(TRIM(a.teReferencia_Tecdoc)) = UPPER(@referencia) AND a.loInactivo = 0
  AND (@todasEquivalencias OR COALESCE(s.nuStock, 0) > 0)
ORDER BY a.inNumero
