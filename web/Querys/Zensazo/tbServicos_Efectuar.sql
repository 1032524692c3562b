SELECT inCodigo, inGrupo, teDesignacao
FROM tbServicos_Efectuar
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@inGrupo = 0 OR inGrupo = @inGrupo)
  AND (@teDesignacao = '' OR teDesignacao LIKE CONCAT('%', @teDesignacao, '%'))
ORDER BY teDesignacao
