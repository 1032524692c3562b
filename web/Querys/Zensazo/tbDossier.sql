SELECT inCodigo, teMatricula, teDocumento_Tipo, inDocumento_Numero, dhData
FROM tbDossier
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@teDocumento_Tipo = '' OR teDocumento_Tipo = @teDocumento_Tipo)
  AND (@inDocumento_Numero = 0 OR inDocumento_Numero = @inDocumento_Numero)
  AND (@teMatricula = '' OR teMatricula = @teMatricula)
ORDER BY inCodigo
