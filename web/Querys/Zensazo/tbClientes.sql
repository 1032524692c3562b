SELECT inCodigo, teNome, teContribuinte, teMorada, inCodigo_Postal, inLocalidade, teTelefone, teContacto, teSMS, teMail,
       inGrupo, byVendedor, teCategoria, byPreco, byExpedicao, nuDesconto, moLimite_Dinheiro, inLimite_Dias, loValor_Liquido,
       loMercado_Nacional, loAutorizo_Transmissao_Dados, teNumero_Identificacao, dhNumero_Identificacao_Data_Validade,
       loInativo, loAlterado, IFNULL((SELECT teDescricao FROM tbLocalidades WHERE tbLocalidades.inCodigo = tbClientes.inLocalidade), '') AS nmLocalidadeDescricao,
       IFNULL((SELECT teDescricao FROM tbCodigos_Postais WHERE tbCodigos_Postais.inCodigo = tbClientes.inCodigo_Postal), '') AS nmCodigosPostaisDescricao
FROM tbClientes
WHERE (@id = 0 OR inCodigo = @id)
  AND (@codigoCliente = '' OR CAST(inCodigo AS CHAR) = @codigoCliente)
  AND (@designacao = '' OR teNome LIKE CONCAT('%', @designacao, '%'))
  AND (@teNomeCliente = '' OR teNome = @teNomeCliente)
  AND (@nif = '' OR (@nifContido = 1 AND teContribuinte LIKE CONCAT('%', @nif, '%')) OR (@nifContido = 0 AND teContribuinte = @nif))
  AND (@contacto = '' OR teTelefone LIKE CONCAT('%', @contacto, '%') OR teContacto LIKE CONCAT('%', @contacto, '%')
       OR teSMS LIKE CONCAT('%', @contacto, '%') OR teMail LIKE CONCAT('%', @contacto, '%'))
  AND (@inativo IS NULL OR loInativo = @inativo)
  AND (@registosAlterados IS NULL OR loAlterado = @registosAlterados)
  AND (@byVendedor = 0 OR byVendedor = @byVendedor)
ORDER BY CASE WHEN @campoOrdenacao = 'inCodigo' THEN inCodigo END,
         CASE WHEN @campoOrdenacao = 'teContribuinte' THEN teContribuinte END,
         teNome, inCodigo
LIMIT @inicio, @numeroRegistos
