SELECT f.byCodigo, f.teNome, f.teMail, f.teTelefone, f.byFilial, f.loInactivo, f.loVendedor,
  COALESCE(NULLIF(@inGrupo, 0), (SELECT MIN(g.inGrupo) FROM tbFuncionarios_Funcionario_Grupo g WHERE g.inFuncionario = f.byCodigo), 0) AS inGrupo
FROM tbFuncionarios f
WHERE (@idFuncionario = 0 OR f.byCodigo = @idFuncionario)
  AND (@inGrupo = 0 OR EXISTS (SELECT 1 FROM tbFuncionarios_Funcionario_Grupo g WHERE g.inFuncionario = f.byCodigo AND g.inGrupo = @inGrupo))
  AND (@nomeFuncionario = '' OR f.teNome LIKE CONCAT('%', @nomeFuncionario, '%'))
  AND (@byFilial = 0 OR f.byFilial = @byFilial)
  AND (@loInactivo IS NULL OR f.loInactivo = @loInactivo)
  AND (@loVendedor IS NULL OR f.loVendedor = @loVendedor)
ORDER BY f.teNome, f.byCodigo
LIMIT @inicio, @numeroRegistos
