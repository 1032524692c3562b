SELECT inCodigo, inDesconto, nuMinimo, nuMaximo, nuIncremento, nuDesconto_Primeiro, nuDesconto_Segundo, nuDesconto_Terceiro, nuDesconto_Quarto, nuDesconto_Quinto
FROM tbDescontos_Quantidade
WHERE inDesconto = @idDesconto
ORDER BY nuMinimo
