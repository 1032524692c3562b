SELECT Id, Utilizador, IdCliente, TipoDocumento, Nome, Morada, LocalidadePostal, CodigoPostal, Nif, IdTipo, IdVendedor, IdArmazem
FROM tbEncomendasTemp_Cab
WHERE (@idCabecalho = 0 OR Id = @idCabecalho)
  AND (@idCliente = 0 OR IdCliente = @idCliente)
  AND (@idArmazem = 0 OR IdArmazem = @idArmazem)
  AND (@utilizador = '' OR Utilizador = @utilizador)
  AND (@tipoDocumento = '' OR TipoDocumento = @tipoDocumento)
ORDER BY Id
