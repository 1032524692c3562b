SELECT teDocumento_Tipo, inDocumento_Numero, inFuncionario, ROUND(SUM(TIMESTAMPDIFF(SECOND, dhInicio, dhFim)) / 3600, 2) AS nuHoras
FROM tbTempos
WHERE FIND_IN_SET(inDocumento_Numero, @numeroDocumentos) AND dhFim IS NOT NULL
GROUP BY teDocumento_Tipo, inDocumento_Numero, inFuncionario
ORDER BY inDocumento_Numero, inFuncionario
