SELECT inCodigo, teMatricula, byFilial, byOperador, inRota, dhSaida, dhChegada, inQuilometrosSaida, inQuilometrosChegada, teObservacoes
FROM tbWeb_Viaturas
WHERE (@inCodigo = 0 OR inCodigo = @inCodigo)
  AND (@byFilial = 0 OR byFilial = @byFilial)
  AND (@byOperador = 0 OR byOperador = @byOperador)
  AND (@teMatricula = '' OR teMatricula = @teMatricula)
  AND (@dataIni IS NULL OR dhSaida >= DATE(@dataIni))
  AND (@dataFim IS NULL OR dhSaida < DATE(@dataFim) + INTERVAL 1 DAY)
  AND (@emTransito = 0 OR dhChegada IS NULL)
ORDER BY dhSaida DESC, inCodigo DESC
LIMIT @inicio, @numeroRegistos
