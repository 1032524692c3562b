SELECT inCodigo, teMatricula, teEntidadeGarantiaDesignacao, teApolice, dhData_Inicio, dhData_Fim
FROM tbViaturas_Garantias
WHERE (@teEntidadeGarantiaDesignacao = '' OR teEntidadeGarantiaDesignacao LIKE CONCAT('%', @teEntidadeGarantiaDesignacao, '%'))
ORDER BY teEntidadeGarantiaDesignacao, inCodigo
