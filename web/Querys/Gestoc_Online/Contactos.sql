SELECT c.inCodigo AS Id, c.teNome AS Nome, c.teSegundo_Nome AS Segundo_Nome, c.teMorada AS Morada, l.teDescricao AS Localidade,
       cp.teDescricao AS Codigo_Postal, c.teTelefone AS Telefone, c.teFax AS Fax, c.teEmail AS Email, c.teSite AS Site, c.teSMS AS Sms,
       c.teContacto_Preferencial AS Contacto_Preferencial, z.teDescricao AS Zona, sz.teDescricao AS SubZona, c.teCategoria AS Categoria,
       g.teNome AS Gestor, c.teContacto AS Contacto, c.teNib AS Nib, a.teDescricao AS Actividade, c.teContribuinte AS Contribuinte,
       v.teNome AS Vendedor, c.meObservacoes AS Observacoes
FROM tbContactos c
LEFT JOIN tbLocalidades l ON l.inCodigo = c.inLocalidade
LEFT JOIN tbCodigos_Postais cp ON cp.inCodigo = c.inCodigo_Postal
LEFT JOIN tbZonas z ON z.byCodigo = c.byZona
LEFT JOIN tbSubZonas sz ON sz.byCodigo = c.bySubZona
LEFT JOIN tbActividades a ON a.inCodigo = c.inActividade
LEFT JOIN tbFuncionarios g ON g.byCodigo = c.byGestor
LEFT JOIN tbFuncionarios v ON v.byCodigo = c.byVendedor
WHERE (@inCodigo = 0 OR c.inCodigo = @inCodigo)
  AND (@nome = '' OR c.teNome LIKE CONCAT('%', @nome, '%') OR c.teSegundo_Nome LIKE CONCAT('%', @nome, '%'))
ORDER BY c.teNome, c.inCodigo
