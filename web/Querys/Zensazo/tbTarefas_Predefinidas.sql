SELECT inCodigo, teDescricao, nuTempo
FROM tbTarefas_Predefinidas
WHERE (@inCodigo IS NULL OR @inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
ORDER BY teDescricao
LIMIT @inicio, @numeroRegistos
