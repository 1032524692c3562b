SELECT teMatricula AS Matricula, teMarca AS Marca, teModelo AS Modelo, inProprietario AS IdProprietario, teNome AS Proprietario,
       loAutorizo_Transmissao_Dados AS AutorizaTransmissaoDados
FROM tbViaturas
WHERE (@teMatricula = '' OR teMatricula = @teMatricula)
ORDER BY teMatricula
