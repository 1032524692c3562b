SELECT inGrupo, teCodigo, teDesignacao
FROM tbServicos_Grupos
WHERE (@inGrupo = 0 OR inGrupo = @inGrupo)
  AND (@teCodigo = '' OR teCodigo = @teCodigo)
  AND (@teDesignacao = '' OR teDesignacao LIKE CONCAT('%', @teDesignacao, '%'))
ORDER BY teCodigo
