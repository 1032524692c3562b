SELECT inCodigo, teDocTipo, inDocNumero, inOrdem, teLiqTipo, inLiqNumero, teDescricao, moValor
FROM tbCCCliLinhas
WHERE inDocNumero = @numeroDocumento AND teDocTipo = @tipoDocumento
ORDER BY inOrdem, inCodigo
