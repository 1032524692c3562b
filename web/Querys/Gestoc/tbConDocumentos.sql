SELECT teCodigo, byNumero, teDescricao, inNumerador, byRubrica, teRubDescricao, byGrupo, teGruDescricao, loCaixa, loBancos, loTransferencia
FROM tbConDocumentos
WHERE (@teCodigo = '' OR teCodigo = @teCodigo)
  AND (@byNumero = 0 OR byNumero = @byNumero)
ORDER BY teCodigo, byNumero
