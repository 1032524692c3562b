SELECT inId, inTipoDocumento, inFormatoDocumento AS inFormatoDocumneto, teDesignacao, teObservacao, teCaminho
FROM tbWeb_Documento
WHERE (@inId = 0 OR inId = @inId)
  AND (@teDesignacao = '' OR teDesignacao LIKE CONCAT('%', @teDesignacao, '%'))
ORDER BY inId
