SELECT *
FROM tbVendas_Cabecalhos
WHERE (@estados = '' OR (FIND_IN_SET(inEstado, @estados) > 0) = @incluiEstados)
  AND (@documentos = '' OR FIND_IN_SET(teDocumento_Tipo, @documentos) > 0)
  AND (@dataExecucaoInicio IS NULL OR dhData_Execucao >= @dataExecucaoInicio)
  AND (@dataExecucaoFim IS NULL OR dhData_Execucao < DATE_ADD(DATE(@dataExecucaoFim), INTERVAL 1 DAY))
  AND (@dataAlteracao IS NULL OR dhData_Alteracao >= @dataAlteracao)
  AND (@dataInicio IS NULL OR dhData_Emissao >= DATE(@dataInicio))
  AND (@dataFim IS NULL OR dhData_Emissao < DATE_ADD(DATE(@dataFim), INTERVAL 1 DAY))
  AND (@inDocumento_Numero = 0 OR inDocumento_Numero = @inDocumento_Numero)
  AND (@matricula = '' OR teMatricula = @matricula)
  AND (@nif = '' OR teContribuinte = @nif)
  AND (@contacto = '' OR teTelefone = @contacto)
  AND (@idEntidade = 0 OR inEntidade = @idEntidade)
  AND (@idCliente = 0 OR inCliente = @idCliente)
  AND (@documentoFaturado IS NULL OR (COALESCE(teFecho_Tipo, '') <> '') = @documentoFaturado)
  AND (@byFilial IS NULL OR byFilial = @byFilial)
  AND (@meTrabalhos_Efectuar = '' OR meTrabalhos_Efectuar LIKE CONCAT('%', @meTrabalhos_Efectuar, '%'))
  AND (@byOperador IS NULL OR byOperador = @byOperador)
  AND (@teCodigo_Postal = '' OR teCodigo_Postal = @teCodigo_Postal)
  AND (@teEmail = '' OR teEmail = @teEmail)
  AND (@precoMin IS NULL OR moTotal_Liquido >= @precoMin)
  AND (@precoMax IS NULL OR moTotal_Liquido <= @precoMax)
  AND (@cliente = '' OR teNome LIKE CONCAT('%', @cliente, '%') OR inEntidade = @cliente)
  AND (@idEstado IS NULL OR inEstado = @idEstado)
ORDER BY
  CASE WHEN @ascendente THEN CASE @campoOrdenacao WHEN 'teNome' THEN teNome WHEN 'teMatricula' THEN teMatricula END END ASC,
  CASE WHEN NOT @ascendente THEN CASE @campoOrdenacao WHEN 'teNome' THEN teNome WHEN 'teMatricula' THEN teMatricula END END DESC,
  CASE WHEN @ascendente THEN CASE @campoOrdenacao WHEN 'moTotal_Liquido' THEN moTotal_Liquido WHEN 'inDocumento_Numero' THEN inDocumento_Numero END END ASC,
  CASE WHEN NOT @ascendente THEN CASE @campoOrdenacao WHEN 'moTotal_Liquido' THEN moTotal_Liquido WHEN 'inDocumento_Numero' THEN inDocumento_Numero END END DESC,
  CASE WHEN @ascendente THEN dhData_Emissao END ASC,
  CASE WHEN NOT @ascendente THEN dhData_Emissao END DESC,
  CASE WHEN @ascendente THEN inDocumento_Numero END ASC,
  CASE WHEN NOT @ascendente THEN inDocumento_Numero END DESC,
  teDocumento_Tipo
LIMIT @inicio, @numeroRegistos
