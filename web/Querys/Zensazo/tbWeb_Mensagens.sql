SELECT inCodigo, byOperador_Envio, byOperador_Destino, teMensagem, dhData, loLida
FROM tbWeb_Mensagens
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@opEnvio = 0 OR byOperador_Envio = @opEnvio)
  AND (@opDestino = 0 OR byOperador_Destino = @opDestino)
  AND (@funcionario = 0 OR byOperador_Destino = @funcionario)
  AND (@loLida IS NULL OR loLida = @loLida)
ORDER BY dhData DESC, inCodigo DESC
LIMIT @inicio, @numeroRegistos
