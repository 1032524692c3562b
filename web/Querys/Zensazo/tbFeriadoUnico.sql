SELECT inCodigo, dhData_Feriado, teDescricao
FROM tbFeriados
WHERE dhData_Feriado = DATE(@dhData_Feriado)
