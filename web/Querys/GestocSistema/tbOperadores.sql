SELECT byNumero, byCodigo, teNome, teChave, teMail, inFuncionario, teSenha
FROM tbOperadores
WHERE (@nome = '' OR teNome = @nome)
  AND (@byNumero = 0 OR byNumero = @byNumero)
  AND (@byCodigo = 0 OR byCodigo = @byCodigo)
ORDER BY byNumero
