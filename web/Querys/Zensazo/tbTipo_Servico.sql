SELECT inCodigo, teDesignacao
FROM tbTipo_Servico
WHERE (@id = 0 OR inCodigo = @id)
  AND (@designacao = '' OR teDesignacao LIKE CONCAT('%', @designacao, '%'))
ORDER BY teDesignacao
