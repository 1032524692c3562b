SELECT inCodigo, inIncidencia, teDesignacao, teCaminho
FROM tbWebViaturas_Incidencias_Conteudo
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@inIncidencia = 0 OR inIncidencia = @inIncidencia)
ORDER BY inCodigo
