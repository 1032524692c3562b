SELECT teDocumento_Tipo, inDocumento_Numero, inEstado, dhData, teCliente_Nome, teCliente_Contribuinte, teCliente_Contacto,
       inMarca, inModelo, inSerie, byFilial, byVendedor
FROM tbViatura_Propostas
WHERE (@inCodigo = 0 OR inDocumento_Numero = @inCodigo)
  AND (@teDocumento_Tipo = '' OR teDocumento_Tipo = @teDocumento_Tipo)
  AND (@inEstado = 0 OR inEstado = @inEstado)
  AND (@dataInicio IS NULL OR dhData >= DATE(@dataInicio))
  AND (@dataFim IS NULL OR dhData < DATE(@dataFim) + INTERVAL 1 DAY)
  AND (@teClienteNome = '' OR teCliente_Nome LIKE CONCAT('%', @teClienteNome, '%'))
  AND (@teClienteContribuinte = '' OR teCliente_Contribuinte = @teClienteContribuinte)
  AND (@teClienteContacto = '' OR teCliente_Contacto LIKE CONCAT('%', @teClienteContacto, '%'))
  AND (@inMarcaProposta = 0 OR inMarca = @inMarcaProposta)
  AND (@inModeloProposta = 0 OR inModelo = @inModeloProposta)
  AND (@inSerieProposta = 0 OR inSerie = @inSerieProposta)
  AND (@byFilial = 0 OR byFilial = @byFilial)
  AND (@byVendedor = 0 OR byVendedor = @byVendedor)
ORDER BY dhData DESC, inDocumento_Numero DESC
LIMIT @inicio, @numeroRegistos
