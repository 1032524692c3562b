SELECT t.inFuncionario, f.teNome, SUM(TIMESTAMPDIFF(MINUTE, t.dhInicio, IFNULL(t.dhFim, NOW()))) AS inMinutos,
       MAX(t.dhFim IS NULL) AS loEmCurso
FROM tbTempos t
JOIN tbFuncionarios f ON f.byCodigo = t.inFuncionario
WHERE (@filial = 0 OR f.byFilial = @filial)
  AND t.teDocumento_Tipo = @tipoDocumento AND t.inDocumento_Numero = @numeroDocumento
  AND (@funcionario = 0 OR t.inFuncionario = @funcionario)
GROUP BY t.inFuncionario, f.teNome
ORDER BY t.inFuncionario
