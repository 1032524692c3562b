SELECT p.inCliente, p.inEntidade, p.teDocTipo, p.inDocNumero, p.teDescricao, p.dhDatEmissao, p.dhDatVencimento, p.dhData_Execucao,
       p.moValor, p.moLiquido, p.moPendente,
       GREATEST(DATEDIFF(CURDATE(), p.dhDatVencimento), 0) AS ndias,
       COUNT(*) OVER () AS total,
       SUM(p.moPendente) OVER () AS acumulado
FROM tbCCCliPendentes p
WHERE p.inCliente = @idCliente
  AND FIND_IN_SET(p.teDocTipo, @documentos)
  AND (@dataInicio IS NULL OR IF(@vencido, p.dhDatVencimento, p.dhDatEmissao) >= @dataInicio)
  AND (@dataFim IS NULL OR IF(@vencido, p.dhDatVencimento, p.dhDatEmissao) < @dataFim + INTERVAL 1 DAY)
  AND (@estados = '' OR EXISTS (SELECT 1 FROM tbVendas_Cabecalhos v
                                WHERE v.teDocumento_Tipo = p.teDocTipo AND v.inDocumento_Numero = p.inDocNumero
                                  AND FIND_IN_SET(v.inEstado, @estados)))
ORDER BY p.dhDatEmissao, p.inDocNumero
LIMIT @inicio, @numeroRegistos
