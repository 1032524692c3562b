SELECT COALESCE(SUM(IF(p.dhDatEmissao >= @dataInicio, p.moValor, 0)), 0) AS VendasComIva,
       COALESCE(SUM(IF(p.dhDatEmissao >= @dataInicio, p.moLiquido, 0)), 0) AS VendasSemIva,
       COALESCE(SUM(IF(p.dhDatEmissao >= @dataInicio, p.moPago, 0)), 0) AS ValorRecebido,
       COALESCE(SUM(IF(p.dhDatEmissao >= @inicioMes, p.moValor, 0)), 0) AS VendasComIvaMes,
       COALESCE(SUM(IF(p.dhDatEmissao >= @inicioMes, p.moLiquido, 0)), 0) AS VendasSemIvaMes,
       COALESCE(SUM(IF(p.dhDatEmissao >= @inicioMes, p.moPago, 0)), 0) AS ValorRecebidoMes
FROM tbCCCliPendentes p
WHERE FIND_IN_SET(p.teDocTipo, @documentos)
  AND p.dhDatEmissao >= LEAST(@dataInicio, @inicioMes) AND p.dhDatEmissao < @dataFim + INTERVAL 1 DAY
