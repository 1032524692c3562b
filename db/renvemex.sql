
-- issue 14: ACO_DeterminacionWebManager
-- The back office's side of the determinations (RenveMexConnection; the table-valued parameters
-- arrive from the stand-in as a JSON array of rows, each row an array of the columns by position).
-- Lot costs: one row per packed lot (Id_Palletizado, the portal's Id_Lote); Precio is per kilo,
-- DescBasura the trash discount, Bonificacion the bonus given by hand (UpdateBonificaciones,
-- FIN_CtrlLotesDebt, PROD_UpdateCostoGralLote), IsPaid set by ACO_SetPaidLotes.
CREATE TABLE IF NOT EXISTS Costo_Mensual_General (
  Id_CostoGeneral INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Id_Palletizado INT NOT NULL UNIQUE,
  Fecha DATETIME NULL,
  Productor VARCHAR(150) NULL, Huerto VARCHAR(150) NULL, Acopio VARCHAR(150) NULL, Corte VARCHAR(20) NULL,
  Precio DOUBLE NULL,
  Pesada1 VARCHAR(20) NULL, Pesada2 VARCHAR(20) NULL, Pesada3 VARCHAR(20) NULL,
  KgDese DOUBLE NOT NULL DEFAULT 0, KgDesh DOUBLE NOT NULL DEFAULT 0, KgGolp DOUBLE NOT NULL DEFAULT 0,
  KgMarc DOUBLE NOT NULL DEFAULT 0, KgMues DOUBLE NOT NULL DEFAULT 0,
  TotalKilos DECIMAL(18,2) NULL,
  TotalPagarImporteMX DOUBLE NOT NULL DEFAULT 0,
  DescBasura INT NOT NULL DEFAULT 0,
  DiscountFreight DOUBLE NOT NULL DEFAULT 0, DiscountGang DOUBLE NOT NULL DEFAULT 0, DiscountGangAndFreight DOUBLE NOT NULL DEFAULT 0,
  Bonificacion DOUBLE NOT NULL DEFAULT 0,
  TotalPagar DOUBLE NULL,
  Id_Determinacion INT NULL,
  CtrlLotesDebt_Id INT NULL,
  IsPaid TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS Costos_CatalogoAjustes (
  IdCatalogoAjuste INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Nombre VARCHAR(150) NOT NULL,
  IsFijo TINYINT(1) NOT NULL DEFAULT 0,
  IsAjusteByKilos TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS Costos_DescProductor (
  Id_DesctoProductor INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Id_Paletizado INT NOT NULL,
  IdCatalogoAjuste INT NOT NULL,
  DescuentoMonto DOUBLE NOT NULL DEFAULT 0,
  Id_Determinacion INT NULL,
  Comentario VARCHAR(300) NULL
);

-- PrecioKilo: what the bonus pays per kilo of the lot (ACO_GetDataKgLote).
CREATE TABLE IF NOT EXISTS ACO_CatalogoBonificaciones (
  Id_Bonificacion INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Nombre VARCHAR(150) NOT NULL,
  PrecioKilo DOUBLE NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS ACO_BonificacionesLote (
  Id_BonificacionesLote INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Id_Paletizado INT NOT NULL,
  IdCatalogoBonificacion INT NOT NULL,
  Cant_Kilos DECIMAL(18,2) NULL,
  Importe DOUBLE NOT NULL DEFAULT 0,
  Id_Determinacion INT NULL,
  Precio DOUBLE NULL
);

-- Cut orders and the packing runs that turned them into lots (GetCorridasByFolio, spaco_GetInfFolioCorte).
CREATE TABLE IF NOT EXISTS Orden_Corte (
  No_Orden INT NOT NULL PRIMARY KEY,
  FolioCorte INT NOT NULL,
  Fecha_Corte DATETIME NULL,
  Nombre_Productor VARCHAR(150) NULL, Nombre_Huerto VARCHAR(150) NULL, Registro_Huerto VARCHAR(50) NULL
);

CREATE TABLE IF NOT EXISTS Corrida (
  Id_Corrida INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  NoOrden_Corrida INT NOT NULL,
  Id_Palletizado INT NOT NULL,
  Fecha_Lote_Corrida DATETIME NULL
);

-- Packed kilos of a lot by size (Calibre) and class, with the price per kilo in dollars and pesos.
CREATE TABLE IF NOT EXISTS Rendimiento_Calibre (
  Id_Palletizado INT NOT NULL,
  Fecha DATE NOT NULL,
  Calibre VARCHAR(20) NOT NULL, Clase VARCHAR(20) NOT NULL,
  Kilos DOUBLE NOT NULL,
  PrecioUSA DOUBLE NOT NULL, PrecioMX DOUBLE NOT NULL,
  PRIMARY KEY (Id_Palletizado, Calibre, Clase)
);

-- The files of a dossier (FIN_InsertFile adds them to the dossier of an invoice XML).
CREATE TABLE IF NOT EXISTS FIN_ArchExpediente (
  Id_ArchExpediente INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  GroupFile_ID INT NOT NULL,
  FileName VARCHAR(300) NOT NULL,
  Extension VARCHAR(20) NULL,
  IdUserCreated INT NULL,
  TimeSpan DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

DELIMITER //
DROP PROCEDURE IF EXISTS FIN_InsertFile //
CREATE PROCEDURE FIN_InsertFile(IN userid INT, IN filename VARCHAR(300), IN xml_id INT, IN extensionFile VARCHAR(20))
BEGIN
  INSERT INTO FIN_ArchExpediente (GroupFile_ID, FileName, Extension, IdUserCreated) VALUES (xml_id, filename, extensionFile, userid);
END //

DROP PROCEDURE IF EXISTS FIN_GetArchivosExpediente //
CREATE PROCEDURE FIN_GetArchivosExpediente(IN groupFileID INT)
BEGIN
  SELECT Id_ArchExpediente, GroupFile_ID, FileName, Extension, IdUserCreated, TimeSpan
  FROM FIN_ArchExpediente WHERE GroupFile_ID = groupFileID ORDER BY Id_ArchExpediente;
END //

-- Yield of one lot by size and class: its kilos, their share of the lot's kilos (%) and the price.
DROP PROCEDURE IF EXISTS RendimientosPorLote //
CREATE PROCEDURE RendimientosPorLote(IN idLote INT)
BEGIN
  SELECT Calibre, Clase, Kilos, Kilos * 100 / (SELECT SUM(Kilos) FROM Rendimiento_Calibre WHERE Id_Palletizado = idLote) AS Rendimiento,
         PrecioMX AS Precio
  FROM Rendimiento_Calibre WHERE Id_Palletizado = idLote ORDER BY Calibre, Clase;
END //

-- What the portal keeps of the lots of a cut folio: one row per lot, with one "Pesada n" column per
-- truck weighing (#Camiones of them).
DROP PROCEDURE IF EXISTS spaco_GetInfFolioCorte //
CREATE PROCEDURE spaco_GetInfFolioCorte(IN FolioCorte VARCHAR(20))
BEGIN
  SELECT cor.Id_Palletizado AS LOTE, oc.Nombre_Huerto, oc.Fecha_Corte, oc.Registro_Huerto, oc.Nombre_Productor,
         (c.Pesada1 IS NOT NULL) + (c.Pesada2 IS NOT NULL) + (c.Pesada3 IS NOT NULL) AS `#Camiones`,
         c.Pesada1 AS `Pesada 1`, c.Pesada2 AS `Pesada 2`, c.Pesada3 AS `Pesada 3`,
         c.Precio AS PrecioPorKilo, c.TotalPagarImporteMX, c.TotalPagar, c.TotalKilos AS TotalKilosPagar
  FROM Orden_Corte oc
  JOIN Corrida cor ON cor.NoOrden_Corrida = oc.No_Orden
  JOIN Costo_Mensual_General c ON c.Id_Palletizado = cor.Id_Palletizado
  WHERE oc.FolioCorte = FolioCorte;
END //

-- Commercial information of the lots listed ("5,9"): what each size and class of each lot sells for.
DROP PROCEDURE IF EXISTS SPACO_GetInfComercial //
CREATE PROCEDURE SPACO_GetInfComercial(IN ListaLotes VARCHAR(4000))
BEGIN
  SELECT Id_Palletizado AS Lote, Calibre, Clase, Kilos, PrecioUSA, PrecioMX, Kilos * PrecioMX AS ImporteMX
  FROM Rendimiento_Calibre WHERE FIND_IN_SET(Id_Palletizado, REPLACE(ListaLotes, ' ', '')) > 0
  ORDER BY Id_Palletizado, Calibre, Clase;
END //

-- The kilos of a lot and what a bonus (by name) pays on them.
DROP PROCEDURE IF EXISTS ACO_GetDataKgLote //
CREATE PROCEDURE ACO_GetDataKgLote(IN idLote INT, IN nombreBoni VARCHAR(150))
BEGIN
  SELECT c.Id_Palletizado AS Lote, c.TotalKilos, b.Id_Bonificacion, b.Nombre, b.PrecioKilo, c.TotalKilos * b.PrecioKilo AS Importe
  FROM Costo_Mensual_General c JOIN ACO_CatalogoBonificaciones b ON b.Nombre = nombreBoni
  WHERE c.Id_Palletizado = idLote;
END //

-- The lot's amounts from its kilos: gross = kilos x price per kilo; to pay = gross - trash discount
-- + bonuses - discounts of the lot.
DROP PROCEDURE IF EXISTS sp_UpdateCostoGeneralTotal //
CREATE PROCEDURE sp_UpdateCostoGeneralTotal(IN idLote INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT EXISTS(SELECT 1 FROM Costo_Mensual_General WHERE Id_Palletizado = idLote);
  UPDATE Costo_Mensual_General
  SET TotalPagarImporteMX = IFNULL(TotalKilos, 0) * IFNULL(Precio, 0),
      TotalPagar = TotalPagarImporteMX - DescBasura
        + IFNULL((SELECT SUM(Importe) FROM ACO_BonificacionesLote WHERE Id_Paletizado = idLote), 0)
        - IFNULL((SELECT SUM(DescuentoMonto) FROM Costos_DescProductor WHERE Id_Paletizado = idLote), 0)
  WHERE Id_Palletizado = idLote;
  SELECT ok AS Result, IF(ok, CONCAT('Totales del lote ', idLote, ' actualizados'), CONCAT('El lote ', idLote, ' no existe')) AS SqlMessage;
END //

-- The files of a determination (all its beneficiaries', or one's), kept in ObvoDex.
DROP PROCEDURE IF EXISTS FIN_GetDeterminacionArchivos //
CREATE PROCEDURE FIN_GetDeterminacionArchivos(IN Id_Determinacion INT, IN IdBeneficiario INT)
BEGIN
  SELECT A.Id_Archivo, A.Id_Determinacion, A.Id_Beneficiario, A.Nombre_Archivo, A.Ruta_Archivo, A.Validacion, A.Comentarios
  FROM obvodex.Archivos_Determinacion A
  WHERE A.Id_Determinacion = Id_Determinacion AND (IdBeneficiario IS NULL OR A.Id_Beneficiario = IdBeneficiario)
  ORDER BY A.Id_Archivo;
END //

-- Approves a payment document of a determination: the file becomes approved (Validacion 2), its
-- lots join the determination and the determination to pay that holds them takes the invoice and
-- the beneficiary's bank data. The message is the text sent to the producer.
DROP PROCEDURE IF EXISTS ACO_ApproveArchivos //
CREATE PROCEDURE ACO_ApproveArchivos(IN IdArchivo INT, IN Lotes LONGTEXT, IN XmlId INT, IN Banco VARCHAR(100),
  IN ReferenciaBancaria VARCHAR(50), IN IdUserCreated INT)
proc: BEGIN
  DECLARE ok BOOLEAN DEFAULT FALSE;
  DECLARE v_det INT;
  DECLARE v_val INT;
  DECLARE v_nombre VARCHAR(300);
  SELECT A.Id_Determinacion, A.Validacion, A.Nombre_Archivo INTO v_det, v_val, v_nombre
  FROM obvodex.Archivos_Determinacion A WHERE A.Id_Archivo = IdArchivo;
  IF v_det IS NULL OR v_val IN (2, 3) THEN
    SELECT ok AS Result, CONCAT('El archivo ', IdArchivo, IF(v_det IS NULL, ' no existe', ' no está pendiente de aprobación')) AS SqlMessage;
    LEAVE proc;
  END IF;
  UPDATE obvodex.Archivos_Determinacion SET Validacion = 2, IdUserModified = IdUserCreated WHERE Id_Archivo = IdArchivo;
  UPDATE Costo_Mensual_General c JOIN JSON_TABLE(Lotes, '$[*]' COLUMNS (Id INT PATH '$[0]')) l ON l.Id = c.Id_Palletizado
  SET c.Id_Determinacion = v_det;
  UPDATE FIN_CtrlLotesDebt d
  SET d.Xml_Id = IF(IFNULL(XmlId, 0) > 0, XmlId, d.Xml_Id), d.Banco = Banco, d.ReferenciaBancaria = ReferenciaBancaria,
      d.IdUserModified = IdUserCreated, d.UpdateTime = NOW()
  WHERE d.Id_DeterminacionWeb = v_det AND d.IsDisabled = 0;
  SET ok = TRUE;
  SELECT ok AS Result, CONCAT('tu documento ', v_nombre, ' de la determinación ', v_det, ' fue aprobado') AS SqlMessage;
END //

-- Rejects a payment document (Validacion 3, with the comments); the invoice it carried leaves the
-- determinations to pay.
DROP PROCEDURE IF EXISTS ACO_DisApproveArchivos //
CREATE PROCEDURE ACO_DisApproveArchivos(IN IdArchivo INT, IN XmlId INT, IN SComentarios VARCHAR(500), IN IdUserModified INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT EXISTS(SELECT 1 FROM obvodex.Archivos_Determinacion WHERE Id_Archivo = IdArchivo);
  IF ok THEN
    UPDATE obvodex.Archivos_Determinacion A SET A.Validacion = 3, A.Comentarios = SComentarios, A.IdUserModified = IdUserModified
    WHERE A.Id_Archivo = IdArchivo;
    UPDATE FIN_CtrlLotesDebt d SET d.Xml_Id = NULL, d.IdUserModified = IdUserModified, d.UpdateTime = NOW() WHERE d.Xml_Id = XmlId AND XmlId > 0;
  END IF;
  SELECT ok AS Result, CONCAT('El archivo ', IdArchivo, IF(ok, ' fue rechazado', ' no existe')) AS SqlMessage;
END //

-- The lots given (those that the portal has just marked paid) are paid.
DROP PROCEDURE IF EXISTS ACO_SetPaidLotes //
CREATE PROCEDURE ACO_SetPaidLotes(IN Lotes LONGTEXT)
BEGIN
  DECLARE n INT DEFAULT 0;
  DECLARE ok BOOLEAN;
  UPDATE Costo_Mensual_General c JOIN JSON_TABLE(Lotes, '$[*]' COLUMNS (Id INT PATH '$[0]')) l ON l.Id = c.Id_Palletizado
  SET c.IsPaid = 1;
  SET n = ROW_COUNT(), ok = n > 0;
  SELECT ok AS Result, IF(n > 0, CONCAT(n, ' lotes pagados'), 'No hay lotes por pagar') AS SqlMessage;
END //

-- The determination's view: its lots, then its discounts, then its bonuses.
DROP PROCEDURE IF EXISTS spaco_VistaDeterminacion //
CREATE PROCEDURE spaco_VistaDeterminacion(IN IdDeterminacion INT)
BEGIN
  SELECT Id_Palletizado AS Lote, Productor, Huerto, Corte, Precio, TotalKilos, TotalPagarImporteMX, DescBasura, TotalPagar, IsPaid
  FROM Costo_Mensual_General WHERE Id_Determinacion = IdDeterminacion ORDER BY Id_Palletizado;
  SELECT D.Id_DesctoProductor, D.Id_Paletizado AS Lote, A.Nombre, D.DescuentoMonto, D.Comentario
  FROM Costos_DescProductor D JOIN Costos_CatalogoAjustes A ON A.IdCatalogoAjuste = D.IdCatalogoAjuste
  WHERE D.Id_Determinacion = IdDeterminacion ORDER BY D.Id_DesctoProductor;
  SELECT B.Id_BonificacionesLote, B.Id_Paletizado AS Lote, C.Nombre, B.Cant_Kilos, B.Precio, B.Importe
  FROM ACO_BonificacionesLote B JOIN ACO_CatalogoBonificaciones C ON C.Id_Bonificacion = B.IdCatalogoBonificacion
  WHERE B.Id_Determinacion = IdDeterminacion ORDER BY B.Id_BonificacionesLote;
END //

-- The bank data that the determination is paid to (column order is read by position).
DROP PROCEDURE IF EXISTS FIN_GetDataBank //
CREATE PROCEDURE FIN_GetDataBank(IN IdDeterminacionWeb INT)
BEGIN
  SELECT CtrlLotesDebt_Id, Banco, ReferenciaBancaria FROM FIN_CtrlLotesDebt
  WHERE Id_DeterminacionWeb = IdDeterminacionWeb AND IsDisabled = 0 AND Banco IS NOT NULL;
END //
DELIMITER ;

-- issue 14: FIN_CtrlLotesDebtManager
-- Determinations to pay: a group of lots (Costo_Mensual_General.CtrlLotesDebt_Id) of one portal
-- determination, paid from a wallet against an invoice (Xml_Id) to the bank data set on approval.
CREATE TABLE IF NOT EXISTS FIN_CtrlLotesDebt (
  CtrlLotesDebt_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Xml_Id INT NULL,
  Wallet_Id INT NOT NULL,
  Productor VARCHAR(150) NULL, Acopio VARCHAR(150) NULL, Description VARCHAR(500) NULL,
  Id_DeterminacionWeb INT NOT NULL,
  IsProcessing TINYINT(1) NOT NULL DEFAULT 0,
  IsDisabled TINYINT(1) NOT NULL DEFAULT 0,
  Banco VARCHAR(100) NULL, ReferenciaBancaria VARCHAR(50) NULL,
  IdUserCreated INT NULL, IdUserModified INT NULL,
  TimeSpan DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP, UpdateTime DATETIME NULL
);

DELIMITER //
-- Adds a determination to pay with its lots (rows: Id_CostoGeneral, Bonificacion, IdUserCreated),
-- each lot taking its bonus; a lot already in another one is refused.
DROP PROCEDURE IF EXISTS FIN_InsertMultipleCtrlLotesDebt //
CREATE PROCEDURE FIN_InsertMultipleCtrlLotesDebt(IN LotesDeterminacion LONGTEXT, IN Productor VARCHAR(150), IN Acopio VARCHAR(150),
  IN Description VARCHAR(500), IN Wallet_Id INT, IN Id_DeterminacionWeb INT, IN IdUserCreated INT)
proc: BEGIN
  DECLARE ok BOOLEAN DEFAULT FALSE;
  DECLARE id INT;
  DECLARE v_lotes TEXT;
  SELECT GROUP_CONCAT(c.Id_Palletizado) INTO v_lotes
  FROM Costo_Mensual_General c JOIN JSON_TABLE(LotesDeterminacion, '$[*]' COLUMNS (Id INT PATH '$[0]')) l ON l.Id = c.Id_CostoGeneral
  WHERE c.CtrlLotesDebt_Id IS NOT NULL;
  IF v_lotes IS NOT NULL THEN
    SELECT ok AS Result, CONCAT('Los lotes ', v_lotes, ' ya están en otra determinación') AS SqlMessage, id AS InsertedId;
    LEAVE proc;
  END IF;
  INSERT INTO FIN_CtrlLotesDebt (Wallet_Id, Productor, Acopio, Description, Id_DeterminacionWeb, IdUserCreated)
  VALUES (Wallet_Id, Productor, Acopio, Description, Id_DeterminacionWeb, IdUserCreated);
  SET id = LAST_INSERT_ID(), ok = TRUE;
  UPDATE Costo_Mensual_General c
  JOIN JSON_TABLE(LotesDeterminacion, '$[*]' COLUMNS (Id INT PATH '$[0]', Bonificacion DOUBLE PATH '$[1]')) l ON l.Id = c.Id_CostoGeneral
  SET c.CtrlLotesDebt_Id = id, c.Bonificacion = IFNULL(l.Bonificacion, 0);
  SELECT ok AS Result, 'Determinación agregada' AS SqlMessage, id AS InsertedId;
END //

-- The determination to pay that holds an invoice, with its lots and amounts.
DROP PROCEDURE IF EXISTS FIN_GetDeterminationSingle //
CREATE PROCEDURE FIN_GetDeterminationSingle(IN Xml_Id INT)
BEGIN
  SELECT d.CtrlLotesDebt_Id, d.Xml_Id, d.Wallet_Id, d.Productor, d.Acopio, d.Description, d.Id_DeterminacionWeb, d.IsProcessing,
         d.IsDisabled, d.IdUserCreated, d.TimeSpan, GROUP_CONCAT(c.Id_Palletizado ORDER BY c.Id_Palletizado) AS Lotes,
         IFNULL(SUM(c.TotalPagarImporteMX), 0) AS TotalPagar, IFNULL(SUM(c.TotalPagar), 0) AS TotalPagarDescuento
  FROM FIN_CtrlLotesDebt d LEFT JOIN Costo_Mensual_General c ON c.CtrlLotesDebt_Id = d.CtrlLotesDebt_Id
  WHERE d.Xml_Id = Xml_Id AND d.IsDisabled = 0
  GROUP BY d.CtrlLotesDebt_Id;
END //

-- Removes (disables) the determinations to pay of a portal determination; their lots are free again.
DROP PROCEDURE IF EXISTS FIN_RemoveCtrlLotesDebt //
CREATE PROCEDURE FIN_RemoveCtrlLotesDebt(IN Id_DeterminacionWeb INT, IN IdUserCreated INT)
BEGIN
  DECLARE n INT DEFAULT 0;
  DECLARE ok BOOLEAN;
  UPDATE Costo_Mensual_General c JOIN FIN_CtrlLotesDebt d ON d.CtrlLotesDebt_Id = c.CtrlLotesDebt_Id
  SET c.CtrlLotesDebt_Id = NULL WHERE d.Id_DeterminacionWeb = Id_DeterminacionWeb;
  UPDATE FIN_CtrlLotesDebt d SET d.IsDisabled = 1, d.IdUserModified = IdUserCreated, d.UpdateTime = NOW()
  WHERE d.Id_DeterminacionWeb = Id_DeterminacionWeb AND d.IsDisabled = 0;
  SET n = ROW_COUNT(), ok = n > 0;
  SELECT ok AS Result, IF(ok, 'Determinación eliminada', CONCAT('La determinación ', Id_DeterminacionWeb, ' no está por pagar')) AS SqlMessage;
END //

-- Removes several determinations to pay (rows: CtrlLotesDebt_Id, IdUserCreated).
DROP PROCEDURE IF EXISTS FIN_RemoveMultipleCtrlLotesDebt //
CREATE PROCEDURE FIN_RemoveMultipleCtrlLotesDebt(IN determinations LONGTEXT, IN IdUserCreated INT)
BEGIN
  DECLARE n INT DEFAULT 0;
  DECLARE ok BOOLEAN;
  UPDATE Costo_Mensual_General c JOIN JSON_TABLE(determinations, '$[*]' COLUMNS (Id INT PATH '$[0]')) l ON l.Id = c.CtrlLotesDebt_Id
  SET c.CtrlLotesDebt_Id = NULL;
  UPDATE FIN_CtrlLotesDebt d JOIN JSON_TABLE(determinations, '$[*]' COLUMNS (Id INT PATH '$[0]')) l ON l.Id = d.CtrlLotesDebt_Id
  SET d.IsDisabled = 1, d.IdUserModified = IdUserCreated, d.UpdateTime = NOW() WHERE d.IsDisabled = 0;
  SET n = ROW_COUNT(), ok = n > 0;
  SELECT ok AS Result, CONCAT(n, ' determinaciones eliminadas') AS SqlMessage;
END //
DELIMITER ;

-- issue 14: CostoGeneralManager
DELIMITER //
-- Bonuses and discounts of each lot given (rows: Id_Palletizado, Bonificacion, DiscountTrash,
-- DiscountFreight, DiscountGang, DiscountGangAndFreight).
DROP PROCEDURE IF EXISTS PROD_UpdateCostoGralLote //
CREATE PROCEDURE PROD_UpdateCostoGralLote(IN LotesDiscountType LONGTEXT)
BEGIN
  DECLARE n INT DEFAULT 0;
  DECLARE ok BOOLEAN;
  UPDATE Costo_Mensual_General c
  JOIN JSON_TABLE(LotesDiscountType, '$[*]' COLUMNS (Id INT PATH '$[0]', Bonificacion DOUBLE PATH '$[1]', Trash DOUBLE PATH '$[2]',
    Freight DOUBLE PATH '$[3]', Gang DOUBLE PATH '$[4]', GangAndFreight DOUBLE PATH '$[5]')) l ON l.Id = c.Id_Palletizado
  SET c.Bonificacion = l.Bonificacion, c.DescBasura = ROUND(l.Trash), c.DiscountFreight = l.Freight, c.DiscountGang = l.Gang,
      c.DiscountGangAndFreight = l.GangAndFreight;
  SELECT COUNT(*) INTO n FROM JSON_TABLE(LotesDiscountType, '$[*]' COLUMNS (Id INT PATH '$[0]')) l
  WHERE NOT EXISTS (SELECT 1 FROM Costo_Mensual_General c WHERE c.Id_Palletizado = l.Id);
  SET ok = n = 0;
  SELECT ok AS Result, IF(ok, 'Lotes actualizados', CONCAT(n, ' lotes no existen')) AS SqlMessage;
END //
DELIMITER ;
