SELECT teCondicao AS Condicao, loEstado AS Estado, teObservacoes AS Observacoes
FROM tbContactos_Prospecao
WHERE inContacto = @inContacto
ORDER BY inOrdem, inCodigo
