SELECT inCodigo, teDescricao, loInterno
FROM tbViatura_Propostas_Estados
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@loInterno IS NULL OR loInterno = @loInterno)
ORDER BY inCodigo
