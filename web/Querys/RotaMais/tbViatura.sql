SELECT teMatricula, teMarca, teModelo, byFilial, loInterna
FROM tbViaturas_Frota
WHERE (@byFilial = 0 OR byFilial = @byFilial)
  AND (@teMatricula = '' OR teMatricula = @teMatricula)
  AND (@loInterna IS NULL OR loInterna = @loInterna)
ORDER BY teMatricula
