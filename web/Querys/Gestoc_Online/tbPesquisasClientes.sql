SELECT Id, IdCliente, UtilizadorPesquisa, NomeCliente, TermoPesquisa, Data, Comprado, Existe, NumeroRegistos,
       COUNT(*) OVER () AS TotalRegistos
FROM tbPesquisasClientes
WHERE (@utilizador = '' OR UtilizadorPesquisa LIKE CONCAT('%', @utilizador, '%'))
  AND (@nomeCliente = '' OR NomeCliente LIKE CONCAT('%', @nomeCliente, '%'))
  AND (@termoPesquisa = '' OR TermoPesquisa LIKE CONCAT('%', @termoPesquisa, '%'))
  AND (@dataInicio IS NULL OR Data >= @dataInicio)
  AND (@dataFim IS NULL OR Data < @dataFim + INTERVAL 1 DAY)
ORDER BY Data DESC, Id DESC
LIMIT @inicio, @numeroRegistos
