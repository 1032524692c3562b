SELECT inCodigo, teMatricula, byFilial, byOperador, inRota, dhSaida, dhChegada, inQuilometrosSaida, inQuilometrosChegada, teObservacoes
FROM tbWeb_Viaturas
WHERE dhChegada IS NULL
  AND (@byFilial = 0 OR byFilial = @byFilial)
  AND inRota = @inRota
ORDER BY dhSaida DESC, inCodigo DESC
