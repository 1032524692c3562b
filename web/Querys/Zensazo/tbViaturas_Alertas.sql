SELECT inCodigo, teMatricula, teNatureza, inCliente, loActivo, byOrigem, teOperadores, dhData, dhAlarme, dhData_Fim, teResumo,
       meConteudo, teDocTipo, inDocNumero, loTratado
FROM tbViaturas_Alertas
WHERE (@teMatricula = '' OR teMatricula = @teMatricula)
  AND (@teNatureza = '' OR teNatureza = @teNatureza)
  AND (@inCliente IS NULL OR inCliente = @inCliente)
  AND (@loActivo IS NULL OR loActivo = @loActivo)
  AND (@teDocTipo = '' OR teDocTipo = @teDocTipo)
  AND (@inDocNumero IS NULL OR inDocNumero = @inDocNumero)
  AND (@listaIds = '' OR FIND_IN_SET(inCodigo, @listaIds) > 0)
ORDER BY dhData DESC, inCodigo DESC
