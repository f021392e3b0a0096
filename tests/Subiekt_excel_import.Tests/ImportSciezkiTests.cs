/*
 * Drives the import window end to end through its private controls and handlers, then checks what
 * reached the database and the row report. Most tests go through ImportTests.Importuj, which loads
 * a spreadsheet, sets the document type and contractor, lets a callback adjust options and then
 * presses import. A few tests build an Okno by hand because the order of their steps is itself
 * under test. Results are read back with raw SQL through Dokument, Towar and Pozycje, and Dialogi
 * records every message box so a test can assert on shown text or answer a modal window through
 * Obsluz. Tests that chain two imports pass the first window's Baza into the second.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Subiekt_excel_import.Tests.Pliki;
using static Subiekt_excel_import.Tests.ImportTests;

namespace Subiekt_excel_import.Tests
{
    /// <summary>Ścieżki importu od okna programu do zapisu w bazie zastępnika i raportu.</summary>
    public class ImportSciezkiTests
    {
        /// <summary>
        /// Combo item text for a purchase invoice. The code in parentheses is what ends up in
        /// dok_Typ and in the document number.
        /// </summary>
        private const string FZ = "(FZ) Faktura zakupu";
        /// <summary>
        /// Single() makes every caller also assert that exactly one document row exists.
        /// </summary>
        private static Dictionary<string, object> Dokument(Okno okno) => okno.Sql("SELECT * FROM dok__Dokument").Single();

        /// <summary>
        /// Looks a good up by its symbol. Single() fails the test if the symbol is missing or
        /// duplicated.
        /// </summary>
        private static Dictionary<string, object> Towar(Okno okno, string symbol) =>
            okno.Sql("SELECT * FROM tw__Towar WHERE tw_Symbol = '" + symbol + "'").Single();

        /// <summary>
        /// Integer columns may come back from SQL as different integer types, so ids are compared
        /// as long.
        /// </summary>
        private static long L(object o) => Convert.ToInt64(o);

        /// <summary>
        /// The saved-number message is the proof that the document was stored. On failure, all
        /// dialog texts are printed to show what appeared instead.
        /// </summary>
        private static void Zapisano(Okno okno, string numer) =>
            Assert.True(okno.Dialogi.Bylo("Jego numer, to: " + numer), string.Join(" | ", okno.Dialogi.Teksty));

        /// <summary>
        /// Checks that the report has exactly the given number of rows and that column 3, the
        /// status, is the same on all of them.
        /// </summary>
        private static void RaportWszystko(Okno okno, int wierszy, string status)
        {
            var raport = okno.Raport();
            Assert.Equal(wierszy, raport.Count);
            Assert.All(raport, r => Assert.Equal(status, r[3]));
        }

        /// <summary>Obsługuje okno zastępnika o danym tytule, klikając w nim przycisk.</summary>
        private static Func<Form, bool> Kliknij(string tytul, string przycisk) =>
            f => f.Text == tytul && Dialogi.KliknijPrzycisk(f, przycisk);

        // ---- 1. Wczytanie pliku i siatka mapowania ----

        [Fact]
        public void XlsxDrugiArkuszOdTrzeciegoWierszaZgadujeCeleKolumnIPilnujeJednegoCeluNaKolumne()
        {
            // The data sheet is the second one. It has two title rows and its header on row 3,
            // while Notatki repeats a header so that renaming can be checked.
            string plik = Xlsx("arkusze",
                ("Notatki", new[] { W("Uwagi", "Uwagi"), W("nic", "") }),
                ("Zamowienie", new[] { W("Zamówienie nr 5"), W(""), W("Indeks", "Nazwa towaru", "Ilosc", "Cena netto", "EAN", "Kod towaru", "Kontrahent"),
                    W("KAWA-250", "Kawa", "2", "12", "5901234123457", "K1", "DEMO"), W("HERB-100", "Herbata", "3", "8", "5901234123464", "K2", "DEMO") }));
            using (var okno = new Okno())
            {
                okno.Wczytaj(plik);
                // Sheets are listed in file order, and the first one is loaded right away.
                var arkusze = okno.Combo("arkuszeCombo");
                Assert.Equal(new object[] { "Notatki", "Zamowienie" }, arkusze.Items.Cast<object>());
                // powtórzony nagłówek dostaje numer kolumny
                Assert.Equal(new[] { "Uwagi", "Uwagi2" }, okno.Pole<DataTable>("dTable").Columns.Cast<DataColumn>().Select(k => k.ColumnName));
                // Neither Uwagi header matches a known field, so both map to ---.
                Assert.Equal(new[] { "---", "---" }, okno.Mapowanie());

                // Set before the sheet change, so that rereading Zamowienie takes row 3 as its
                // header.
                okno.Pole<NumericUpDown>("numericUpDownOdWiersza").Value = 3;
                arkusze.SelectedIndex = 1;

                // nagłówek z 3. wiersza; drugi „Symbol” i pole All Inclusive (bez pakietu) dostają „---”
                Assert.Equal(new[] { "Symbol", "Nazwa", "Ilość", "Cena netto", "Kod Kreskowy", "---", "---" }, okno.Mapowanie());
                DataTable dane = okno.Pole<DataTable>("dTable");
                // Only the two goods rows below the header become data; the title rows above it
                // are dropped.
                Assert.Equal(2, dane.Rows.Count);
                Assert.Equal("HERB-100", dane.Rows[1][0]);

                // Column 5 asks for Nazwa, which column 1 already holds, so the request is
                // refused. The message counts grid rows from 1, so index 1 appears as row nr 2.
                okno.Mapuj(5, "Nazwa");
                Assert.True(okno.Dialogi.Bylo("Pole 'Nazwa' zostało już wybrane w wierszu nr 2"), string.Join(" | ", okno.Dialogi.Teksty));
                Assert.Equal("---", okno.Mapowanie()[5]);

                // Header fields taken from the file are locked without the package, so this choice
                // is reverted too.
                okno.Mapuj(6, "Dokument-Kontrahent");
                Assert.True(okno.Dialogi.Bylo("Pole 'Dokument-Kontrahent' dostępne jest tylko dla posiadaczy aktywnego pakietu All Inclusive."));
                Assert.Equal("---", okno.Mapowanie()[6]);

                // Clearing resets every column's mapping to ---.
                okno.Kliknij("buttonWyczysc_Click");
                Assert.All(okno.Mapowanie(), c => Assert.Equal("---", c));
            }
        }

        // ---- 2. Nowy dokument: typy, nagłówek z okna i z pliku ----

        [Fact]
        public void KazdyTypDokumentuZapisujeSieZeSwoimTypemINumerem()
        {
            // One goods row with VAT 23; the same file is reused for every document type.
            string plik = Plik(W("KAWA-250", "Kawa", "2", "10,00", "23"));
            List<string> typy;
            // A throwaway window only reads the type list. Inventory is left out because it has
            // its own test and path.
            using (var okno = new Okno())
                typy = okno.Combo("comboBoxTypDokumentu").Items.Cast<string>().Where(t => t != "(IW) Inwentaryzacja").ToList();
            Assert.Equal(18, typy.Count);
            foreach (string typ in typy)
            {
                // For "(FZ) Faktura zakupu", IndexOf(')') is 3, so Substring(1, 2) gives FZ.
                string symbol = typ.Substring(1, typ.IndexOf(')') - 1);
                // Each type gets a fresh window and database, so every document is number 1 of the
                // current year.
                using (var okno = ImportTests.Importuj(plik, typ))
                {
                    Zapisano(okno, symbol + " 1/" + Rok);
                    var dok = Dokument(okno);
                    Assert.Equal(symbol, dok["dok_Typ"]);
                    Assert.Equal(symbol + " 1/" + Rok, dok["dok_NrPelny"]);
                    Assert.Equal(2m, D(Pozycje(okno).Single()["ob_Ilosc"]));
                    RaportWszystko(okno, 1, "Wczytano");
                }
            }
        }

        [Fact]
        public void NaglowekZOknaKontrahentMagazynWalutaDatyNumerOryginalnyIWycofanie()
        {
            using (var okno = new Okno())
            {
                okno.Wczytaj(Plik(W("KAWA-250", "Kawa", "2", "10,00", "23")));
                okno.Combo("comboBoxTypDokumentu").SelectedItem = "(FS) Faktura sprzedaży";
                okno.Pole<TextBox>("khTextBox").Text = "demo";
                // Searching resolves "demo" to contractor 1; the green text shows it was found,
                // and it becomes both payer and receiver.
                okno.Kliknij("buttonSzukajKh_Click");
                Assert.Equal(System.Drawing.Color.Green, okno.Pole<TextBox>("khTextBox").ForeColor);
                okno.Combo("comboBoxMagazyn").SelectedIndex = 1; // SKL
                // Picking EUR makes the document carry the currency and a rate, which is asserted
                // below as 4.265.
                okno.Combo("comboBoxWaluta").SelectedValue = "EUR";
                okno.Pole<DateTimePicker>("dateTimePickerDataWystawienia").Value = new DateTime(2026, 3, 2);
                // The issue and warehouse dates differ so each can be checked. The receive date
                // follows the issue date.
                okno.Pole<DateTimePicker>("dateTimePickerDataMagazynowa").Value = new DateTime(2026, 3, 1);
                okno.Pole<TextBox>("nrDokTextBox").Text = "ZAM/7/2026";
                // With Wycofaj chosen, dok_Status is expected to stay 0.
                okno.Combo("comboBoxSkutekMag").SelectedItem = "Wycofaj";
                okno.Importuj();

                // The year in the number follows the issue date set above, not the clock.
                Zapisano(okno, "FS 1/2026");
                var dok = Dokument(okno);
                Assert.Equal(1L, L(dok["dok_PlatnikId"]));
                Assert.Equal(1L, L(dok["dok_OdbiorcaId"]));
                Assert.Equal(2L, L(dok["dok_MagId"]));
                Assert.Equal("EUR", dok["dok_Waluta"]);
                Assert.Equal(4.265m, D(dok["dok_WalutaKurs"]));
                Assert.Equal(new DateTime(2026, 3, 2), ((DateTime)dok["dok_DataWyst"]).Date);
                Assert.Equal(new DateTime(2026, 3, 2), ((DateTime)dok["dok_DataOtrzym"]).Date);
                Assert.Equal(new DateTime(2026, 3, 1), ((DateTime)dok["dok_DataMag"]).Date);
                Assert.Equal("ZAM/7/2026", dok["dok_NrPelnyOryg"]);
                Assert.Equal(0L, L(dok["dok_Status"]));
                RaportWszystko(okno, 1, "Wczytano");
            }
        }

        [Fact]
        public void NaglowekZPlikuKontrahentMagazynDataINumerOryginalny()
        {
            // Header values are given only in the first goods row. The second row leaves them
            // blank and still becomes a position.
            string plik = Xlsx("naglowek", W("Symbol", "Ilość", "Kontrahent", "Magazyn", "Data", "Numer"),
                W("KAWA-250", "2", "HURT", "skl", "2026-02-10", "FV/77/2026"), W("HERB-100", "1", "", "", "", ""));
            using (var okno = ImportTests.Importuj(plik, FZ, o =>
            {
                // Adds contractor 2 before the import, so that HURT from the file resolves to id 2
                // instead of the DEMO typed in the window.
                BazaTestu.Sql(o.Baza, "INSERT INTO kh__Kontrahent VALUES (2, 'HURT', 'Hurtownia Druga', NULL)");
                // MapujZaBlokada maps header fields past the package lock that plain Mapuj runs
                // into in the first test.
                o.MapujZaBlokada(2, "Dokument-Kontrahent");
                o.MapujZaBlokada(3, "Dokument-Magazyn");
                o.MapujZaBlokada(4, "Dokument-Data wystawienia");
                o.MapujZaBlokada(5, "Dokument-Numer oryginalny");
            }))
            {
                Zapisano(okno, "FZ 1/2026");
                var dok = Dokument(okno);
                Assert.Equal(2L, L(dok["dok_PlatnikId"]));
                // The value skl, in lower case, still selects warehouse 2, the same one picked as
                // SKL from the combo in the previous test.
                Assert.Equal(2L, L(dok["dok_MagId"]));
                Assert.Equal(new DateTime(2026, 2, 10), ((DateTime)dok["dok_DataWyst"]).Date);
                Assert.Equal("FV/77/2026", dok["dok_NrPelnyOryg"]);
                Assert.Equal(2, Pozycje(okno).Count);
                RaportWszystko(okno, 2, "Wczytano");
            }
        }

        [Fact]
        public void NieznanyKontrahentDajeKomunikatIDokumentJestPokazanyZamiastZapisu()
        {
            // NIKT matches no contractor, so the document is opened for review instead of being
            // saved. No handler saves it, which is why the table stays empty.
            using (var okno = ImportTests.Importuj(Plik(W("KAWA-250", "Kawa", "1", "10", "23")), FZ, kontrahent: "NIKT"))
            {
                Assert.True(okno.Dialogi.Bylo("Nie znaleziono takiego kontrahenta"));
                Assert.True(okno.Dialogi.Bylo("Kontrahent nie został znaleziony, dlatego dokument zostanie wyświetlony przed próbą zapisu."));
                Assert.True(okno.Dialogi.Bylo("Dokument FZ"));
                Assert.Empty(okno.Sql("SELECT * FROM dok__Dokument"));
                // The goods row itself still counts as loaded.
                RaportWszystko(okno, 1, "Wczytano");
            }
        }

        [Fact]
        public void CenyLiczoneOdNettoAlboOdBrutto()
        {
            // Both prices are given, so either mode must keep them. 10.00 × 1.23 = 12.30, and 2
            // units give 24.60 gross.
            string plik = Xlsx("brutto", W("Symbol", "Ilość", "Cena netto", "Cena brutto"), W("KAWA-250", "2", "10,00", "12,30"));
            // Combo index 1 counts from net and index 2 from gross. Only the flag on the document
            // should differ between the two runs.
            foreach (var (indeks, odBrutto) in new[] { (1, false), (2, true) })
                using (var okno = ImportTests.Importuj(plik, "(FS) Faktura sprzedaży", o => o.Combo("comboBoxCenyLiczoneOd").SelectedIndex = indeks))
                {
                    Assert.Equal(odBrutto, Convert.ToBoolean(Dokument(okno)["dok_LiczonyOdBrutto"]));
                    var poz = Pozycje(okno).Single();
                    Assert.Equal(10.00m, D(poz["ob_CenaNetto"]));
                    Assert.Equal(12.30m, D(poz["ob_CenaBrutto"]));
                    Assert.Equal(24.60m, D(poz["ob_WartBrutto"]));
                    RaportWszystko(okno, 1, "Wczytano");
                }
        }

        // ---- 3. Brakujący towar ----

        [Fact]
        public void BrakujacyTowarDodanyAutomatycznieZeStawkaVatIGtuZPliku()
        {
            // NOWY-1 is unknown to the database and brings its own VAT and GTU. KAWA-250 already
            // exists and has no GTU.
            string plik = Xlsx("nowy", W("Symbol", "Nazwa", "Ilość", "Cena netto", "Vat", "GTU"),
                W("NOWY-1", "Słuchawki", "2", "50,00", "8", "GTU_06"), W("KAWA-250", "Kawa", "1", "12,00", "23", ""));
            using (var okno = ImportTests.Importuj(plik, FZ, o => o.Combo("comboBoxGdyBrakTw").SelectedItem = "Dodaj automatycznie"))
            {
                var tw = Towar(okno, "NOWY-1");
                Assert.Equal("Słuchawki", tw["tw_Nazwa"]);
                // VAT 8 maps to id 2 and GTU_06 to code 6. Gross is 50.00 × 1.08 = 54.00.
                Assert.Equal(2L, L(tw["tw_IdVatSp"]));
                Assert.Equal(6L, L(tw["tw_JpkVat"]));
                Assert.Equal(50.00m, D(tw["tw_CenaNetto"]));
                Assert.Equal(54.00m, D(tw["tw_CenaBrutto"]));
                var poz = Pozycje(okno);
                Assert.Equal(new[] { "NOWY-1", "KAWA-250" }, poz.Select(p => p["tw_Symbol"]));
                Assert.Equal(2L, L(poz[0]["ob_VatId"]));
                var raport = okno.Raport();
                // A good created during the import reports both its creation and its load.
                Assert.Equal("Import + Wczytano", raport[0][3]);
                Assert.StartsWith("Wczytano", raport[1][3]);
            }
        }

        [Fact]
        public void DodawanieAutomatyczneBezKolumnyNazwaKonczySieKomunikatem()
        {
            // Without a Nazwa column a new good cannot be named, so the whole import stops and
            // neither the document nor the good is written.
            string plik = Xlsx("bez-nazwy", W("Symbol", "Ilość"), W("NOWY-1", "2"));
            using (var okno = ImportTests.Importuj(plik, FZ, o => o.Combo("comboBoxGdyBrakTw").SelectedItem = "Dodaj automatycznie"))
            {
                Assert.True(okno.Dialogi.Bylo("Nie wybrałeś obowiązkowych pól"));
                Assert.Empty(okno.Sql("SELECT * FROM dok__Dokument"));
                Assert.Empty(okno.Sql("SELECT * FROM tw__Towar WHERE tw_Symbol = 'NOWY-1'"));
            }
        }

        [Fact]
        public void BrakujacyTowarDodanyRecznieWOknieTowaru()
        {
            string plik = Plik(W("NOWY-2", "Ładowarka", "3", "20,00", "23"));
            using (var okno = ImportTests.Importuj(plik, FZ, o =>
            {
                o.Combo("comboBoxGdyBrakTw").SelectedItem = "Dodaj ręcznie";
                // The good's own window is answered by clicking Zapisz; its title carries the
                // missing symbol.
                o.Dialogi.Obsluz = Kliknij("Towar NOWY-2", "Zapisz");
            }))
            {
                Assert.Equal("Ładowarka", Towar(okno, "NOWY-2")["tw_Nazwa"]);
                var poz = Pozycje(okno).Single();
                Assert.Equal("NOWY-2", poz["tw_Symbol"]);
                Assert.Equal(3m, D(poz["ob_Ilosc"]));
                Assert.Equal(20.00m, D(poz["ob_CenaNetto"]));
                RaportWszystko(okno, 1, "Import + Wczytano");
            }
        }

        [Fact]
        public void BrakujacyTowarJakoUslugaJednorazowa()
        {
            string plik = Plik(W("TRANSPORT", "Transport", "1", "40,00", "8"));
            using (var okno = ImportTests.Importuj(plik, FZ, o => o.Combo("comboBoxGdyBrakTw").SelectedItem = "Dodaj jako usługę jednorazową"))
            {
                Zapisano(okno, "FZ 1/" + Rok);
                var poz = Pozycje(okno).Single();
                // A one-off service has no good id. Its name is kept on the position, and nothing
                // is added to tw__Towar.
                Assert.IsType<DBNull>(poz["ob_TowId"]);
                Assert.Equal("Transport", poz["ob_UslJednNazwa"]);
                Assert.Equal(40.00m, D(poz["ob_CenaNetto"]));
                Assert.Equal(2L, L(poz["ob_VatId"]));
                Assert.Empty(okno.Sql("SELECT * FROM tw__Towar WHERE tw_Symbol = 'TRANSPORT'"));
                RaportWszystko(okno, 1, "Import + Wczytano");
            }
        }

        // ---- 4. Kartoteki, ilości, akcyza ----

        [Fact]
        public void AktualizacjaKartotekiZPliku()
        {
            string plik = Xlsx("aktualizuj", W("Symbol", "Nazwa", "Ilość", "Cena netto", "Vat", "GTU"),
                W("KAWA-250", "Kawa ziarnista 250 g", "1", "14,00", "8", "GTU_12"));
            // With the update box ticked, the existing card takes its name, net price, VAT id and
            // GTU code from the file.
            using (var okno = ImportTests.Importuj(plik, FZ, o => o.Pole<CheckBox>("checkBoxAktualizuj").Checked = true))
            {
                var tw = Towar(okno, "KAWA-250");
                Assert.Equal("Kawa ziarnista 250 g", tw["tw_Nazwa"]);
                Assert.Equal(14.00m, D(tw["tw_CenaNetto"]));
                Assert.Equal(2L, L(tw["tw_IdVatSp"]));
                Assert.Equal(12L, L(tw["tw_JpkVat"]));
                Assert.Single(Pozycje(okno));
                RaportWszystko(okno, 1, "Wczytano");
            }
        }

        [Fact]
        public void ZeroweIlosciPominieteAIloscDomyslnaGdyBrakWPliku()
        {
            // KAWA-250 has quantity 0 and HERB-100 an empty quantity.
            string plik = Plik(W("KAWA-250", "Kawa", "0", "10", "23"), W("HERB-100", "Herbata", "", "8", "5"));
            using (var okno = ImportTests.Importuj(plik, FZ, o =>
            {
                // Zero rows are skipped and logged as errors, while an empty quantity falls back
                // to 2.5.
                o.Pole<CheckBox>("checkBoxPomijajZeroweIlosci").Checked = true;
                o.Pole<NumericUpDown>("numericUpDownIlosc").Value = 2.5m;
            }))
            {
                var poz = Pozycje(okno).Single();
                Assert.Equal("HERB-100", poz["tw_Symbol"]);
                Assert.Equal(2.5m, D(poz["ob_Ilosc"]));
                var raport = okno.Raport();
                Assert.Equal(2, raport.Count);
                // The skipped row still appears in the report, with its symbol, a Błąd status and
                // the reason.
                Assert.Equal(new[] { "KAWA-250", "Błąd", "Pominięto - zerowa ilość" }, new[] { raport[0][1], raport[0][3], raport[0][4] });
                Assert.Equal("Wczytano", raport[1][3]);
            }
        }

        [Fact]
        public void IloscDomyslnaGdyPlikNieMaKolumnyIlosci()
        {
            // A file with no quantity column at all also uses the default quantity.
            string plik = Xlsx("bez-ilosci", W("Symbol", "Cena netto"), W("KAWA-250", "10"));
            using (var okno = ImportTests.Importuj(plik, FZ, o => o.Pole<NumericUpDown>("numericUpDownIlosc").Value = 4m))
            {
                Assert.Equal(4m, D(Pozycje(okno).Single()["ob_Ilosc"]));
                RaportWszystko(okno, 1, "Wczytano");
            }
        }

        [Fact]
        public void AkcyzaDoliczonaDoCenyTowaruZAkcyza()
        {
            // Only PIWO-05 gets excise added. Its 3.00 becomes 3.45 per unit, 10 units give 34.50,
            // and KAWA-250 keeps 10.00.
            string plik = Plik(W("PIWO-05", "Piwo", "10", "3,00", "23"), W("KAWA-250", "Kawa", "1", "10,00", "23"));
            using (var okno = ImportTests.Importuj(plik, FZ, o => o.Pole<CheckBox>("checkBoxDoliczajAkcyze").Checked = true))
            {
                var poz = Pozycje(okno);
                Assert.Equal(3.45m, D(poz[0]["ob_CenaNetto"]));
                Assert.Equal(34.50m, D(poz[0]["ob_WartNetto"]));
                Assert.Equal(10.00m, D(poz[1]["ob_CenaNetto"]));
                RaportWszystko(okno, 2, "Wczytano");
            }
        }

        // ---- 5. Kody dostaw i terminy ważności ----

        [Fact]
        public void KodDostawyZapisanyNaPrzyjeciuIRozchodowanyNaWydaniu()
        {
            // The receipt records the delivery code and expiry date on its position.
            string przyjecie = Xlsx("pz", W("Symbol", "Ilość", "Cena netto", "Kod Dostawy", "Termin ważności"),
                W("KAWA-250", "10", "10", "DST-1", "2027-01-31"));
            string baza;
            using (var pz = ImportTests.Importuj(przyjecie, "(PZ) Przyjęcie zewnętrzne"))
            {
                // The database is kept so that the issue can draw on this receipt.
                baza = pz.Baza;
                var poz = Pozycje(pz).Single();
                Assert.Equal("DST-1", poz["ob_KodDostawy"]);
                Assert.Equal(new DateTime(2027, 1, 31), ((DateTime)poz["ob_Termin"]).Date);
                RaportWszystko(pz, 1, "Wczytano");
            }
            // Two issue rows: DST-1 was received with 10 units, while DST-9 exists nowhere.
            string wydanie = Xlsx("wz", W("Symbol", "Ilość", "Kod Dostawy"), W("KAWA-250", "4", "DST-1"), W("KAWA-250", "1", "DST-9"));
            using (var wz = ImportTests.Importuj(wydanie, "(WZ) Wydanie zewnętrzne", baza: baza))
            {
                Zapisano(wz, "WZ 1/" + Rok);
                var poz = wz.Sql("SELECT p.* FROM dok_Pozycja p JOIN dok__Dokument d ON d.dok_Id = p.ob_DokHanId WHERE d.dok_Typ = 'WZ' ORDER BY p.ob_Lp");
                // The receipt is document 1 in this database, and its DST-1 position is the
                // delivery the issue must point to.
                long dostawa = L(wz.Sql("SELECT ob_Id FROM dok_Pozycja WHERE ob_KodDostawy = 'DST-1' AND ob_DokHanId = 1").Single()["ob_Id"]);
                Assert.Equal(dostawa, L(poz[0]["ob_DostawaId"]));
                // The allotted quantity equals the 4 units issued.
                Assert.Equal(4m, D(poz[0]["ob_IloscDysp"]));
                Assert.Equal("DST-1", poz[0]["ob_KodDostawy"]);
                Assert.Equal(2, poz.Count);
                // DST-9 still becomes a position, but with no delivery link. Its status stays
                // Wczytano and the reason goes into the message column.
                Assert.IsType<DBNull>(poz[1]["ob_DostawaId"]);
                var raport = wz.Raport();
                Assert.All(raport, r => Assert.Equal("Wczytano", r[3]));
                Assert.Contains("Nie znaleziono dostępnej dyspozycji o kodzie dostawy: DST-9", raport[1][4]);
            }
        }

        // ---- 6. Inwentaryzacja ----

        [Fact]
        public void InwentaryzacjaZapisujeStanyFaktyczne()
        {
            // HERB-100 has no price and no code, yet its position is still written with quantity
            // 3.
            string plik = Xlsx("iw", W("Symbol", "Ilość", "Cena netto", "Kod Dostawy"), W("KAWA-250", "7", "11,00", "INW-1"), W("HERB-100", "3", "", ""));
            using (var okno = ImportTests.Importuj(plik, "(IW) Inwentaryzacja", o =>
                o.Pole<DateTimePicker>("dateTimePickerDataWystawienia").Value = new DateTime(2026, 4, 30)))
            {
                Zapisano(okno, "IW 1/2026");
                var dok = Dokument(okno);
                Assert.Equal("IW", dok["dok_Typ"]);
                Assert.Equal(new DateTime(2026, 4, 30), ((DateTime)dok["dok_DataWyst"]).Date);
                var poz = Pozycje(okno);
                Assert.Equal(new[] { 7m, 3m }, poz.Select(p => D(p["ob_Ilosc"])));
                Assert.Equal(11.00m, D(poz[0]["ob_CenaNetto"]));
                Assert.Equal("INW-1", poz[0]["ob_KodDostawy"]);
                RaportWszystko(okno, 2, "Wczytano");
            }
        }

        // ---- 7. Uzupełnienie istniejącego dokumentu ----

        [Fact]
        public void UzupelnijIstniejacyDodajePozycjeDoWybranegoDokumentu()
        {
            string baza;
            // The first import creates FZ 1 holding KAWA-250, 2 × 10 = 20 net.
            using (var pierwszy = ImportTests.Importuj(Plik(W("KAWA-250", "Kawa", "2", "10", "23")), FZ))
                baza = pierwszy.Baza;
            // A custom-field row for object 1, field 1; it is checked afterwards to show that
            // completing the document keeps it.
            BazaTestu.Sql(baza, "INSERT INTO pw_Dane VALUES (1, 1, 'ZAM-9')");
            using (var okno = ImportTests.Importuj(Plik(W("HERB-100", "Herbata", "3", "8", "5"), W("CUKIER-1", "Cukier", "1", "4", "5")), FZ, o =>
            {
                // The mode handler is detached while the radio is switched, so the switch does not
                // run it. Reattaching it leaves the window wired as before.
                var tryb = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), o.W, "radioButtonTryb_CheckedChanged");
                var uzupelnij = o.Pole<RadioButton>("radioButtonTrybUzupelnij");
                var nowy = o.Pole<RadioButton>("radioButtonTrybNowyDok");
                uzupelnij.CheckedChanged -= tryb;
                nowy.CheckedChanged -= tryb;
                uzupelnij.Checked = true;
                uzupelnij.CheckedChanged += tryb;
                nowy.CheckedChanged += tryb;
                // The document picker is answered by choosing its first entry, the FZ from the
                // first import.
                o.Dialogi.Obsluz = f =>
                {
                    if (f.Text != "Dokumenty") return false;
                    Dialogi.Kontrolki(f).OfType<ListBox>().Single().SelectedIndex = 0;
                    return Dialogi.KliknijPrzycisk(f, "Wybierz");
                };
            }, baza: baza))
            {
                Zapisano(okno, "FZ 1/" + Rok);
                // There is still only one document, because the rows were appended rather than
                // starting a new invoice.
                Assert.Single(okno.Sql("SELECT * FROM dok__Dokument"));
                Assert.Equal(new[] { "KAWA-250", "HERB-100", "CUKIER-1" }, Pozycje(okno).Select(p => p["tw_Symbol"]));
                // 20 + 3 × 8 + 1 × 4 = 48.00 net.
                Assert.Equal(48.00m, D(Dokument(okno)["dok_WartNetto"]));
                Assert.Equal("ZAM-9", okno.Sql("SELECT * FROM pw_Dane WHERE pwd_IdObiektu = 1 AND pwd_IdPola = 1").Single()["pwd_Wartosc"]);
                // Only the two new rows appear in this report.
                RaportWszystko(okno, 2, "Wczytano");
            }
        }

        // ---- 8. Wyświetl przed zapisaniem, Przygotuj dokument ----

        [Fact]
        public void WyswietlPrzedZapisaniemZapisujeZOknaDokumentu()
        {
            using (var okno = ImportTests.Importuj(Plik(W("KAWA-250", "Kawa", "2", "10", "23")), FZ, o =>
            {
                // The contractor is resolved first to avoid the unknown-contractor path. The
                // document window that then opens is saved by clicking Zapisz.
                o.Kliknij("buttonSzukajKh_Click");
                o.Pole<CheckBox>("checkBoxWyswietlPrzedZapisem").Checked = true;
                o.Dialogi.Obsluz = Kliknij("Dokument FZ", "Zapisz");
            }))
            {
                var dok = Dokument(okno);
                Assert.Equal("FZ 1/" + Rok, dok["dok_NrPelny"]);
                Assert.Equal(1L, L(dok["dok_PlatnikId"]));
                Assert.Single(Pozycje(okno));
                RaportWszystko(okno, 1, "Wczytano");
            }
        }

        [Fact]
        public void PrzygotowanyDokumentJestWypelnianyImportem()
        {
            using (var okno = ImportTests.Importuj(Plik(W("KAWA-250", "Kawa", "2", "10", "23")), "(PZ) Przyjęcie zewnętrzne", o =>
            {
                // Preparing opens the document window and keeps the document object, which the
                // import then fills.
                o.Kliknij("buttonPrzygotuj_Click");
                Assert.True(o.Dialogi.Bylo("Dokument PZ"));
                Assert.NotNull(o.Pole<InsERT.SuDokument>("przygotowanyDokument"));
            }))
            {
                Zapisano(okno, "PZ 1/" + Rok);
                var dok = Dokument(okno);
                Assert.Equal("PZ", dok["dok_Typ"]);
                Assert.Equal(1L, L(dok["dok_PlatnikId"]));
                Assert.Single(Pozycje(okno));
                // Once saved, the prepared document is released.
                Assert.Null(okno.Pole<InsERT.SuDokument>("przygotowanyDokument"));
                RaportWszystko(okno, 1, "Wczytano");
            }
        }

        [Fact]
        public void PrzygotujDlaInwentaryzacjiKonczySieSamymKomunikatem()
        {
            using (var okno = new Okno())
            {
                okno.Combo("comboBoxTypDokumentu").SelectedItem = "(IW) Inwentaryzacja";
                // Inventory has no preparation, so only the refusal is shown, with no generic
                // error and no kept document.
                okno.Kliknij("buttonPrzygotuj_Click");
                Assert.True(okno.Dialogi.Bylo("Funkcja niedostępna dla tego typu dokumentu"));
                Assert.False(okno.Dialogi.Bylo("Wystąpił błąd"), string.Join(" | ", okno.Dialogi.Teksty));
                Assert.Null(okno.Pole<InsERT.SuDokument>("przygotowanyDokument"));
            }
        }
    }
}
