SELECT byCodigo, teDescricao, loFinanceira, loWeb_Ativo, byMovimento, teConta, teConDescricao, bySeccao, teSecDescricao, byPerfil, loPagamento, loLetra
FROM tbMeiLiquidacao
WHERE (@byCodigo = 0 OR byCodigo = @byCodigo)
  AND (@loFinanceira IS NULL OR loFinanceira = @loFinanceira)
  AND (@loWeb_Ativo IS NULL OR loWeb_Ativo = @loWeb_Ativo)
ORDER BY byCodigo
