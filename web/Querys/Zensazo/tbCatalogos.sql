SELECT inCodigo, teReferencia1, teReferencia2, teReferencia3, teReferencia4, teReferencia5, teDescricao
FROM tbCatalogos
WHERE (@id = 0 OR inCodigo = @id)
  AND (@teReferencia1 = '' OR teReferencia1 = @teReferencia1)
  AND (@teReferencia2 = '' OR teReferencia2 = @teReferencia2)
  AND (@teReferencia3 = '' OR teReferencia3 = @teReferencia3)
  AND (@teReferencia4 = '' OR teReferencia4 = @teReferencia4)
  AND (@teReferencia5 = '' OR teReferencia5 = @teReferencia5)
ORDER BY teReferencia1, teReferencia2, teReferencia3, teReferencia4, teReferencia5, inCodigo
