SELECT m.seq AS MesNumero,
       ELT(m.seq, 'Janeiro', 'Fevereiro', 'Março', 'Abril', 'Maio', 'Junho', 'Julho', 'Agosto', 'Setembro', 'Outubro', 'Novembro', 'Dezembro') AS Mes,
       COALESCE(SUM(IF(YEAR(c.dhData_Emissao) = YEAR(CURDATE()) - 1 AND NOT COALESCE(d.loCredito, 0), l.moTotal_Liquido, 0)), 0) AS VendasAnoAnterior,
       COALESCE(SUM(IF(YEAR(c.dhData_Emissao) = YEAR(CURDATE()) - 1 AND COALESCE(d.loCredito, 0), l.moTotal_Liquido, 0)), 0) AS CreditosAnoAnterior,
       COALESCE(SUM(IF(YEAR(c.dhData_Emissao) = YEAR(CURDATE()) - 1, IF(COALESCE(d.loCredito, 0), -1, 1) * l.moTotal_Liquido, 0)), 0) AS TotalAnoAnterior,
       COALESCE(SUM(IF(YEAR(c.dhData_Emissao) = YEAR(CURDATE()) AND NOT COALESCE(d.loCredito, 0), l.moTotal_Liquido, 0)), 0) AS VendasAno,
       COALESCE(SUM(IF(YEAR(c.dhData_Emissao) = YEAR(CURDATE()) AND COALESCE(d.loCredito, 0), l.moTotal_Liquido, 0)), 0) AS CreditosAno,
       COALESCE(SUM(IF(YEAR(c.dhData_Emissao) = YEAR(CURDATE()), IF(COALESCE(d.loCredito, 0), -1, 1) * l.moTotal_Liquido, 0)), 0) AS TotalAno
FROM seq_1_to_12 m
LEFT JOIN tbVendas_Cabecalhos c ON MONTH(c.dhData_Emissao) = m.seq AND YEAR(c.dhData_Emissao) >= YEAR(CURDATE()) - 1
LEFT JOIN tbVendas_Linhas l ON l.teDocumento_Tipo = c.teDocumento_Tipo AND l.inDocumento_Numero = c.inDocumento_Numero AND l.inArtigo = @idArtigo
LEFT JOIN tbCCCliDocumentos d ON d.teCodigo = c.teDocumento_Tipo
GROUP BY m.seq
ORDER BY m.seq
