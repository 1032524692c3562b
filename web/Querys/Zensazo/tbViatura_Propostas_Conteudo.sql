SELECT inRegisto, inDocumento_Numero_Proposta, teDocumento_Tipo, teCaminho, dhData_Criacao, byOperador
FROM tbViatura_Propostas_Conteudo
WHERE (@inRegisto = 0 OR inRegisto = @inRegisto)
  AND (@inDocumento_Numero_Proposta = 0 OR inDocumento_Numero_Proposta = @inDocumento_Numero_Proposta)
  AND (@teDocumento_Tipo = '' OR teDocumento_Tipo = @teDocumento_Tipo)
ORDER BY inRegisto
