SELECT * FROM tbWeb_DocumentoCheckUpLin WHERE DocNumero = @docNumero AND DocTipo = @docTipo AND (@idCheckUpItem = 0 OR IdCheckUpItem = @idCheckUpItem) ORDER BY IdCheckUpItem
