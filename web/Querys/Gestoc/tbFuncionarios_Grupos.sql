SELECT inCodigo, teDescricao
FROM tbFuncionarios_Grupos
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
ORDER BY teDescricao, inCodigo
