SELECT inCodigo, inCliente, teNome, teTelefone, teEmail
FROM tbClientes_Contactos
WHERE inCliente = @inCliente
ORDER BY teNome, inCodigo
