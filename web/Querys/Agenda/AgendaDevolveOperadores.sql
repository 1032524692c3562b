SELECT byNumero, byCodigo, teNome, teChave, teMail, inFuncionario
FROM tbOperadores
ORDER BY teNome, byNumero
