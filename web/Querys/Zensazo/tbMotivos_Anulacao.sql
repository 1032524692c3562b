SELECT inCodigo, teDescricao
FROM tbMotivos_Anulacao
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
ORDER BY inCodigo
