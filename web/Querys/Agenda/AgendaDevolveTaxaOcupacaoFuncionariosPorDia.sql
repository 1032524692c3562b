SELECT f.byCodigo AS inFuncionario, f.teNome AS teFuncionario,
       COALESCE(SUM(GREATEST(0, TIMESTAMPDIFF(MINUTE, GREATEST(t.dhData_Inicio, @inicio), LEAST(t.dhData_Fim, @fim)))), 0) AS MinutosOcupados,
       ROUND(100 * COALESCE(SUM(GREATEST(0, TIMESTAMPDIFF(MINUTE, GREATEST(t.dhData_Inicio, @inicio), LEAST(t.dhData_Fim, @fim)))), 0)
             / NULLIF(TIMESTAMPDIFF(MINUTE, @inicio, @fim), 0), 2) AS TaxaOcupacao
FROM tbFuncionarios f
LEFT JOIN tbFuncionarios_Tarefas t ON t.inFuncionario = f.byCodigo AND t.dhData_Inicio < @fim AND t.dhData_Fim > @inicio
  AND (@fechosTipo = '' OR NOT EXISTS (SELECT 1 FROM tbVendas_Cabecalhos v WHERE v.teDocumento_Tipo = t.teDocumento_Tipo
       AND v.inDocumento_Numero = t.inDocumento_Numero AND FIND_IN_SET(v.teFecho_Tipo, @fechosTipo) > 0))
WHERE f.loInactivo = 0
  AND (@byFilial = 0 OR f.byFilial = @byFilial)
  AND (@inGrupo = 0 OR EXISTS (SELECT 1 FROM tbFuncionarios_Funcionario_Grupo g WHERE g.inFuncionario = f.byCodigo AND g.inGrupo = @inGrupo))
GROUP BY f.byCodigo, f.teNome
ORDER BY f.teNome
