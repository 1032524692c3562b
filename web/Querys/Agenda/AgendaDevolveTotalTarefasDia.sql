SELECT COUNT(*)
FROM tbFuncionarios_Tarefas t
LEFT JOIN tbFuncionarios f ON f.byCodigo = t.inFuncionario
WHERE DATE(t.dhData_Inicio) <= DATE(@dia) AND DATE(t.dhData_Fim) >= DATE(@dia)
  AND (@byFilial = 0 OR f.byFilial = @byFilial)
