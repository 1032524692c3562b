SELECT inCodigo, inDesconto, nuQuantidade, nuDesconto
FROM tbDescontos_Quantidade
WHERE inDesconto = @idDesconto
ORDER BY nuQuantidade
