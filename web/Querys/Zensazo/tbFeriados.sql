SELECT inCodigo, dhData_Feriado, teDescricao
FROM tbFeriados
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@dhData_Feriado IS NULL OR dhData_Feriado = DATE(@dhData_Feriado))
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
  AND (@dataInicio IS NULL OR dhData_Feriado >= DATE(@dataInicio))
  AND (@dataFim IS NULL OR dhData_Feriado <= DATE(@dataFim))
ORDER BY dhData_Feriado
