SELECT c.inDocumento_Numero AS NumeroDocumento, c.teDocumento_Tipo AS TipoDocumento, c.inEstado AS Estado,
       c.inTipo_Servico AS TipoServicos, cl.teNome AS NomeCliente, c.dhData_Emissao AS Data, c.teExpedicao AS Expedicao,
       cl.teCategoria AS Categoria, o.teNome AS NomeOperador,
       (SELECT COUNT(*) FROM tbVendas_Guias_Linhas l WHERE l.teDocumento_Tipo = c.teDocumento_Tipo AND l.inDocumento_Numero = c.inDocumento_Numero
          AND l.loRecolhida = 0) AS TotalPecasRecolher,
       (SELECT COUNT(*) FROM tbVendas_Guias_Linhas l WHERE l.teDocumento_Tipo = c.teDocumento_Tipo AND l.inDocumento_Numero = c.inDocumento_Numero
          AND l.loRecolhida = 1) AS TotalPecasRecolhidas
FROM tbVendas_Cabecalhos c
LEFT JOIN tbClientes cl ON cl.inCodigo = c.inEntidade
LEFT JOIN tbOperadores o ON o.byNumero = c.byOperador
WHERE FIND_IN_SET(c.teDocumento_Tipo, @tiposDocumento)
  AND (@byFilial = 0 OR c.byFilial = @byFilial)
ORDER BY c.dhData_Emissao, c.teDocumento_Tipo, c.inDocumento_Numero
