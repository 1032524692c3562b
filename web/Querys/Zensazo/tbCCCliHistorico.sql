SELECT *
FROM tbCCCliHistorico
WHERE (@inCliente = 0 OR inCliente = @inCliente)
  AND (@inEntidade = 0 OR inEntidade = @inEntidade)
  AND (@inDocNumero = 0 OR inDocNumero = @inDocNumero)
  AND (@teDocTipo = '' OR teDocTipo = @teDocTipo)
  AND (@tiposDoc = '' OR FIND_IN_SET(teDocTipo, @tiposDoc) > 0)
  AND (@dataInicio IS NULL OR dhDatEmissao >= DATE(@dataInicio))
  AND (@dataFim IS NULL OR dhDatEmissao < DATE(@dataFim) + INTERVAL 1 DAY)
  AND (@idFilial = 0 OR byFilial = @idFilial)
ORDER BY dhDatEmissao, inCodigo
LIMIT @inicio, @numeroRegistos
