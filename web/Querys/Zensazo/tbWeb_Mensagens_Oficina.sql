SELECT inCodigo, inCliente, teDocumento_Tipo, inDocumento_Numero, teMensagem, dhData, loLida
FROM tbWeb_Mensagens_Oficina
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@inCliente = 0 OR inCliente = @inCliente)
  AND (@inDocumento_Numero = 0 OR inDocumento_Numero = @inDocumento_Numero)
  AND (@teDocumento_Tipo = '' OR teDocumento_Tipo = @teDocumento_Tipo)
  AND (@loLida IS NULL OR loLida = @loLida)
ORDER BY dhData DESC, inCodigo DESC
LIMIT @inicio, @numeroRegistos
