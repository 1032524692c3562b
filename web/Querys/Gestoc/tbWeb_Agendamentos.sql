SELECT Id, IdCliente, Matricula, Estado, Data, Observacoes
FROM tbWeb_Agendamento
WHERE (@Id = 0 OR Id = @Id)
  AND (@IdCliente = 0 OR IdCliente = @IdCliente)
  AND (@Matricula = '' OR Matricula = @Matricula)
  AND (@Estado = 0 OR Estado = @Estado)
ORDER BY Data, Id
LIMIT @inicio, @numeroRegistos
