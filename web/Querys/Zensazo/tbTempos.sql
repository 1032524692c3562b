SELECT inCodigo, inFuncionario, dhInicio, dhFim, teDocumento_Tipo, inDocumento_Numero, inOcupacao
FROM tbTempos
WHERE (@idOperador = 0 OR inFuncionario = @idOperador)
  AND (@tipoDocumento = '' OR teDocumento_Tipo = @tipoDocumento)
  AND (@numeroDocumento = 0 OR inDocumento_Numero = @numeroDocumento)
  AND (@tempoAtivo = 0 OR dhFim IS NULL)
  AND (@dataFim IS NULL OR dhInicio < DATE(@dataFim) + INTERVAL 1 DAY)
  AND (@dataIni IS NULL OR dhFim IS NULL OR dhFim >= DATE(@dataIni))
  AND (@inicioDe IS NULL OR dhInicio >= DATE(@inicioDe))
  AND (@inicioAte IS NULL OR dhInicio < DATE(@inicioAte) + INTERVAL 1 DAY)
ORDER BY dhInicio, inCodigo
