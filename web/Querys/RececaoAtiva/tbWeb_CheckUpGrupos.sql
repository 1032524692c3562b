SELECT * FROM tbWeb_CheckUpGrupos WHERE (@Id = 0 OR Id = @Id) ORDER BY Id
