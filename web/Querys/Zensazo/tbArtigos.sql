SELECT a.*, a.inGrupo AS inArtigo_Grupo, m.teDescricao AS teMarca_Descricao, i.nuTaxa AS nmTaxaIva
FROM tbArtigos a
LEFT JOIN tbMarcas m ON m.inCodigo = a.inMarca
LEFT JOIN tbIva i ON i.byCodigo = a.byIva
WHERE (@idArtigo = 0 OR a.inNumero = @idArtigo)
  AND (@ids = '' OR FIND_IN_SET(a.inNumero, @ids))
  AND (@referencia = '' OR a.teReferencia = @referencia
       OR (NOT @referenciaUnica AND a.teReferencia LIKE CONCAT(IF(@referenciaContida, '%', ''), @referencia, '%')))
  AND (@referencia2 = '' OR a.teReferencia_Segunda LIKE CONCAT('%', @referencia2, '%'))
  AND (@designacao = '' OR a.teDesignacao LIKE CONCAT('%', @designacao, '%'))
  AND (@inativo IS NULL OR a.loInactivo = @inativo)
  AND (@servicoInterno IS NULL OR a.loServico_Interno = @servicoInterno)
  AND (@servicoExterno IS NULL OR a.loServico_Externo = @servicoExterno)
  AND (@generico IS NULL OR a.loGenerico = @generico)
  AND (@suspenso IS NULL OR a.loSuspenso = @suspenso)
  AND (@destaque IS NULL OR a.loDestaque = @destaque)
  AND (@loCozinha IS NULL OR a.loCozinha = @loCozinha)
  AND (@idFamilia IS NULL OR @idFamilia = 0 OR a.inFamilia = @idFamilia)
  AND (@idSubFamilia IS NULL OR @idSubFamilia = 0 OR a.inSubFamilia = @idSubFamilia)
  AND (@idMarca IS NULL OR @idMarca = 0 OR a.inMarca = @idMarca)
  AND (@teMarca = '' OR m.teDescricao = @teMarca)
  AND (@idMarcaAuto = '' OR a.teMarca_Auto = @idMarcaAuto)
  AND (@idModeloAuto = '' OR a.teModelo_Auto = @idModeloAuto)
  AND (@idTipoVidro = '' OR a.teVidro_Tipo = @idTipoVidro)
  AND (@tipoStock IS NULL OR @tipoStock = 0 OR (@tipoStock = 1 AND a.nuStock_Real > 0) OR (@tipoStock = 2 AND a.nuStock_Real <= 0))
  AND (@teCodigoBarras = '' OR a.teCodigo_Barras = @teCodigoBarras)
  AND (@catalogoReferencia1 = '' OR a.teCatalogo_Referencia1 = @catalogoReferencia1)
  AND (@catalogoReferencia2 = '' OR a.teCatalogo_Referencia2 = @catalogoReferencia2)
  AND (@catalogoReferencia3 = '' OR a.teCatalogo_Referencia3 = @catalogoReferencia3)
  AND (@catalogoReferencia4 = '' OR a.teCatalogo_Referencia4 = @catalogoReferencia4)
  AND (@catalogoReferencia5 = '' OR a.teCatalogo_Referencia5 = @catalogoReferencia5)
ORDER BY (@ordenacaoIgualReferencia AND a.teReferencia = @referencia) DESC,
  CASE WHEN @ordenacaoAscendente THEN CASE @campoOrdenacao WHEN 'teDesignacao' THEN a.teDesignacao WHEN 'inNumero' THEN LPAD(a.inNumero, 11, '0') ELSE a.teReferencia END END ASC,
  CASE WHEN NOT @ordenacaoAscendente THEN CASE @campoOrdenacao WHEN 'teDesignacao' THEN a.teDesignacao WHEN 'inNumero' THEN LPAD(a.inNumero, 11, '0') ELSE a.teReferencia END END DESC,
  a.inNumero
LIMIT @inicio, @numeroRegistos
