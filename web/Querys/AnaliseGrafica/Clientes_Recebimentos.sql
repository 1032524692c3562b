SELECT YEAR(dhDatEmissao) AS inAno, MONTH(dhDatEmissao) AS inMes, SUM(moTotal) AS moRecebido
FROM tbCCCliHistorico
WHERE inCliente = @inEntidade
  AND FIND_IN_SET(teDocTipo, @tiposDocumento)
  AND YEAR(dhDatEmissao) = YEAR(CURDATE())
GROUP BY YEAR(dhDatEmissao), MONTH(dhDatEmissao)
ORDER BY inAno, inMes
