SELECT inCodigo, teChave, teDescricao
FROM tbDocumentacao
WHERE (@pesquisaChave AND teChave = @teChave)
   OR (NOT @pesquisaChave AND (@inCodigo = 0 OR inCodigo = @inCodigo))
ORDER BY inCodigo
