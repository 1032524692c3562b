SELECT IdEncomendasTemp_Cab, IdLinha, IdProduto, IdProdutoAssociado, Referencia, Referencia2, Designacao, IdArmazem, Quantidade, PrecoUni, PrecoUniDescontado, PrecoUniComIva, DscCliente, TotalDscClienteUni, TotalDscCliente, DscPrimeiro, TotalPrimeiroDscUni, TotalPrimeiroDsc, DscSegundo, TotalDscSegundoUni, TotalDscSegundo, DscTerceiro, TotalDscTerceiroUni, TotalDscTerceiro, DscQuarto, TotalDscQuartoUni, TotalDscQuarto, DscQuinto, TotalDscQuintoUni, TotalDscQuinto, TotalIliquido, PercentagemDescontosLin, PercentagemDescontosTot, TotalDescontos, TotalLiquido, TaxaIva, TotalIvaUn, TotalIva, Total, Matricula, Peso, Diversos, PrecoCompra, DescCompra
FROM tbEncomendasTemp_Lin
WHERE IdEncomendasTemp_Cab = @idCabecalho
  AND (@linhas = '' OR FIND_IN_SET(IdLinha, @linhas))
ORDER BY IdLinha
