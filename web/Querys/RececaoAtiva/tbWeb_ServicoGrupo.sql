SELECT * FROM tbWeb_ServicoGrupo WHERE (@Id = 0 OR Id = @Id) ORDER BY Id
