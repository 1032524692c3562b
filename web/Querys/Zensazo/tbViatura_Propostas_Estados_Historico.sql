SELECT inCodigo, teDocumento_Tipo, inDocumento_Numero, inEstado, dhData, byOperador
FROM tbViatura_Propostas_Estados_Historico
WHERE (@inCodigo = 0 OR inDocumento_Numero = @inCodigo)
  AND (@teDocumento_Tipo = '' OR teDocumento_Tipo = @teDocumento_Tipo)
  AND (@inEstado = 0 OR inEstado = @inEstado)
ORDER BY dhData, inCodigo
