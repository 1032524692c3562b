SELECT inFuncionario, inAno, inDias
FROM tbFuncionarios_Dias_Ferias
WHERE (@inFuncionario = 0 OR inFuncionario = @inFuncionario)
  AND (@inAno = 0 OR inAno = @inAno)
ORDER BY inAno DESC, inFuncionario
LIMIT @inicio, @numeroRegistos
