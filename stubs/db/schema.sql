-- Replacement database (MariaDB) for the ERP's SQL Server database: a stand-in, not the ERP's schema.
-- Only the tables and columns that the program's SQL and the InsERT stand-in use.
CREATE TABLE sl_Magazyn (
  mag_Id INT PRIMARY KEY,
  mag_Symbol VARCHAR(3) NOT NULL,
  mag_Nazwa VARCHAR(50) NOT NULL
);

CREATE TABLE sl_Waluta (
  wl_Id INT PRIMARY KEY,
  wl_Symbol VARCHAR(3) NOT NULL,
  wl_Nazwa VARCHAR(50) NOT NULL,
  wl_Aktywna TINYINT(1) NOT NULL,
  wl_Kurs DECIMAL(10,4) NULL
);

CREATE TABLE sl_StawkaVAT (
  vat_Id INT PRIMARY KEY,
  vat_Symbol VARCHAR(5) NOT NULL,
  vat_Nazwa VARCHAR(20) NOT NULL,
  vat_Stawka DECIMAL(5,2) NOT NULL
);

CREATE TABLE tw_Parametr (
  twp_Id INT PRIMARY KEY,
  twp_SymbolAuto TINYINT(1) NOT NULL
);

CREATE TABLE tw__Towar (
  tw_Id INT AUTO_INCREMENT PRIMARY KEY,
  tw_Symbol VARCHAR(20) NOT NULL,
  tw_Nazwa VARCHAR(50) NOT NULL,
  tw_DostSymbol VARCHAR(20) NOT NULL DEFAULT '',
  tw_PodstKodKresk VARCHAR(20) NOT NULL DEFAULT '',
  tw_PLU INT NULL,
  tw_IdVatSp INT NULL,
  tw_CenaKartotekowa DECIMAL(12,2) NULL,
  tw_JednMiary VARCHAR(10) NOT NULL DEFAULT 'szt.',
  tw_JpkVat INT NOT NULL DEFAULT 0,
  tw_Zablokowany TINYINT(1) NOT NULL DEFAULT 0,
  tw_Akcyza TINYINT(1) NOT NULL DEFAULT 0,
  tw_KwotaAkcyzy DECIMAL(12,2) NOT NULL DEFAULT 0,
  tw_Pole1 VARCHAR(50) NOT NULL DEFAULT '',
  tw_Pole2 VARCHAR(50) NOT NULL DEFAULT '',
  tw_Pole3 VARCHAR(50) NOT NULL DEFAULT '',
  tw_Pole4 VARCHAR(50) NOT NULL DEFAULT '',
  tw_Pole5 VARCHAR(50) NOT NULL DEFAULT '',
  tw_Pole6 VARCHAR(50) NOT NULL DEFAULT '',
  tw_Pole7 VARCHAR(50) NOT NULL DEFAULT '',
  tw_Pole8 VARCHAR(50) NOT NULL DEFAULT ''
);

CREATE TABLE kh__Kontrahent (
  kh_Id INT PRIMARY KEY,
  kh_Symbol VARCHAR(20) NOT NULL,
  kh_Nazwa VARCHAR(100) NOT NULL
);

CREATE TABLE dw_Dostawa (
  dw_Id INT AUTO_INCREMENT PRIMARY KEY,
  dw_TowId INT NOT NULL,
  dw_MagId INT NOT NULL,
  dw_Kod VARCHAR(20) NOT NULL,
  dw_Pozostalo DECIMAL(12,4) NOT NULL
);

CREATE TABLE pd_Podmiot (
  pd_Id INT PRIMARY KEY,
  pd_Nazwa VARCHAR(100) NOT NULL,
  pd_NIP VARCHAR(13) NOT NULL,
  pd_Operator VARCHAR(50) NOT NULL
);

-- A saved document and its positions (written by the stand-in's Zapisz).
CREATE TABLE dok__Dokument (
  dok_Id INT AUTO_INCREMENT PRIMARY KEY,
  dok_Typ VARCHAR(2) NOT NULL,
  dok_Nr INT NOT NULL,
  dok_NrPelny VARCHAR(30) NOT NULL,
  dok_MagId INT NULL,
  dok_KontrahentId INT NULL,
  dok_OdbiorcaId INT NULL,
  dok_DataWyst DATETIME NULL,
  dok_DataOtrzymania DATETIME NULL,
  dok_DataMag DATETIME NULL,
  dok_DataSprzedazy DATETIME NULL,
  dok_DataZakonczeniaDostawy DATETIME NULL,
  dok_NrOryginalny VARCHAR(50) NULL,
  dok_Status TINYINT(1) NOT NULL DEFAULT 1,
  dok_RodzajVat INT NULL,
  dok_Waluta VARCHAR(3) NULL,
  dok_Kurs DECIMAL(10,4) NULL,
  dok_LiczonyOd VARCHAR(6) NULL,
  dok_PominPowiazane TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE dok_Pozycja (
  ob_Id INT AUTO_INCREMENT PRIMARY KEY,
  ob_DokId INT NOT NULL,
  ob_Lp INT NOT NULL,
  ob_TowId INT NULL,
  ob_UslJednNazwa VARCHAR(50) NULL,
  ob_Ilosc DECIMAL(12,4) NOT NULL,
  ob_Jm VARCHAR(10) NULL,
  ob_CenaNetto DECIMAL(12,2) NULL,
  ob_CenaBrutto DECIMAL(12,2) NULL,
  ob_Rabat DECIMAL(6,2) NOT NULL DEFAULT 0,
  ob_VatId INT NULL,
  ob_Opis VARCHAR(255) NULL,
  ob_KodDostawy VARCHAR(20) NULL,
  ob_DostawaId INT NULL,
  ob_Termin DATETIME NULL,
  ob_WartNettoPrzedRabatem DECIMAL(12,2) NULL,
  ob_WartNettoPoRabacie DECIMAL(12,2) NULL,
  ob_WartBruttoPrzedRabatem DECIMAL(12,2) NULL,
  ob_WartBruttoPoRabacie DECIMAL(12,2) NULL
);
