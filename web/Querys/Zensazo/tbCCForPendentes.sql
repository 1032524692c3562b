SELECT *
FROM tbCCForPendentes
WHERE (@byTipo = 0 OR byTipo = @byTipo)
  AND (@tiposDoc = '' OR FIND_IN_SET(teDocTipo, @tiposDoc) > 0)
  AND (@dataInicio IS NULL OR dhDatEmissao >= DATE(@dataInicio))
  AND (@dataFim IS NULL OR dhDatEmissao < DATE(@dataFim) + INTERVAL 1 DAY)
  AND (@idFilial = 0 OR byFilial = @idFilial)
ORDER BY dhDatVencimento, inCodigo
LIMIT @inicio, @numeroRegistos
