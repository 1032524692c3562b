SELECT COALESCE(SUM(l.nuQuantidade), 0)
FROM tbVendas_Linhas l
JOIN tbVendas_Cabecalhos c ON c.teDocumento_Tipo = l.teDocumento_Tipo AND c.inDocumento_Numero = l.inDocumento_Numero
JOIN tbArtigos a ON a.inNumero = l.inArtigo
WHERE c.inEstado = @inEstado
  AND FIND_IN_SET(l.teDocumento_Tipo, @tiposDocumento) > 0
  AND a.teReferencia = @teReferencia
  AND l.byArmazem = @byArmazem
