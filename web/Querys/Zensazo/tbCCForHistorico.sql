SELECT *
FROM tbCCForHistorico
WHERE (@inFornecedor = 0 OR inFornecedor = @inFornecedor)
  AND (@tiposDoc = '' OR FIND_IN_SET(teDocTipo, @tiposDoc) > 0)
  AND (@idDocTbFiles = '' OR teDocTipo = @idDocTbFiles)
  AND (@dataInicio IS NULL OR dhDatEmissao >= DATE(@dataInicio))
  AND (@dataFim IS NULL OR dhDatEmissao < DATE(@dataFim) + INTERVAL 1 DAY)
  AND (@idFilial = 0 OR byFilial = @idFilial)
ORDER BY dhDatEmissao, inCodigo
LIMIT @inicio, @numeroRegistos
