SELECT e.inCodigo, @idArtigo AS inArtigo, IF(e.inArtigo = @idArtigo, e.inComponente, e.inArtigo) AS inComponente
FROM tbEquivalencias_Internas e
WHERE e.inArtigo = @idArtigo OR (@ambosSentidos AND e.inComponente = @idArtigo)
ORDER BY e.inCodigo
