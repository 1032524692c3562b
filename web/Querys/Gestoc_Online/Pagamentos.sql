SELECT COALESCE(SUM(IF(p.dhDatVencimento >= @dataInicio AND p.dhDatVencimento < @dataFim + INTERVAL 1 DAY, p.moValor, 0)), 0) AS ValorPrevisto,
       COALESCE(SUM(IF(p.dhData_Execucao >= @dataInicio AND p.dhData_Execucao < @dataFim + INTERVAL 1 DAY, p.moPago, 0)), 0) AS ValorTotalRecebido,
       COALESCE(SUM(IF(p.dhData_Execucao >= @dataInicio AND p.dhData_Execucao < @dataFim + INTERVAL 1 DAY AND p.dhDatVencimento < @dataInicio, p.moPago, 0)), 0) AS ValorRecebidoAtraso,
       COALESCE(SUM(IF(p.dhData_Execucao >= @dataInicio AND p.dhData_Execucao < @dataFim + INTERVAL 1 DAY AND p.dhDatVencimento >= @dataFim + INTERVAL 1 DAY, p.moPago, 0)), 0) AS ValorRecebidoAntecipado,
       COALESCE(SUM(IF(p.dhData_Execucao >= @dataInicio AND p.dhData_Execucao < @dataFim + INTERVAL 1 DAY AND p.dhDatVencimento >= @dataInicio AND p.dhDatVencimento < @dataFim + INTERVAL 1 DAY, p.moPago, 0)), 0) AS ValorRecebidoMes,
       COALESCE(SUM(p.moPendente), 0) AS TotalPendente,
       COALESCE(SUM(IF(p.dhDatVencimento >= @dataInicio AND p.dhDatVencimento < @dataFim + INTERVAL 1 DAY, p.moPendente, 0)), 0) AS TotalPendenteMes
FROM tbCCCliPendentes p
JOIN tbClientes c ON c.inCodigo = p.inCliente
WHERE @idVendedor = 0 OR c.byVendedor = @idVendedor
