/*
 * Holds the basic import tests plus helpers that the other test classes import statically.
 * Importuj fixes the order a run needs: create the window, optionally on an existing database, and
 * load the file so the mapping grid exists. It then picks the type and contractor, lets the test
 * adjust options, and imports. Plik prepends the standard five-column header that the window maps
 * one to one. Pozycje lists positions with their good's symbol, in document and line order.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Subiekt_excel_import.Tests.Pliki;

namespace Subiekt_excel_import.Tests
{
    public class ImportTests
    {
        /// <summary>
        /// Each header equals a field name, so the default mapping comes out identical to this
        /// array.
        /// </summary>
        internal static readonly string[] Naglowek = { "Symbol", "Nazwa", "Ilość", "Cena netto", "Vat" };
        /// <summary>
        /// Document numbers end with the current year unless a test sets the issue date.
        /// </summary>
        internal static string Rok => DateTime.Now.Year.ToString();

        /// <summary>Wczytuje plik, ustawia typ dokumentu i kontrahenta, resztę ustawień robi test, potem „Importuj”.</summary>
        internal static Okno Importuj(string plik, string typ, Action<Okno> ustaw = null, string kontrahent = "DEMO", string baza = null)
        {
            var okno = new Okno(baza: baza);
            okno.Wczytaj(plik);
            okno.Combo("comboBoxTypDokumentu").SelectedItem = typ;
            okno.Pole<TextBox>("khTextBox").Text = kontrahent;
            // Runs after loading and after the type choice, so a callback can remap columns or
            // change options that depend on them.
            ustaw?.Invoke(okno);
            okno.Importuj();
            return okno;
        }

        internal static string Plik(params string[][] wiersze) => Xlsx("plik", new[] { Naglowek }.Concat(wiersze).ToArray());

        internal static System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>> Pozycje(Okno okno) =>
            okno.Sql("SELECT t.tw_Symbol, p.* FROM dok_Pozycja p LEFT JOIN tw__Towar t ON t.tw_Id = p.ob_TowId ORDER BY p.ob_DokHanId, p.ob_Lp");

        internal static decimal D(object o) => Convert.ToDecimal(o);

        [Fact]
        public void FakturaZakupuPieciuWierszyJestZapisanaZPozycjami()
        {
            // BUT-05 carries zw, which is expected to map to VAT id 5.
            string plik = Plik(
                W("KAWA-250", "Kawa", "2", "12,00", "23"),
                W("HERB-100", "Herbata", "3", "8,50", "5"),
                W("CUKIER-1", "Cukier", "10", "4,10", "5"),
                W("PIWO-05", "Piwo", "24", "3,00", "23"),
                W("BUT-05", "Butelka", "24", "0,50", "zw"));
            using (var okno = new Okno())
            {
                okno.Wczytaj(plik);
                Assert.Equal(Naglowek, okno.Mapowanie());
                okno.Combo("comboBoxTypDokumentu").SelectedItem = "(FZ) Faktura zakupu";
                okno.Pole<TextBox>("khTextBox").Text = "DEMO";
                okno.Importuj();

                Assert.True(okno.Dialogi.Bylo("Jego numer, to: FZ 1/" + Rok), string.Join(" | ", okno.Dialogi.Teksty));
                var dok = okno.Sql("SELECT * FROM dok__Dokument").Single();
                Assert.Equal("FZ", dok["dok_Typ"]);
                Assert.Equal(1L, Convert.ToInt64(dok["dok_PlatnikId"]));
                var poz = Pozycje(okno);
                Assert.Equal(new[] { "KAWA-250", "HERB-100", "CUKIER-1", "PIWO-05", "BUT-05" }, poz.Select(p => p["tw_Symbol"]));
                Assert.Equal(2m, D(poz[0]["ob_Ilosc"]));
                Assert.Equal(12.00m, D(poz[0]["ob_CenaNetto"]));
                // 2 × 12.00 = 24.00 net, and × 1.23 = 29.52 gross. HERB-100 gives 3 × 8.50 =
                // 25.50, and × 1.05 = 26.775, rounded to 26.78.
                Assert.Equal(24.00m, D(poz[0]["ob_WartNetto"]));
                Assert.Equal(29.52m, D(poz[0]["ob_WartBrutto"]));
                Assert.Equal(3L, Convert.ToInt64(poz[1]["ob_VatId"]));
                Assert.Equal(26.78m, D(poz[1]["ob_WartBrutto"]));
                Assert.Equal(5L, Convert.ToInt64(poz[4]["ob_VatId"]));
                Assert.All(okno.Raport(), r => Assert.Equal("Wczytano", r[3]));
            }
        }

        [Fact]
        public void NieznanySymbolJestWierszemBleduAResztaSieZapisuje()
        {
            using (var okno = Importuj(Plik(W("KAWA-250", "Kawa", "1", "10", "23"), W("NIE-MA", "Brak", "1", "5", "23")), "(FZ) Faktura zakupu",
                o => o.Combo("comboBoxGdyBrakTw").SelectedIndex = 0))
            {
                var raport = okno.Raport();
                Assert.Equal("Błąd", raport[1][3]);
                Assert.Contains("Brak takiego towar", raport[1][4]);
                Assert.Single(Pozycje(okno));
            }
        }

        [Fact]
        public void DemoImportujeNajwyzejPiecWierszy()
        {
            // Seven rows, imported as demo: only five become positions and report rows.
            string plik = Plik(Enumerable.Range(1, 7).Select(i => W("KAWA-250", "Kawa", i.ToString(), "10", "23")).ToArray());
            using (var okno = Importuj(plik, "(FZ) Faktura zakupu"))
            {
                Assert.Equal(5, Pozycje(okno).Count);
                Assert.Equal(5, okno.Raport().Count);
            }
        }

        [Theory]
        [InlineData("Symbol u dostawcy", "DH-200")]
        [InlineData("Nazwa", "Herbata czarna 100 torebek")]
        [InlineData("Kod Kreskowy", "5901234123464")]
        [InlineData("PLU", "102")]
        [InlineData("PW1", "HERBATA")]
        [InlineData("PW2", "ARABICA")]
        [InlineData("PW3", "BRAZYLIA")]
        [InlineData("PW4", "PALARNIA-A")]
        [InlineData("PW5", "STREFA-1")]
        [InlineData("PW6", "REGAŁ-1")]
        [InlineData("PW7", "PROMOCJA")]
        [InlineData("PW8", "SEZON-2026")]
        [InlineData("PW dowolne", "BRAZYLIA")]
        public void TowarJestRozpoznawanyWgKazdegoKlucza(string klucz, string wartosc)
        {
            // The key column is headed with the key's own name, so the default mapping picks it,
            // as the first assert checks.
            using (var okno = Importuj(Xlsx("klucz", W(klucz, "Ilość"), W(wartosc, "2")), "(FZ) Faktura zakupu",
                o => o.Combo("comboBoxRozpoznajTw").SelectedItem = klucz))
            {
                Assert.Equal(klucz, okno.Mapowanie()[0]);
                var poz = Pozycje(okno).Single();
                // PW1 value HERBATA finds HERB-100, and every other PW key, including PW dowolne,
                // finds KAWA-250. The non-PW keys find HERB-100.
                Assert.Equal(klucz.StartsWith("PW") && klucz != "PW1" ? "KAWA-250" : "HERB-100", poz["tw_Symbol"]);
                Assert.Equal(2m, D(poz["ob_Ilosc"]));
            }
        }

        [Fact]
        public void DwaTowaryOJednymKluczuDajaWierszBledu()
        {
            // WSPOLNY-1 matches two goods by supplier symbol and is rejected with the count.
            // DH-200 is unique and becomes the only position.
            using (var okno = Importuj(Xlsx("dwa", W("Symbol u dostawcy", "Ilość"), W("WSPOLNY-1", "1"), W("DH-200", "1")), "(FZ) Faktura zakupu",
                o => o.Combo("comboBoxRozpoznajTw").SelectedItem = "Symbol u dostawcy"))
            {
                var raport = okno.Raport();
                Assert.Equal("Błąd", raport[0][3]);
                Assert.Contains("Istnieje kilka towarów (2)", raport[0][4]);
                Assert.Equal("HERB-100", Pozycje(okno).Single()["tw_Symbol"]);
            }
        }
    }
}
