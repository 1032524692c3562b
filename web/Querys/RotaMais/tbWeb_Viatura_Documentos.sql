SELECT inCodigo, inRegisto_Viatura, teDocumento_Tipo, inDocumento_Numero, loEntregue
FROM tbWeb_Viaturas_Documentos
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@inRegisto_Viatura = 0 OR inRegisto_Viatura = @inRegisto_Viatura)
ORDER BY inCodigo
