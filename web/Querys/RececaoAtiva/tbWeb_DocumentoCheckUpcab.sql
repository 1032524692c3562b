SELECT * FROM tbWeb_DocumentoCheckUpcab WHERE DocNumero = @docNumero AND DocTipo = @docTipo
