SELECT byCodigo, teDescricao
FROM tbOperadores_Perfil
ORDER BY byCodigo
