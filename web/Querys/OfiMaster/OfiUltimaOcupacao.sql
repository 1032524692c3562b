SELECT t.inCodigo, t.inFuncionario, t.inOcupacao, o.teDescricao, t.dhInicio, t.dhFim, t.teDocumento_Tipo, t.inDocumento_Numero
FROM tbTempos t
LEFT JOIN tbTempos_Ocupacoes o ON o.inCodigo = t.inOcupacao
WHERE t.inFuncionario = @funcionario
ORDER BY t.dhInicio DESC, t.inCodigo DESC
LIMIT 1
