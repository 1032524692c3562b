-- Database agroexport (issue 13): the SQL Server database of Web.config AgroExportConnection
-- (database "AgroExport"), reached through the SQL Server stand-in (stubs/SqlServer). Its
-- procedures read the finance tables of bd_renvemex by database-qualified names.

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
  FROM bd_renvemex.FIN_DebtDetail v
  WHERE (Wallet_ID IS NULL OR v.Wallet_ID = Wallet_ID)
    AND (IFNULL(showDisabled, 0) = 1 OR v.IsDisabled = 0)
    AND (IFNULL(type, 0) <> 1 OR v.IsRequisition = 1)
  ORDER BY v.DateFactura, v.Debt_Id;
END //
DELIMITER ;

-- issue 14: FIN_CtrlLotesDebtManager
-- (AgroExportConnection; the tables are RenveMex's, db/bd_renvemex.sql, read across databases.)
DELIMITER //
-- Determinations to pay created between two days (inclusive), of one wallet (NULL: all), whose
-- producer, gathering centre, description or lots contain the search. The dates come as text in
-- year/day/month order ("2024/05/03" is 5 March), the order that the server's Spanish date format
-- reads them in.
DROP PROCEDURE IF EXISTS FIN_GetDeterminations //
CREATE PROCEDURE FIN_GetDeterminations(IN Wallet_Id INT, IN dateInit VARCHAR(30), IN dateEnd VARCHAR(30), IN search VARCHAR(150))
BEGIN
  SELECT * FROM (
    SELECT d.CtrlLotesDebt_Id, d.Xml_Id, d.Wallet_Id, d.IsProcessing, GROUP_CONCAT(c.Id_Palletizado ORDER BY c.Id_Palletizado) AS Lotes,
           d.Acopio, d.Productor, d.Description, IFNULL(SUM(c.TotalPagarImporteMX), 0) AS TotalPagar,
           IFNULL(SUM(c.TotalPagar), 0) AS TotalPagarDescuento, d.TimeSpan
    FROM bd_renvemex.FIN_CtrlLotesDebt d LEFT JOIN bd_renvemex.Costo_Mensual_General c ON c.CtrlLotesDebt_Id = d.CtrlLotesDebt_Id
    WHERE d.IsDisabled = 0 AND (Wallet_Id IS NULL OR d.Wallet_Id = Wallet_Id)
      AND d.TimeSpan >= STR_TO_DATE(dateInit, '%Y/%d/%m') AND d.TimeSpan < STR_TO_DATE(dateEnd, '%Y/%d/%m') + INTERVAL 1 DAY
    GROUP BY d.CtrlLotesDebt_Id) x
  WHERE IFNULL(search, '') = '' OR CONCAT_WS(' ', Productor, Acopio, Description, Lotes) LIKE CONCAT('%', search, '%')
  ORDER BY TimeSpan, CtrlLotesDebt_Id;
END //
DELIMITER ;

-- issue 14: CostoGeneralManager
DELIMITER //
-- The lots not yet in a determination to pay and not paid (or, given one, the lots that it holds),
-- with their discounts: Descuento those of the determinations, TotalDescuentos all of them.
DROP PROCEDURE IF EXISTS FIN_GetPendingLotes //
CREATE PROCEDURE FIN_GetPendingLotes(IN CtrlLotesDebt_Id INT)
BEGIN
  SELECT c.Fecha, c.Id_CostoGeneral, c.Id_Palletizado, c.CtrlLotesDebt_Id, c.Productor, c.Huerto, c.Acopio, c.Precio, c.Corte,
         x.Descuento, c.Pesada1, c.Pesada2, c.Pesada3,
         x.Descuento + c.DescBasura + c.DiscountFreight + c.DiscountGang + c.DiscountGangAndFreight AS TotalDescuentos,
         CONCAT_WS(' + ', c.Pesada1, c.Pesada2, c.Pesada3) AS PesadasTotal, c.KgDese, c.KgDesh, c.KgGolp, c.KgMarc, c.KgMues,
         c.Bonificacion, c.TotalPagarImporteMX, c.TotalPagar, c.DescBasura + 0e0 AS Basura
  FROM bd_renvemex.Costo_Mensual_General c
  JOIN (SELECT c2.Id_Palletizado, IFNULL(SUM(d.DescuentoMonto), 0e0) AS Descuento FROM bd_renvemex.Costo_Mensual_General c2
        LEFT JOIN bd_renvemex.Costos_DescProductor d ON d.Id_Paletizado = c2.Id_Palletizado GROUP BY c2.Id_Palletizado) x
    ON x.Id_Palletizado = c.Id_Palletizado
  WHERE IFNULL(c.CtrlLotesDebt_Id, 0) = IFNULL(CtrlLotesDebt_Id, 0) AND c.IsPaid = 0
  ORDER BY c.Fecha, c.Id_Palletizado;
END //

-- Cost per kilo of the packed fruit by size and class: average, median and deviation in dollars
-- and pesos, and the kilos; _V1 gives one row per day, _V2 one row for the whole period.
DROP PROCEDURE IF EXISTS RendimientosPorCalibresDiarios_V1 //
CREATE PROCEDURE RendimientosPorCalibresDiarios_V1(IN fechaIni DATE, IN fechaFin DATE)
BEGIN
  SELECT Fecha AS FECHA_INICIAL, Fecha AS FECHA_FINAL, Calibre, Clase, AVG(PrecioUSA) AS COSTO_PROM_USA, AVG(PrecioMX) AS COSTO_PROM_MX,
         MAX(MedUSA) AS COSTO_MED_USA, MAX(MedMX) AS COSTO_MED_MX, STDDEV_POP(PrecioUSA) AS DESV_EST_US,
         STDDEV_POP(PrecioMX) AS DESV_EST_MX, SUM(Kilos) AS TOTAL_KILOS
  FROM (SELECT r.*, MEDIAN(PrecioUSA) OVER (PARTITION BY Fecha, Calibre, Clase) AS MedUSA,
               MEDIAN(PrecioMX) OVER (PARTITION BY Fecha, Calibre, Clase) AS MedMX
        FROM bd_renvemex.Rendimiento_Calibre r WHERE r.Fecha BETWEEN fechaIni AND fechaFin) r
  GROUP BY Fecha, Calibre, Clase ORDER BY Fecha, Calibre, Clase;
END //

DROP PROCEDURE IF EXISTS RendimientosPorCalibresDiarios_V2 //
CREATE PROCEDURE RendimientosPorCalibresDiarios_V2(IN fechaIni DATE, IN fechaFin DATE)
BEGIN
  SELECT fechaIni AS FECHA_INICIAL, fechaFin AS FECHA_FINAL, Calibre, Clase, AVG(PrecioUSA) AS COSTO_PROM_USA, AVG(PrecioMX) AS COSTO_PROM_MX,
         MAX(MedUSA) AS COSTO_MED_USA, MAX(MedMX) AS COSTO_MED_MX, STDDEV_POP(PrecioUSA) AS DESV_EST_US,
         STDDEV_POP(PrecioMX) AS DESV_EST_MX, SUM(Kilos) AS TOTAL_KILOS
  FROM (SELECT r.*, MEDIAN(PrecioUSA) OVER (PARTITION BY Calibre, Clase) AS MedUSA, MEDIAN(PrecioMX) OVER (PARTITION BY Calibre, Clase) AS MedMX
        FROM bd_renvemex.Rendimiento_Calibre r WHERE r.Fecha BETWEEN fechaIni AND fechaFin) r
  GROUP BY Calibre, Clase ORDER BY Calibre, Clase;
END //
DELIMITER ;

-- issue 14: CostoGeneralMensualManager
DELIMITER //
-- The lots listed (rows: Id) that are in the determination or in none yet, with their adjusted kilos
-- (total less the kilos discounted) and the amount of the dehydrated kilos.
DROP PROCEDURE IF EXISTS ACO_GetLotesDetermined //
CREATE PROCEDURE ACO_GetLotesDetermined(IN Lotes LONGTEXT, IN IdDeterminacion INT)
BEGIN
  SELECT c.Fecha, c.Id_CostoGeneral, c.Id_Palletizado, c.Productor, c.Huerto, c.Acopio, c.Precio, c.Corte, c.Pesada1, c.Pesada2, c.Pesada3,
         CONCAT_WS(' + ', c.Pesada1, c.Pesada2, c.Pesada3) AS PesadasTotal, c.KgDese, c.KgDesh, c.KgGolp, c.KgMarc, c.KgMues,
         IFNULL(c.TotalKilos, 0) - (c.KgDese + c.KgDesh + c.KgGolp + c.KgMarc + c.KgMues) AS KilosAjustados, c.TotalKilos,
         c.KgDesh * IFNULL(c.Precio, 0) AS ImDesh, c.TotalPagarImporteMX, c.TotalPagar, c.DescBasura AS Basura
  FROM bd_renvemex.Costo_Mensual_General c JOIN JSON_TABLE(Lotes, '$[*]' COLUMNS (Id INT PATH '$[0]')) l ON l.Id = c.Id_Palletizado
  WHERE IFNULL(c.Id_Determinacion, IdDeterminacion) = IdDeterminacion
  ORDER BY c.Id_Palletizado;
END //
DELIMITER ;
