SELECT byCodigo, teDescricao, byValor
FROM tbCondicoes_Pagamento
WHERE (@byCodigo = 0 OR byCodigo = @byCodigo)
ORDER BY byCodigo
