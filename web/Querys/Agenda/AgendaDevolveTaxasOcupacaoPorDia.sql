SELECT @dia AS Dia,
       COALESCE((SELECT SUM(GREATEST(0, TIMESTAMPDIFF(MINUTE, GREATEST(t.dhData_Inicio, @inicio), LEAST(t.dhData_Fim, @fim))))
                 FROM tbFuncionarios_Tarefas t
                 JOIN tbFuncionarios f ON f.byCodigo = t.inFuncionario
                 LEFT JOIN tbVendas_Cabecalhos c ON c.teDocumento_Tipo = t.teDocumento_Tipo AND c.inDocumento_Numero = t.inDocumento_Numero
                 WHERE t.dhData_Inicio < @fim AND t.dhData_Fim > @inicio
                   AND (@byFilial = 0 OR f.byFilial = @byFilial)
                   AND (@fechosTipo = '' OR COALESCE(c.teFecho_Tipo, '') = '' OR FIND_IN_SET(c.teFecho_Tipo, @fechosTipo) = 0)), 0) AS MinutosOcupados,
       (SELECT COUNT(*) FROM tbFuncionarios f WHERE f.loInactivo = 0 AND (@byFilial = 0 OR f.byFilial = @byFilial))
         * TIMESTAMPDIFF(MINUTE, @inicio, @fim) AS MinutosDisponiveis
