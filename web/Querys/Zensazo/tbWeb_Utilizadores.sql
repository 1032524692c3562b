SELECT Utilizador, IdCliente, NifRegisto, Email, Nome, SenhaAcesso, ChaveDesbloqueio
FROM tbWeb_Utilizadores
WHERE (@Utilizador = '' OR Utilizador = @Utilizador)
  AND (@IdCliente = 0 OR IdCliente = @IdCliente)
  AND (@NifRegisto = '' OR NifRegisto = @NifRegisto)
  AND (@Email = '' OR Email = @Email)
  AND (@Nome = '' OR Nome LIKE CONCAT('%', @Nome, '%'))
ORDER BY Utilizador
LIMIT @inicio, @numeroRegistos
