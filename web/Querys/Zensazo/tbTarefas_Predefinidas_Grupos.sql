SELECT g.inTarefa, g.inGrupo, t.teDescricao, t.nuTempo AS nmDuracao
FROM tbTarefas_Predefinidas_Grupos g
JOIN tbTarefas_Predefinidas t ON t.inCodigo = g.inTarefa
WHERE (@inTarefa IS NULL OR g.inTarefa = @inTarefa)
  AND (@inGrupo IS NULL OR g.inGrupo = @inGrupo)
ORDER BY g.inTarefa, g.inGrupo
