SELECT f.byCodigo AS byCodigoFuncionario, f.teNome,
       COALESCE(SUM(GREATEST(0, TIMESTAMPDIFF(MINUTE, GREATEST(t.dhInicio, CAST(@dataInicioManha AS DATETIME)),
           LEAST(IFNULL(t.dhFim, NOW()), CAST(@dataFimManha AS DATETIME))))), 0) AS inMinutosManha,
       COALESCE(SUM(GREATEST(0, TIMESTAMPDIFF(MINUTE, GREATEST(t.dhInicio, CAST(@dataInicioTarde AS DATETIME)),
           LEAST(IFNULL(t.dhFim, NOW()), CAST(@dataFimTarde AS DATETIME))))), 0) AS inMinutosTarde
FROM tbFuncionarios f
LEFT JOIN tbTempos t ON t.inFuncionario = f.byCodigo AND (@documentos = '' OR FIND_IN_SET(t.teDocumento_Tipo, @documentos))
WHERE (@filial = 0 OR f.byFilial = @filial)
  AND (@byCodigoFuncionario = 0 OR f.byCodigo = @byCodigoFuncionario)
GROUP BY f.byCodigo, f.teNome
ORDER BY f.byCodigo
