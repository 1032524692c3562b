SELECT tp.inCodigo, tp.inFuncionario, f.teNome AS teFuncionario, tp.dhInicio, tp.dhFim, tp.teDocumento_Tipo, tp.inDocumento_Numero,
       tp.inOcupacao, o.teDescricao AS teOcupacao
FROM tbTempos tp
LEFT JOIN tbFuncionarios f ON f.byCodigo = tp.inFuncionario
LEFT JOIN tbTempos_Ocupacoes o ON o.inCodigo = tp.inOcupacao
WHERE (@byFilial = 0 OR f.byFilial = @byFilial)
  AND (@dhInicio IS NULL OR COALESCE(tp.dhFim, tp.dhInicio) >= @dhInicio)
  AND (@dhFim IS NULL OR tp.dhInicio <= @dhFim)
  AND (@pesquisa = '' OR f.teNome LIKE CONCAT('%', @pesquisa, '%') OR o.teDescricao LIKE CONCAT('%', @pesquisa, '%'))
  AND (@inFuncionario = 0 OR tp.inFuncionario = @inFuncionario)
  AND (@inDocumento_Numero = 0 OR tp.inDocumento_Numero = @inDocumento_Numero)
  AND (@teDocumento_Tipo = '' OR tp.teDocumento_Tipo = @teDocumento_Tipo)
ORDER BY tp.dhInicio, tp.inCodigo
LIMIT @inicio, @numeroRegistos
