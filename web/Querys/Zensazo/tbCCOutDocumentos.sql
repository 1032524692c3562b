SELECT teCodigo, teDescricao, inNumerador, teNumExterno, teFiliais_Numeradores
FROM tbCCOutDocumentos
WHERE (@teCodigo = '' OR teCodigo = @teCodigo)
  AND (@teDescricao = '' OR teDescricao LIKE CONCAT('%', @teDescricao, '%'))
ORDER BY teCodigo
