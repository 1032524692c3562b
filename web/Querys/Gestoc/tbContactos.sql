SELECT inCodigo, teNome, inCliente, teTelefone, teEmail
FROM tbContactos
WHERE (@teNome = '' OR teNome LIKE CONCAT('%', @teNome, '%'))
  AND (@inCliente IS NULL OR inCliente = @inCliente)
ORDER BY teNome, inCodigo
