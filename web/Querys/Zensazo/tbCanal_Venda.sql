SELECT inCodigo, teDesignacao
FROM tbCanal_Venda
WHERE (@id = 0 OR inCodigo = @id)
  AND (@designacao = '' OR teDesignacao LIKE CONCAT('%', @designacao, '%'))
ORDER BY inCodigo
