SELECT fg.inFuncionario, f.teNome, fg.inGrupo, g.teDescricao AS teGrupo, f.byFilial, f.loInactivo
FROM tbFuncionarios_Funcionario_Grupo fg
JOIN tbFuncionarios f ON f.byCodigo = fg.inFuncionario
JOIN tbFuncionarios_Grupos g ON g.inCodigo = fg.inGrupo
WHERE (@idFuncionario = 0 OR fg.inFuncionario = @idFuncionario)
  AND (@idGrupo = 0 OR fg.inGrupo = @idGrupo)
  AND (@byFilial = 0 OR f.byFilial = @byFilial)
  AND (@loInactivo IS NULL OR f.loInactivo = @loInactivo)
ORDER BY g.teDescricao, f.teNome
