SELECT inCodigo, inDossier, inParte, teChave, teDesignacao, teTipo, teGrupo, teOrigem, inProgenitor
FROM tbDossier_Conteudo
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@inDossier = 0 OR inDossier = @inDossier)
  AND (@inParte = 0 OR inParte = @inParte)
  AND (@teOrigem = '' OR teOrigem = @teOrigem)
ORDER BY inCodigo
