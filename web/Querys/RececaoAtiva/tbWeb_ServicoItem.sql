SELECT * FROM tbWeb_ServicoItem WHERE (@Id = 0 OR Id = @Id) AND (@IdGrupo = 0 OR IdGrupo = @IdGrupo) AND (@Referencias = '' OR FIND_IN_SET(Referencia, @Referencias) > 0) ORDER BY Id
