using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using InsERT;
using Subiekt_excel_import.ObiektySGT;
using Subiekt_excel_import.Profile;
using Xunit;
using static Subiekt_excel_import.Tests.Pliki;

namespace Subiekt_excel_import.Tests
{
    /// <summary>Nagłówek dokumentu i pola własne (pakiet All Inclusive). Zastępnik licencji zawsze odmawia, więc testy
    /// zaczynają za sprawdzeniem licencji w UstawNaglowekDokumentu: wywołują kod programu, który stoi za nim.</summary>
    public class NaglowekTests
    {
        /// <summary>
        /// Must match the document type entry in the combo box word for word.
        /// </summary>
        private const string FZ = "(FZ) Faktura zakupu";

        /// <summary>Raport jak w importuj i nowy dokument z UtworzDokument programu: kontrahent DEMO, jedna pozycja, waluta.</summary>
        private static SuDokument NowyDokument(Okno okno, string typ, string waluta)
        {
            // Raport reads rows from checkForm, so it has to exist before the program writes into
            // it.
            okno.W.checkForm = okno.W.checkForm ?? new CheckListForm();
            okno.Combo("comboBoxTypDokumentu").SelectedItem = typ;
            // The document comes back through an out/ref parameter, which reflection writes into
            // this array element.
            var argumenty = new object[] { null };
            okno.Wywolaj("UtworzDokument", argumenty);
            var dok = (SuDokument)argumenty[0];
            dok.KontrahentId = 1;
            dok.WalutaSymbol = waluta;
            dok.Pozycje.Dodaj("KAWA-250");
            return dok;
        }

        /// <summary>Treść UstawNaglowekDokumentu za sprawdzeniem licencji All Inclusive.</summary>
        private static void UstawNaglowekZaBlokada(Okno okno, SuDokument dok, NaglowekDokumentu n, string waluta)
        {
            // The setter goes in as a delegate, so the program decides whether the value is
            // applied or only reported.
            okno.Wywolaj("UstawAtrybutNaglowka", "Tytuł", n.Tytul, (Action)(() => dok.Tytul = n.Tytul));
            okno.Wywolaj("UstawAtrybutNaglowka", "Podtytuł", n.Podtytul, (Action)(() => dok.Podtytul = n.Podtytul));
            okno.Wywolaj("UstawAtrybutNaglowka", "Uwagi", n.Uwagi, (Action)(() => dok.Uwagi = n.Uwagi));
            okno.Wywolaj("UstawAtrybutNaglowka", "Odebrał", n.Odebral, (Action)(() => dok.Odebral = n.Odebral));
            okno.Wywolaj("UstawKategorie", dok, n.Kategoria);
            // The document currency goes in as well, so a rate given for a PLN document can be
            // skipped.
            okno.Wywolaj("UstawKursWaluty", dok, n.KursWaluty, waluta);
            okno.Wywolaj("UstawPolaWlasneDokumentu", dok, n.PolaWlasne);
        }

        /// <summary>
        /// Keeps only report rows whose Nazwa column is "Dokument", the rows about header elements.
        /// </summary>
        private static List<string[]> WierszeDokumentu(Okno okno) => okno.Raport().Where(r => r[2] == "Dokument").ToList();

        [Fact]
        public void NaglowekIPolaWlasneTrafiajaDoZapisanegoDokumentu()
        {
            using (var okno = new Okno())
            {
                SuDokument dok = NowyDokument(okno, FZ, "EUR");
                // The category is given in lower case and the rate with a decimal comma; both must
                // still match: category 1, rate 4.3012.
                var n = new NaglowekDokumentu { Tytul = "Dostawa kawy", Uwagi = "Paleta nr 3", Kategoria = "zakup towarów handlowych", KursWaluty = "4,3012" };
                n.UstawPoleWlasne("Numer zamówienia", "ZAM/2026/15");
                // The dictionary entry is "Odbiór osobisty", so item matching ignores case.
                n.UstawPoleWlasne("Sposób dostawy", "odbiór osobisty");

                UstawNaglowekZaBlokada(okno, dok, n, "EUR");
                dok.Zapisz();

                // No report rows at all: every header element was applied.
                Assert.Empty(okno.Raport());
                var d = okno.Sql("SELECT * FROM dok__Dokument").Single();
                Assert.Equal("Dostawa kawy", d["dok_Tytul"]);
                Assert.Equal("Paleta nr 3", d["dok_Uwagi"]);
                Assert.Equal(1L, Convert.ToInt64(d["dok_KatId"]));
                Assert.Equal("EUR", d["dok_Waluta"]);
                Assert.Equal(4.3012m, Convert.ToDecimal(d["dok_WalutaKurs"]));
                var pola = okno.Sql("SELECT pwd_IdPola, pwd_Wartosc FROM pw_Dane ORDER BY pwd_IdPola");
                // Field ids 1 and 3 in order: the text field holds the typed value, and the
                // dictionary field holds the item position.
                Assert.Equal(new[] { 1L, 3L }, pola.Select(p => Convert.ToInt64(p["pwd_IdPola"])));
                Assert.Equal("ZAM/2026/15", pola[0]["pwd_Wartosc"]);
                Assert.Equal(2L, Convert.ToInt64(pola[1]["pwd_Wartosc"]));   // „Odbiór osobisty” = pozycja 2 słownika
            }
        }

        [Theory]
        [InlineData("Kategoria", "Hurt zagraniczny", "EUR", "Nie znaleziono kategorii „Hurt zagraniczny”", null)]
        [InlineData("Kurs", "abc", "EUR", "Nieprawidłowy kurs waluty w pliku/profilu: „abc” — pobrano kurs wg parametrów", "4.2650")]
        [InlineData("Kurs", "4,30", "PLN", "Kurs waluty „4,30” pominięty — dokument jest w PLN", "1")]
        [InlineData("Liczba palet", "dużo", "EUR", "Pole własne „Liczba palet” (liczba): „dużo” nie jest liczbą całkowitą", null)]
        [InlineData("Numer zamówienia", "ZAMÓWIENIE/2026/00015", "EUR", "tekst ma 21 znaków, pole przyjmuje najwyżej 20", null)]
        [InlineData("Sposób dostawy", "Gołębie", "EUR", "nie znaleziono pozycji „Gołębie” w słowniku tego pola", null)]
        [InlineData("Handlowiec", "Jan Kowalski", "EUR", "Pole własne „Handlowiec” nie jest zdefiniowane dla dokumentu FZ", null)]
        public void BlednyElementNaglowkaDajeJedenWierszRaportuADokumentSieZapisuje(string element, string wartosc, string waluta, string opis, string kurs)
        {
            using (var okno = new Okno())
            {
                SuDokument dok = NowyDokument(okno, FZ, waluta);
                var n = new NaglowekDokumentu { Tytul = "Dostawa" };
                if (element == "Kategoria") n.Kategoria = wartosc;
                else if (element == "Kurs") n.KursWaluty = wartosc;
                else n.UstawPoleWlasne(element, wartosc);

                UstawNaglowekZaBlokada(okno, dok, n, waluta);
                dok.Zapisz();

                var wiersz = Assert.Single(WierszeDokumentu(okno));
                Assert.Equal("Błąd", wiersz[3]);
                Assert.Contains(opis, wiersz[4]);
                var d = okno.Sql("SELECT * FROM dok__Dokument").Single();
                Assert.Equal("Dostawa", d["dok_Tytul"]);
                // No case sets a valid category, so it stays NULL.
                Assert.Equal(DBNull.Value, d["dok_KatId"]);
                // A rejected custom field leaves no pw_Dane row.
                Assert.Empty(okno.Sql("SELECT * FROM pw_Dane"));
                // Only the rate cases give a kurs: a bad rate falls back to the rate from
                // settings, and a PLN document always gets 1.
                if (kurs != null)
                    Assert.Equal(decimal.Parse(kurs, System.Globalization.CultureInfo.InvariantCulture), Convert.ToDecimal(d["dok_WalutaKurs"]));
            }
        }

        [Fact]
        public void NumerKSeFDostajeTylkoFakturaZakupu()
        {
            using (var okno = new Okno())
            {
                SuDokument fz = NowyDokument(okno, FZ, "PLN");
                // Surrounding spaces are trimmed before the number is stored.
                okno.Wywolaj("PrzypiszNumerKSeFDokumentu", fz, " 5260250995-20260115-0A1B2C-3D ", "z pliku");
                fz.Zapisz();
                SuDokument fs = NowyDokument(okno, "(FS) Faktura sprzedaży", "PLN");
                okno.Wywolaj("PrzypiszNumerKSeFDokumentu", fs, "5260250995-20260115-0A1B2C-3D", "z pola na oknie");
                fs.Zapisz();

                var d = okno.Sql("SELECT dok_Typ, dok_NrKSeF, dok_DataKSeF, dok_DataWyst FROM dok__Dokument ORDER BY dok_Id");
                Assert.Equal("5260250995-20260115-0A1B2C-3D", d[0]["dok_NrKSeF"]);
                // The KSeF date is taken from the issue date.
                Assert.Equal(d[0]["dok_DataWyst"], d[0]["dok_DataKSeF"]);
                Assert.Equal("FS", d[1]["dok_Typ"]);
                Assert.Equal("", d[1]["dok_NrKSeF"]);
                // Only the FS document produces a row; the trimmed FZ number is accepted without
                // one.
                var wiersz = Assert.Single(WierszeDokumentu(okno));
                Assert.Contains("Numer KSeF „5260250995-20260115-0A1B2C-3D” z pola na oknie pominięty", wiersz[4]);
            }
        }

        [Fact]
        public void KolumnyDokumentZPierwszegoWierszaPlikuZastepujaNaglowekOkna()
        {
            using (var okno = new Okno())
            {
                // Only the first data row feeds the header; the second row's values must not
                // appear.
                okno.Wczytaj(Xlsx("naglowek",
                    W("Symbol", "Ilość", "Tytuł", "Uwagi", "Zamówienie"),
                    W("KAWA-250", "1", "Dostawa z pliku", "", "ZAM-PLIK"),
                    W("HERB-100", "2", "Drugi wiersz", "Uwagi z drugiego wiersza", "ZAM-2")));
                okno.MapujZaBlokada(2, "Dokument-Tytuł");
                okno.MapujZaBlokada(3, "Dokument-Uwagi");
                okno.MapujZaBlokada(4, "Dokument-Pole własne: Numer zamówienia");
                var zOkna = new NaglowekDokumentu { Tytul = "Z okna", Uwagi = "Uwagi z okna" };
                // The lower-case key must be replaced by the file column "Numer zamówienia",
                // leaving one field, so names compare case-insensitively.
                zOkna.UstawPoleWlasne("numer zamówienia", "ZAM-OKNO");
                Odbicie.UstawPole(okno.W, "naglowek", zOkna);

                var n = (NaglowekDokumentu)okno.Wywolaj("NaglowekZPlikuIProfilu");

                Assert.Equal("Dostawa z pliku", n.Tytul);
                Assert.Equal("Uwagi z okna", n.Uwagi);       // pusta komórka nie zastępuje wartości z okna
                Assert.Equal("ZAM-PLIK", Assert.Single(n.PolaWlasne).Wartosc);
                // The window's header is not changed; the merge returns a separate object.
                Assert.Equal("Z okna", zOkna.Tytul);
                Assert.Equal("ZAM-OKNO", zOkna.PolaWlasne.Single().Wartosc);
            }
        }

        [Fact]
        public void OknoNaglowkaPokazujeSlownikiPodmiotuIZwracaWpisaneWartosci()
        {
            using (var okno = new Okno())
            {
                var poprzedni = new NaglowekDokumentu { Kategoria = "sprzedaż detaliczna" };
                poprzedni.UstawPoleWlasne("Liczba palet", "2");
                using (var form = new NaglowekDokumentuForm(poprzedni, okno.Pole<List<KategoriaDokumentu>>("kategorie"),
                    okno.Pole<List<PoleWlasneDokumentu>>("polaWlasneDokumentow"), okno.Pole<List<FlagaWlasna>>("flagiWlasne")))
                {
                    form.Show();
                    Application.DoEvents();
                    var kategoria = Odbicie.Pole<ComboBox>(form, "comboBoxKategoria");
                    var flaga = Odbicie.Pole<ComboBox>(form, "comboBoxFlaga");
                    var pola = Odbicie.Pole<List<KeyValuePair<string, TextBox>>>(form, "polaWlasne");

                    // Index 0 is the "keep default" entry, so in the list below index 2 is the
                    // second category.
                    Assert.Equal(new[] { "(domyślna Subiekta)", "Sprzedaż detaliczna", "Zakup towarów handlowych" }, kategoria.Items.Cast<object>().Select(k => k.ToString()));
                    // The lower-case category from the earlier header still selects its entry.
                    Assert.Equal("Sprzedaż detaliczna", kategoria.Text);
                    Assert.Equal(new[] { "Do wyjaśnienia", "Do zapłaty", "Zapłacono" }, flaga.Items.Cast<object>().Select(f => f.ToString()));
                    // Each custom field label shows its name, type and the document types it
                    // applies to.
                    Assert.Equal(new[] { "Handlowiec (słownik; FS)", "Liczba palet (liczba; FZ)", "Numer zamówienia (tekst; FZ, FS)", "Sposób dostawy (słownik; FZ)" },
                        Odbicie.Pole<Panel>(form, "panelPola").Controls.OfType<Label>().Select(l => l.Text));
                    Assert.Equal("2", pola.Single(p => p.Key == "Liczba palet").Value.Text);

                    // The spaces must be trimmed in the result.
                    Odbicie.Pole<TextBox>(form, "textBoxTytul").Text = "  Dostawa kawy ";
                    kategoria.SelectedIndex = 2;
                    flaga.Text = "Do zapłaty";
                    pola.Single(p => p.Key == "Numer zamówienia").Value.Text = "ZAM/15";
                    // A cleared field is left out of the result, so only one custom field remains.
                    pola.Single(p => p.Key == "Liczba palet").Value.Text = "";
                    Odbicie.Pole<Button>(form, "buttonOk").PerformClick();

                    NaglowekDokumentu wynik = form.Wynik;
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                    Assert.Equal("Dostawa kawy", wynik.Tytul);
                    Assert.Equal("Zakup towarów handlowych", wynik.Kategoria);
                    Assert.Equal("Do zapłaty", wynik.Flaga);
                    var pole = Assert.Single(wynik.PolaWlasne);
                    Assert.Equal(("Numer zamówienia", "ZAM/15"), (pole.Nazwa, pole.Wartosc));
                }
            }
        }
    }
}
