SELECT byCodigo, teDesignacao_Primeira, tePrefixo, teContribuinte, teMorada, teLocalidade, teCodigo_Postal, teTelefone,
       byArmazem, teLigacao_Externa, loDocumento_Controla_Credito
FROM tbEmpresas
WHERE (@byCodigo = 0 OR byCodigo = @byCodigo)
  AND (@teDesignacao_Primeira = '' OR teDesignacao_Primeira LIKE CONCAT('%', @teDesignacao_Primeira, '%'))
ORDER BY byCodigo
LIMIT @inicio, @numeroRegistos
