SELECT t.inCodigo, t.inFuncionario, f.teNome, t.teDocumento_Tipo, t.inDocumento_Numero, t.dhData_Inicio, t.dhData_Fim,
       t.teDescricao, t.loConcluida
FROM tbFuncionarios_Tarefas t
JOIN tbFuncionarios f ON f.byCodigo = t.inFuncionario
WHERE t.inFuncionario = @funcionario AND t.loConcluida = 0
ORDER BY t.dhData_Inicio, t.inCodigo
