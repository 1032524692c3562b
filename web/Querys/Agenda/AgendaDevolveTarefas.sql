SELECT t.inCodigo, t.inFuncionario, f.teNome AS teFuncionario, t.teDocumento_Tipo, t.inDocumento_Numero, t.dhData_Inicio, t.dhData_Fim,
       t.teDescricao, t.inGrupo, c.teMatricula
FROM tbFuncionarios_Tarefas t
LEFT JOIN tbFuncionarios f ON f.byCodigo = t.inFuncionario
LEFT JOIN tbVendas_Cabecalhos c ON c.teDocumento_Tipo = t.teDocumento_Tipo AND c.inDocumento_Numero = t.inDocumento_Numero
WHERE (@inCodigo = 0 OR t.inCodigo = @inCodigo)
  AND (@inFuncionario = 0 OR t.inFuncionario = @inFuncionario)
  AND (@tiposDocumento = '' OR FIND_IN_SET(t.teDocumento_Tipo, @tiposDocumento) > 0)
  AND (@inDocumento_Numero = 0 OR t.inDocumento_Numero = @inDocumento_Numero)
  AND (@dhData_Inicio IS NULL OR t.dhData_Fim > @dhData_Inicio)
  AND (@dhData_Fim IS NULL OR t.dhData_Inicio < @dhData_Fim)
  AND (@teDescricao = '' OR t.teDescricao LIKE CONCAT('%', @teDescricao, '%'))
  AND (@teMatricula = '' OR c.teMatricula = @teMatricula)
  AND (@inGrupo = 0 OR t.inGrupo = @inGrupo)
  AND (@excluiFechados = 0 OR COALESCE(c.inFecho_Numero, 0) = 0)
  AND (@fechosTipo = '' OR COALESCE(c.teFecho_Tipo, '') = '' OR FIND_IN_SET(c.teFecho_Tipo, @fechosTipo) = 0)
  AND (@byFilial = 0 OR f.byFilial = @byFilial)
ORDER BY t.dhData_Inicio, t.inCodigo
