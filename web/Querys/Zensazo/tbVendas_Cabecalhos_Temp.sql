SELECT teDocumento_Tipo, inDocumento_Numero, byTipo, byOperador, byFilial, inEntidade, dhData, loAlterado, teAssinatura, inMesa, moTotal_Liquido
FROM tbVendas_Cabecalhos_Temp
WHERE (@teDocumento_Tipo = '' OR teDocumento_Tipo = @teDocumento_Tipo)
  AND (@inDocumento_Numero = 0 OR inDocumento_Numero = @inDocumento_Numero)
  AND (@byOperador = 0 OR byOperador = @byOperador)
  AND (@byFilial = 0 OR byFilial = @byFilial)
  AND (@loAlterado IS NULL OR loAlterado = @loAlterado)
  AND (@teAssinatura = '' OR teAssinatura = @teAssinatura)
  AND (@inMesa = 0 OR inMesa = @inMesa)
  AND (@dhData IS NULL OR DATE(dhData) = @dhData)
ORDER BY dhData DESC, inDocumento_Numero DESC
