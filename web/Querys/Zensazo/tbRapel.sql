SELECT inCodigo, teNome, teEntidade_Tipo, inEntidade, teCategoria, dhData_Inicio, dhData_Fim, inArtigo_Grupo, inFamilia,
       inSubFamilia, inMarca, moTotal_Compras, moTotal_Quantidade, moTotal_Compras_Maximo, moTotal_Quantidade_Maximo,
       moPercentagem_Devolucao
FROM tbRapel
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@teEntidadeTipo = '' OR teEntidade_Tipo = @teEntidadeTipo)
  AND (@inEntidade = 0 OR inEntidade IN (0, @inEntidade))
  AND (@teCategoria = '' OR teCategoria = @teCategoria)
  AND (@dataFim IS NULL OR dhData_Inicio < DATE(@dataFim) + INTERVAL 1 DAY)
  AND (@dataInicio IS NULL OR dhData_Fim >= DATE(@dataInicio))
ORDER BY dhData_Inicio, inCodigo
