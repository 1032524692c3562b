SELECT teDocumento_Tipo, inDocumento_Numero, inEntidade, teNome, teContribuinte, teProcesso, byArmazem, dhData_Emissao, moTotal_Liquido
FROM tbVendas_Cabecalhos
WHERE byFilial = @empresa AND dhData_Emissao >= @dataInicial AND dhData_Emissao < @dataFinal
ORDER BY dhData_Emissao, teDocumento_Tipo, inDocumento_Numero
