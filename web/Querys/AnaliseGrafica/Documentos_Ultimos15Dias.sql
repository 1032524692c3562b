SELECT DATE(dhData_Emissao) AS DataDocumento, COUNT(*) AS NumeroRegistos
FROM tbVendas_Cabecalhos
WHERE FIND_IN_SET(teDocumento_Tipo, @documentos)
  AND dhData_Emissao >= CURDATE() - INTERVAL 14 DAY
GROUP BY DATE(dhData_Emissao)
ORDER BY DataDocumento
