-- Zastępnik (stand-in) bazy danych Subiekta GT: plik SQLite, który zakłada GT.Uruchom, gdy go brak.
-- Tabele i kolumny, które czyta SQL programu (nazwy jak w Subiekcie GT), tabele, w których zastępnik
-- Sfery trzyma podmiot, towary, kontrahentów, dokumenty i pozycje, oraz mały podmiot demonstracyjny.
-- Typy kolumn dobrane tak, by ADODB zwracało: INT -> int, DECIMAL/MONEY -> decimal, BIT -> bool.

CREATE TABLE pd__Podmiot (pd_Id INTEGER PRIMARY KEY, pd_Nazwa VARCHAR(255), pd_NIP VARCHAR(20));
CREATE TABLE pd_Uzytkownik (uz_Id INTEGER PRIMARY KEY, uz_Imie VARCHAR(50), uz_Nazwisko VARCHAR(50));
CREATE TABLE sl_Magazyn (mag_Id INTEGER PRIMARY KEY, mag_Symbol VARCHAR(3), mag_Nazwa VARCHAR(50));
CREATE TABLE sl_Waluta (wl_Id INTEGER PRIMARY KEY, wl_Symbol VARCHAR(3), wl_Nazwa VARCHAR(50), wl_Aktywna BIT, wl_Kurs DECIMAL(18,4));
CREATE TABLE tw_Parametr (twp_Id INTEGER PRIMARY KEY, twp_SymbolAuto BIT);
CREATE TABLE sl_StawkaVAT (vat_Id INTEGER PRIMARY KEY, vat_Nazwa VARCHAR(50), vat_Stawka DECIMAL(5,2), vat_Symbol VARCHAR(5));
CREATE TABLE sl_Kategoria (kat_Id INTEGER PRIMARY KEY, kat_Nazwa VARCHAR(50), kat_Typ INT);
CREATE TABLE fl_Grupy (flp_Id INTEGER PRIMARY KEY, flp_Nazwa VARCHAR(50));
CREATE TABLE fl__Flagi (flg_Id INTEGER PRIMARY KEY, flg_IdGrupy INT, flg_Numer INT, flg_Text VARCHAR(50));
CREATE TABLE pw_Pole (pwp_Id INTEGER PRIMARY KEY, pwp_TypObiektu INT, pwp_Nazwa VARCHAR(50), pwp_Typ INT, pwp_IdSlownika INT, pwp_Format INT);
CREATE TABLE sl_Wlasny (sw_Id INTEGER PRIMARY KEY, sw_SlownikId INT, sw_Nazwa VARCHAR(50));
CREATE TABLE kh__Kontrahent (kh_Id INTEGER PRIMARY KEY, kh_Symbol VARCHAR(20), kh_Nazwa VARCHAR(255), kh_NIP VARCHAR(20));

CREATE TABLE tw__Towar (
  tw_Id INTEGER PRIMARY KEY, tw_Symbol VARCHAR(20), tw_Nazwa VARCHAR(50), tw_DostSymbol VARCHAR(20), tw_PLU INT,
  tw_Pole1 VARCHAR(50), tw_Pole2 VARCHAR(50), tw_Pole3 VARCHAR(50), tw_Pole4 VARCHAR(50),
  tw_Pole5 VARCHAR(50), tw_Pole6 VARCHAR(50), tw_Pole7 VARCHAR(50), tw_Pole8 VARCHAR(50),
  tw_Zablokowany BIT NOT NULL DEFAULT 0, tw_IdVatSp INT, tw_JednMiary VARCHAR(10), tw_PodstKodKresk VARCHAR(20),
  tw_CenaNetto MONEY, tw_CenaBrutto MONEY, tw_JpkVat INT DEFAULT 0, tw_PKWiU VARCHAR(20), tw_KodCN VARCHAR(10),
  tw_MasaNetto DECIMAL(18,4), tw_Masa DECIMAL(18,4), tw_Glebokosc DECIMAL(18,4), tw_Szerokosc DECIMAL(18,4),
  tw_Wysokosc DECIMAL(18,4), tw_Objetosc DECIMAL(18,4),
  tw_Akcyza BIT NOT NULL DEFAULT 0, tw_AkcyzaKwota MONEY, tw_Kaucja BIT NOT NULL DEFAULT 0, tw_IdOpakowania INT);

CREATE TABLE dok__Dokument (
  dok_Id INTEGER PRIMARY KEY, dok_Typ VARCHAR(5), dok_Nr INT, dok_Rok INT, dok_NrPelny VARCHAR(30), dok_NrPelnyOryg VARCHAR(50),
  dok_MagId INT, dok_PlatnikId INT, dok_OdbiorcaId INT,
  dok_DataWyst DATETIME, dok_DataOtrzym DATETIME, dok_DataMag DATETIME, dok_DataSprzedazy DATETIME, dok_DataZakDostawy DATETIME,
  dok_Status INT, dok_LiczonyOdBrutto BIT, dok_FormaDokumentu INT, dok_RodzajOperacjiVat INT,
  dok_Waluta VARCHAR(3), dok_WalutaKurs DECIMAL(18,4),
  dok_Tytul VARCHAR(50), dok_Podtytul VARCHAR(50), dok_Uwagi VARCHAR(500), dok_Odebral VARCHAR(50), dok_KatId INT,
  dok_FlagaNazwa VARCHAR(50), dok_FlagaKomentarz VARCHAR(255), dok_NrKSeF VARCHAR(50), dok_DataKSeF DATETIME,
  dok_WartNetto MONEY, dok_WartVat MONEY, dok_WartBrutto MONEY);

CREATE TABLE dok_Pozycja (
  ob_Id INTEGER PRIMARY KEY, ob_DokHanId INT, ob_Lp INT, ob_TowId INT, ob_UslJednNazwa VARCHAR(50),
  ob_Ilosc DECIMAL(18,4), ob_Jm VARCHAR(10), ob_CenaNetto DECIMAL(18,4), ob_CenaBrutto DECIMAL(18,4), ob_Rabat DECIMAL(7,4),
  ob_CenaNettoPoRab DECIMAL(18,4), ob_VatId INT, ob_WartNetto MONEY, ob_WartVat MONEY, ob_WartBrutto MONEY,
  ob_Opis VARCHAR(255), ob_KodDostawy VARCHAR(20), ob_Termin DATETIME, ob_DostawaId INT, ob_IloscDysp DECIMAL(18,4));

-- Wartości pól własnych dokumentów: dokument, pole (pw_Pole), wartość.
CREATE TABLE pw_Dane (pwd_IdObiektu INT, pwd_IdPola INT, pwd_Wartosc, PRIMARY KEY (pwd_IdObiektu, pwd_IdPola));

-- Podmiot demonstracyjny
INSERT INTO pd__Podmiot VALUES (1, 'Firma Demonstracyjna Sp. z o.o.', '123-456-32-18');
INSERT INTO pd_Uzytkownik VALUES (1, '', 'Szef');
INSERT INTO sl_Magazyn VALUES (1, 'MAG', 'Magazyn główny'), (2, 'SKL', 'Magazyn sklepowy');
INSERT INTO sl_Waluta VALUES (1, 'PLN', 'złoty polski', 1, 1), (2, 'EUR', 'euro', 1, 4.2650), (3, 'USD', 'dolar amerykański', 0, 3.9800);
INSERT INTO tw_Parametr VALUES (1, 0);
INSERT INTO sl_StawkaVAT VALUES (1, '23%', 23, '23'), (2, '8%', 8, '8'), (3, '5%', 5, '5'), (4, '0%', 0, '0'), (5, 'zwolniony', 0, 'zw');
INSERT INTO sl_Kategoria VALUES (1, 'Zakup towarów handlowych', 2), (2, 'Sprzedaż detaliczna', 2), (3, 'Odbiorcy hurtowi', 1);
INSERT INTO fl_Grupy VALUES (1, 'Towary'), (4, 'Dokumenty');
INSERT INTO fl__Flagi VALUES (1, 4, 1, 'Do zapłaty'), (2, 4, 2, 'Zapłacono'), (3, 4, 3, 'Do wyjaśnienia'), (4, 1, 1, 'Promocja');
-- Pola własne: -1 = FZ, -2 = FS; typ 3 = tekst (pwp_Format = największa długość), 2 = liczba, 5 = słownik
INSERT INTO pw_Pole VALUES (1, -1, 'Numer zamówienia', 3, NULL, 20), (2, -1, 'Liczba palet', 2, NULL, NULL),
  (3, -1, 'Sposób dostawy', 5, 1, NULL), (4, -2, 'Numer zamówienia', 3, NULL, 30), (5, -2, 'Handlowiec', 5, 2, NULL);
INSERT INTO sl_Wlasny VALUES (1, 1, 'Kurier'), (2, 1, 'Odbiór osobisty'), (3, 1, 'Poczta'), (4, 2, 'Jan Kowalski'), (5, 2, 'Anna Nowak');
INSERT INTO kh__Kontrahent VALUES (1, 'DEMO', 'Hurtownia Demo Sp. z o.o.', '526-025-09-95');

INSERT INTO tw__Towar (tw_Id, tw_Symbol, tw_Nazwa, tw_DostSymbol, tw_PLU, tw_Pole1, tw_Zablokowany, tw_IdVatSp, tw_JednMiary,
  tw_PodstKodKresk, tw_CenaNetto, tw_CenaBrutto, tw_JpkVat, tw_Akcyza, tw_AkcyzaKwota, tw_Kaucja, tw_IdOpakowania) VALUES
  (1, 'KAWA-250', 'Kawa mielona 250 g', 'DK-100', 101, 'KAWA', 0, 1, 'szt.', '5901234123457', 12.50, 15.38, 0, 0, NULL, 0, NULL),
  (2, 'HERB-100', 'Herbata czarna 100 torebek', 'DH-200', 102, 'HERBATA', 0, 3, 'opak.', '5901234123464', 8.90, 9.35, 0, 0, NULL, 0, NULL),
  (3, 'PIWO-05', 'Piwo jasne 0,5 l butelka zwrotna', 'BR-05', 103, 'PIWO', 0, 1, 'szt.', '5901234123471', 3.20, 3.94, 1, 1, 0.45, 1, 4),
  (4, 'BUT-05', 'Butelka zwrotna 0,5 l (kaucja)', NULL, 104, NULL, 0, 5, 'szt.', '5901234123488', 0.50, 0.50, 0, 0, NULL, 0, NULL),
  (5, 'CUKIER-1', 'Cukier biały 1 kg', 'WSPOLNY-1', 105, 'CUKIER', 0, 3, 'kg', '5901234123495', 4.20, 4.41, 0, 0, NULL, 0, NULL),
  (6, 'CUKIER-TRZ', 'Cukier trzcinowy 1 kg', 'WSPOLNY-1', 106, 'CUKIER-T', 0, 3, 'kg', '5901234123501', 9.80, 10.29, 0, 0, NULL, 0, NULL),
  (7, 'KAWA-OLD', 'Kawa mielona 250 g (wycofana)', 'DK-100', 107, 'KAWA', 1, 1, 'szt.', '5901234123518', 11.00, 13.53, 0, 0, NULL, 0, NULL);
UPDATE tw__Towar SET tw_Pole2 = 'ARABICA', tw_Pole3 = 'BRAZYLIA', tw_Pole4 = 'PALARNIA-A', tw_Pole5 = 'STREFA-1',
  tw_Pole6 = 'REGAŁ-1', tw_Pole7 = 'PROMOCJA', tw_Pole8 = 'SEZON-2026', tw_PKWiU = '10.83.11.0', tw_KodCN = '09012100',
  tw_MasaNetto = 0.25, tw_Masa = 0.27 WHERE tw_Id = 1;
