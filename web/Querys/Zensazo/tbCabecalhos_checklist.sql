SELECT teDocumento_tipo, inDocumento_Numero, inParteViatura, teObservacoes
FROM tbCabecalhos_checklist
WHERE teDocumento_tipo = @teDocumento_tipo
  AND inDocumento_Numero = @inDocumento_Numero
  AND (@inParteViatura = 0 OR inParteViatura = @inParteViatura)
ORDER BY inParteViatura
