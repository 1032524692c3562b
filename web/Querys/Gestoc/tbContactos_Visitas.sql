SELECT inCodigo, inContacto, dhData, teObservacoes
FROM tbContactos_Visitas
WHERE inContacto = @inContacto
ORDER BY dhData DESC, inCodigo DESC
