SELECT * FROM tbWeb_CheckUpItem WHERE (@Id = 0 OR Id = @Id) AND (@IdGrupo = 0 OR IdGrupo = @IdGrupo) ORDER BY Id
