SELECT inFilial, inArmazem, teDocumento_Tipo
FROM tbWeb_DocumentosFiliais
WHERE (@inFilial = 0 OR inFilial = @inFilial)
  AND (@inArmazem = 0 OR inArmazem = @inArmazem)
  AND (@teDocumento_Tipo = '' OR teDocumento_Tipo = @teDocumento_Tipo)
ORDER BY inFilial, inArmazem, teDocumento_Tipo
