SELECT inId, teDesignacao, teObservacao
FROM tbWeb_TipoDocumento
WHERE (@inId = 0 OR inId = @inId)
  AND (@teDesignacao = '' OR teDesignacao LIKE CONCAT('%', @teDesignacao, '%'))
ORDER BY inId
