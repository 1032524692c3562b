SELECT inCodigo, inManutencao, teDesignacao, teCaminho
FROM tbWebViaturas_Manutencoes_Conteudo
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@inManutencao = 0 OR inManutencao = @inManutencao)
ORDER BY inCodigo
