SELECT ROUND(100 * COALESCE((SELECT SUM(GREATEST(0, TIMESTAMPDIFF(MINUTE, GREATEST(t.dhData_Inicio, h.inicio), LEAST(t.dhData_Fim, h.fim))))
                             FROM tbFuncionarios_Tarefas t
                             JOIN tbFuncionarios f ON f.byCodigo = t.inFuncionario
                             WHERE t.dhData_Inicio < h.fim AND t.dhData_Fim > h.inicio
                               AND (@byFilial = 0 OR f.byFilial = @byFilial)), 0)
       / NULLIF((SELECT COUNT(*) FROM tbFuncionarios f WHERE f.loInactivo = 0 AND (@byFilial = 0 OR f.byFilial = @byFilial))
                * TIMESTAMPDIFF(MINUTE, h.inicio, h.fim), 0), 2)
FROM (SELECT TIMESTAMP(DATE(@dia), CONCAT(SUBSTRING(teValor, 1, 5), ':00')) AS inicio,
             TIMESTAMP(DATE(@dia), CONCAT(SUBSTRING(teValor, 19, 5), ':00')) AS fim
      FROM tbGlobais WHERE teDesignacao = 'Tempos;Horario') h
