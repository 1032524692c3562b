SELECT inCodigo, inRegistoCombustivel, teDesignacao, teCaminho
FROM tbWebViaturas_Combustivel_Conteudo
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@inRegistoCombustivel = 0 OR inRegistoCombustivel = @inRegistoCombustivel)
ORDER BY inCodigo
