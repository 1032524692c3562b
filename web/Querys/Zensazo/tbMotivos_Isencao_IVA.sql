SELECT inCodigo, teCodigo, teDescricao
FROM tbMotivos_Isencao_IVA
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@teCodigo = '' OR teCodigo = @teCodigo)
ORDER BY teCodigo
