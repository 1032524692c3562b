SELECT c.teDocumento_Tipo AS DocTipo, c.inDocumento_Numero AS DocNum, c.byFilial AS Filial, c.teMatricula AS Matricula, v.teMarca AS Marca,
       v.teModelo AS Modelo, c.teResumo AS Resumo, c.meTrabalhos_Efectuar AS TrabalhosEfectuar, c.teQuilometros AS Quilometros,
       c.dhData_Inicio AS DataEntrada, c.dhData_Fim AS DataSaida, c.dhData_Prevista_Entrega AS DataPrevistaEntrega, c.inEstado AS Estado,
       e.teDescricao AS EstadoDsc, c.inEntidade AS IdEntidade, c.inCliente AS IdCliente, c.teNome AS Nome, c.teMorada AS Morada,
       c.teContribuinte AS Contribuinte, c.teMail AS Email, c.teTelemovel AS Telemovel, c.teTelefone AS Telefone, c.teContacto AS Contacto,
       c.teLocalidade AS Localidade, c.teCodigo_Postal AS CodigoPostal
FROM tbVendas_Cabecalhos c
LEFT JOIN tbViaturas v ON v.teMatricula = c.teMatricula
LEFT JOIN tbViaturas_Estados e ON e.inCodigo = c.inEstado
WHERE (@estados = '' OR FIND_IN_SET(c.inEstado, @estados) > 0)
  AND (@excluiFechados = 0 OR c.inFecho_Numero = 0)
  AND (@documentos = '' OR FIND_IN_SET(c.teDocumento_Tipo, @documentos) > 0)
  AND (@dataInicio IS NULL OR c.dhData_Inicio >= @dataInicio)
  AND (@dataFim IS NULL OR c.dhData_Inicio < @dataFim)
  AND (@inDocumento_Numero = 0 OR c.inDocumento_Numero = @inDocumento_Numero)
  AND (@teMatricula = '' OR c.teMatricula = @teMatricula)
  AND (@byFilial = 0 OR c.byFilial = @byFilial)
ORDER BY c.dhData_Inicio, c.teDocumento_Tipo, c.inDocumento_Numero
