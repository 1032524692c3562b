SELECT inCodigo, teCodigo, teDescricao, inFilial, inZona, loOcupada
FROM tbMesas
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@teCodigo = '' OR teCodigo = @teCodigo)
  AND (@inFilial = 0 OR inFilial = @inFilial)
  AND (@inZona = 0 OR inZona = @inZona)
ORDER BY inCodigo
