SELECT v.teMatricula, v.inArtigo, a.teReferencia, a.teDesignacao, v.inEstado, e.teDescricao AS teEstado, v.inMarca, v.teMarca, v.inModelo,
  v.teModelo, v.teChassi, v.teCilindrada, v.teTipo, v.teCombustivel, v.teCor, v.dhData_Matricula, a.moPreco_Venda, a.nuStock_Real, v.byFilial
FROM tbViaturas v
JOIN tbArtigos a ON a.inNumero = v.inArtigo
LEFT JOIN tbViaturas_Estados e ON e.inCodigo = v.inEstado
WHERE (@matricula = '' OR v.teMatricula LIKE CONCAT('%', @matricula, '%'))
  AND (@inEstado = 0 OR v.inEstado = @inEstado)
  AND (NOT @stock OR a.nuStock_Real > 0)
  AND (@inArtigo = 0 OR v.inArtigo = @inArtigo)
  AND (@inMarca = 0 OR v.inMarca = @inMarca)
  AND (@inModelo = 0 OR v.inModelo = @inModelo)
  AND (@teChassi = '' OR v.teChassi LIKE CONCAT('%', @teChassi, '%'))
  AND (@teCilindrada = '' OR v.teCilindrada = @teCilindrada)
  AND (@teTipo = '' OR v.teTipo = @teTipo)
  AND (@teCombustivel = '' OR v.teCombustivel = @teCombustivel)
  AND (@moPrecoInicial IS NULL OR a.moPreco_Venda >= @moPrecoInicial)
  AND (@moPrecoFinal IS NULL OR a.moPreco_Venda <= @moPrecoFinal)
  AND (@byFilial = 0 OR v.byFilial = @byFilial)
ORDER BY a.moPreco_Venda, v.teMatricula
LIMIT @inicio, @numeroRegistos
