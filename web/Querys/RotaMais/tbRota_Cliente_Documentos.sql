SELECT inCodigo, inRota, byFilial, inCliente, teDocumento_Tipo, inDocumento_Numero, inEstado
FROM tbRota_Cliente_Documentos
WHERE (@inDocumento_Numero = 0 OR inDocumento_Numero = @inDocumento_Numero)
  AND (@tiposDocumento = '' OR FIND_IN_SET(teDocumento_Tipo, @tiposDocumento) > 0)
  AND (@byFilial = 0 OR byFilial = @byFilial)
  AND (@inRota = 0 OR inRota = @inRota)
  AND (@inEstado = 0 OR inEstado = @inEstado)
  AND (@inCliente = 0 OR inCliente = @inCliente)
ORDER BY inCodigo
