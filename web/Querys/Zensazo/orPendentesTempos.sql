SELECT c.teDocumento_Tipo, c.inDocumento_Numero, c.teMatricula, c.teNome, c.dhData_Emissao, c.inEstado,
       COALESCE((SELECT SUM(l.nuTempo) FROM tbVendas_Linhas l
                 WHERE l.teDocumento_Tipo = c.teDocumento_Tipo AND l.inDocumento_Numero = c.inDocumento_Numero
                   AND (@funcionario = 0 OR l.inFuncionario = @funcionario)), 0) AS nuTempo
FROM tbVendas_Cabecalhos c
WHERE (@estados = '' OR FIND_IN_SET(c.inEstado, @estados) > 0)
  AND (@documentos = '' OR FIND_IN_SET(c.teDocumento_Tipo, @documentos) > 0)
  AND (@filial = 0 OR c.byFilial = @filial)
  AND (@dataFim IS NULL OR c.dhData_Emissao < DATE_ADD(DATE(@dataFim), INTERVAL 1 DAY))
  AND (@pesquisa = '' OR c.teMatricula LIKE CONCAT('%', @pesquisa, '%') OR c.teNome LIKE CONCAT('%', @pesquisa, '%')
       OR c.inDocumento_Numero = @pesquisa)
ORDER BY c.dhData_Emissao, c.inDocumento_Numero
