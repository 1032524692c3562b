SELECT t.teDocumento_Tipo, t.inDocumento_Numero, COUNT(*) AS inTarefas, SUM(t.loConcluida) AS inTarefasConcluidas,
       MIN(t.dhData_Inicio) AS dhData_Inicio, MAX(t.dhData_Fim) AS dhData_Fim
FROM tbFuncionarios_Tarefas t
JOIN tbFuncionarios f ON f.byCodigo = t.inFuncionario
WHERE (@documentos = '' OR FIND_IN_SET(t.teDocumento_Tipo, @documentos))
  AND (@filial = 0 OR f.byFilial = @filial)
GROUP BY t.teDocumento_Tipo, t.inDocumento_Numero
ORDER BY dhData_Inicio, t.teDocumento_Tipo, t.inDocumento_Numero
