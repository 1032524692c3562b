SELECT inCodigo, inFuncionario, byDia_Semana, dhInicio, dhFim
FROM tbFuncionarios_Horario
WHERE inFuncionario = @idFuncionario
ORDER BY byDia_Semana, dhInicio
