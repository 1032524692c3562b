SELECT teMatricula, inMarca, teMarca, inModelo, teModelo, teChassi, teCilindrada, teCombustivel, teTipo, teCor, dhData_Matricula,
       dhData_Livrete, teLivrete, inProprietario, teNome, teMorada, inLocalidade, inCodigo_Postal, teContribuinte, teMail, teTelefone,
       teSMS, teContacto, loAutorizo_Transmissao_Dados, teComplementar_1, teComplementar_2, teComplementar_3, teComplementar_4,
       teComplementar_6, teComplementar_7, teComplementar_8, loInativo
FROM tbViaturas
WHERE (@teMatricula = '' OR teMatricula = @teMatricula)
  AND (@teMarca = '' OR teMarca LIKE CONCAT('%', @teMarca, '%'))
  AND (@teModelo = '' OR teModelo LIKE CONCAT('%', @teModelo, '%'))
  AND (@pesquisaGenerica = '' OR CONCAT_WS(' ', teMatricula, teMarca, teModelo, teNome) LIKE CONCAT('%', @pesquisaGenerica, '%'))
  AND (@mostraInativos IS NULL OR @mostraInativos = 1 OR loInativo = 0)
  AND (@inProprietario = 0 OR inProprietario = @inProprietario)
ORDER BY teMatricula
LIMIT @inicio, @numeroRegistos
