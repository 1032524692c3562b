SELECT a.inNumero AS IdGestoc, ROW_NUMBER() OVER (ORDER BY a.nuStock_Real > 0 DESC, a.loDestaque DESC, a.moPreco_Venda, a.inNumero) AS Ordem
FROM JSON_TABLE(@ids, '$[*]' COLUMNS (id INT PATH '$')) p
JOIN tbArtigos a ON a.inNumero = p.id
ORDER BY Ordem
