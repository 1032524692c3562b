SELECT inCodigo, teDocumento_Tipo, inDocumento_Numero, inFilial, inCaixa, byOperador, dhData, teDescricao, moValor, moSaldo
FROM tbGaveta_Movimentos
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@teDocumento_Tipo = '' OR teDocumento_Tipo = @teDocumento_Tipo)
  AND (@inDocumento_Numero = 0 OR inDocumento_Numero = @inDocumento_Numero)
  AND (@inFilial = 0 OR inFilial = @inFilial)
  AND (@inCaixa = 0 OR inCaixa = @inCaixa)
  AND (@dhData IS NULL OR DATE(dhData) = @dhData)
  AND (@byOperador = 0 OR byOperador = @byOperador)
  AND (@dhDataInicio IS NULL OR dhData >= @dhDataInicio)
  AND (@dhDataFim IS NULL OR dhData < DATE_ADD(@dhDataFim, INTERVAL 1 DAY))
ORDER BY inCodigo
