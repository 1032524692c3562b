SELECT l.inNumero_Linha AS NumeroLinha, l.teDocumento_Tipo AS TipoDocumento, l.inDocumento_Numero AS NumeroDocumento,
       c.dhData_Emissao AS Data, l.teReferencia AS Referencia, l.teReferencia_Fornecedor AS ReferenciaFornecedor,
       l.teDescricao AS Designacao, c.teLocal_Descarga AS LocalDescarga, cl.teNome AS NomeCliente,
       CONCAT(l.teDocumento_Tipo, ' ', l.inDocumento_Numero) AS Documento, l.nuQuantidade AS Quantidade, l.loRecolhida AS Recolhida,
       1 AS NivelDocumento, l.teObservacoes AS Observacoes, l.dhData_Recolha AS DataRecolha, l.inOperador_Recolha AS OperadorRecolha,
       l.tePosicao AS Localizacao, l.teComplementar_Marca AS Marca, l.inFuncionario AS IdFuncionario, cl.teCategoria AS CategoriaCliente,
       c.inTipo_Servico AS TipoServico, c.teObservacoes AS Observacao, l.nuSeparados_Quantidade AS SeparadosQuantidade,
       l.teComplementar_Referencia AS ReferenciaSegunda, c.teMatricula AS Matricula
FROM tbVendas_Guias_Linhas l
JOIN tbVendas_Cabecalhos c ON c.teDocumento_Tipo = l.teDocumento_Tipo AND c.inDocumento_Numero = l.inDocumento_Numero
LEFT JOIN tbClientes cl ON cl.inCodigo = c.inEntidade
WHERE FIND_IN_SET(l.teDocumento_Tipo, @tiposDocumento)
  AND (@numeroDocumento = 0 OR l.inDocumento_Numero = @numeroDocumento)
  AND (@fornecedor = '' OR l.teFornecedor = @fornecedor)
  AND NOT FIND_IN_SET(IFNULL(l.teFornecedor, ''), @fornecedoresExcluir)
  AND (@fornecedoresExternos IS NULL OR l.loFornecedor_Externo = @fornecedoresExternos)
  AND (@byFilial = 0 OR c.byFilial = @byFilial)
  AND (@recolhida IS NULL OR l.loRecolhida = @recolhida)
  AND (@separada IS NULL OR (l.nuSeparados_Quantidade >= l.nuQuantidade) = @separada)
  AND l.loRecolhida = 0
ORDER BY l.tePosicao, l.teDocumento_Tipo, l.inDocumento_Numero, l.inNumero_Linha
