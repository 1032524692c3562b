SELECT byMeio, nuPeso_Inferior, nuPeso_Superior, moTabela
FROM tbExpedicao_Tabela
WHERE byMeio = @byMeio
ORDER BY nuPeso_Inferior, nuPeso_Superior
