SELECT inCodigo, inArtigo, inEntidade, teCategoria, inFamilia, inSubFamilia, inMarca, inArtigo_Grupo, tePreco_Tipo,
       nuIncremento, nuDesconto, nuDesconto_Segundo, nuDesconto_Terceiro, nuDesconto_Quarto, nuDesconto_Quinto
FROM tbDescontos
ORDER BY inCodigo
