SELECT inId, teDesignacao, teFormato, teObservacao
FROM tbWeb_FormatoDocumento
WHERE (@inId = 0 OR inId = @inId)
  AND (@teDesignacao = '' OR teDesignacao LIKE CONCAT('%', @teDesignacao, '%'))
  AND (@teFormato = '' OR teFormato = @teFormato)
ORDER BY inId
