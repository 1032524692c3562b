-- Database bd_renvemex (issue 13): the finance program's SQL Server database (Web.config
-- RenveMexConnection, database "BD_RenveMex"), reached through the SQL Server stand-in (stubs/SqlServer),
-- which calls these procedures by the callers' parameter names. Write procedures answer one status row
-- (Result BOOLEAN -> bit, SqlMessage, InsertedId INT) as src/Helpers/DatabaseHelper.cs reads it.
-- Columns inside procedures are always written with their table's alias: a bare name is a parameter.
-- Table-valued parameters arrive as a JSON array of rows, each row an array of the values in the
-- caller's DataTable column order (read with JSON_TABLE, '$[0]', '$[1]', ...).

-- ---------------------------------------------------------------------------------------------
-- AUT_UserManager, AUT_RoleManager: users (password kept as EncryptionHelper.Encrypt gives it),
-- roles, the options (screens) each role may open, and the wallets each user may see.
CREATE TABLE IF NOT EXISTS AUT_User (
  Id_User INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(100) NULL,
  LastName VARCHAR(100) NULL,
  CellPhone VARCHAR(20) NULL,
  Street VARCHAR(150) NULL,
  Colony VARCHAR(100) NULL,
  State VARCHAR(100) NULL,
  Country VARCHAR(100) NULL,
  `User` VARCHAR(50) NOT NULL,
  Password VARCHAR(200) NOT NULL,
  IsDisabled BOOLEAN NOT NULL DEFAULT FALSE,
  IdUserCreated INT NOT NULL DEFAULT 0,
  TimeSpan DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS AUT_Role (
  Id_Role INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(100) NOT NULL,
  Description VARCHAR(250) NULL
);

CREATE TABLE IF NOT EXISTS AUT_UserRole (
  Id_UserRole INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Id_User INT NOT NULL,
  Id_Role INT NOT NULL,
  IsDisabled BOOLEAN NOT NULL DEFAULT FALSE
);

CREATE TABLE IF NOT EXISTS AUT_Form (
  Id_Form INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS AUT_RoleForm (
  Id_Role INT NOT NULL,
  Id_Form INT NOT NULL,
  PRIMARY KEY (Id_Role, Id_Form)
);

CREATE TABLE IF NOT EXISTS AUT_UserWallet (
  Id_UserWallet INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Id_User INT NOT NULL,
  Wallet_ID INT NOT NULL,
  IsDisabled BOOLEAN NOT NULL DEFAULT FALSE
);

-- ---------------------------------------------------------------------------------------------
-- FIN_CompanyManager, FIN_WalletManager: companies and their wallets (debt portfolios).
CREATE TABLE IF NOT EXISTS FIN_Empresa (
  Id_Empresa INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Empresa VARCHAR(150) NOT NULL,
  MainPhoto VARCHAR(250) NULL,
  IsEnabled BOOLEAN NOT NULL DEFAULT TRUE
);

CREATE TABLE IF NOT EXISTS FIN_Wallet (
  Wallet_ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(150) NOT NULL,
  Description VARCHAR(250) NULL,
  Id_Empresa INT NOT NULL,
  IsDebtDisabled BOOLEAN NOT NULL DEFAULT FALSE,
  WalletType INT NOT NULL DEFAULT 0,
  CONSTRAINT FK_FIN_Wallet_Empresa FOREIGN KEY (Id_Empresa) REFERENCES FIN_Empresa (Id_Empresa)
);

-- ---------------------------------------------------------------------------------------------
-- UTIL_WeekManager and the payment periods: the calendar weeks.
CREATE TABLE IF NOT EXISTS UTIL_Week (
  Week_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  DateInit DATETIME NOT NULL,
  DateEnd DATETIME NOT NULL,
  WeekNumber INT NOT NULL,
  YearNumber INT NOT NULL,
  IsDisabled BOOLEAN NOT NULL DEFAULT FALSE
);

-- ---------------------------------------------------------------------------------------------
-- FIN_PeriodPaymentManager: the payment periods of a wallet.
CREATE TABLE IF NOT EXISTS FIN_PeriodPayment (
  PeriodPayment_ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Wallet_ID INT NOT NULL,
  Week_Id INT NULL,
  DateInit DATETIME NOT NULL,
  DateEnd DATETIME NOT NULL,
  IsDisabled BOOLEAN NOT NULL DEFAULT FALSE,
  IdUserCreated INT NOT NULL DEFAULT 0,
  TimeSpan DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IdUserModified INT NULL,
  UpdateTime DATETIME NULL,
  CONSTRAINT FK_FIN_PeriodPayment_Wallet FOREIGN KEY (Wallet_ID) REFERENCES FIN_Wallet (Wallet_ID)
);

-- ---------------------------------------------------------------------------------------------
-- UTIL_FileManager: the files of an invoice, grouped by GroupFile_ID (one group per invoice).
CREATE SEQUENCE IF NOT EXISTS UTIL_GroupFileSeq;

CREATE TABLE IF NOT EXISTS UTIL_File (
  UTIL_File_ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  GroupFile_ID INT NOT NULL,
  FileName VARCHAR(250) NOT NULL,
  Extension VARCHAR(10) NULL,
  OriginalName VARCHAR(250) NULL,
  Field VARCHAR(50) NULL,
  IsMainPhoto BOOLEAN NOT NULL DEFAULT FALSE,
  IsActual BOOLEAN NOT NULL DEFAULT TRUE,
  IsDisabled BOOLEAN NOT NULL DEFAULT FALSE,
  IdUserCreated INT NOT NULL DEFAULT 0,
  TimeSpan DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- ---------------------------------------------------------------------------------------------
-- UTIL_ProviderManager, UTIL_ProviderDataBankManager, UTIL_BookMarkManager: providers, their bank
-- accounts per wallet, and the notes users pin to them.
CREATE TABLE IF NOT EXISTS FIN_Provider (
  Provider_ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ProviderName VARCHAR(250) NOT NULL,
  RFC VARCHAR(20) NOT NULL,
  Description VARCHAR(500) NULL,
  Address VARCHAR(250) NULL,
  Phone VARCHAR(50) NULL,
  Clabe VARCHAR(30) NULL,
  BankName VARCHAR(100) NULL,
  ClabeUSD VARCHAR(30) NULL,
  BankNameUSD VARCHAR(100) NULL,
  IsReliable BOOLEAN NOT NULL DEFAULT FALSE,
  ConceptCustom VARCHAR(500) NULL,
  DiscountMXN DOUBLE NOT NULL DEFAULT 0,
  DiscountUSD DOUBLE NOT NULL DEFAULT 0,
  IsForeign BOOLEAN NOT NULL DEFAULT FALSE,
  IsAduanal BOOLEAN NOT NULL DEFAULT FALSE,
  IsServicios BOOLEAN NOT NULL DEFAULT FALSE,
  IsDisabled BOOLEAN NOT NULL DEFAULT FALSE,
  IdUserCreated INT NOT NULL DEFAULT 0,
  TimeSpan DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IdUserModified INT NULL,
  UpdateTime DATETIME NULL
);

CREATE TABLE IF NOT EXISTS FIN_ProviderDataBank (
  id_providerDataBank INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Provider_ID INT NOT NULL,
  Wallet_ID INT NULL,
  ClabeUSD VARCHAR(30) NULL,
  ClabeMXN VARCHAR(30) NULL,
  Referencia VARCHAR(50) NULL,
  BankNameUSD VARCHAR(100) NULL,
  BankNameMXN VARCHAR(100) NULL,
  IsPrincipal BOOLEAN NOT NULL DEFAULT FALSE,
  IdUserCreated INT NOT NULL DEFAULT 0,
  TimeSpan DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IdUserModified INT NULL,
  UpdateTime DATETIME NULL,
  CONSTRAINT FK_FIN_ProviderDataBank_Provider FOREIGN KEY (Provider_ID) REFERENCES FIN_Provider (Provider_ID)
);

CREATE TABLE IF NOT EXISTS UTIL_BookMark (
  BookMark_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  IdUsuario INT NOT NULL,
  MessageBookMark VARCHAR(500) NULL,
  Provider_ID INT NOT NULL,
  IdUserCreated INT NOT NULL DEFAULT 0,
  TimeSpan DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- ---------------------------------------------------------------------------------------------
-- FIN_XmlManager, FIN_DebtManager: invoices (FIN_XML, with their line items) and the debts
-- (invoices to pay) of a wallet. A debt's pending amount is its total less its active scheduled
-- payments (view FIN_DebtDetail).
CREATE TABLE IF NOT EXISTS FIN_XML (
  Xml_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Wallet_ID INT NULL,
  GroupFile_ID INT NOT NULL,
  DateFactura DATETIME NULL,
  Folio VARCHAR(50) NULL,
  TotalMXN DOUBLE NOT NULL DEFAULT 0,
  TotalUSD DOUBLE NOT NULL DEFAULT 0,
  Bonus DOUBLE NOT NULL DEFAULT 0,
  PaymentConcept VARCHAR(500) NULL,
  ProviderName VARCHAR(250) NULL,
  ProviderRFC VARCHAR(20) NULL,
  Moneda VARCHAR(10) NULL,
  UUID VARCHAR(50) NULL,
  TotalRetenciones DOUBLE NOT NULL DEFAULT 0,
  TotalImpuestosTransladados DOUBLE NOT NULL DEFAULT 0,
  TasaCuota DOUBLE NOT NULL DEFAULT 0,
  MetodoPago VARCHAR(10) NULL,
  BankName VARCHAR(100) NULL,
  Clabe VARCHAR(30) NULL,
  IsImport BOOLEAN NOT NULL DEFAULT FALSE,
  IsDetermined BOOLEAN NOT NULL DEFAULT FALSE,
  IsFacturaProductor BOOLEAN NOT NULL DEFAULT FALSE,
  IsDisabled BOOLEAN NOT NULL DEFAULT FALSE,
  IdUserCreated INT NOT NULL DEFAULT 0,
  TimeSpan DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IdUserModified INT NULL,
  UpdateTime DATETIME NULL,
  CONSTRAINT FK_FIN_XML_Wallet FOREIGN KEY (Wallet_ID) REFERENCES FIN_Wallet (Wallet_ID)
);

CREATE TABLE IF NOT EXISTS FIN_ConceptoXml (
  ConceptoXml_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Xml_Id INT NOT NULL,
  Cantidad DOUBLE NOT NULL DEFAULT 0,
  Description VARCHAR(1000) NULL,
  TotalUSD DOUBLE NOT NULL DEFAULT 0,
  TotalMXN DOUBLE NOT NULL DEFAULT 0,
  ClaveProdServ VARCHAR(20) NULL,
  ValorUnitario DOUBLE NOT NULL DEFAULT 0,
  ctrlProductoConcepto_Id INT NULL,
  CONSTRAINT FK_FIN_ConceptoXml_Xml FOREIGN KEY (Xml_Id) REFERENCES FIN_XML (Xml_Id)
);

CREATE TABLE IF NOT EXISTS FIN_Debt (
  Debt_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Xml_Id INT NOT NULL,
  Wallet_ID INT NOT NULL,
  Provider_ID INT NULL,
  IsRequisition BOOLEAN NOT NULL DEFAULT FALSE,
  ConceptCustom VARCHAR(500) NULL,
  TotalMXN DOUBLE NOT NULL DEFAULT 0,
  TotalUSD DOUBLE NOT NULL DEFAULT 0,
  OriginalMXN DOUBLE NOT NULL DEFAULT 0,
  OriginalUSD DOUBLE NOT NULL DEFAULT 0,
  IsProvision BOOLEAN NOT NULL DEFAULT FALSE,
  PeriodPayment_ID INT NULL,
  IsDisabled BOOLEAN NOT NULL DEFAULT FALSE,
  IdUserCreated INT NOT NULL DEFAULT 0,
  TimeSpan DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IdUserModified INT NULL,
  UpdateTime DATETIME NULL,
  CONSTRAINT FK_FIN_Debt_Xml FOREIGN KEY (Xml_Id) REFERENCES FIN_XML (Xml_Id),
  CONSTRAINT FK_FIN_Debt_Wallet FOREIGN KEY (Wallet_ID) REFERENCES FIN_Wallet (Wallet_ID)
);

-- ---------------------------------------------------------------------------------------------
-- FIN_CtrlScheduledPaymentManager, FIN_DiscountManager: the payments scheduled in a period, one
-- FIN_ScheduledPayment per provider and period (it carries the discounts) and one
-- FIN_CtrlScheduledPayment per debt paid in it.
CREATE TABLE IF NOT EXISTS FIN_ScheduledPayment (
  ScheduledPayment_ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PeriodPayment_ID INT NOT NULL,
  Provider_ID INT NULL,
  ScheduledDate DATETIME NULL,
  Discount DOUBLE NOT NULL DEFAULT 0,
  IsSynContpaq BOOLEAN NOT NULL DEFAULT FALSE,
  IsDisabled BOOLEAN NOT NULL DEFAULT FALSE,
  IdUserCreated INT NOT NULL DEFAULT 0,
  TimeSpan DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CONSTRAINT FK_FIN_ScheduledPayment_PeriodPayment FOREIGN KEY (PeriodPayment_ID) REFERENCES FIN_PeriodPayment (PeriodPayment_ID)
);

CREATE TABLE IF NOT EXISTS FIN_CtrlScheduledPayment (
  CtrlScheduledPayment_ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ScheduledPayment_ID INT NOT NULL,
  PeriodPayment_ID INT NOT NULL,
  Debt_Id INT NOT NULL,
  PaymentMXN DOUBLE NOT NULL DEFAULT 0,
  PaymentUSD DOUBLE NOT NULL DEFAULT 0,
  PaymentConcept VARCHAR(500) NULL,
  OffTime BOOLEAN NOT NULL DEFAULT FALSE,
  IsDisabled BOOLEAN NOT NULL DEFAULT FALSE,
  IdUserCreated INT NOT NULL DEFAULT 0,
  TimeSpan DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IdUserModified INT NULL,
  UpdateTime DATETIME NULL,
  CONSTRAINT FK_FIN_CtrlScheduledPayment_ScheduledPayment FOREIGN KEY (ScheduledPayment_ID) REFERENCES FIN_ScheduledPayment (ScheduledPayment_ID),
  CONSTRAINT FK_FIN_CtrlScheduledPayment_PeriodPayment FOREIGN KEY (PeriodPayment_ID) REFERENCES FIN_PeriodPayment (PeriodPayment_ID),
  CONSTRAINT FK_FIN_CtrlScheduledPayment_Debt FOREIGN KEY (Debt_Id) REFERENCES FIN_Debt (Debt_Id)
);

CREATE TABLE IF NOT EXISTS FIN_DiscountCharges_Payment (
  DiscountCharges_Payment_ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ScheduledPayment_ID INT NOT NULL,
  Discount DOUBLE NOT NULL DEFAULT 0,
  Description VARCHAR(250) NULL,
  IsDisabled BOOLEAN NOT NULL DEFAULT FALSE,
  IdUserCreated INT NOT NULL DEFAULT 0,
  TimeSpan DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CONSTRAINT FK_FIN_DiscountCharges_ScheduledPayment FOREIGN KEY (ScheduledPayment_ID) REFERENCES FIN_ScheduledPayment (ScheduledPayment_ID)
);

-- ---------------------------------------------------------------------------------------------
-- FIN_CtrlXmlApportionmentManager: how an invoice's amount is shared among the business segments
-- (bd_requisiciones.SegmentoNegocio).
CREATE TABLE IF NOT EXISTS FIN_CtrlXmlApportionment (
  CtrlApportionment_ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Xml_Id INT NOT NULL,
  Id_SegmentoNegocio INT NOT NULL,
  Amount DOUBLE NOT NULL DEFAULT 0,
  Moneda VARCHAR(10) NULL,
  IdUserCreated INT NOT NULL DEFAULT 0,
  TimeSpan DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UNIQUE KEY UQ_FIN_CtrlXmlApportionment (Xml_Id, Id_SegmentoNegocio)
);

-- ---------------------------------------------------------------------------------------------
-- UTIL_ErrorLogManager: the program's error log.
CREATE TABLE IF NOT EXISTS UTIL_ErrorLog (
  Log_ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  LogDate DATETIME NOT NULL,
  ErrorMessage TEXT NULL,
  IdUser INT NULL
);

-- ---------------------------------------------------------------------------------------------
-- Contpaq_CustomerManager: the customers' documents (accounts receivable) of each wallet, as
-- brought over from the accounting system (CIDMONEDA 1 = pesos, 2 = dollars).
CREATE TABLE IF NOT EXISTS FIN_CustomerDebt (
  CIDDOCUMENTO INT NOT NULL,
  Wallet_ID INT NOT NULL,
  CRAZONSOCIAL VARCHAR(250) NOT NULL,
  CRFC VARCHAR(20) NULL,
  CIDMONEDA INT NOT NULL DEFAULT 1,
  TOTAL DOUBLE NOT NULL DEFAULT 0,
  TIPOCAMBIO DOUBLE NOT NULL DEFAULT 0,
  PENDING DOUBLE NOT NULL DEFAULT 0,
  SERVICETYPE VARCHAR(50) NULL,
  PRIMARY KEY (Wallet_ID, CIDDOCUMENTO)
);

-- One debt with its invoice, provider and files, as the debt lists read it.
CREATE OR REPLACE VIEW FIN_DebtDetail AS
SELECT d.Debt_Id, d.IsRequisition, d.ConceptCustom, d.Xml_Id, d.Wallet_ID, d.Provider_ID, x.DateFactura, d.TimeSpan,
       x.Folio, x.ProviderName, d.TotalMXN, d.TotalUSD, x.Bonus, d.OriginalMXN, d.OriginalUSD,
       d.TotalMXN - IFNULL((SELECT SUM(c.PaymentMXN) FROM FIN_CtrlScheduledPayment c WHERE c.Debt_Id = d.Debt_Id AND c.IsDisabled = 0), 0) AS PendingMXN,
       d.TotalUSD - IFNULL((SELECT SUM(c.PaymentUSD) FROM FIN_CtrlScheduledPayment c WHERE c.Debt_Id = d.Debt_Id AND c.IsDisabled = 0), 0) AS PendingUSD,
       x.PaymentConcept, x.ProviderRFC AS RFC, x.Moneda, x.UUID, x.IsImport, d.IsProvision, d.PeriodPayment_ID,
       p.IsAduanal, d.IsDisabled, p.IsServicios, p.IsForeign, x.GroupFile_ID,
       EXISTS (SELECT 1 FROM UTIL_File f WHERE f.GroupFile_ID = x.GroupFile_ID AND f.IsDisabled = 0 AND TRIM(LEADING '.' FROM f.Extension) = 'xml') AS IsXML,
       EXISTS (SELECT 1 FROM UTIL_File f WHERE f.GroupFile_ID = x.GroupFile_ID AND f.IsDisabled = 0 AND TRIM(LEADING '.' FROM f.Extension) = 'pdf') AS IsPDF,
       x.IsFacturaProductor, IFNULL(x.BankName, p.BankName) AS BankName, IFNULL(x.Clabe, p.Clabe) AS Clabe,
       CAST((SELECT GROUP_CONCAT(s.segmentoNegocio ORDER BY s.segmentoNegocio SEPARATOR ', ') FROM FIN_CtrlXmlApportionment a
          JOIN bd_requisiciones.SegmentoNegocio s ON s.Id_SegmentoNegocio = a.Id_SegmentoNegocio WHERE a.Xml_Id = d.Xml_Id) AS CHAR(500)) AS segmentoNegocio,
       CAST((SELECT GROUP_CONCAT(DISTINCT r.Autorizacion SEPARATOR ', ') FROM bd_requisiciones.ListaCompra l
          JOIN bd_requisiciones.RequisicionDetalle rd ON rd.id_detalle = l.id_detalle JOIN bd_requisiciones.Requisicion r ON r.id_requi = rd.id_requi
          WHERE l.Xml_Id = d.Xml_Id) AS CHAR(500)) AS UsuarioAutoriza
FROM FIN_Debt d
JOIN FIN_XML x ON x.Xml_Id = d.Xml_Id
LEFT JOIN FIN_Provider p ON p.Provider_ID = d.Provider_ID;

DELIMITER //

-- ============================================================================================
-- AUT_UserManager
-- Log in: the user's row when the name and the encrypted password match an enabled user, else a
-- refusal.
CREATE OR REPLACE PROCEDURE AUT_Login(IN `User` VARCHAR(50), IN Password VARCHAR(200))
BEGIN
  DECLARE ok BOOLEAN DEFAULT FALSE;
  DECLARE msg VARCHAR(500) DEFAULT 'Usuario o contraseña incorrectos.';
  IF EXISTS (SELECT 1 FROM AUT_User u WHERE u.`User` = `User` AND u.Password = Password AND u.IsDisabled = 0) THEN
    SELECT u.Id_User, u.Name, u.LastName, u.CellPhone, u.Street, u.Colony, u.State, u.Country, u.`User`, u.IsDisabled,
           u.IdUserCreated, u.TimeSpan
    FROM AUT_User u WHERE u.`User` = `User` AND u.Password = Password AND u.IsDisabled = 0;
  ELSE
    SELECT ok AS Result, msg AS SqlMessage;
  END IF;
END //

-- The user's enabled roles.
CREATE OR REPLACE PROCEDURE AUT_GetRoles(IN Id_User INT)
BEGIN
  SELECT r.Id_Role, ur.Id_UserRole, r.Name, r.Description
  FROM AUT_UserRole ur JOIN AUT_Role r ON r.Id_Role = ur.Id_Role
  WHERE ur.Id_User = Id_User AND ur.IsDisabled = 0
  ORDER BY r.Name;
END //

-- The wallets that the user may see (in the role row shape: wallet id and link id).
CREATE OR REPLACE PROCEDURE AUT_GetWallets(IN Id_User INT)
BEGIN
  SELECT w.Wallet_ID AS Id_Role, uw.Id_UserWallet AS Id_UserRole, w.Name, w.Description
  FROM AUT_UserWallet uw JOIN FIN_Wallet w ON w.Wallet_ID = uw.Wallet_ID
  WHERE uw.Id_User = Id_User AND uw.IsDisabled = 0
  ORDER BY w.Name;
END //

-- Whether one of the user's enabled roles may open the option (screen) named.
CREATE OR REPLACE PROCEDURE AUT_IsUserAllowed(IN Id_User INT, IN `Option` VARCHAR(100))
BEGIN
  SELECT EXISTS (SELECT 1 FROM AUT_UserRole ur JOIN AUT_RoleForm rf ON rf.Id_Role = ur.Id_Role
                 JOIN AUT_Form f ON f.Id_Form = rf.Id_Form
                 WHERE ur.Id_User = Id_User AND ur.IsDisabled = 0 AND f.Name = `Option`) AS Allowed;
END //

CREATE OR REPLACE PROCEDURE AUT_GetUserName(IN Id_User INT)
BEGIN
  SELECT u.Id_User, u.Name, u.LastName, u.`User`, u.IsDisabled FROM AUT_User u WHERE u.Id_User = Id_User;
END //

-- ============================================================================================
-- FIN_CompanyManager
CREATE OR REPLACE PROCEDURE FIN_GetEmpresa(IN Id_Empresa INT)
BEGIN
  SELECT e.Id_Empresa, e.Empresa, e.MainPhoto, e.IsEnabled FROM FIN_Empresa e WHERE e.Id_Empresa = Id_Empresa;
END //

-- The enabled companies.
CREATE OR REPLACE PROCEDURE FIN_GetEmpresas()
BEGIN
  SELECT e.Id_Empresa, e.Empresa, e.MainPhoto, e.IsEnabled FROM FIN_Empresa e WHERE e.IsEnabled = 1 ORDER BY e.Empresa;
END //

-- Active scheduled payments totalled per period, wallet and currency; company and week filter
-- when given.
CREATE OR REPLACE PROCEDURE FIN_GetPaymentsByCompany(IN Id_Empresa INT, IN Week_Id INT)
BEGIN
  SELECT pp.PeriodPayment_ID, e.Id_Empresa, w.Name, wk.WeekNumber, w.Wallet_ID, e.Empresa, x.Moneda,
         SUM(c.PaymentMXN) AS TotalMXN, SUM(c.PaymentUSD) AS TotalUSD
  FROM FIN_CtrlScheduledPayment c
  JOIN FIN_PeriodPayment pp ON pp.PeriodPayment_ID = c.PeriodPayment_ID
  JOIN FIN_Wallet w ON w.Wallet_ID = pp.Wallet_ID
  JOIN FIN_Empresa e ON e.Id_Empresa = w.Id_Empresa
  JOIN FIN_Debt d ON d.Debt_Id = c.Debt_Id
  JOIN FIN_XML x ON x.Xml_Id = d.Xml_Id
  LEFT JOIN UTIL_Week wk ON wk.Week_Id = pp.Week_Id
  WHERE c.IsDisabled = 0 AND pp.IsDisabled = 0
    AND (Id_Empresa IS NULL OR e.Id_Empresa = Id_Empresa)
    AND (Week_Id IS NULL OR pp.Week_Id = Week_Id)
  GROUP BY pp.PeriodPayment_ID, e.Id_Empresa, w.Wallet_ID, x.Moneda
  ORDER BY pp.DateInit, e.Empresa, w.Name, x.Moneda;
END //

-- What is still owed today per company, wallet and currency (active debts' pending amounts).
CREATE OR REPLACE PROCEDURE FIN_GetDeudaActual()
BEGIN
  SELECT e.Id_Empresa, e.Empresa, w.Wallet_ID, w.Name, v.Moneda, SUM(v.PendingMXN) AS TotalMXN, SUM(v.PendingUSD) AS TotalUSD
  FROM FIN_DebtDetail v
  JOIN FIN_Wallet w ON w.Wallet_ID = v.Wallet_ID
  JOIN FIN_Empresa e ON e.Id_Empresa = w.Id_Empresa
  WHERE v.IsDisabled = 0
  GROUP BY e.Id_Empresa, w.Wallet_ID, v.Moneda
  ORDER BY e.Empresa, w.Name, v.Moneda;
END //

-- ============================================================================================
-- FIN_WalletManager
CREATE OR REPLACE PROCEDURE FIN_GetWallet(IN Wallet_ID INT)
BEGIN
  SELECT w.Wallet_ID, w.Name, w.Description, w.Id_Empresa, w.IsDebtDisabled, w.WalletType, e.Empresa, e.MainPhoto
  FROM FIN_Wallet w JOIN FIN_Empresa e ON e.Id_Empresa = w.Id_Empresa WHERE w.Wallet_ID = Wallet_ID;
END //

-- The wallets of a company (all when no company is given).
CREATE OR REPLACE PROCEDURE FIN_GetWallets(IN Id_Empresa INT)
BEGIN
  SELECT w.Wallet_ID, w.Name, w.Description, w.Id_Empresa, w.IsDebtDisabled, w.WalletType, e.Empresa, e.MainPhoto
  FROM FIN_Wallet w JOIN FIN_Empresa e ON e.Id_Empresa = w.Id_Empresa
  WHERE Id_Empresa IS NULL OR w.Id_Empresa = Id_Empresa
  ORDER BY e.Empresa, w.Name;
END //

-- Pending debt per company and wallet of the invoices dated up to the end of the week (the
-- current week when none is given); company and wallet filter when given.
CREATE OR REPLACE PROCEDURE FIN_GetDebtByWallet(IN Week_Id INT, IN Id_Empresa INT, IN Wallet_ID INT)
BEGIN
  SELECT e.Id_Empresa, e.Empresa, w.Wallet_ID, w.Name, SUM(v.PendingMXN) AS TotalMXN, SUM(v.PendingUSD) AS TotalUSD,
         wk.WeekNumber, wk.YearNumber
  FROM UTIL_Week wk
  JOIN FIN_DebtDetail v ON v.DateFactura < DATE(wk.DateEnd) + INTERVAL 1 DAY AND v.IsDisabled = 0
  JOIN FIN_Wallet w ON w.Wallet_ID = v.Wallet_ID
  JOIN FIN_Empresa e ON e.Id_Empresa = w.Id_Empresa
  WHERE (wk.Week_Id = Week_Id OR (Week_Id IS NULL AND CURDATE() BETWEEN DATE(wk.DateInit) AND DATE(wk.DateEnd)))
    AND (Id_Empresa IS NULL OR e.Id_Empresa = Id_Empresa)
    AND (Wallet_ID IS NULL OR w.Wallet_ID = Wallet_ID)
  GROUP BY e.Id_Empresa, w.Wallet_ID, wk.Week_Id
  ORDER BY e.Empresa, w.Name;
END //

-- Active scheduled payments per company, wallet and week.
CREATE OR REPLACE PROCEDURE FIN_GetPaymentsByWallet(IN Id_Empresa INT, IN Wallet_ID INT)
BEGIN
  SELECT e.Id_Empresa, e.Empresa, w.Wallet_ID, w.Name, SUM(c.PaymentMXN) AS TotalMXN, SUM(c.PaymentUSD) AS TotalUSD,
         wk.WeekNumber, wk.YearNumber
  FROM FIN_CtrlScheduledPayment c
  JOIN FIN_PeriodPayment pp ON pp.PeriodPayment_ID = c.PeriodPayment_ID
  JOIN FIN_Wallet w ON w.Wallet_ID = pp.Wallet_ID
  JOIN FIN_Empresa e ON e.Id_Empresa = w.Id_Empresa
  LEFT JOIN UTIL_Week wk ON wk.Week_Id = pp.Week_Id
  WHERE c.IsDisabled = 0 AND pp.IsDisabled = 0
    AND (Id_Empresa IS NULL OR e.Id_Empresa = Id_Empresa)
    AND (Wallet_ID IS NULL OR w.Wallet_ID = Wallet_ID)
  GROUP BY e.Id_Empresa, w.Wallet_ID, wk.Week_Id
  ORDER BY wk.YearNumber, wk.WeekNumber, e.Empresa, w.Name;
END //

-- ============================================================================================
-- FIN_PeriodPaymentManager
-- One period row as the lists give it (IsActual: today falls in it; the week is the calendar
-- week the period starts in).
CREATE OR REPLACE PROCEDURE FIN_GetPeriodPaymentSingle(IN PeriodPayment_ID INT)
BEGIN
  SELECT pp.PeriodPayment_ID, pp.IsDisabled, pp.Wallet_ID, pp.Week_Id, wk.WeekNumber, pp.DateInit, pp.DateEnd,
         CURDATE() BETWEEN DATE(pp.DateInit) AND DATE(pp.DateEnd) AS IsActual,
         CONCAT('Semana ', IFNULL(wk.WeekNumber, '-'), ': ', DATE_FORMAT(pp.DateInit, '%d/%m/%Y'), ' - ', DATE_FORMAT(pp.DateEnd, '%d/%m/%Y')) AS PeriodDescription,
         pp.IdUserCreated, pp.IdUserModified, pp.TimeSpan, pp.UpdateTime
  FROM FIN_PeriodPayment pp LEFT JOIN UTIL_Week wk ON wk.Week_Id = pp.Week_Id
  WHERE pp.PeriodPayment_ID = PeriodPayment_ID;
END //

-- The enabled periods of a wallet (of every wallet when none is given), latest first; with
-- IsActual only the period that today falls in.
CREATE OR REPLACE PROCEDURE FIN_GetPeriodPayment(IN Wallet_ID INT, IN IsActual BOOLEAN)
BEGIN
  SELECT pp.PeriodPayment_ID, pp.IsDisabled, pp.Wallet_ID, pp.Week_Id, wk.WeekNumber, pp.DateInit, pp.DateEnd,
         CURDATE() BETWEEN DATE(pp.DateInit) AND DATE(pp.DateEnd) AS IsActual,
         CONCAT('Semana ', IFNULL(wk.WeekNumber, '-'), ': ', DATE_FORMAT(pp.DateInit, '%d/%m/%Y'), ' - ', DATE_FORMAT(pp.DateEnd, '%d/%m/%Y')) AS PeriodDescription,
         pp.IdUserCreated, pp.IdUserModified, pp.TimeSpan, pp.UpdateTime
  FROM FIN_PeriodPayment pp LEFT JOIN UTIL_Week wk ON wk.Week_Id = pp.Week_Id
  WHERE pp.IsDisabled = 0 AND (Wallet_ID IS NULL OR pp.Wallet_ID = Wallet_ID)
    AND (IFNULL(IsActual, 0) = 0 OR CURDATE() BETWEEN DATE(pp.DateInit) AND DATE(pp.DateEnd))
  ORDER BY pp.DateInit DESC, pp.PeriodPayment_ID DESC;
END //

-- The wallet's period with that id.
CREATE OR REPLACE PROCEDURE FIN_GetPeriodPaymentByWeek(IN Wallet_ID INT, IN PeriodPayment_ID INT)
BEGIN
  SELECT pp.PeriodPayment_ID, pp.IsDisabled, pp.Wallet_ID, pp.Week_Id, wk.WeekNumber, pp.DateInit, pp.DateEnd,
         CURDATE() BETWEEN DATE(pp.DateInit) AND DATE(pp.DateEnd) AS IsActual,
         CONCAT('Semana ', IFNULL(wk.WeekNumber, '-'), ': ', DATE_FORMAT(pp.DateInit, '%d/%m/%Y'), ' - ', DATE_FORMAT(pp.DateEnd, '%d/%m/%Y')) AS PeriodDescription
  FROM FIN_PeriodPayment pp LEFT JOIN UTIL_Week wk ON wk.Week_Id = pp.Week_Id
  WHERE pp.Wallet_ID = Wallet_ID AND pp.PeriodPayment_ID = PeriodPayment_ID;
END //

-- A new period for a wallet; refused when it overlaps another enabled period of the wallet.
CREATE OR REPLACE PROCEDURE FIN_InsertPeriodPayment(IN Wallet_ID INT, IN DateInit DATETIME, IN DateEnd DATETIME, IN IdUserCreated INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT FALSE;
  DECLARE msg VARCHAR(500) DEFAULT 'El periodo se cruza con otro periodo de la cartera.';
  DECLARE newId INT DEFAULT 0;
  IF NOT EXISTS (SELECT 1 FROM FIN_PeriodPayment pp WHERE pp.Wallet_ID = Wallet_ID AND pp.IsDisabled = 0
                 AND DATE(pp.DateInit) <= DATE(DateEnd) AND DATE(pp.DateEnd) >= DATE(DateInit)) THEN
    INSERT INTO FIN_PeriodPayment (Wallet_ID, Week_Id, DateInit, DateEnd, IdUserCreated)
    VALUES (Wallet_ID, (SELECT MIN(wk.Week_Id) FROM UTIL_Week wk WHERE DATE(DateInit) BETWEEN DATE(wk.DateInit) AND DATE(wk.DateEnd)),
            DateInit, DateEnd, IdUserCreated);
    SET newId = LAST_INSERT_ID(), ok = TRUE, msg = 'Periodo registrado.';
  END IF;
  SELECT ok AS Result, msg AS SqlMessage, newId AS InsertedId;
END //

-- New dates for a period (its week follows the start date).
CREATE OR REPLACE PROCEDURE FIN_UpdatePeriod(IN PeriodPayment_ID INT, IN DateInit DATETIME, IN DateEnd DATETIME, IN IdUserModified INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT FALSE;
  DECLARE msg VARCHAR(500) DEFAULT 'El periodo no existe.';
  UPDATE FIN_PeriodPayment pp
  SET pp.DateInit = DateInit, pp.DateEnd = DateEnd, pp.IdUserModified = IdUserModified, pp.UpdateTime = NOW(),
      pp.Week_Id = (SELECT MIN(wk.Week_Id) FROM UTIL_Week wk WHERE DATE(DateInit) BETWEEN DATE(wk.DateInit) AND DATE(wk.DateEnd))
  WHERE pp.PeriodPayment_ID = PeriodPayment_ID;
  IF ROW_COUNT() > 0 THEN SET ok = TRUE, msg = 'Periodo actualizado.'; END IF;
  SELECT ok AS Result, msg AS SqlMessage;
END //

-- Deletes a period; one that has payments is refused by the foreign key, reported as the
-- refused DELETE with the REFERENCE constraint's name (what the caller looks for).
CREATE OR REPLACE PROCEDURE FIN_DeletePeriodPayment(IN PeriodPayment_ID INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT FALSE;
  DECLARE msg VARCHAR(500) DEFAULT 'El periodo no existe.';
  DECLARE EXIT HANDLER FOR 1451
  BEGIN
    GET DIAGNOSTICS CONDITION 1 msg = MESSAGE_TEXT;
    SET msg = CONCAT('DELETE refused by the REFERENCE constraint ', REGEXP_SUBSTR(msg, 'FK_[A-Za-z_]+'), ': ', msg);
    SELECT ok AS Result, msg AS SqlMessage;
  END;
  DELETE FROM FIN_PeriodPayment WHERE FIN_PeriodPayment.PeriodPayment_ID = PeriodPayment_ID;
  IF ROW_COUNT() > 0 THEN SET ok = TRUE, msg = 'Periodo eliminado.'; END IF;
  SELECT ok AS Result, msg AS SqlMessage;
END //

-- ============================================================================================
-- FIN_XmlManager, FIN_DebtManager
-- The provider of an invoice by its RFC, added when it is new.
CREATE OR REPLACE PROCEDURE FIN_ProviderOfInvoice(IN ProviderName VARCHAR(250), IN ProviderRFC VARCHAR(20), IN IdUserCreated INT, OUT Provider_ID INT)
BEGIN
  SET Provider_ID = (SELECT MIN(p.Provider_ID) FROM FIN_Provider p WHERE p.RFC = ProviderRFC AND p.IsDisabled = 0);
  IF Provider_ID IS NULL AND IFNULL(ProviderRFC, '') <> '' THEN
    INSERT INTO FIN_Provider (ProviderName, RFC, IdUserCreated) VALUES (IFNULL(ProviderName, ProviderRFC), ProviderRFC, IdUserCreated);
    SET Provider_ID = LAST_INSERT_ID();
  END IF;
END //

-- An invoice with its two files (the XML and its PDF) in a new file group; gives its id.
CREATE OR REPLACE PROCEDURE FIN_AddInvoice(IN Wallet_ID INT, IN FileName VARCHAR(250), IN Extension VARCHAR(10), IN OriginalName VARCHAR(250),
  IN FileName2 VARCHAR(250), IN Extension2 VARCHAR(10), IN OriginalName2 VARCHAR(250), IN DateFactura DATETIME, IN Folio VARCHAR(50),
  IN TotalMXN DOUBLE, IN TotalUSD DOUBLE, IN PaymentConcept VARCHAR(500), IN ProviderName VARCHAR(250), IN ProviderRFC VARCHAR(20),
  IN Moneda VARCHAR(10), IN UUID VARCHAR(50), IN IsImport BOOLEAN, IN IdUserCreated INT, OUT Xml_Id INT)
BEGIN
  DECLARE grp INT DEFAULT NEXTVAL(UTIL_GroupFileSeq);
  IF IFNULL(FileName, '') <> '' THEN
    INSERT INTO UTIL_File (GroupFile_ID, FileName, Extension, OriginalName, IdUserCreated)
    VALUES (grp, FileName, IFNULL(Extension, SUBSTRING_INDEX(FileName, '.', -1)), OriginalName, IdUserCreated);
  END IF;
  IF IFNULL(FileName2, '') <> '' THEN
    INSERT INTO UTIL_File (GroupFile_ID, FileName, Extension, OriginalName, IdUserCreated)
    VALUES (grp, FileName2, IFNULL(Extension2, SUBSTRING_INDEX(FileName2, '.', -1)), OriginalName2, IdUserCreated);
  END IF;
  INSERT INTO FIN_XML (Wallet_ID, GroupFile_ID, DateFactura, Folio, TotalMXN, TotalUSD, PaymentConcept, ProviderName, ProviderRFC,
                       Moneda, UUID, IsImport, IdUserCreated)
  VALUES (Wallet_ID, grp, DateFactura, Folio, IFNULL(TotalMXN, 0), IFNULL(TotalUSD, 0), PaymentConcept, ProviderName, ProviderRFC,
          Moneda, UUID, IFNULL(IsImport, 0), IFNULL(IdUserCreated, 0));
  SET Xml_Id = LAST_INSERT_ID();
END //

-- A debt of the wallet for an invoice, with the provider's usual concept unless one is given.
CREATE OR REPLACE PROCEDURE FIN_AddDebt(IN Xml_Id INT, IN Wallet_ID INT, IN Provider_ID INT, IN ConceptCustom VARCHAR(500),
  IN TotalMXN DOUBLE, IN TotalUSD DOUBLE, IN IdUserCreated INT)
BEGIN
  INSERT INTO FIN_Debt (Xml_Id, Wallet_ID, Provider_ID, ConceptCustom, TotalMXN, TotalUSD, OriginalMXN, OriginalUSD, IdUserCreated)
  VALUES (Xml_Id, Wallet_ID, Provider_ID,
          IF(IFNULL(ConceptCustom, '') = '', (SELECT p.ConceptCustom FROM FIN_Provider p WHERE p.Provider_ID = Provider_ID), ConceptCustom),
          IFNULL(TotalMXN, 0), IFNULL(TotalUSD, 0), IFNULL(TotalMXN, 0), IFNULL(TotalUSD, 0), IFNULL(IdUserCreated, 0));
END //

-- An invoice without a debt (FIN_XmlManager.Insert; the second form gives no wallet).
CREATE OR REPLACE PROCEDURE FIN_InsertXml(IN Wallet_ID INT, IN FileName VARCHAR(250), IN Extension VARCHAR(10), IN OriginalName VARCHAR(250),
  IN FileName2 VARCHAR(250), IN Extension2 VARCHAR(10), IN OriginalName2 VARCHAR(250), IN DateFactura DATETIME, IN Folio VARCHAR(50),
  IN TotalMXN DOUBLE, IN TotalUSD DOUBLE, IN PaymentConcept VARCHAR(500), IN ProviderName VARCHAR(250), IN ProviderRFC VARCHAR(20),
  IN Moneda VARCHAR(10), IN UUID VARCHAR(50), IN IdUserCreated INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT FALSE;
  DECLARE msg VARCHAR(500);
  DECLARE newId INT DEFAULT 0;
  IF IFNULL(UUID, '') <> '' AND EXISTS (SELECT 1 FROM FIN_XML x WHERE x.UUID = UUID AND x.IsDisabled = 0) THEN
    SET msg = CONCAT('La factura ', UUID, ' ya está registrada.');
  ELSE
    CALL FIN_AddInvoice(Wallet_ID, FileName, Extension, OriginalName, FileName2, Extension2, OriginalName2, DateFactura, Folio,
                        TotalMXN, TotalUSD, PaymentConcept, ProviderName, ProviderRFC, Moneda, UUID, FALSE, IdUserCreated, newId);
    SET ok = TRUE, msg = 'Factura registrada.';
  END IF;
  SELECT ok AS Result, msg AS SqlMessage, newId AS InsertedId;
END //

-- The enabled invoices of a company's wallets (every company when none is given), of the user who
-- loaded them (every user for 0 or none).
CREATE OR REPLACE PROCEDURE FIN_GetXml(IN Id_Empresa INT, IN IdUserCreated INT)
BEGIN
  SELECT x.Xml_Id, x.DateFactura, x.Folio, x.TotalMXN, x.TotalUSD, x.Bonus, x.PaymentConcept, x.ProviderName, x.ProviderRFC, x.Moneda,
         x.UUID, x.IsDisabled, x.IsImport, x.IsDetermined, x.IsFacturaProductor, x.GroupFile_ID, x.TotalRetenciones,
         x.TotalImpuestosTransladados, x.TasaCuota, x.MetodoPago, x.IdUserCreated, x.TimeSpan
  FROM FIN_XML x LEFT JOIN FIN_Wallet w ON w.Wallet_ID = x.Wallet_ID
  WHERE x.IsDisabled = 0 AND (Id_Empresa IS NULL OR w.Id_Empresa = Id_Empresa)
    AND (IFNULL(IdUserCreated, 0) = 0 OR x.IdUserCreated = IdUserCreated)
  ORDER BY x.DateFactura DESC, x.Xml_Id DESC;
END //

-- Disables an invoice and its debts.
CREATE OR REPLACE PROCEDURE FIN_DeleteXml(IN Xml_Id INT, IN IdUserModified INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT FALSE;
  DECLARE msg VARCHAR(500) DEFAULT 'La factura no existe.';
  UPDATE FIN_XML x SET x.IsDisabled = 1, x.IdUserModified = IdUserModified, x.UpdateTime = NOW() WHERE x.Xml_Id = Xml_Id;
  IF ROW_COUNT() > 0 THEN
    UPDATE FIN_Debt d SET d.IsDisabled = 1, d.IdUserModified = IdUserModified, d.UpdateTime = NOW() WHERE d.Xml_Id = Xml_Id;
    SET ok = TRUE, msg = 'Factura eliminada.';
  END IF;
  SELECT ok AS Result, msg AS SqlMessage;
END //

-- Corrects an invoice's data (and its debts' totals); a file given replaces the group's file of the
-- same extension.
CREATE OR REPLACE PROCEDURE FIN_EditDebt(IN Xml_Id INT, IN BankName VARCHAR(100), IN Clabe VARCHAR(30), IN Folio VARCHAR(50),
  IN TotalMXN DOUBLE, IN TotalUSD DOUBLE, IN TotalRetenciones DOUBLE, IN DateFactura DATETIME, IN ProviderName VARCHAR(250),
  IN ProviderRFC VARCHAR(20), IN Moneda VARCHAR(10), IN UUID VARCHAR(50), IN PaymentConcept VARCHAR(500), IN IdUserCreated INT,
  IN FileName VARCHAR(250), IN Extension VARCHAR(10), IN OriginalName VARCHAR(250),
  IN FileName2 VARCHAR(250), IN Extension2 VARCHAR(10), IN OriginalName2 VARCHAR(250))
BEGIN
  DECLARE ok BOOLEAN DEFAULT FALSE;
  DECLARE msg VARCHAR(500) DEFAULT 'La factura no existe.';
  DECLARE grp INT DEFAULT (SELECT x.GroupFile_ID FROM FIN_XML x WHERE x.Xml_Id = Xml_Id);
  IF grp IS NOT NULL THEN
    UPDATE FIN_XML x SET x.BankName = BankName, x.Clabe = Clabe, x.Folio = Folio, x.TotalMXN = TotalMXN, x.TotalUSD = TotalUSD,
        x.TotalRetenciones = TotalRetenciones, x.DateFactura = DateFactura, x.ProviderName = ProviderName, x.ProviderRFC = ProviderRFC,
        x.Moneda = Moneda, x.UUID = UUID, x.PaymentConcept = PaymentConcept, x.IdUserModified = IdUserCreated, x.UpdateTime = NOW()
    WHERE x.Xml_Id = Xml_Id;
    UPDATE FIN_Debt d SET d.TotalMXN = TotalMXN, d.TotalUSD = TotalUSD, d.IdUserModified = IdUserCreated, d.UpdateTime = NOW()
    WHERE d.Xml_Id = Xml_Id;
    IF IFNULL(FileName, '') <> '' THEN
      UPDATE UTIL_File f SET f.IsDisabled = 1 WHERE f.GroupFile_ID = grp AND f.Extension = Extension;
      INSERT INTO UTIL_File (GroupFile_ID, FileName, Extension, OriginalName, IdUserCreated) VALUES (grp, FileName, Extension, OriginalName, IdUserCreated);
    END IF;
    IF IFNULL(FileName2, '') <> '' THEN
      UPDATE UTIL_File f SET f.IsDisabled = 1 WHERE f.GroupFile_ID = grp AND f.Extension = Extension2;
      INSERT INTO UTIL_File (GroupFile_ID, FileName, Extension, OriginalName, IdUserCreated) VALUES (grp, FileName2, Extension2, OriginalName2, IdUserCreated);
    END IF;
    SET ok = TRUE, msg = 'Factura actualizada.';
  END IF;
  SELECT ok AS Result, msg AS SqlMessage;
END //

-- An invoice to pay: the invoice, its files, its line items (@Concepts: Cantidad, Description,
-- TotalUSD, TotalMXN, ClaveProdServ, ValorUnitario, ctrlProductoConcepto_Id) and its debt in the
-- wallet, all or nothing; refused when the UUID is already registered. InsertedId: the invoice.
CREATE OR REPLACE PROCEDURE FIN_InsertDebt(IN Wallet_ID INT, IN FileName VARCHAR(250), IN Extension VARCHAR(10), IN OriginalName VARCHAR(250),
  IN FileName2 VARCHAR(250), IN Extension2 VARCHAR(10), IN OriginalName2 VARCHAR(250), IN DateFactura DATETIME, IN Folio VARCHAR(50),
  IN TotalMXN DOUBLE, IN TotalUSD DOUBLE, IN PaymentConcept VARCHAR(500), IN ProviderName VARCHAR(250), IN ProviderRFC VARCHAR(20),
  IN Moneda VARCHAR(10), IN TotalImpuestosTransladados DOUBLE, IN TasaCuota DOUBLE, IN MetodoPago VARCHAR(10), IN IsDetermined BOOLEAN,
  IN IsFacturaProductor BOOLEAN, IN UUID VARCHAR(50), IN IsImport BOOLEAN, IN IdUserCreated INT, IN Concepts LONGTEXT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT FALSE;
  DECLARE msg VARCHAR(500);
  DECLARE newId INT DEFAULT 0;
  DECLARE prov INT;
  DECLARE EXIT HANDLER FOR SQLEXCEPTION BEGIN ROLLBACK; RESIGNAL; END;
  IF IFNULL(UUID, '') <> '' AND EXISTS (SELECT 1 FROM FIN_XML x WHERE x.UUID = UUID AND x.IsDisabled = 0) THEN
    SET msg = CONCAT('La factura ', UUID, ' ya está registrada.');
  ELSE
    START TRANSACTION;
    CALL FIN_ProviderOfInvoice(ProviderName, ProviderRFC, IdUserCreated, prov);
    CALL FIN_AddInvoice(Wallet_ID, FileName, Extension, OriginalName, FileName2, Extension2, OriginalName2, DateFactura, Folio,
                        TotalMXN, TotalUSD, PaymentConcept, ProviderName, ProviderRFC, Moneda, UUID, IsImport, IdUserCreated, newId);
    UPDATE FIN_XML x SET x.TotalImpuestosTransladados = IFNULL(TotalImpuestosTransladados, 0), x.TasaCuota = IFNULL(TasaCuota, 0),
        x.MetodoPago = MetodoPago, x.IsDetermined = IFNULL(IsDetermined, 0), x.IsFacturaProductor = IFNULL(IsFacturaProductor, 0)
    WHERE x.Xml_Id = newId;
    INSERT INTO FIN_ConceptoXml (Xml_Id, Cantidad, Description, TotalUSD, TotalMXN, ClaveProdServ, ValorUnitario, ctrlProductoConcepto_Id)
    SELECT newId, IFNULL(j.Cantidad, 0), j.Description, IFNULL(j.TotalUSD, 0), IFNULL(j.TotalMXN, 0), j.ClaveProdServ, IFNULL(j.ValorUnitario, 0), j.Concepto_Id
    FROM JSON_TABLE(IFNULL(Concepts, '[]'), '$[*]' COLUMNS (Cantidad DOUBLE PATH '$[0]', Description VARCHAR(1000) PATH '$[1]',
         TotalUSD DOUBLE PATH '$[2]', TotalMXN DOUBLE PATH '$[3]', ClaveProdServ VARCHAR(20) PATH '$[4]', ValorUnitario DOUBLE PATH '$[5]',
         Concepto_Id INT PATH '$[6]')) j;
    CALL FIN_AddDebt(newId, Wallet_ID, prov, NULL, TotalMXN, TotalUSD, IdUserCreated);
    COMMIT;
    SET ok = TRUE, msg = 'Factura registrada.';
  END IF;
  SELECT ok AS Result, msg AS SqlMessage, newId AS InsertedId;
END //

-- An invoice to pay without line items, with its own concept.
CREATE OR REPLACE PROCEDURE FIN_InsertSingleDebt(IN Wallet_ID INT, IN FileName VARCHAR(250), IN Extension VARCHAR(10), IN OriginalName VARCHAR(250),
  IN FileName2 VARCHAR(250), IN Extension2 VARCHAR(10), IN OriginalName2 VARCHAR(250), IN DateFactura DATETIME, IN Folio VARCHAR(50),
  IN TotalMXN DOUBLE, IN TotalUSD DOUBLE, IN PaymentConcept VARCHAR(500), IN ConceptCustom VARCHAR(500), IN ProviderName VARCHAR(250),
  IN ProviderRFC VARCHAR(20), IN Moneda VARCHAR(10), IN UUID VARCHAR(50), IN IsImport BOOLEAN, IN IdUserCreated INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT FALSE;
  DECLARE msg VARCHAR(500);
  DECLARE newId INT DEFAULT 0;
  DECLARE prov INT;
  DECLARE EXIT HANDLER FOR SQLEXCEPTION BEGIN ROLLBACK; RESIGNAL; END;
  IF IFNULL(UUID, '') <> '' AND EXISTS (SELECT 1 FROM FIN_XML x WHERE x.UUID = UUID AND x.IsDisabled = 0) THEN
    SET msg = CONCAT('La factura ', UUID, ' ya está registrada.');
  ELSE
    START TRANSACTION;
    CALL FIN_ProviderOfInvoice(ProviderName, ProviderRFC, IdUserCreated, prov);
    CALL FIN_AddInvoice(Wallet_ID, FileName, Extension, OriginalName, FileName2, Extension2, OriginalName2, DateFactura, Folio,
                        TotalMXN, TotalUSD, PaymentConcept, ProviderName, ProviderRFC, Moneda, UUID, IsImport, IdUserCreated, newId);
    CALL FIN_AddDebt(newId, Wallet_ID, prov, ConceptCustom, TotalMXN, TotalUSD, IdUserCreated);
    COMMIT;
    SET ok = TRUE, msg = 'Factura registrada.';
  END IF;
  SELECT ok AS Result, msg AS SqlMessage, newId AS InsertedId;
END //

-- The debt of an invoice in a wallet.
CREATE OR REPLACE PROCEDURE FIN_GetDebtSingle(IN Xml_Id INT, IN Wallet_ID INT)
BEGIN
  SELECT v.Debt_Id, v.IsRequisition, v.ConceptCustom, v.Xml_Id, v.Wallet_ID, v.Provider_ID, v.IsProvision, v.IsDisabled, v.DateFactura,
         v.Folio, v.ProviderName, v.TotalMXN, v.TotalUSD, v.Bonus, v.OriginalMXN, v.OriginalUSD, v.PendingMXN, v.PendingUSD,
         v.PaymentConcept, v.RFC, v.UUID, v.Moneda, v.IsImport, v.GroupFile_ID, v.IsAduanal, v.IsServicios, v.BankName, v.Clabe,
         v.IsXML, v.IsPDF, v.IsFacturaProductor, v.TimeSpan
  FROM FIN_DebtDetail v WHERE v.Xml_Id = Xml_Id AND v.Wallet_ID = Wallet_ID;
END //

-- Changes what is to be paid of a debt.
CREATE OR REPLACE PROCEDURE FIN_UpdateDebt(IN Debt_Id INT, IN IsRequisition BOOLEAN, IN ConceptCustom VARCHAR(500), IN TotalMXN DOUBLE,
  IN TotalUSD DOUBLE, IN IdUserModified INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT FALSE;
  DECLARE msg VARCHAR(500) DEFAULT 'La deuda no existe.';
  UPDATE FIN_Debt d SET d.IsRequisition = IFNULL(IsRequisition, 0), d.ConceptCustom = ConceptCustom, d.TotalMXN = TotalMXN,
      d.TotalUSD = TotalUSD, d.IdUserModified = IdUserModified, d.UpdateTime = NOW()
  WHERE d.Debt_Id = Debt_Id;
  IF ROW_COUNT() > 0 THEN SET ok = TRUE, msg = 'Deuda actualizada.'; END IF;
  SELECT ok AS Result, msg AS SqlMessage;
END //

-- Marks or unmarks debts as provisioned in a period (@DebtsProvision: Debt_Id, PeriodPayment_ID,
-- IsProvision, IdUserModified).
CREATE OR REPLACE PROCEDURE FIN_ProvisionDebts(IN DebtsProvision LONGTEXT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT TRUE;
  DECLARE msg VARCHAR(500);
  UPDATE FIN_Debt d
  JOIN JSON_TABLE(DebtsProvision, '$[*]' COLUMNS (Debt_Id INT PATH '$[0]', PeriodPayment_ID INT PATH '$[1]',
       IsProvision BOOLEAN PATH '$[2]', IdUserModified INT PATH '$[3]')) j ON j.Debt_Id = d.Debt_Id
  SET d.IsProvision = j.IsProvision, d.PeriodPayment_ID = IF(j.IsProvision, j.PeriodPayment_ID, NULL),
      d.IdUserModified = j.IdUserModified, d.UpdateTime = NOW();
  SET msg = CONCAT(ROW_COUNT(), ' deudas actualizadas.');
  SELECT ok AS Result, msg AS SqlMessage;
END //

-- Links the wallet's active debts to their providers by RFC and gives the provider's usual
-- concept to those that have none.
CREATE OR REPLACE PROCEDURE FIN_SyncConceptProviders(IN Wallet_ID INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT TRUE;
  DECLARE msg VARCHAR(500);
  DECLARE n INT DEFAULT 0;
  UPDATE FIN_Debt d JOIN FIN_XML x ON x.Xml_Id = d.Xml_Id
  JOIN FIN_Provider p ON p.RFC = x.ProviderRFC AND p.IsDisabled = 0
  SET d.Provider_ID = p.Provider_ID
  WHERE d.Wallet_ID = Wallet_ID AND d.IsDisabled = 0 AND d.Provider_ID IS NULL;
  SET n = ROW_COUNT();
  UPDATE FIN_Debt d JOIN FIN_Provider p ON p.Provider_ID = d.Provider_ID
  SET d.ConceptCustom = p.ConceptCustom
  WHERE d.Wallet_ID = Wallet_ID AND d.IsDisabled = 0 AND IFNULL(d.ConceptCustom, '') = '' AND IFNULL(p.ConceptCustom, '') <> '';
  SET msg = CONCAT(n, ' proveedores y ', ROW_COUNT(), ' conceptos sincronizados.');
  SELECT ok AS Result, msg AS SqlMessage;
END //

CREATE OR REPLACE PROCEDURE FIN_DeleteDebt(IN Debt_Id INT, IN IdUserModified INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT FALSE;
  DECLARE msg VARCHAR(500) DEFAULT 'La deuda no existe.';
  UPDATE FIN_Debt d SET d.IsDisabled = 1, d.IdUserModified = IdUserModified, d.UpdateTime = NOW() WHERE d.Debt_Id = Debt_Id;
  IF ROW_COUNT() > 0 THEN SET ok = TRUE, msg = 'Deuda eliminada.'; END IF;
  SELECT ok AS Result, msg AS SqlMessage;
END //

CREATE OR REPLACE PROCEDURE FIN_RestoreDebt(IN Debt_Id INT, IN IdUserCreated INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT FALSE;
  DECLARE msg VARCHAR(500) DEFAULT 'La deuda no existe.';
  UPDATE FIN_Debt d SET d.IsDisabled = 0, d.IdUserModified = IdUserCreated, d.UpdateTime = NOW() WHERE d.Debt_Id = Debt_Id;
  IF ROW_COUNT() > 0 THEN SET ok = TRUE, msg = 'Deuda restaurada.'; END IF;
  SELECT ok AS Result, msg AS SqlMessage;
END //

-- Moves an invoice and its debts to another wallet.
CREATE OR REPLACE PROCEDURE FIN_ChangeWalletBill(IN Xml_Id INT, IN IdUserModified INT, IN Wallet_ID INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT FALSE;
  DECLARE msg VARCHAR(500) DEFAULT 'La factura no existe.';
  UPDATE FIN_XML x SET x.Wallet_ID = Wallet_ID, x.IdUserModified = IdUserModified, x.UpdateTime = NOW() WHERE x.Xml_Id = Xml_Id;
  IF ROW_COUNT() > 0 THEN
    UPDATE FIN_Debt d SET d.Wallet_ID = Wallet_ID, d.IdUserModified = IdUserModified, d.UpdateTime = NOW() WHERE d.Xml_Id = Xml_Id;
    SET ok = TRUE, msg = 'Factura cambiada de cartera.';
  END IF;
  SELECT ok AS Result, msg AS SqlMessage;
END //

-- Where invoices are: those whose folio or UUID holds the search text and whose provider's name
-- holds the provider text (either may be empty), with their wallet, company and the week of the
-- last period they are scheduled in.
CREATE OR REPLACE PROCEDURE FIN_SearchBill(IN Search VARCHAR(100), IN Proveedor VARCHAR(250))
BEGIN
  SELECT x.Xml_Id AS Xml_ID, x.Folio, x.ProviderName, x.TotalMXN, x.TotalUSD,
         (SELECT CONCAT('Semana ', wk.WeekNumber, ' ', wk.YearNumber) FROM FIN_Debt d
            JOIN FIN_CtrlScheduledPayment c ON c.Debt_Id = d.Debt_Id AND c.IsDisabled = 0
            JOIN FIN_PeriodPayment pp ON pp.PeriodPayment_ID = c.PeriodPayment_ID
            JOIN UTIL_Week wk ON wk.Week_Id = pp.Week_Id
          WHERE d.Xml_Id = x.Xml_Id ORDER BY pp.DateInit DESC LIMIT 1) AS Week,
         e.Empresa, w.Name AS WalletName, x.GroupFile_ID,
         EXISTS (SELECT 1 FROM UTIL_File f WHERE f.GroupFile_ID = x.GroupFile_ID AND f.IsDisabled = 0 AND TRIM(LEADING '.' FROM f.Extension) = 'pdf') AS IsPDF
  FROM FIN_XML x
  LEFT JOIN FIN_Wallet w ON w.Wallet_ID = x.Wallet_ID
  LEFT JOIN FIN_Empresa e ON e.Id_Empresa = w.Id_Empresa
  WHERE x.IsDisabled = 0
    AND (IFNULL(Search, '') = '' OR x.Folio LIKE CONCAT('%', Search, '%') OR x.UUID LIKE CONCAT('%', Search, '%'))
    AND (IFNULL(Proveedor, '') = '' OR x.ProviderName LIKE CONCAT('%', Proveedor, '%'))
  ORDER BY x.DateFactura DESC, x.Xml_Id DESC;
END //

-- ============================================================================================
-- FIN_CtrlScheduledPaymentManager
-- Schedules debts in a period (@Payments: Debt_Id, ScheduledPayment_ID, PeriodPayment_ID, OffTime,
-- IdUserCreated): each debt's pending amount goes into its provider's payment of the period (made
-- when missing); debts already scheduled in the period are left as they are.
CREATE OR REPLACE PROCEDURE FIN_InsertMultipleCtrlScheduledPayment(IN Payments LONGTEXT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT TRUE;
  DECLARE msg VARCHAR(500);
  INSERT INTO FIN_ScheduledPayment (PeriodPayment_ID, Provider_ID, ScheduledDate, IdUserCreated)
  SELECT DISTINCT j.PeriodPayment_ID, d.Provider_ID, pp.DateEnd, j.IdUserCreated
  FROM JSON_TABLE(Payments, '$[*]' COLUMNS (Debt_Id INT PATH '$[0]', PeriodPayment_ID INT PATH '$[2]', IdUserCreated INT PATH '$[4]')) j
  JOIN FIN_Debt d ON d.Debt_Id = j.Debt_Id
  JOIN FIN_PeriodPayment pp ON pp.PeriodPayment_ID = j.PeriodPayment_ID
  WHERE NOT EXISTS (SELECT 1 FROM FIN_ScheduledPayment s WHERE s.PeriodPayment_ID = j.PeriodPayment_ID
                    AND s.Provider_ID <=> d.Provider_ID AND s.IsDisabled = 0);
  INSERT INTO FIN_CtrlScheduledPayment (ScheduledPayment_ID, PeriodPayment_ID, Debt_Id, PaymentMXN, PaymentUSD, OffTime, IdUserCreated)
  SELECT s.ScheduledPayment_ID, j.PeriodPayment_ID, v.Debt_Id, v.PendingMXN, v.PendingUSD, IFNULL(j.OffTime, 0), j.IdUserCreated
  FROM JSON_TABLE(Payments, '$[*]' COLUMNS (Debt_Id INT PATH '$[0]', PeriodPayment_ID INT PATH '$[2]', OffTime BOOLEAN PATH '$[3]',
       IdUserCreated INT PATH '$[4]')) j
  JOIN FIN_DebtDetail v ON v.Debt_Id = j.Debt_Id
  JOIN FIN_ScheduledPayment s ON s.PeriodPayment_ID = j.PeriodPayment_ID AND s.Provider_ID <=> v.Provider_ID AND s.IsDisabled = 0
  WHERE NOT EXISTS (SELECT 1 FROM FIN_CtrlScheduledPayment c WHERE c.Debt_Id = j.Debt_Id AND c.PeriodPayment_ID = j.PeriodPayment_ID AND c.IsDisabled = 0);
  SET msg = CONCAT(ROW_COUNT(), ' pagos programados.');
  SELECT ok AS Result, msg AS SqlMessage;
END //

-- Schedules one debt in a period.
CREATE OR REPLACE PROCEDURE FIN_InsertCtrlScheduledPayment(IN PeriodPayment_ID INT, IN Debt_Id INT, IN IdUserCreated INT)
BEGIN
  CALL FIN_InsertMultipleCtrlScheduledPayment(JSON_ARRAY(JSON_ARRAY(Debt_Id, 0, PeriodPayment_ID, FALSE, IdUserCreated)));
END //

-- Schedules special payments: the amounts and concept given (@Payments: Debt_Id,
-- ScheduledPayment_ID, PaymentMXN, PaymentUSD, PaymentConcept, PeriodPayment_ID, IdUserCreated).
CREATE OR REPLACE PROCEDURE FIN_InsertSpecialCtrlScheduledPayment(IN Payments LONGTEXT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT TRUE;
  DECLARE msg VARCHAR(500);
  INSERT INTO FIN_ScheduledPayment (PeriodPayment_ID, Provider_ID, ScheduledDate, IdUserCreated)
  SELECT DISTINCT j.PeriodPayment_ID, d.Provider_ID, pp.DateEnd, j.IdUserCreated
  FROM JSON_TABLE(Payments, '$[*]' COLUMNS (Debt_Id INT PATH '$[0]', PeriodPayment_ID INT PATH '$[5]', IdUserCreated INT PATH '$[6]')) j
  JOIN FIN_Debt d ON d.Debt_Id = j.Debt_Id
  JOIN FIN_PeriodPayment pp ON pp.PeriodPayment_ID = j.PeriodPayment_ID
  WHERE NOT EXISTS (SELECT 1 FROM FIN_ScheduledPayment s WHERE s.PeriodPayment_ID = j.PeriodPayment_ID
                    AND s.Provider_ID <=> d.Provider_ID AND s.IsDisabled = 0);
  INSERT INTO FIN_CtrlScheduledPayment (ScheduledPayment_ID, PeriodPayment_ID, Debt_Id, PaymentMXN, PaymentUSD, PaymentConcept, IdUserCreated)
  SELECT s.ScheduledPayment_ID, j.PeriodPayment_ID, d.Debt_Id, IFNULL(j.PaymentMXN, 0), IFNULL(j.PaymentUSD, 0), j.PaymentConcept, j.IdUserCreated
  FROM JSON_TABLE(Payments, '$[*]' COLUMNS (Debt_Id INT PATH '$[0]', PaymentMXN DOUBLE PATH '$[2]', PaymentUSD DOUBLE PATH '$[3]',
       PaymentConcept VARCHAR(500) PATH '$[4]', PeriodPayment_ID INT PATH '$[5]', IdUserCreated INT PATH '$[6]')) j
  JOIN FIN_Debt d ON d.Debt_Id = j.Debt_Id
  JOIN FIN_ScheduledPayment s ON s.PeriodPayment_ID = j.PeriodPayment_ID AND s.Provider_ID <=> d.Provider_ID AND s.IsDisabled = 0;
  SET msg = CONCAT(ROW_COUNT(), ' pagos especiales programados.');
  SELECT ok AS Result, msg AS SqlMessage;
END //

-- Cancels the payments listed (@Payments: CtrlScheduledPayment_ID, IdUserModified); a provider's
-- payment left without debts is cancelled too.
CREATE OR REPLACE PROCEDURE FIN_DeleteMultipleCtrlScheduledPayment(IN Payments LONGTEXT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT TRUE;
  DECLARE msg VARCHAR(500);
  UPDATE FIN_CtrlScheduledPayment c
  JOIN JSON_TABLE(Payments, '$[*]' COLUMNS (Id INT PATH '$[0]', IdUserModified INT PATH '$[1]')) j ON j.Id = c.CtrlScheduledPayment_ID
  SET c.IsDisabled = 1, c.IdUserModified = j.IdUserModified, c.UpdateTime = NOW();
  SET msg = CONCAT(ROW_COUNT(), ' pagos eliminados.');
  UPDATE FIN_ScheduledPayment s SET s.IsDisabled = 1
  WHERE s.IsDisabled = 0 AND NOT EXISTS (SELECT 1 FROM FIN_CtrlScheduledPayment c WHERE c.ScheduledPayment_ID = s.ScheduledPayment_ID AND c.IsDisabled = 0);
  SELECT ok AS Result, msg AS SqlMessage;
END //

-- Cancels every payment of a period.
CREATE OR REPLACE PROCEDURE FIN_DeleteCtrlScheduledPayment(IN PeriodPayment_ID INT, IN IdUserModified INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT TRUE;
  DECLARE msg VARCHAR(500);
  UPDATE FIN_CtrlScheduledPayment c SET c.IsDisabled = 1, c.IdUserModified = IdUserModified, c.UpdateTime = NOW()
  WHERE c.PeriodPayment_ID = PeriodPayment_ID AND c.IsDisabled = 0;
  SET msg = CONCAT(ROW_COUNT(), ' pagos eliminados.');
  UPDATE FIN_ScheduledPayment s SET s.IsDisabled = 1 WHERE s.PeriodPayment_ID = PeriodPayment_ID;
  SELECT ok AS Result, msg AS SqlMessage;
END //

-- The active payments of a period (of every period when none is given) and wallet (every wallet
-- when none is given), with the debt, invoice, provider and the bank account to pay into (the
-- provider's principal account for the wallet, else its own).
CREATE OR REPLACE PROCEDURE FIN_GetCtrlScheduledPayment(IN PeriodPayment_ID INT, IN Wallet_ID INT)
BEGIN
  SELECT c.CtrlScheduledPayment_ID, c.Debt_Id, v.Xml_Id, c.ScheduledPayment_ID, s.Discount, s.ScheduledDate, s.IsSynContpaq,
         v.IsRequisition, c.PeriodPayment_ID, c.OffTime, v.ConceptCustom, v.segmentoNegocio, v.UsuarioAutoriza, v.DateFactura,
         v.ProviderName, p.IsForeign, v.RFC, v.Moneda,
         IFNULL(b.BankNameMXN, p.BankName) AS BankName, IFNULL(b.ClabeMXN, p.Clabe) AS Clabe,
         IFNULL(b.BankNameUSD, p.BankNameUSD) AS BankNameUSD, IFNULL(b.ClabeUSD, p.ClabeUSD) AS ClabeUSD,
         v.Folio, c.PaymentMXN AS TotalMXN, c.PaymentUSD AS TotalUSD, IFNULL(c.PaymentConcept, v.PaymentConcept) AS PaymentConcept,
         v.UUID, v.GroupFile_ID, p.IsAduanal, p.IsServicios, v.IsXML, v.IsPDF, v.IsFacturaProductor
  FROM FIN_CtrlScheduledPayment c
  JOIN FIN_ScheduledPayment s ON s.ScheduledPayment_ID = c.ScheduledPayment_ID
  JOIN FIN_PeriodPayment pp ON pp.PeriodPayment_ID = c.PeriodPayment_ID
  JOIN FIN_DebtDetail v ON v.Debt_Id = c.Debt_Id
  LEFT JOIN FIN_Provider p ON p.Provider_ID = v.Provider_ID
  LEFT JOIN FIN_ProviderDataBank b ON b.id_providerDataBank =
      (SELECT MIN(b2.id_providerDataBank) FROM FIN_ProviderDataBank b2 WHERE b2.Provider_ID = v.Provider_ID AND b2.Wallet_ID = pp.Wallet_ID AND b2.IsPrincipal = 1)
  WHERE c.IsDisabled = 0
    AND (PeriodPayment_ID IS NULL OR c.PeriodPayment_ID = PeriodPayment_ID)
    AND (Wallet_ID IS NULL OR pp.Wallet_ID = Wallet_ID)
  ORDER BY v.ProviderName, c.CtrlScheduledPayment_ID;
END //

-- What the wallet still owes today, per currency (its active debts' pending amounts).
CREATE OR REPLACE PROCEDURE FIN_GetSaldos(IN Wallet_ID INT)
BEGIN
  SELECT IFNULL(SUM(v.PendingMXN), 0) AS SaldoMXN, IFNULL(SUM(v.PendingUSD), 0) AS SaldoUSD
  FROM FIN_DebtDetail v WHERE v.Wallet_ID = Wallet_ID AND v.IsDisabled = 0 AND v.DateFactura < CURDATE() + INTERVAL 1 DAY;
END //

-- ============================================================================================
-- FIN_DiscountManager
CREATE OR REPLACE PROCEDURE FIN_GetDiscounts(IN ScheduledPayment_ID INT)
BEGIN
  SELECT dc.DiscountCharges_Payment_ID, dc.Discount, dc.Description, dc.IsDisabled, dc.ScheduledPayment_ID, dc.IdUserCreated, dc.TimeSpan
  FROM FIN_DiscountCharges_Payment dc
  WHERE dc.ScheduledPayment_ID = ScheduledPayment_ID AND dc.IsDisabled = 0
  ORDER BY dc.DiscountCharges_Payment_ID;
END //

CREATE OR REPLACE PROCEDURE FIN_InsertDiscount(IN ScheduledPayment_ID INT, IN Discount DOUBLE, IN Description VARCHAR(250), IN IdUserCreated INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT TRUE;
  DECLARE msg VARCHAR(500) DEFAULT 'Descuento registrado.';
  DECLARE newId INT;
  INSERT INTO FIN_DiscountCharges_Payment (ScheduledPayment_ID, Discount, Description, IdUserCreated)
  VALUES (ScheduledPayment_ID, Discount, Description, IdUserCreated);
  SET newId = LAST_INSERT_ID();
  SELECT ok AS Result, msg AS SqlMessage, newId AS InsertedId;
END //

-- Each payment of the period takes as its discount the sum of its active discounts and charges.
CREATE OR REPLACE PROCEDURE FIN_ReloadDiscounts(IN PeriodPayment_ID INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT TRUE;
  DECLARE msg VARCHAR(500);
  UPDATE FIN_ScheduledPayment s
  SET s.Discount = IFNULL((SELECT SUM(dc.Discount) FROM FIN_DiscountCharges_Payment dc
                           WHERE dc.ScheduledPayment_ID = s.ScheduledPayment_ID AND dc.IsDisabled = 0), 0)
  WHERE s.PeriodPayment_ID = PeriodPayment_ID;
  SET msg = CONCAT(ROW_COUNT(), ' pagos actualizados.');
  SELECT ok AS Result, msg AS SqlMessage;
END //

-- ============================================================================================
-- FIN_CtrlXmlApportionmentManager
-- The segments of a business unit with what of the invoice each one carries.
CREATE OR REPLACE PROCEDURE spFIN_GetCtrlXmlApportionment(IN Xml_Id INT, IN id_UnidadNegocio INT)
BEGIN
  SELECT a.CtrlApportionment_ID, Xml_Id AS Xml_Id, s.Id_SegmentoNegocio, s.segmentoNegocio, s.id_UnidadNegocio,
         IFNULL(a.Amount, 0) AS Amount, a.Moneda, a.IdUserCreated, a.TimeSpan
  FROM bd_requisiciones.SegmentoNegocio s
  LEFT JOIN FIN_CtrlXmlApportionment a ON a.Id_SegmentoNegocio = s.Id_SegmentoNegocio AND a.Xml_Id = Xml_Id
  WHERE s.id_UnidadNegocio = id_UnidadNegocio
  ORDER BY s.segmentoNegocio;
END //

-- Sets what of the invoice a segment carries.
CREATE OR REPLACE PROCEDURE spFIN_SaveCtrlXmlApportionment(IN Xml_Id INT, IN Id_SegmentoNegocio INT, IN Amount DOUBLE, IN Moneda VARCHAR(10), IN IdUserCreated INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT TRUE;
  DECLARE msg VARCHAR(500) DEFAULT 'Prorrateo guardado.';
  INSERT INTO FIN_CtrlXmlApportionment (Xml_Id, Id_SegmentoNegocio, Amount, Moneda, IdUserCreated)
  VALUES (Xml_Id, Id_SegmentoNegocio, Amount, Moneda, IdUserCreated)
  ON DUPLICATE KEY UPDATE Amount = VALUES(Amount), Moneda = VALUES(Moneda), IdUserCreated = VALUES(IdUserCreated), TimeSpan = NOW();
  SELECT ok AS Result, msg AS SqlMessage;
END //

-- ============================================================================================
-- UTIL_ProviderManager
-- The enabled providers (those of the wallet's invoices or bank accounts when a wallet is given).
CREATE OR REPLACE PROCEDURE FIN_GetProviders(IN Wallet_ID INT)
BEGIN
  SELECT p.Provider_ID, p.ProviderName, p.RFC, p.ProviderName AS ProviderName_Collate, p.Address, p.Phone, p.Clabe, p.BankName,
         p.ClabeUSD, p.BankNameUSD, p.IsReliable, p.ConceptCustom, p.DiscountMXN, p.DiscountUSD, p.IsForeign, p.IsAduanal, p.IsServicios
  FROM FIN_Provider p
  WHERE p.IsDisabled = 0
    AND (Wallet_ID IS NULL OR EXISTS (SELECT 1 FROM FIN_Debt d WHERE d.Provider_ID = p.Provider_ID AND d.Wallet_ID = Wallet_ID)
         OR EXISTS (SELECT 1 FROM FIN_ProviderDataBank b WHERE b.Provider_ID = p.Provider_ID AND b.Wallet_ID = Wallet_ID))
  ORDER BY p.ProviderName;
END //

-- A new provider; refused when an enabled one has the same RFC.
CREATE OR REPLACE PROCEDURE FIN_InsertProvider(IN ProviderName VARCHAR(250), IN RFC VARCHAR(20), IN Description VARCHAR(500),
  IN Address VARCHAR(250), IN Phone VARCHAR(50), IN Clabe VARCHAR(30), IN BankName VARCHAR(100), IN ClabeUSD VARCHAR(30),
  IN BankNameUSD VARCHAR(100), IN IsReliable BOOLEAN, IN ConceptCustom VARCHAR(500), IN DiscountMXN DOUBLE, IN DiscountUSD DOUBLE,
  IN IsForeign BOOLEAN, IN IsAduanal BOOLEAN, IN IsServicios BOOLEAN, IN IdUserCreated INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT FALSE;
  DECLARE msg VARCHAR(500);
  DECLARE newId INT DEFAULT 0;
  IF EXISTS (SELECT 1 FROM FIN_Provider p WHERE p.RFC = RFC AND p.IsDisabled = 0) THEN
    SET msg = CONCAT('Ya existe un proveedor con el RFC ', RFC, '.');
  ELSE
    INSERT INTO FIN_Provider (ProviderName, RFC, Description, Address, Phone, Clabe, BankName, ClabeUSD, BankNameUSD, IsReliable,
                              ConceptCustom, DiscountMXN, DiscountUSD, IsForeign, IsAduanal, IsServicios, IdUserCreated)
    VALUES (ProviderName, RFC, Description, Address, Phone, Clabe, BankName, ClabeUSD, BankNameUSD, IFNULL(IsReliable, 0),
            ConceptCustom, IFNULL(DiscountMXN, 0), IFNULL(DiscountUSD, 0), IFNULL(IsForeign, 0), IFNULL(IsAduanal, 0),
            IFNULL(IsServicios, 0), IFNULL(IdUserCreated, 0));
    SET newId = LAST_INSERT_ID(), ok = TRUE, msg = 'Proveedor registrado.';
  END IF;
  SELECT ok AS Result, msg AS SqlMessage, newId AS InsertedId;
END //

CREATE OR REPLACE PROCEDURE FIN_UpdateProvider(IN Provider_ID INT, IN RFC VARCHAR(20), IN ProviderName VARCHAR(250), IN Description VARCHAR(500),
  IN Address VARCHAR(250), IN Phone VARCHAR(50), IN Clabe VARCHAR(30), IN BankName VARCHAR(100), IN ClabeUSD VARCHAR(30),
  IN BankNameUSD VARCHAR(100), IN IsReliable BOOLEAN, IN ConceptCustom VARCHAR(500), IN DiscountMXN DOUBLE, IN DiscountUSD DOUBLE,
  IN IsForeign BOOLEAN, IN IsAduanal BOOLEAN, IN IsServicios BOOLEAN, IN IdUserModified INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT FALSE;
  DECLARE msg VARCHAR(500) DEFAULT 'El proveedor no existe.';
  UPDATE FIN_Provider p SET p.RFC = RFC, p.ProviderName = ProviderName, p.Description = Description, p.Address = Address, p.Phone = Phone,
      p.Clabe = Clabe, p.BankName = BankName, p.ClabeUSD = ClabeUSD, p.BankNameUSD = BankNameUSD, p.IsReliable = IFNULL(IsReliable, 0),
      p.ConceptCustom = ConceptCustom, p.DiscountMXN = IFNULL(DiscountMXN, 0), p.DiscountUSD = IFNULL(DiscountUSD, 0),
      p.IsForeign = IFNULL(IsForeign, 0), p.IsAduanal = IFNULL(IsAduanal, 0), p.IsServicios = IFNULL(IsServicios, 0),
      p.IdUserModified = IdUserModified, p.UpdateTime = NOW()
  WHERE p.Provider_ID = Provider_ID;
  IF ROW_COUNT() > 0 THEN SET ok = TRUE, msg = 'Proveedor actualizado.'; END IF;
  SELECT ok AS Result, msg AS SqlMessage;
END //

CREATE OR REPLACE PROCEDURE FIN_DisableProvider(IN Provider_ID INT, IN IdUserModified INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT FALSE;
  DECLARE msg VARCHAR(500) DEFAULT 'El proveedor no existe.';
  UPDATE FIN_Provider p SET p.IsDisabled = 1, p.IdUserModified = IdUserModified, p.UpdateTime = NOW() WHERE p.Provider_ID = Provider_ID;
  IF ROW_COUNT() > 0 THEN SET ok = TRUE, msg = 'Proveedor deshabilitado.'; END IF;
  SELECT ok AS Result, msg AS SqlMessage;
END //

-- ============================================================================================
-- UTIL_ProviderDataBankManager: a provider's bank accounts; marking one principal unmarks the
-- provider's other accounts in the same wallet.
CREATE OR REPLACE PROCEDURE spFIN_GetProviderDataBank(IN Provider_ID INT, IN Wallet_ID INT)
BEGIN
  SELECT b.id_providerDataBank, b.ClabeUSD, b.ClabeMXN, b.Referencia, b.BankNameUSD, b.BankNameMXN, b.Provider_ID, b.Wallet_ID,
         w.Id_Empresa, b.IsPrincipal, b.IdUserCreated, b.IdUserModified, b.TimeSpan, b.UpdateTime
  FROM FIN_ProviderDataBank b LEFT JOIN FIN_Wallet w ON w.Wallet_ID = b.Wallet_ID
  WHERE (Provider_ID IS NULL OR b.Provider_ID = Provider_ID) AND (Wallet_ID IS NULL OR b.Wallet_ID = Wallet_ID)
  ORDER BY b.Provider_ID, b.IsPrincipal DESC, b.id_providerDataBank;
END //

CREATE OR REPLACE PROCEDURE spUTIL_InsertProviderDataBank(IN Provider_ID INT, IN Wallet_ID INT, IN ClabeUSD VARCHAR(30), IN ClabeMXN VARCHAR(30),
  IN BankNameUSD VARCHAR(100), IN BankNameMXN VARCHAR(100), IN IsPrincipal BOOLEAN, IN IdUserCreated INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT TRUE;
  DECLARE msg VARCHAR(500) DEFAULT 'Cuenta registrada.';
  DECLARE newId INT;
  IF IsPrincipal THEN
    UPDATE FIN_ProviderDataBank b SET b.IsPrincipal = 0 WHERE b.Provider_ID = Provider_ID AND b.Wallet_ID <=> Wallet_ID;
  END IF;
  INSERT INTO FIN_ProviderDataBank (Provider_ID, Wallet_ID, ClabeUSD, ClabeMXN, BankNameUSD, BankNameMXN, IsPrincipal, IdUserCreated)
  VALUES (Provider_ID, Wallet_ID, ClabeUSD, ClabeMXN, BankNameUSD, BankNameMXN, IFNULL(IsPrincipal, 0), IFNULL(IdUserCreated, 0));
  SET newId = LAST_INSERT_ID();
  SELECT ok AS Result, msg AS SqlMessage, newId AS InsertedId;
END //

CREATE OR REPLACE PROCEDURE spUTIL_UpdateProviderDataBank(IN id_providerDataBank INT, IN ClabeUSD VARCHAR(30), IN ClabeMXN VARCHAR(30),
  IN BankNameUSD VARCHAR(100), IN BankNameMXN VARCHAR(100), IN IsPrincipal BOOLEAN, IN IdUserModified INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT FALSE;
  DECLARE msg VARCHAR(500) DEFAULT 'La cuenta no existe.';
  IF IsPrincipal THEN
    UPDATE FIN_ProviderDataBank b JOIN FIN_ProviderDataBank t ON t.id_providerDataBank = id_providerDataBank
    SET b.IsPrincipal = 0 WHERE b.Provider_ID = t.Provider_ID AND b.Wallet_ID <=> t.Wallet_ID;
  END IF;
  UPDATE FIN_ProviderDataBank b SET b.ClabeUSD = ClabeUSD, b.ClabeMXN = ClabeMXN, b.BankNameUSD = BankNameUSD, b.BankNameMXN = BankNameMXN,
      b.IsPrincipal = IFNULL(IsPrincipal, 0), b.IdUserModified = IdUserModified, b.UpdateTime = NOW()
  WHERE b.id_providerDataBank = id_providerDataBank;
  IF ROW_COUNT() > 0 THEN SET ok = TRUE, msg = 'Cuenta actualizada.'; END IF;
  SELECT ok AS Result, msg AS SqlMessage;
END //

CREATE OR REPLACE PROCEDURE spUTIL_DeleteProviderDataBank(IN id_providerDataBank INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT FALSE;
  DECLARE msg VARCHAR(500) DEFAULT 'La cuenta no existe.';
  DELETE FROM FIN_ProviderDataBank WHERE FIN_ProviderDataBank.id_providerDataBank = id_providerDataBank;
  IF ROW_COUNT() > 0 THEN SET ok = TRUE, msg = 'Cuenta eliminada.'; END IF;
  SELECT ok AS Result, msg AS SqlMessage;
END //

-- ============================================================================================
-- UTIL_WeekManager: the enabled weeks of a year (the current year when none is given).
CREATE OR REPLACE PROCEDURE UTIL_spGetWeeks(IN YearNumber INT)
BEGIN
  SELECT wk.Week_Id, wk.DateInit, wk.DateEnd, wk.WeekNumber, wk.YearNumber,
         CURDATE() BETWEEN DATE(wk.DateInit) AND DATE(wk.DateEnd) AS IsActual, wk.IsDisabled
  FROM UTIL_Week wk
  WHERE wk.YearNumber = IFNULL(YearNumber, YEAR(CURDATE())) AND wk.IsDisabled = 0
  ORDER BY wk.WeekNumber;
END //

-- ============================================================================================
-- UTIL_BookMarkManager: one note per user and provider (a new one replaces the old).
CREATE OR REPLACE PROCEDURE UTIL_spGetBookMarks(IN IdUsuario INT)
BEGIN
  SELECT b.BookMark_Id, b.IdUsuario, b.MessageBookMark, b.Provider_ID, b.IdUserCreated, b.TimeSpan
  FROM UTIL_BookMark b WHERE b.IdUsuario = IdUsuario ORDER BY b.BookMark_Id;
END //

CREATE OR REPLACE PROCEDURE FIN_spInsertBookMark(IN IdUsuario INT, IN MessageBookMark VARCHAR(500), IN Provider_ID INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT TRUE;
  DECLARE msg VARCHAR(500) DEFAULT 'Marcador guardado.';
  DELETE FROM UTIL_BookMark WHERE UTIL_BookMark.IdUsuario = IdUsuario AND UTIL_BookMark.Provider_ID = Provider_ID;
  INSERT INTO UTIL_BookMark (IdUsuario, MessageBookMark, Provider_ID, IdUserCreated) VALUES (IdUsuario, MessageBookMark, Provider_ID, IdUsuario);
  SELECT ok AS Result, msg AS SqlMessage;
END //

CREATE OR REPLACE PROCEDURE FIN_spDeleteBookMark(IN BookMark_Id INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT FALSE;
  DECLARE msg VARCHAR(500) DEFAULT 'El marcador no existe.';
  DELETE FROM UTIL_BookMark WHERE UTIL_BookMark.BookMark_Id = BookMark_Id;
  IF ROW_COUNT() > 0 THEN SET ok = TRUE, msg = 'Marcador eliminado.'; END IF;
  SELECT ok AS Result, msg AS SqlMessage;
END //

-- ============================================================================================
-- UTIL_ErrorLogManager
CREATE OR REPLACE PROCEDURE UTIL_InsertErrorLog(IN ErrorMessage TEXT, IN LogDate DATETIME, IN IdUser INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT TRUE;
  DECLARE msg VARCHAR(500) DEFAULT 'Error registrado.';
  DECLARE newId INT;
  INSERT INTO UTIL_ErrorLog (LogDate, ErrorMessage, IdUser) VALUES (IFNULL(LogDate, NOW()), ErrorMessage, IdUser);
  SET newId = LAST_INSERT_ID();
  SELECT ok AS Result, msg AS SqlMessage, newId AS InsertedId;
END //

-- ============================================================================================
-- UTIL_FileManager
-- The enabled files of a group with the extension given (any extension when none is given).
CREATE OR REPLACE PROCEDURE UTIL_GetFiles(IN GroupFile_ID INT, IN Extension VARCHAR(10))
BEGIN
  SELECT f.UTIL_File_ID, f.FileName, f.Field, f.IsMainPhoto, f.Extension, f.IsActual, f.IsDisabled, f.GroupFile_ID, f.IdUserCreated, f.TimeSpan
  FROM UTIL_File f
  WHERE f.GroupFile_ID = GroupFile_ID AND f.IsDisabled = 0
    AND (IFNULL(Extension, '') = '' OR TRIM(LEADING '.' FROM f.Extension) = TRIM(LEADING '.' FROM Extension))
  ORDER BY f.UTIL_File_ID DESC;
END //

-- Puts a new PDF in the invoice's file group in place of the one it had.
CREATE OR REPLACE PROCEDURE UTIL_ReplacePdf(IN xmlId INT, IN newFile VARCHAR(250), IN orginalName VARCHAR(250), IN idUserCreated INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT FALSE;
  DECLARE msg VARCHAR(500) DEFAULT 'La factura no existe.';
  DECLARE grp INT DEFAULT (SELECT x.GroupFile_ID FROM FIN_XML x WHERE x.Xml_Id = xmlId);
  IF grp IS NOT NULL THEN
    UPDATE UTIL_File f SET f.IsDisabled = 1, f.IsActual = 0 WHERE f.GroupFile_ID = grp AND TRIM(LEADING '.' FROM f.Extension) = 'pdf';
    INSERT INTO UTIL_File (GroupFile_ID, FileName, Extension, OriginalName, IdUserCreated) VALUES (grp, newFile, 'pdf', orginalName, idUserCreated);
    SET ok = TRUE, msg = 'PDF reemplazado.';
  END IF;
  SELECT ok AS Result, msg AS SqlMessage;
END //

-- ============================================================================================
-- SHOP_ListaCompraManager: the purchase lines and requisitions (database bd_requisiciones) behind an invoice.
CREATE OR REPLACE PROCEDURE SHOP_GetListaCompraDetails(IN Xml_Id INT)
BEGIN
  SELECT l.id_ListaCompra, rd.prod_nombre, l.cantidad, l.cantidad_recibida, rd.motivo, l.fecha_concretada, r.Solicitante, r.Autorizacion,
         s.segmentoNegocio, u.nombre_UnidadNegocio AS nombre_unidadNegocio
  FROM bd_requisiciones.ListaCompra l
  JOIN bd_requisiciones.RequisicionDetalle rd ON rd.id_detalle = l.id_detalle
  JOIN bd_requisiciones.Requisicion r ON r.id_requi = rd.id_requi
  LEFT JOIN bd_requisiciones.SegmentoNegocio s ON s.Id_SegmentoNegocio = r.Id_SegmentoNegocio
  LEFT JOIN bd_requisiciones.UnidadNegocio u ON u.id_unidadNegocio = s.id_UnidadNegocio
  WHERE l.Xml_Id = Xml_Id
  ORDER BY l.id_ListaCompra;
END //

CREATE OR REPLACE PROCEDURE SHOP_GetRequisitionGeneral(IN Xml_Id INT)
BEGIN
  SELECT DISTINCT r.id_requi, r.Solicitante, r.Autorizacion, r.AutorizacionCompras
  FROM bd_requisiciones.ListaCompra l
  JOIN bd_requisiciones.RequisicionDetalle rd ON rd.id_detalle = l.id_detalle
  JOIN bd_requisiciones.Requisicion r ON r.id_requi = rd.id_requi
  WHERE l.Xml_Id = Xml_Id
  ORDER BY r.id_requi;
END //

-- The lines of a requisition, with what was bought of each.
CREATE OR REPLACE PROCEDURE SHOP_GetRequisitionDetalle(IN id_requi INT)
BEGIN
  SELECT r.id_requi, rd.id_detalle, l.id_ListaCompra, rd.cantidad, IFNULL(l.cantidad_recibida, 0) AS cantidad_recibida, rd.prod_nombre,
         rd.motivo, r.Solicitante, r.Autorizacion, r.AutorizacionCompras, l.fecha_concretada, s.segmentoNegocio,
         u.nombre_UnidadNegocio AS nombre_unidadNegocio
  FROM bd_requisiciones.Requisicion r
  JOIN bd_requisiciones.RequisicionDetalle rd ON rd.id_requi = r.id_requi
  LEFT JOIN bd_requisiciones.ListaCompra l ON l.id_detalle = rd.id_detalle
  LEFT JOIN bd_requisiciones.SegmentoNegocio s ON s.Id_SegmentoNegocio = r.Id_SegmentoNegocio
  LEFT JOIN bd_requisiciones.UnidadNegocio u ON u.id_unidadNegocio = s.id_UnidadNegocio
  WHERE r.id_requi = id_requi
  ORDER BY rd.id_detalle;
END //

-- ============================================================================================
-- Contpaq_CustomerManager: a wallet's customer documents still to be collected (all with ShowAll),
-- the pending amount in pesos (dollars at the rate given, else the document's).
CREATE OR REPLACE PROCEDURE FIN_SynCustomerDebt(IN Wallet_ID INT, IN ShowAll BOOLEAN, IN TipoCambio DOUBLE)
BEGIN
  SELECT cd.CIDDOCUMENTO, cd.CRAZONSOCIAL, cd.CRFC, IF(cd.CIDMONEDA = 2, 'USD', 'MXN') AS CIDMONEDA, cd.TOTAL, cd.TIPOCAMBIO, cd.PENDING,
         cd.PENDING * IF(cd.CIDMONEDA = 2, IF(IFNULL(TipoCambio, 0) > 0, TipoCambio, cd.TIPOCAMBIO), 1) AS PendingTotal,
         cd.SERVICETYPE, cd.Wallet_ID
  FROM FIN_CustomerDebt cd
  WHERE cd.Wallet_ID = Wallet_ID AND (IFNULL(ShowAll, 0) = 1 OR cd.PENDING > 0)
  ORDER BY cd.CRAZONSOCIAL, cd.CIDDOCUMENTO;
END //

DELIMITER ;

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

-- The files of a dossier: FIN_InsertFile adds them to the file group of an invoice (FIN_XML.GroupFile_ID).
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
  INSERT INTO FIN_ArchExpediente (GroupFile_ID, FileName, Extension, IdUserCreated)
  SELECT x.GroupFile_ID, filename, extensionFile, userid FROM FIN_XML x WHERE x.Xml_Id = xml_id;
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
-- lots join the determination, the determination to pay that holds them takes the invoice, and the
-- invoice the beneficiary's bank data. The message is the text sent to the producer.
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
  UPDATE FIN_CtrlLotesDebt d SET d.Xml_Id = XmlId, d.IdUserModified = IdUserCreated, d.UpdateTime = NOW()
  WHERE d.Id_DeterminacionWeb = v_det AND d.IsDisabled = 0 AND XmlId > 0;
  UPDATE FIN_XML x SET x.BankName = Banco, x.Clabe = ReferenciaBancaria, x.IdUserModified = IdUserCreated, x.UpdateTime = NOW()
  WHERE x.Xml_Id = XmlId;
  SET ok = TRUE;
  SELECT ok AS Result, CONCAT('tu documento ', v_nombre, ' de la determinación ', v_det, ' fue aprobado') AS SqlMessage;
END //

-- Rejects a payment document (Validacion 3, with the comments); the beneficiary's invoice is disabled
-- and leaves the determinations to pay (a new one comes with the corrected documents).
DROP PROCEDURE IF EXISTS ACO_DisApproveArchivos //
CREATE PROCEDURE ACO_DisApproveArchivos(IN IdArchivo INT, IN XmlId INT, IN SComentarios VARCHAR(500), IN IdUserModified INT)
BEGIN
  DECLARE ok BOOLEAN DEFAULT EXISTS(SELECT 1 FROM obvodex.Archivos_Determinacion WHERE Id_Archivo = IdArchivo);
  IF ok THEN
    UPDATE obvodex.Archivos_Determinacion A SET A.Validacion = 3, A.Comentarios = SComentarios, A.IdUserModified = IdUserModified
    WHERE A.Id_Archivo = IdArchivo;
    UPDATE FIN_CtrlLotesDebt d SET d.Xml_Id = NULL, d.IdUserModified = IdUserModified, d.UpdateTime = NOW() WHERE d.Xml_Id = XmlId;
    UPDATE FIN_XML x SET x.IsDisabled = 1, x.IdUserModified = IdUserModified, x.UpdateTime = NOW() WHERE x.Xml_Id = XmlId;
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

-- The bank data that the determination is paid to: its invoice's (column order is read by position).
DROP PROCEDURE IF EXISTS FIN_GetDataBank //
CREATE PROCEDURE FIN_GetDataBank(IN IdDeterminacionWeb INT)
BEGIN
  SELECT x.Xml_Id, x.BankName, x.Clabe FROM FIN_CtrlLotesDebt d JOIN FIN_XML x ON x.Xml_Id = d.Xml_Id
  WHERE d.Id_DeterminacionWeb = IdDeterminacionWeb AND d.IsDisabled = 0;
END //
DELIMITER ;

-- issue 14: FIN_CtrlLotesDebtManager
-- Determinations to pay: a group of lots (Costo_Mensual_General.CtrlLotesDebt_Id) of one portal
-- determination, paid from a wallet against an invoice (FIN_XML, set when its documents are approved).
CREATE TABLE IF NOT EXISTS FIN_CtrlLotesDebt (
  CtrlLotesDebt_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Xml_Id INT NULL,
  Wallet_Id INT NOT NULL,
  Productor VARCHAR(150) NULL, Acopio VARCHAR(150) NULL, Description VARCHAR(500) NULL,
  Id_DeterminacionWeb INT NOT NULL,
  IsProcessing TINYINT(1) NOT NULL DEFAULT 0,
  IsDisabled TINYINT(1) NOT NULL DEFAULT 0,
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

-- ---------------------------------------------------------------------------------------------
-- issue 15: CTRA_BudgetManager
-- The budget account tree (typeAccount 2 account, 1 sub-account, 0 final account; IdParentBudgetAccount
-- 0 at the top), its links to departments and to the CONTPAQi company's accounts
-- (ctrenvemex_internacional_2021.cuentas), the department budgets by period, their adjustments and
-- the level at which budgets are captured.
CREATE TABLE IF NOT EXISTS CTRA_ConfigBudgetsAccounts (
  IdConfigBudgetAccount INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  LevelToBudget INT NOT NULL,
  FechaInit DATETIME NOT NULL,
  FechaEnd DATETIME NULL
);

CREATE TABLE IF NOT EXISTS CTRA_BudgetAccountsCatalog (
  IdBudgetAccount INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  typeAccount INT NOT NULL,
  IdParentBudgetAccount INT NOT NULL DEFAULT 0,
  Name VARCHAR(200) NOT NULL,
  Code VARCHAR(50) NOT NULL,
  Description VARCHAR(500) NULL,
  IsDisabled BOOLEAN NOT NULL DEFAULT 0,
  IdConfigBudgetAccount INT NULL,
  IdUserCreated INT NULL
);

CREATE TABLE IF NOT EXISTS CTRA_AccountAndSegments (
  IdBudgetAccount INT NOT NULL,
  IdDepartamento INT NOT NULL
);

CREATE TABLE IF NOT EXISTS CTRA_ContpaqAndBudget (
  IdCuenta INT NOT NULL,
  ContpaqCode VARCHAR(30) NULL,
  IdBudgetAccount INT NOT NULL,
  ExerciseYear INT NULL,
  CodeBudget VARCHAR(50) NULL,
  IsDisabled BOOLEAN NOT NULL DEFAULT 0,
  IdUserCreated INT NULL,
  IsAfectable BOOLEAN NULL
);

CREATE TABLE IF NOT EXISTS CTRA_DepartmentAffectableBudget (
  IdDepartmentBudget INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  IdDepartamento INT NOT NULL,
  IdBudgetAccount INT NOT NULL,
  Amount DECIMAL(18,2) NOT NULL DEFAULT 0,
  IsAuthorized BOOLEAN NULL,
  ExerciseYear INT NOT NULL,
  TimeStamp DATETIME NULL,
  IdUserCreated INT NULL,
  UpdateTime DATETIME NULL,
  IdUserModified INT NULL,
  IsDisabled BOOLEAN NOT NULL DEFAULT 0,
  Code VARCHAR(50) NULL,
  Description VARCHAR(500) NULL,
  IsActive BOOLEAN NOT NULL DEFAULT 1,
  AuthorizedCommentary VARCHAR(500) NULL
);

CREATE TABLE IF NOT EXISTS CTRA_ApportionmentBudget (
  IdApportionmentBudget INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Period INT NOT NULL,
  Amount DECIMAL(18,2) NOT NULL DEFAULT 0,
  IdDepartmentBudget INT NOT NULL,
  TimeStamp DATETIME NULL,
  IdUserCreated INT NULL,
  UpdateTime DATETIME NULL,
  IdUserModified INT NULL
);

CREATE TABLE IF NOT EXISTS CTRA_AdjustmentBudget (
  IdAdjustmentBudget INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TableName VARCHAR(100) NOT NULL,
  IdRecord INT NOT NULL,
  NewValue DECIMAL(18,2) NULL,
  OldValue DECIMAL(18,2) NULL,
  AdjustmentType INT NOT NULL,
  TimeStamp DATETIME NULL,
  IdUserCreated INT NULL
);

-- The departments (bd_requisiciones.Departamento) of each user's segments.
CREATE TABLE IF NOT EXISTS AUT_UserSegmentos (
  Id_User INT NOT NULL,
  Id_Departamento INT NOT NULL
);

-- The budget notes (CTRA_BudgetManager.SaveNewNote, ExistsNote, GetNoteByBudget, EditNote, DeleteNote): a note's
-- text and priority, and the path of accounts it belongs to, one row per level.
CREATE TABLE IF NOT EXISTS CTRA_NotesContent (
  IdNoteContent INT AUTO_INCREMENT PRIMARY KEY,
  Content TEXT NOT NULL,
  Priority INT NOT NULL
);

CREATE TABLE IF NOT EXISTS CTRA_NotesLevelHierarchy (
  IdNoteContent INT NOT NULL,
  LevelHierarchy INT NOT NULL,
  IdAccount INT NOT NULL
);

DELIMITER //

-- The CONTPAQi company's account tree (CargarCuentasContpaq): every account with its level and its
-- path of codes, ordered as the tree shows them.
CREATE OR REPLACE PROCEDURE CTRA_GenerateTreeContpaqAccounts()
BEGIN
  WITH RECURSIVE arbol AS (
    SELECT c.Id, c.Codigo, c.Nombre, c.IdPadre, 1 AS Nivel, CAST(c.Codigo AS CHAR(1000)) AS Ruta
    FROM ctrenvemex_internacional_2021.cuentas c WHERE c.IdPadre = 0
    UNION ALL
    SELECT c.Id, c.Codigo, c.Nombre, c.IdPadre, a.Nivel + 1, CONCAT(a.Ruta, '/', c.Codigo)
    FROM ctrenvemex_internacional_2021.cuentas c JOIN arbol a ON c.IdPadre = a.Id
  )
  SELECT Id, Codigo, Nombre, IdPadre, CAST(Nivel AS INT) AS Nivel, Ruta FROM arbol ORDER BY Ruta;
END //

-- Disables a budget account with what hangs from it by its type (a sub-account its final accounts,
-- an account also their sub-accounts), their department budgets and their CONTPAQi links; the
-- account itself goes last, so the row count tells whether it was there (DisableBudgets).
CREATE OR REPLACE PROCEDURE CTRA_DisableBudgets(IN IdBudget INT, IN typeAccount INT)
BEGIN
  DROP TEMPORARY TABLE IF EXISTS ctra_desactivadas;
  CREATE TEMPORARY TABLE ctra_desactivadas AS
    SELECT c.IdBudgetAccount FROM CTRA_BudgetAccountsCatalog c
    LEFT JOIN CTRA_BudgetAccountsCatalog p ON p.IdBudgetAccount = c.IdParentBudgetAccount
    WHERE c.IdBudgetAccount = IdBudget
       OR (typeAccount >= 1 AND c.IdParentBudgetAccount = IdBudget)
       OR (typeAccount >= 2 AND p.IdParentBudgetAccount = IdBudget);
  UPDATE CTRA_DepartmentAffectableBudget b JOIN ctra_desactivadas d ON d.IdBudgetAccount = b.IdBudgetAccount SET b.IsDisabled = 1;
  UPDATE CTRA_ContpaqAndBudget l JOIN ctra_desactivadas d ON d.IdBudgetAccount = l.IdBudgetAccount SET l.IsDisabled = 1;
  UPDATE CTRA_BudgetAccountsCatalog c JOIN ctra_desactivadas d ON d.IdBudgetAccount = c.IdBudgetAccount
    SET c.IsDisabled = 1 WHERE c.IdBudgetAccount <> IdBudget;
  DROP TEMPORARY TABLE ctra_desactivadas;
  UPDATE CTRA_BudgetAccountsCatalog c SET c.IsDisabled = 1
    WHERE c.IdBudgetAccount = IdBudget AND c.typeAccount = typeAccount AND c.IsDisabled = 0;
END //

-- The next code under a parent (GenerateBudgetNumber): an account takes the next number, a
-- sub-account or final account its parent's code, a dash and the next number among its siblings
-- (two digits under an account), counting disabled ones so that no code comes back.
CREATE OR REPLACE PROCEDURE CTRA_GenerateCodeBudget(IN tipoCuenta INT, IN idParent INT)
BEGIN
  DECLARE siguiente INT;
  SELECT COUNT(*) + 1 INTO siguiente FROM CTRA_BudgetAccountsCatalog c
    WHERE c.typeAccount = tipoCuenta AND c.IdParentBudgetAccount = idParent;
  SELECT CASE WHEN tipoCuenta = 2 THEN CAST(siguiente AS CHAR)
              ELSE CONCAT(p.Code, '-', LPAD(siguiente, IF(tipoCuenta = 1, 2, 1), '0')) END AS Codigo
  FROM (SELECT 1) x LEFT JOIN CTRA_BudgetAccountsCatalog p ON p.IdBudgetAccount = idParent
  WHERE tipoCuenta = 2 OR p.IdBudgetAccount IS NOT NULL;
END //

-- Budget against exercised amounts (GetBudgetVsEjercido) for the periods given (a table of period
-- numbers) of the years fiscalYear..fiscalYearEnd, one row per account of the level asked:
-- typeConsult 1 the accounts, 2 the sub-accounts of idMaestra, 3 the final accounts of idMayor.
-- An account sums the budgets (its own and those of what hangs from it) of the departments asked
-- (idDepartamento, the departments of idUsuario's segments, those of the business unit
-- idUnidadNegocio; 0 for all) and, as exercised, the charges less the credits of the CONTPAQi
-- accounts linked to it or to what hangs from it (of idDepartamento's accounts when one is asked); search filters by name or code.
CREATE OR REPLACE PROCEDURE CTRA_GetBudgetAndExercised(IN typeConsult INT, IN fiscalYear INT, IN fiscalYearEnd INT, IN periods LONGTEXT,
  IN idMaestra INT, IN idMayor INT, IN idUsuario INT, IN idDepartamento INT, IN idUnidadNegocio INT, IN search VARCHAR(200))
BEGIN
  IF typeConsult NOT IN (1, 2, 3) OR fiscalYear > fiscalYearEnd THEN
    SELECT FALSE AS Result, 'Consulta o ejercicios no válidos.' AS SqlMessage;
  ELSE
    DROP TEMPORARY TABLE IF EXISTS ctra_periodos;
    CREATE TEMPORARY TABLE ctra_periodos AS SELECT Id FROM JSON_TABLE(periods, '$[*]' COLUMNS (Id INT PATH '$[0]')) t;
    -- Each account with the account of the level asked that it hangs from (or is).
    DROP TEMPORARY TABLE IF EXISTS ctra_ramas;
    CREATE TEMPORARY TABLE ctra_ramas AS
      SELECT c.IdBudgetAccount AS IdCuenta, r.IdBudgetAccount AS IdFila
      FROM CTRA_BudgetAccountsCatalog c
      LEFT JOIN CTRA_BudgetAccountsCatalog p ON p.IdBudgetAccount = c.IdParentBudgetAccount
      LEFT JOIN CTRA_BudgetAccountsCatalog g ON g.IdBudgetAccount = p.IdParentBudgetAccount
      JOIN CTRA_BudgetAccountsCatalog r ON r.IdBudgetAccount IN (c.IdBudgetAccount, p.IdBudgetAccount, g.IdBudgetAccount)
      WHERE c.IsDisabled = 0 AND r.IsDisabled = 0
        AND r.typeAccount = 3 - typeConsult
        AND (typeConsult <> 2 OR r.IdParentBudgetAccount = idMaestra)
        AND (typeConsult <> 3 OR r.IdParentBudgetAccount = idMayor);
    SELECT r.IdBudgetAccount AS IdBudget, r.Code AS Codigo, r.Name AS Cuenta,
           CAST(IFNULL(pr.Presupuestado, 0) AS DECIMAL(18,2)) AS Presupuestado,
           CAST(IFNULL(ej.Ejercido, 0) AS DECIMAL(18,2)) AS Ejercido,
           CAST(IFNULL(pr.Presupuestado, 0) - IFNULL(ej.Ejercido, 0) AS DECIMAL(18,2)) AS Diferencia
    FROM CTRA_BudgetAccountsCatalog r
    LEFT JOIN (
      SELECT ra.IdFila, SUM(a.Amount) AS Presupuestado
      FROM ctra_ramas ra
      JOIN CTRA_DepartmentAffectableBudget b ON b.IdBudgetAccount = ra.IdCuenta AND b.IsDisabled = 0
      JOIN CTRA_ApportionmentBudget a ON a.IdDepartmentBudget = b.IdDepartmentBudget
      LEFT JOIN bd_requisiciones.Departamento d ON d.id_departamento = b.IdDepartamento
      WHERE b.ExerciseYear BETWEEN fiscalYear AND fiscalYearEnd AND a.Period IN (SELECT Id FROM ctra_periodos)
        AND (idDepartamento = 0 OR b.IdDepartamento = idDepartamento)
        AND (idUnidadNegocio = 0 OR d.id_UnidadNegocio = idUnidadNegocio)
        AND (idUsuario = 0 OR b.IdDepartamento IN (SELECT s.Id_Departamento FROM AUT_UserSegmentos s WHERE s.Id_User = idUsuario))
      GROUP BY ra.IdFila) pr ON pr.IdFila = r.IdBudgetAccount
    LEFT JOIN (
      SELECT ra.IdFila, SUM(IF(m.TipoMovto = 1, m.Importe, -m.Importe)) AS Ejercido
      FROM ctra_ramas ra
      JOIN CTRA_ContpaqAndBudget l ON l.IdBudgetAccount = ra.IdCuenta AND l.IsDisabled = 0
      JOIN ctrenvemex_internacional_2021.movimientospoliza m ON m.IdCuenta = l.IdCuenta
      WHERE m.Ejercicio BETWEEN fiscalYear AND fiscalYearEnd AND m.Periodo IN (SELECT Id FROM ctra_periodos)
        AND (idDepartamento = 0 OR EXISTS (SELECT 1 FROM CTRA_AccountAndSegments s WHERE s.IdBudgetAccount = ra.IdCuenta AND s.IdDepartamento = idDepartamento))
      GROUP BY ra.IdFila) ej ON ej.IdFila = r.IdBudgetAccount
    WHERE r.IdBudgetAccount IN (SELECT IdFila FROM ctra_ramas)
      AND (idDepartamento = 0 OR r.IdBudgetAccount IN (SELECT ra.IdFila FROM ctra_ramas ra JOIN CTRA_AccountAndSegments s ON s.IdBudgetAccount = ra.IdCuenta WHERE s.IdDepartamento = idDepartamento))
      AND (IFNULL(search, '') = '' OR r.Name LIKE CONCAT('%', search, '%') OR r.Code LIKE CONCAT(search, '%'))
    ORDER BY r.Code;
    DROP TEMPORARY TABLE ctra_ramas;
    DROP TEMPORARY TABLE ctra_periodos;
  END IF;
END //

-- The CONTPAQi movements of the periods given (a table of period numbers) of the years
-- fiscalYear..fiscalYearEnd on the accounts linked to the budget accounts under idMaestra (and
-- idMayor; 0 for all) that belong to idDepartamento (0 for all) (GetMovimientos).
CREATE OR REPLACE PROCEDURE CTRA_GetMovimientos(IN fiscalYear INT, IN fiscalYearEnd INT, IN periods LONGTEXT,
  IN idMaestra INT, IN idMayor INT, IN idDepartamento INT)
BEGIN
  IF fiscalYear > fiscalYearEnd THEN
    SELECT FALSE AS Result, 'Ejercicios no válidos.' AS SqlMessage;
  ELSE
    SELECT m.Ejercicio, m.Periodo, cc.Codigo AS CodigoContpaq, cc.Nombre AS CuentaContpaq, c.Code AS Codigo, c.Name AS Cuenta,
           m.Concepto, CAST(IF(m.TipoMovto = 1, m.Importe, 0) AS DECIMAL(18,2)) AS Cargo, CAST(IF(m.TipoMovto = 2, m.Importe, 0) AS DECIMAL(18,2)) AS Abono
    FROM CTRA_BudgetAccountsCatalog c
    LEFT JOIN CTRA_BudgetAccountsCatalog p ON p.IdBudgetAccount = c.IdParentBudgetAccount
    LEFT JOIN CTRA_BudgetAccountsCatalog g ON g.IdBudgetAccount = p.IdParentBudgetAccount
    JOIN CTRA_ContpaqAndBudget l ON l.IdBudgetAccount = c.IdBudgetAccount AND l.IsDisabled = 0
    JOIN ctrenvemex_internacional_2021.cuentas cc ON cc.Id = l.IdCuenta
    JOIN ctrenvemex_internacional_2021.movimientospoliza m ON m.IdCuenta = l.IdCuenta
    WHERE c.IsDisabled = 0
      AND m.Ejercicio BETWEEN fiscalYear AND fiscalYearEnd
      AND m.Periodo IN (SELECT Id FROM JSON_TABLE(periods, '$[*]' COLUMNS (Id INT PATH '$[0]')) t)
      AND (IFNULL(idMaestra, 0) = 0 OR idMaestra IN (c.IdBudgetAccount, p.IdBudgetAccount, g.IdBudgetAccount))
      AND (IFNULL(idMayor, 0) = 0 OR idMayor IN (c.IdBudgetAccount, p.IdBudgetAccount))
      AND (IFNULL(idDepartamento, 0) = 0 OR EXISTS (SELECT 1 FROM CTRA_AccountAndSegments s
            WHERE s.IdDepartamento = idDepartamento AND s.IdBudgetAccount IN (c.IdBudgetAccount, p.IdBudgetAccount, g.IdBudgetAccount)))
    ORDER BY m.Ejercicio, m.Periodo, m.Id;
  END IF;
END //

-- A department's budgets of a year (LoadBudgetsByAparment): the department by its name within the
-- business unit, one row per budget with its months, its account and top account, and whether it
-- was authorized; search filters by account name or code.
CREATE OR REPLACE PROCEDURE CTRA_LoadBudgetedAccounts(IN yearExercise INT, IN NameDepartament VARCHAR(100), IN unidadNegocio INT, IN search VARCHAR(200))
BEGIN
  SELECT b.IdDepartmentBudget, b.IdBudgetAccount AS IdBudget, c.Code AS Codigo, c.Name AS Cuenta,
         COALESCE(g.Name, p.Name, c.Name) AS CuentaMaestra, b.Amount AS Presupuestado,
         CAST(SUM(IF(a.Period = 1, a.Amount, 0)) AS DECIMAL(18,2)) AS Enero, CAST(SUM(IF(a.Period = 2, a.Amount, 0)) AS DECIMAL(18,2)) AS Febrero,
         CAST(SUM(IF(a.Period = 3, a.Amount, 0)) AS DECIMAL(18,2)) AS Marzo, CAST(SUM(IF(a.Period = 4, a.Amount, 0)) AS DECIMAL(18,2)) AS Abril,
         CAST(SUM(IF(a.Period = 5, a.Amount, 0)) AS DECIMAL(18,2)) AS Mayo, CAST(SUM(IF(a.Period = 6, a.Amount, 0)) AS DECIMAL(18,2)) AS Junio,
         CAST(SUM(IF(a.Period = 7, a.Amount, 0)) AS DECIMAL(18,2)) AS Julio, CAST(SUM(IF(a.Period = 8, a.Amount, 0)) AS DECIMAL(18,2)) AS Agosto,
         CAST(SUM(IF(a.Period = 9, a.Amount, 0)) AS DECIMAL(18,2)) AS Septiembre, CAST(SUM(IF(a.Period = 10, a.Amount, 0)) AS DECIMAL(18,2)) AS Octubre,
         CAST(SUM(IF(a.Period = 11, a.Amount, 0)) AS DECIMAL(18,2)) AS Noviembre, CAST(SUM(IF(a.Period = 12, a.Amount, 0)) AS DECIMAL(18,2)) AS Diciembre,
         CASE b.IsAuthorized WHEN 1 THEN 'Aprobada' WHEN 0 THEN 'Rechazada' ELSE 'Pendiente' END AS Autorizada,
         b.AuthorizedCommentary AS Commentary, b.IdDepartamento AS IdDepartment, d.Alias AS NameDepartmentBudget,
         c.Description, b.ExerciseYear AS YearExercise
  FROM CTRA_DepartmentAffectableBudget b
  JOIN bd_requisiciones.Departamento d ON d.id_departamento = b.IdDepartamento
  JOIN CTRA_BudgetAccountsCatalog c ON c.IdBudgetAccount = b.IdBudgetAccount
  LEFT JOIN CTRA_BudgetAccountsCatalog p ON p.IdBudgetAccount = c.IdParentBudgetAccount
  LEFT JOIN CTRA_BudgetAccountsCatalog g ON g.IdBudgetAccount = p.IdParentBudgetAccount
  LEFT JOIN CTRA_ApportionmentBudget a ON a.IdDepartmentBudget = b.IdDepartmentBudget
  WHERE b.ExerciseYear = yearExercise AND b.IsDisabled = 0 AND d.Alias = NameDepartament AND d.id_UnidadNegocio = unidadNegocio
    AND (IFNULL(search, '') = '' OR c.Name LIKE CONCAT('%', search, '%') OR c.Code LIKE CONCAT(search, '%'))
  GROUP BY b.IdDepartmentBudget
  ORDER BY c.Code, b.IdDepartmentBudget;
END //

-- The budgets of a spreadsheet (InsertMultiple), its columns by position: segment (department),
-- top account, account code (dashes allowed) and the twelve months. Each row becomes a pending
-- department budget of the year whose amount is the sum of its months, with one row per month;
-- an account that is not under its top account refuses the whole sheet.
CREATE OR REPLACE PROCEDURE CTRA_InsertMultipleBudget(IN Budget LONGTEXT, IN Ejercicio INT, IN IdUserCreated INT)
BEGIN
  DECLARE resultado BOOLEAN DEFAULT FALSE;
  DECLARE mensaje VARCHAR(300);
  DECLARE faltante VARCHAR(100);
  DECLARE filas INT;
  DROP TEMPORARY TABLE IF EXISTS ctra_importacion;
  CREATE TEMPORARY TABLE ctra_importacion AS
    SELECT t.*, CAST(NULL AS INT) AS IdBudgetAccount
    FROM JSON_TABLE(Budget, '$[*]' COLUMNS (Fila FOR ORDINALITY, IdDepartamento INT PATH '$[0]', IdMaestra INT PATH '$[1]', Cuenta VARCHAR(100) PATH '$[2]',
      m1 DECIMAL(18,2) PATH '$[3]', m2 DECIMAL(18,2) PATH '$[4]', m3 DECIMAL(18,2) PATH '$[5]', m4 DECIMAL(18,2) PATH '$[6]',
      m5 DECIMAL(18,2) PATH '$[7]', m6 DECIMAL(18,2) PATH '$[8]', m7 DECIMAL(18,2) PATH '$[9]', m8 DECIMAL(18,2) PATH '$[10]',
      m9 DECIMAL(18,2) PATH '$[11]', m10 DECIMAL(18,2) PATH '$[12]', m11 DECIMAL(18,2) PATH '$[13]', m12 DECIMAL(18,2) PATH '$[14]')) t;
  UPDATE ctra_importacion i SET i.IdBudgetAccount = (
    SELECT MIN(c.IdBudgetAccount) FROM CTRA_BudgetAccountsCatalog c
    LEFT JOIN CTRA_BudgetAccountsCatalog p ON p.IdBudgetAccount = c.IdParentBudgetAccount
    WHERE c.IsDisabled = 0 AND c.Code = REPLACE(TRIM(i.Cuenta), '-', '')
      AND i.IdMaestra IN (c.IdBudgetAccount, c.IdParentBudgetAccount, p.IdParentBudgetAccount));
  SELECT MIN(Cuenta) INTO faltante FROM ctra_importacion WHERE IdBudgetAccount IS NULL;
  SELECT COUNT(*) INTO filas FROM ctra_importacion;
  IF filas = 0 THEN
    SET mensaje = 'El archivo no tiene presupuestos.';
  ELSEIF faltante IS NOT NULL THEN
    SET mensaje = CONCAT('La cuenta ', faltante, ' no existe en su cuenta maestra.');
  ELSE
    INSERT INTO CTRA_DepartmentAffectableBudget (IdDepartamento, IdBudgetAccount, Amount, ExerciseYear, TimeStamp, IdUserCreated, Code, Description, IsActive, AuthorizedCommentary)
      SELECT i.IdDepartamento, i.IdBudgetAccount, IFNULL(m1,0)+IFNULL(m2,0)+IFNULL(m3,0)+IFNULL(m4,0)+IFNULL(m5,0)+IFNULL(m6,0)
             +IFNULL(m7,0)+IFNULL(m8,0)+IFNULL(m9,0)+IFNULL(m10,0)+IFNULL(m11,0)+IFNULL(m12,0), Ejercicio, NOW(), IdUserCreated, '', '', 1, ''
      FROM ctra_importacion i ORDER BY i.Fila;
    -- The new budgets took consecutive ids in the sheet's order.
    UPDATE ctra_importacion i SET i.Fila = LAST_INSERT_ID() + (SELECT COUNT(*) FROM ctra_importacion j WHERE j.Fila < i.Fila);
    INSERT INTO CTRA_ApportionmentBudget (Period, Amount, IdDepartmentBudget, TimeStamp, IdUserCreated)
      SELECT n.Period, IFNULL(ELT(n.Period, m1, m2, m3, m4, m5, m6, m7, m8, m9, m10, m11, m12), 0), i.Fila, NOW(), IdUserCreated
      FROM ctra_importacion i
      JOIN (SELECT 1 AS Period UNION SELECT 2 UNION SELECT 3 UNION SELECT 4 UNION SELECT 5 UNION SELECT 6 UNION SELECT 7
            UNION SELECT 8 UNION SELECT 9 UNION SELECT 10 UNION SELECT 11 UNION SELECT 12) n;
    SET resultado = TRUE;
    SET mensaje = CONCAT('Se importaron ', filas, ' presupuestos.');
  END IF;
  DROP TEMPORARY TABLE ctra_importacion;
  SELECT resultado AS Result, mensaje AS SqlMessage;
END //

DELIMITER ;
