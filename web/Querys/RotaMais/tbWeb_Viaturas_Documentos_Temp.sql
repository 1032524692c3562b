SELECT inCodigo, byOperador, teDocumento_Tipo, inDocumento_Numero, dhCriacao
FROM tbWeb_Viaturas_Documentos_Temp
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@byOperador = 0 OR byOperador = @byOperador)
  AND (@inDocumento_Numero = 0 OR inDocumento_Numero = @inDocumento_Numero)
  AND (@teDocumento_Tipo = '' OR teDocumento_Tipo = @teDocumento_Tipo)
  AND (@dhCriacao IS NULL OR DATE(dhCriacao) = DATE(@dhCriacao))
ORDER BY inCodigo
