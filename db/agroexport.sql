-- Database agroexport (issue 13): the SQL Server database of Web.config AgroExportConnection
-- (database "AgroExport"), reached through the SQL Server stand-in (stubs/SqlServer). Its
-- procedures read the finance tables of renvemex by database-qualified names.

DELIMITER //
-- FIN_DebtManager.GetAllBy / GetAllBy_v2: the debts of a wallet (of every wallet when none is
-- given), the disabled ones too with showDisabled; type 1 keeps the requisitions (with their
-- business segments and who authorized them).
CREATE OR REPLACE PROCEDURE FIN_GetDebt(IN Wallet_ID INT, IN showDisabled BOOLEAN, IN type INT)
BEGIN
  SELECT v.Debt_Id, v.IsRequisition, v.ConceptCustom, v.Xml_Id, v.Wallet_ID, v.DateFactura, v.TimeSpan, v.Folio, v.ProviderName,
         v.TotalMXN, v.TotalUSD, v.Bonus, v.OriginalMXN, v.OriginalUSD, v.PendingMXN, v.PendingUSD, v.PaymentConcept, v.RFC,
         v.Moneda, v.UUID, v.IsImport, v.IsProvision, v.IsAduanal, v.IsDisabled, v.IsServicios, v.GroupFile_ID, v.IsXML, v.IsPDF,
         v.IsFacturaProductor, v.segmentoNegocio, v.UsuarioAutoriza
  FROM renvemex.FIN_DebtDetail v
  WHERE (Wallet_ID IS NULL OR v.Wallet_ID = Wallet_ID)
    AND (IFNULL(showDisabled, 0) = 1 OR v.IsDisabled = 0)
    AND (IFNULL(type, 0) <> 1 OR v.IsRequisition = 1)
  ORDER BY v.DateFactura, v.Debt_Id;
END //
DELIMITER ;
