SELECT inCodigo, teNome, teContribuinte, teMorada, inLocalidade, inCodigo_Postal, teTelefone, teContacto, teSMS, teMail, teEntidadeId
FROM tbClientes
WHERE (@id = 0 OR inCodigo = @id)
  AND (@designacao = '' OR teNome LIKE CONCAT('%', @designacao, '%'))
  AND (@teNomeCliente = '' OR teNome = @teNomeCliente)
  AND (@nif = '' OR (@nifContido = 1 AND teContribuinte LIKE CONCAT('%', @nif, '%')) OR (@nifContido = 0 AND teContribuinte = @nif))
  AND (@contacto = '' OR teTelefone LIKE CONCAT('%', @contacto, '%') OR teContacto LIKE CONCAT('%', @contacto, '%')
       OR teSMS LIKE CONCAT('%', @contacto, '%') OR teMail LIKE CONCAT('%', @contacto, '%'))
  AND (@entidadesId = '' OR FIND_IN_SET(teEntidadeId, @entidadesId))
  AND (@inativo IS NULL OR loInativo = @inativo)
  AND (@registosAlterados IS NULL OR loAlterado = @registosAlterados)
  AND (@byVendedor = 0 OR byVendedor = @byVendedor)
ORDER BY CASE WHEN @campoOrdenacao = 'inCodigo' THEN inCodigo END,
         CASE WHEN @campoOrdenacao = 'teContribuinte' THEN teContribuinte END,
         teNome, inCodigo
LIMIT @inicio, @numeroRegistos
