/*
 * Drives the import window through the Okno test wrapper to check CSV loading. Each test writes a
 * file with Csv, loads it with okno.Wczytaj, and answers or records modal dialogs through
 * okno.Dialogi.Obsluz. It then reads back the grid of source columns (dataGridView1), the chosen
 * targets (Mapowanie) and the DataTable dTable. The cases cover a semicolon file with a header and
 * a quoted field, a comma file without a header, cancelling the CSV settings dialog, saving and
 * reopening a column-mapping schema, and a header-only file.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Subiekt_excel_import.Tests
{
    public class CsvTests
    {
        /// <summary>
        /// Semicolon-separated with a header row and two data rows. The second field of the first
        /// row is quoted because it contains the separator itself. Prices use a decimal comma, and
        /// the non-ASCII letters are compared verbatim, so a wrong decoding of the file fails the
        /// first test.
        /// </summary>
        private const string ZNaglowkiem =
            "Indeks;Nazwa towaru;Ilość;Cena netto\r\n" +
            "KAWA-250;\"Kawa; ziarnista żółta\";2;12,00\r\n" +
            "HERB-100;Herbata;3;8,50\r\n";

        /// <summary>Plik CSV w UTF-8 z BOM (tak zapisuje Excel „CSV UTF-8”).</summary>
        private static string Csv(string nazwa, string tresc)
        {
            string plik = Srodowisko.Plik(nazwa);
            File.WriteAllText(plik, tresc, new UTF8Encoding(true));
            return plik;
        }

        /// <summary>
        /// Takes the first cell of each grid row. The tests expect header names here, so the grid
        /// lists the source columns one per row. A null cell gives null, not an empty string.
        /// </summary>
        private static List<string> Kolumny(Okno okno) => okno.Pole<DataGridView>("dataGridView1").Rows.Cast<DataGridViewRow>()
            .Select(r => r.Cells[0].Value?.ToString()).ToList();

        /// <summary>Treści okien komunikatów (MessageBox), bez innych okien modalnych.</summary>
        private static List<string> Komunikaty(Okno okno)
        {
            var komunikaty = new List<string>();
            // Records only MessageBoxForm texts, matched by type name, and returns false for every
            // form. The list fills while dialogs appear, so Komunikaty must be called before
            // Wczytaj, as the header-only test does.
            okno.Dialogi.Obsluz = f =>
            {
                if (f.GetType().Name == "MessageBoxForm") komunikaty.Add(Dialogi.Tekst(f));
                return false;
            };
            return komunikaty;
        }

        [Fact]
        public void CsvZNaglowkiemIPolemWCudzyslowieSieWczytuje()
        {
            using (var okno = new Okno())
            {
                // No handler is set, so the CSV settings dialog keeps its own settings; the
                // asserts below need those to split on ';' and take the first row as the header.
                okno.Wczytaj(Csv("towary.csv", ZNaglowkiem));

                Assert.True(okno.Dialogi.Bylo("Ustawienia pliku CSV"));
                Assert.True(okno.Dialogi.Bylo("Otwarto plik pomyślnie"));
                Assert.Equal(new[] { "Indeks", "Nazwa towaru", "Ilość", "Cena netto" }, Kolumny(okno));
                // Targets are chosen from the header names, for example "Indeks" gives "Symbol"
                // and "Nazwa towaru" gives "Nazwa".
                Assert.Equal(new[] { "Symbol", "Nazwa", "Ilość", "Cena netto" }, okno.Mapowanie());
                DataTable dane = okno.Pole<DataTable>("dTable");
                Assert.Equal(2, dane.Rows.Count);
                Assert.Equal("Kawa; ziarnista żółta", dane.Rows[0]["Nazwa towaru"]);
                // The price stays the text "12,00" in dTable; no number conversion happens at load
                // time.
                Assert.Equal("12,00", dane.Rows[0]["Cena netto"]);
                Assert.Equal("HERB-100", dane.Rows[1]["Indeks"]);
            }
        }

        [Fact]
        public void CsvZPrzecinkiemBezNaglowkaMaSameWierszeDanych()
        {
            string plik = Csv("bez-naglowka.csv",
                "KAWA-250,\"Kawa, ziarnista żółta\",2,\"12,00\"\r\n" +
                "HERB-100,Herbata,3,\"8,50\"\r\n");
            using (var okno = new Okno())
            {
                okno.Dialogi.Obsluz = f =>
                {
                    // Other forms are left to the default handling. comboBoxSeparator is reached
                    // through Odbicie, while checkBoxPierwszyJakoNaglowek is read directly as a
                    // field.
                    if (!(f is CsvSettingsForm csv)) return false;
                    Odbicie.Pole<ComboBox>(csv, "comboBoxSeparator").Text = ",";
                    csv.checkBoxPierwszyJakoNaglowek.Checked = false;
                    return Dialogi.KliknijPrzycisk(csv, "OK");
                };
                okno.Wczytaj(plik);

                // With no header row, the columns get the names Column1 to Column4, and the first
                // file row becomes data.
                Assert.Equal(new[] { "Column1", "Column2", "Column3", "Column4" }, Kolumny(okno));
                DataTable dane = okno.Pole<DataTable>("dTable");
                Assert.Equal(2, dane.Rows.Count);
                // With ',' as separator, the quoted "12,00" and "Kawa, ziarnista żółta" each
                // remain one field, and every value comes back as a string.
                Assert.Equal(new object[] { "KAWA-250", "Kawa, ziarnista żółta", "2", "12,00" }, dane.Rows[0].ItemArray);
                Assert.Equal("8,50", dane.Rows[1]["Column4"]);
            }
        }

        [Fact]
        public void AnulowanieOknaCsvNiczegoNieWczytuje()
        {
            using (var okno = new Okno())
            {
                // Clicking Anuluj must leave the grid and dTable with no columns, and the success
                // message must not appear.
                okno.Dialogi.Obsluz = f => f is CsvSettingsForm && Dialogi.KliknijPrzycisk(f, "Anuluj");
                okno.Wczytaj(Csv("anuluj.csv", ZNaglowkiem));

                Assert.Empty(Kolumny(okno));
                Assert.Empty(okno.Pole<DataTable>("dTable").Columns);
                Assert.False(okno.Dialogi.Bylo("Otwarto plik pomyślnie"));
            }
        }

        [Fact]
        public void SchematZapisanyIOtwartyPrzywracaCeleKolumn()
        {
            string schemat = Srodowisko.Plik("schemat.impsch");
            using (var okno = new Okno())
            {
                // Saving a schema before any file is loaded gives a message and writes no file.
                okno.Kliknij("buttonZapiszSchemat_Click");
                Assert.True(okno.Dialogi.Bylo("Musisz najpierw wczytać plik z danymi"));
                Assert.False(File.Exists(schemat));

                okno.Wczytaj(Csv("schemat.csv", ZNaglowkiem));
                okno.Mapuj(0, "Symbol u dostawcy");
                okno.Mapuj(1, "Opis pozycji");
                okno.Mapuj(3, "Cena brutto");
                var cele = okno.Mapowanie();
                // This handler stays set, so the same path is chosen in both the save dialog and
                // the open dialog below.
                okno.Dialogi.Obsluz = f => Dialogi.WybierzPlik(f, schemat);

                okno.Kliknij("buttonZapiszSchemat_Click");
                // The schema is the target names, each quoted, joined by ';' in column order.
                // Column 2 was not remapped, so it keeps its automatic target "Ilość".
                Assert.Equal("\"Symbol u dostawcy\";\"Opis pozycji\";\"Ilość\";\"Cena brutto\"", File.ReadAllText(schemat));
                okno.Kliknij("buttonWyczysc_Click");
                // buttonWyczysc resets every target to "---", so the restore checked below comes
                // from the file.
                Assert.All(okno.Mapowanie(), c => Assert.Equal("---", c));
                okno.Kliknij("buttonOtworzSchemat_Click");

                Assert.True(okno.Dialogi.Bylo("Wczytano schemat"));
                Assert.Equal(cele, okno.Mapowanie());
            }
        }

        [Fact]
        public void CsvZSamymNaglowkiemWczytujeKolumnyBezWierszy()
        {
            using (var okno = new Okno())
            {
                var komunikaty = Komunikaty(okno);
                okno.Wczytaj(Csv("naglowek.csv", "Symbol;Nazwa;Ilość\r\n"));

                // A file with only a header gives exactly one message box, the success one, and no
                // error about missing rows.
                Assert.Single(komunikaty);
                Assert.Contains("Otwarto plik pomyślnie", komunikaty[0]);
                Assert.Equal(new[] { "Symbol", "Nazwa", "Ilość" }, Kolumny(okno));
                Assert.Empty(okno.Pole<DataTable>("dTable").Rows);
            }
        }
    }
}
