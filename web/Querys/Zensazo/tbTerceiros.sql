SELECT inCodigo, teNome, teContribuinte, teMorada, teTelefone
FROM tbTerceiros
WHERE (@id = 0 OR inCodigo = @id)
  AND (@teNome = '' OR teNome LIKE CONCAT('%', @teNome, '%'))
  AND (@teContribuinte = '' OR teContribuinte = @teContribuinte)
ORDER BY teNome, inCodigo
LIMIT @inicio, @numeroRegistos
