
-- issue 14: ACO_DeterminacionWebManager
-- The files that producers send (ObvoDexConnection): the tickets of a tramite folio
-- (GetRutasTickets, GetRutaArchivoFolio) and the payment documents of a determination, which the
-- back office approves (Validacion 2) or rejects (3); 1 is sent, waiting for review.
CREATE TABLE IF NOT EXISTS Archivos (
  Id_Archivo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Id_FolioTramite INT NOT NULL,
  nombre_archivo VARCHAR(300) NOT NULL,
  ruta_archivo VARCHAR(500) NOT NULL
);

CREATE TABLE IF NOT EXISTS Archivos_Determinacion (
  Id_Archivo INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Id_Determinacion INT NOT NULL,
  Id_Beneficiario INT NULL,
  Nombre_Archivo VARCHAR(300) NULL,
  Ruta_Archivo VARCHAR(500) NULL,
  Validacion INT NOT NULL DEFAULT 1,
  Comentarios VARCHAR(500) NULL,
  IdUserModified INT NULL
);
