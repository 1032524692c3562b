-- Database aeweb (issue 7): the gathering web portal's MySQL database, read by the managers of
-- src/Managers/Acopio and src/Managers/Gathering through connection strings AEWebConnection
-- (connectionStrings and appSettings) and DalleVanConnection (MySqlDbHelper); the code reads and
-- writes the same tables through both, so both name this database.
CREATE TABLE IF NOT EXISTS Catalogo_Usuarios (
  Id_Usuario INT NOT NULL PRIMARY KEY,
  Nombre VARCHAR(150) NULL,
  Telefono_Usuario VARCHAR(20) NULL
);

CREATE TABLE IF NOT EXISTS Orden_Tramite (
  Id_FolioTramite INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Id_Usuario INT NOT NULL,
  Folio VARCHAR(20) NULL,
  Fecha DATE NULL,
  Estatus INT NOT NULL DEFAULT 10
);

CREATE TABLE IF NOT EXISTS Lotes (
  Id_Lote INT NOT NULL PRIMARY KEY,
  Nombre_Huerto VARCHAR(150) NULL,
  FolioCorte VARCHAR(20) NULL,
  Fecha_Corte DATE NULL,
  Registro_Huerto VARCHAR(50) NULL,
  Nombre_Productor VARCHAR(150) NULL,
  nCamiones INT NULL,
  Pesada1 INT NULL, Pesada2 INT NULL, Pesada3 INT NULL, Pesada4 INT NULL, Pesada5 INT NULL,
  Pesada6 INT NULL, Pesada7 INT NULL, Pesada8 INT NULL, Pesada9 INT NULL, Pesada10 INT NULL,
  PrecioPorKilo DOUBLE NULL,
  TotalPagarImporteMX DOUBLE NULL,
  TotalPagar DOUBLE NULL,
  SaldoPendiente DOUBLE NULL,
  TotalKilosPagar DOUBLE NULL,
  Bonificacion DOUBLE NULL
);

CREATE TABLE IF NOT EXISTS Determinacion (
  Id_Determinacion INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Id_Usuario INT NULL,
  Fecha DATE NULL,
  Estatus INT NOT NULL DEFAULT 0,
  Comentarios VARCHAR(500) NULL,
  IsSync TINYINT(1) NOT NULL DEFAULT 0,
  IsRevision1 TINYINT(1) NOT NULL DEFAULT 0,
  IsRevision2 TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS Lotes_Determinacion (
  Id_Determinacion INT NOT NULL,
  Id_Lote INT NOT NULL,
  Id_FolioTramite INT NULL,
  PRIMARY KEY (Id_Determinacion, Id_Lote)
);

CREATE TABLE IF NOT EXISTS Catalogo_Beneficiarios (
  Id_Beneficiario INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Nombre_Beneficiario VARCHAR(150) NULL,
  Id_Usuario INT NULL,
  Id_Determinacion INT NULL,
  Xml_Id INT NULL,
  TotalFacturado DOUBLE NULL,
  Banco VARCHAR(100) NULL,
  ReferenciaBancaria VARCHAR(50) NULL,
  CarpetaArchivos VARCHAR(300) NULL
);

CREATE TABLE IF NOT EXISTS Archivos_Determinacion (
  Id_Archivo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Id_Determinacion INT NULL,
  Id_Beneficiario INT NULL,
  Validacion INT NOT NULL DEFAULT 0,
  Comentarios VARCHAR(500) NULL
);

CREATE TABLE IF NOT EXISTS Costos_DescProductor (
  Id_DesctoProductor INT NOT NULL PRIMARY KEY,
  Id_Paletizado INT NOT NULL,
  IdCatalogoAjuste INT NULL,
  DescuentoMonto DOUBLE NOT NULL DEFAULT 0,
  Id_Determinacion INT NULL
);

CREATE TABLE IF NOT EXISTS ACO_BonificacionesLote (
  Id_BonificacionesLote INT NOT NULL PRIMARY KEY,
  Id_Paletizado INT NOT NULL,
  IdCatalogoBonificacion INT NULL,
  Cant_Kilos DECIMAL(18,2) NULL,
  Importe DOUBLE NOT NULL DEFAULT 0,
  Id_Determinacion INT NULL
);

CREATE TABLE IF NOT EXISTS Costos_CatalogoAjustes (
  IdCatalogoAjuste INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Nombre VARCHAR(150) NULL,
  IsFijo TINYINT(1) NOT NULL DEFAULT 0,
  IsAjusteByKilos TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS RendimientoLote (
  Id_lote INT NOT NULL,
  Calibre VARCHAR(20) NOT NULL,
  Clase VARCHAR(20) NOT NULL,
  Kilos DOUBLE NULL,
  Rendimiento DOUBLE NULL,
  Precio DOUBLE NULL,
  PRIMARY KEY (Id_lote, Calibre, Clase)
);

CREATE TABLE IF NOT EXISTS Notify_SmsPagoProductores (
  IdSmsPagoProductores INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Id_Usuario INT NOT NULL,
  Phone_Dest VARCHAR(20) NOT NULL,
  Message VARCHAR(500) NOT NULL,
  Status INT NOT NULL DEFAULT 0,
  ErrorDelivery VARCHAR(500) NULL
);

-- Determinations of the review list (ACO_DeterminacionWebManager.GetDeterminations): dates are
-- inclusive; search matches the user's name or the determination id; p_estatusList is a comma list
-- of states ('' = all; p_Estatus is sent as 0 and not used); p_revision1/2 keep only the
-- determinations flagged for that review.
DROP PROCEDURE IF EXISTS GetDeterminacionDetails;
DELIMITER //
CREATE PROCEDURE GetDeterminacionDetails(IN p_search VARCHAR(150), IN p_StartDate VARCHAR(20), IN p_EndDate VARCHAR(20),
  IN p_Estatus INT, IN p_estatusList VARCHAR(200), IN p_revision1 TINYINT(1), IN p_revision2 TINYINT(1))
BEGIN
  SELECT D.Id_Determinacion, D.Fecha, D.Estatus, D.Id_Usuario, U.Nombre AS NombreUsuario, D.Comentarios AS Comentario,
         D.IsSync, D.IsRevision1, D.IsRevision2,
         GROUP_CONCAT(L.Id_Lote ORDER BY L.Id_Lote) AS LotesDeterminados,
         GROUP_CONCAT(L.FolioCorte ORDER BY L.Id_Lote) AS FoliosCorte,
         GROUP_CONCAT(L.Nombre_Huerto ORDER BY L.Id_Lote) AS Huertos,
         IFNULL(SUM(L.nCamiones), 0) AS TotalCamiones,
         IFNULL(SUM(L.SaldoPendiente), 0) AS PendientePagar
  FROM Determinacion D
  LEFT JOIN Catalogo_Usuarios U ON U.Id_Usuario = D.Id_Usuario
  LEFT JOIN Lotes_Determinacion LD ON LD.Id_Determinacion = D.Id_Determinacion
  LEFT JOIN Lotes L ON L.Id_Lote = LD.Id_Lote
  WHERE D.Fecha BETWEEN p_StartDate AND p_EndDate
    AND (IFNULL(p_search, '') = '' OR U.Nombre LIKE CONCAT('%', p_search, '%') OR D.Id_Determinacion = p_search)
    AND (IFNULL(p_estatusList, '') = '' OR FIND_IN_SET(D.Estatus, REPLACE(p_estatusList, ' ', '')) > 0)
    AND (p_revision1 = 0 OR D.IsRevision1 = 1)
    AND (p_revision2 = 0 OR D.IsRevision2 = 1)
  GROUP BY D.Id_Determinacion
  ORDER BY D.Fecha DESC, D.Id_Determinacion DESC;
END //

-- Final amounts of one lot (ACO_DeterminacionWebManager.UpdateTotalesWeb; option 1 is the one the
-- code uses): gross amount less its discounts plus its bonuses, which is also what is left to pay.
DROP PROCEDURE IF EXISTS UpdateAmountsLote //
CREATE PROCEDURE UpdateAmountsLote(IN p_lote INT, IN p_opc INT)
BEGIN
  IF p_opc = 1 THEN
    UPDATE Lotes L
    SET L.TotalPagar = IFNULL(L.TotalPagarImporteMX, 0)
          - (SELECT IFNULL(SUM(DescuentoMonto), 0) FROM Costos_DescProductor WHERE Id_Paletizado = p_lote)
          + (SELECT IFNULL(SUM(Importe), 0) FROM ACO_BonificacionesLote WHERE Id_Paletizado = p_lote),
        L.SaldoPendiente = L.TotalPagar
    WHERE L.Id_Lote = p_lote;
  END IF;
END //

-- Marks as paid (nothing left to pay) the lots of the determinations whose beneficiaries hold the
-- given invoices (a JSON list of Xml_Id, e.g. [12,15]), or of the one determination whose id is
-- given; returns the lots so marked.
DROP PROCEDURE IF EXISTS SetPaidDeterminacion //
CREATE PROCEDURE SetPaidDeterminacion(IN IdDeterminacion TEXT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS LotesPagados;
  CREATE TEMPORARY TABLE LotesPagados AS
    SELECT DISTINCT LD.Id_Lote
    FROM Lotes_Determinacion LD
    LEFT JOIN Catalogo_Beneficiarios CB ON CB.Id_Determinacion = LD.Id_Determinacion
    WHERE IF(JSON_TYPE(IdDeterminacion) = 'ARRAY',
             CB.Xml_Id IS NOT NULL AND JSON_CONTAINS(IdDeterminacion, CAST(CB.Xml_Id AS CHAR)),
             LD.Id_Determinacion = CAST(IdDeterminacion AS SIGNED));
  UPDATE Lotes L JOIN LotesPagados P ON P.Id_Lote = L.Id_Lote SET L.SaldoPendiente = 0;
  SELECT Id_Lote FROM LotesPagados;
  DROP TEMPORARY TABLE LotesPagados;
END //

-- Gives back the whole amount to pay to the lots of the determinations whose beneficiaries hold the
-- given invoices (JSON list of Xml_Id), undoing SetPaidDeterminacion.
DROP PROCEDURE IF EXISTS RestoreLoteBalance //
CREATE PROCEDURE RestoreLoteBalance(IN ids_xml TEXT)
BEGIN
  UPDATE Lotes L
  JOIN Lotes_Determinacion LD ON LD.Id_Lote = L.Id_Lote
  JOIN Catalogo_Beneficiarios CB ON CB.Id_Determinacion = LD.Id_Determinacion
  SET L.SaldoPendiente = L.TotalPagar
  WHERE JSON_CONTAINS(ids_xml, CAST(CB.Xml_Id AS CHAR));
END //
DELIMITER ;

-- issue 14: ACO_DeterminacionWebManager
DELIMITER //
-- Approves a payment document of a determination (ApproveArchivoDocumentacion): only a file still
-- waiting for review (Validacion 0 or 1) can be approved; it becomes approved (2), and the lots of
-- its determination come back (one column, Id_Lote: the rows of the back office's @Lotes).
DROP PROCEDURE IF EXISTS ApproveArchivoDeterminacion //
CREATE PROCEDURE ApproveArchivoDeterminacion(IN IdArchivo INT)
BEGIN
  DECLARE v_det INT;
  DECLARE v_val INT;
  DECLARE v_msg VARCHAR(200);
  SELECT A.Id_Determinacion, A.Validacion INTO v_det, v_val FROM Archivos_Determinacion A WHERE A.Id_Archivo = IdArchivo;
  IF v_val IS NULL OR v_val NOT IN (0, 1) THEN
    SET v_msg = CONCAT('El archivo ', IdArchivo, IF(v_val IS NULL, ' no existe', ' no está pendiente de aprobación'));
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = v_msg;
  END IF;
  UPDATE Archivos_Determinacion SET Validacion = 2 WHERE Id_Archivo = IdArchivo;
  SELECT Id_Lote FROM Lotes_Determinacion WHERE Id_Determinacion = v_det ORDER BY Id_Lote;
END //
DELIMITER ;
