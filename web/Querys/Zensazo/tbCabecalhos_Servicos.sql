SELECT c.teDocumento_Tipo, c.inDocumento_Numero, c.inServico, s.teDesignacao
FROM tbCabecalhos_Servicos c
LEFT JOIN tbServicos_Efectuar s ON s.inCodigo = c.inServico
WHERE c.teDocumento_Tipo = @teDocumento_Tipo
  AND c.inDocumento_Numero = @inDocumento_Numero
  AND (@inServico = 0 OR c.inServico = @inServico)
ORDER BY c.inServico
