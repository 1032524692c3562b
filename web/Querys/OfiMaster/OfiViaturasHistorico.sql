SELECT c.teDocumento_Tipo, c.inDocumento_Numero, c.dhData_Emissao, c.teMatricula, c.inEstado, c.inEntidade, cl.teNome, c.moTotal_Liquido
FROM tbVendas_Cabecalhos c
LEFT JOIN tbClientes cl ON cl.inCodigo = c.inEntidade
WHERE IFNULL(c.teMatricula, '') <> ''
  AND (@matricula = '' OR c.teMatricula = @matricula)
  AND (@documentos = '' OR FIND_IN_SET(c.teDocumento_Tipo, @documentos))
  AND (@estados = '' OR (FIND_IN_SET(c.inEstado, @estados) > 0) = @incluiEstados)
  AND DATE(c.dhData_Emissao) BETWEEN DATE(@dataInicio) AND DATE(@dataFim)
ORDER BY c.dhData_Emissao DESC, c.teDocumento_Tipo, c.inDocumento_Numero DESC
