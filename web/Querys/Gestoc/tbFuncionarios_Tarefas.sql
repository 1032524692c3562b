SELECT inCodigo, inFuncionario, teDocumento_Tipo, inDocumento_Numero, dhData_Inicio, dhData_Fim, teDescricao, inGrupo
FROM tbFuncionarios_Tarefas
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@inFuncionario = 0 OR inFuncionario = @inFuncionario)
  AND (@teDocumento_Tipo = '' OR teDocumento_Tipo = @teDocumento_Tipo)
  AND (@inDocumento_Numero = 0 OR inDocumento_Numero = @inDocumento_Numero)
  AND (@dhData_Fim IS NULL OR dhData_Inicio < @dhData_Fim)
  AND (@dhData_Inicio IS NULL OR dhData_Fim > @dhData_Inicio)
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
  AND (@inGrupo = 0 OR inGrupo = @inGrupo)
ORDER BY dhData_Inicio, inCodigo
