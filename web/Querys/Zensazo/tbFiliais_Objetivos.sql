SELECT inCodigo, byFilial, inAno, inMes, inFamilia, inSubfamilia, inArtigo_Grupo, inMarca, moValor, nuQuantidade
FROM tbFiliais_Objetivos
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
ORDER BY inAno, inMes, byFilial, inCodigo
