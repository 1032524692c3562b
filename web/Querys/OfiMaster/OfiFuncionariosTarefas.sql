SELECT t.inCodigo, t.inFuncionario, f.teNome, t.teDocumento_Tipo, t.inDocumento_Numero, t.dhData_Inicio, t.dhData_Fim,
       t.teDescricao, t.loConcluida
FROM tbFuncionarios_Tarefas t
JOIN tbFuncionarios f ON f.byCodigo = t.inFuncionario
WHERE (@documentos = '' OR FIND_IN_SET(t.teDocumento_Tipo, @documentos))
  AND (@filial = 0 OR f.byFilial = @filial)
  AND (@funcionario = 0 OR t.inFuncionario = @funcionario)
  AND t.dhData_Inicio < @dataFim AND t.dhData_Fim >= @dataInicio
ORDER BY t.dhData_Inicio, t.inCodigo
