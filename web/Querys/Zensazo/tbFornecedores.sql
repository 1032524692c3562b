SELECT inCodigo, teNome, teContribuinte, teMorada, teCodigo_Postal, teLocalidade, tePais, teTelefone, teTelemovel, teEmail,
       byMercado_Tipo, loInactivo, teLocalidade AS nmLocalidadeDescricao, teCodigo_Postal AS nmCodigoPostalDescricao
FROM tbFornecedores
WHERE (@id = 0 OR inCodigo = @id)
  AND (@designacao = '' OR teNome LIKE CONCAT('%', @designacao, '%'))
  AND (@nif = '' OR teContribuinte = @nif)
  AND (@contacto = '' OR teTelefone LIKE CONCAT('%', @contacto, '%') OR teTelemovel LIKE CONCAT('%', @contacto, '%')
       OR teEmail LIKE CONCAT('%', @contacto, '%'))
  AND (@inativo IS NULL OR loInactivo = @inativo)
ORDER BY CASE WHEN @campoOrdenacao = 'inCodigo' THEN inCodigo END,
         CASE WHEN @campoOrdenacao = 'teContribuinte' THEN teContribuinte END,
         teNome, inCodigo
LIMIT @inicio, @numeroRegistos
