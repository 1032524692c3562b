SELECT r.inCodigo, r.teNome, r.dhData_Inicio, r.dhData_Fim, r.moTotal_Compras, r.moTotal_Quantidade,
       COALESCE(SUM(v.moTotal_Liquido), 0) AS moValor, COALESCE(SUM(v.nuQuantidade), 0) AS nuQuantidade
FROM tbRapel r
LEFT JOIN (SELECT c.dhData_Emissao, a.inGrupo, a.inFamilia, a.inSubFamilia, a.inMarca, l.moTotal_Liquido, l.nuQuantidade
           FROM tbVendas_Linhas l
           JOIN tbVendas_Cabecalhos c ON c.teDocumento_Tipo = l.teDocumento_Tipo AND c.inDocumento_Numero = l.inDocumento_Numero
           JOIN tbArtigos a ON a.inNumero = l.inArtigo
           WHERE c.inEntidade = @inEntidade) v
       ON v.dhData_Emissao >= r.dhData_Inicio AND v.dhData_Emissao < r.dhData_Fim + INTERVAL 1 DAY
      AND (r.inArtigo_Grupo = 0 OR v.inGrupo = r.inArtigo_Grupo)
      AND (r.inFamilia = 0 OR v.inFamilia = r.inFamilia)
      AND (r.inSubFamilia = 0 OR v.inSubFamilia = r.inSubFamilia)
      AND (r.inMarca = 0 OR v.inMarca = r.inMarca)
WHERE r.teEntidade_Tipo = 'Cliente' AND r.inEntidade = @inEntidade
GROUP BY r.inCodigo, r.teNome, r.dhData_Inicio, r.dhData_Fim, r.moTotal_Compras, r.moTotal_Quantidade
ORDER BY r.dhData_Inicio, r.inCodigo
