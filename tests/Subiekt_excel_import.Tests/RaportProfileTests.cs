/*
 * Tests the import window's report, saved import profiles and persisted window settings, driving
 * the window through the Okno test wrapper and reflection helpers. The report test imports two
 * rows, compares the on-screen report with the sheet exported to Excel, then adds entries by hand.
 * The profile tests delete or create the Profile folder under the application folder, so they
 * share on-disk state. The settings test resets and saves user settings first, then reloads them
 * between two windows to simulate a restart.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OfficeOpenXml;
using Subiekt_excel_import.ObiektySGT;
using Subiekt_excel_import.Profile;
using Xunit;
using static Subiekt_excel_import.Tests.Pliki;

namespace Subiekt_excel_import.Tests
{
    public class RaportProfileTests
    {
        /// <summary>
        /// Expected in every report cell after the fifth for a loaded row; in the export these
        /// cells become padlock text.
        /// </summary>
        private const string Blokada = "ALL_INC_LOCKED";

        [Fact]
        public void RaportPokazujeWierszeBledyIUwagiDokumentuAEksportDoExcelaToSamo()
        {
            // Row 1 names warehouse MAG-X and row 2 an unknown symbol, giving three report rows: a
            // document error for MAG-X, the loaded KAWA-250 and a row error for NIE-MA.
            string plik = Xlsx("raport", W("Symbol", "Nazwa", "Ilość", "Cena netto", "Magazyn"),
                W("KAWA-250", "Kawa", "2", "12,00", "MAG-X"), W("NIE-MA", "Brak", "1", "5", ""));
            using (var okno = ImportTests.Importuj(plik, "(FZ) Faktura zakupu", o =>
            {
                o.Combo("comboBoxGdyBrakTw").SelectedItem = "Pomiń towar";
                // Maps the fifth column (Magazyn) to the document warehouse, so MAG-X is looked up
                // as the document's warehouse.
                o.MapujZaBlokada(4, "Dokument-Magazyn");
            }))
            {
                var raport = okno.Raport();
                Assert.Equal(3, raport.Count);
                // Skip(1) drops the first column, which the export heads "Lp."; the document-level
                // error comes first, with (---) in place of a symbol.
                Assert.Equal(new[] { "(---)", "Dokument", "Błąd", "Nie znaleziono magazynu podanego w pliku: MAG-X" }, raport[0].Skip(1).Take(4));
                // The name comes from the product record, not the file: the file says "Kawa" but
                // the report shows "Kawa mielona 250 g"; a loaded row has no description.
                Assert.Equal(new[] { "KAWA-250", "Kawa mielona 250 g", "Wczytano", null }, raport[1].Skip(1).Take(4));
                Assert.All(raport[1].Skip(5), c => Assert.Equal(Blokada, c));
                // wiersz błędu: wartość klucza rozpoznania (tu symbol) w kolumnie nazwy, kolumna symbolu pusta
                Assert.Equal(new[] { null, "NIE-MA", "Błąd" }, raport[2].Skip(1).Take(3));
                Assert.Contains("Brak takiego towar", raport[2][4]);

                // Set before the export click so the exported sheet carries the analysis summary
                // line checked below.
                okno.W.checkForm.ustawPodsumowanieAnalizy(1.5m, -3m);
                string xlsx = Srodowisko.Plik("raport-eksport.xlsx");
                // Answers the save dialog with the test path, so the export writes to xlsx without
                // user input.
                okno.Dialogi.Obsluz = f => Dialogi.WybierzPlik(f, xlsx);
                // Calls the menu handler directly with a null sender, as a click would.
                Odbicie.Wywolaj(okno.W.checkForm, "eksportujDoExcelaToolStripMenuItem_Click", null, EventArgs.Empty);

                Assert.True(okno.Dialogi.Bylo("Zapisano"));
                using (var pakiet = new ExcelPackage(new FileInfo(xlsx)))
                {
                    ExcelWorksheet ws = pakiet.Workbook.Worksheets["Raport"];
                    // The export adds a sixth column, "Analiza - Zmiana", after the five report
                    // columns compared below.
                    Assert.Equal(new[] { "Lp.", "Symbol", "Nazwa", "Status", "Opis", "Analiza - Zmiana" }, Enumerable.Range(1, 6).Select(k => ws.Cells[1, k].Text));
                    // Sheet rows are offset by two: row 1 is the header and sheet rows count from
                    // 1; null report cells export as empty text.
                    for (int w = 0; w < raport.Count; w++)
                        Assert.Equal(raport[w].Take(5).Select(c => c ?? ""), Enumerable.Range(1, 5).Select(k => ws.Cells[w + 2, k].Text));
                    // Row 3 holds raport[1], the loaded KAWA-250, whose locked cells become this
                    // text in column 6 and a bare padlock in columns 7 to 11.
                    Assert.Equal("🔒 Wykup pakiet All Inclusive, by odblokować", ws.Cells[3, 6].Text);
                    Assert.All(Enumerable.Range(7, 5), k => Assert.Equal("🔒", ws.Cells[3, k].Text));
                    // The summary sits at row raport.Count + 4, row 7 for three report rows,
                    // leaving rows 5 and 6 between it and the last report row.
                    Assert.StartsWith("Podsumowanie analizy cen:", ws.Cells[raport.Count + 4, 1].Text);
                    Assert.Contains("(Spadek)", ws.Cells[raport.Count + 4, 1].Text);
                }
                // wpis „usunięto” bez usunięcia nie dodaje wiersza ani nie przesuwa numeracji
                okno.W.checkForm.dodajInfo("Kawa", "KAWA-250", true, false);
                // Only this call, with both flags true, adds a row, and it is numbered 4 because
                // the previous call added none.
                okno.W.checkForm.dodajInfo("Kawa", "KAWA-250", true, true);
                Assert.Equal(new[] { "4", "KAWA-250", "Kawa", "Usunięto" }, okno.Raport()[3].Take(4));
            }
        }

        /// <summary>
        /// Combo boxes whose selected index the profile round trip compares; comboBoxWaluta is set
        /// by value and the others, except the document type, to their last item.
        /// </summary>
        private static readonly string[] Listy = { "comboBoxTypDokumentu", "comboBoxRodzajTransakcji", "comboBoxSkutekMag", "comboBoxMagazyn",
            "comboBoxWaluta", "comboBoxCenyLiczoneOd", "comboBoxRozpoznajTw", "comboBoxGdyBrakTw" };
        /// <summary>
        /// Read through dynamic because CheckBox and RadioButton both expose Checked while
        /// ButtonBase does not.
        /// </summary>
        private static readonly string[] Pola = { "checkBoxAktualizuj", "checkBoxDoliczajAkcyze", "checkBoxDodawajPowiazane", "checkBoxPomijajZeroweIlosci",
            "checkBoxWylaczAnalizeCen", "checkBoxDoliczajKaucje", "checkBoxOdliczajKaucjeOdWartosci", "checkBoxFormatAngielski", "radioButtonFormaDokTradycyjna" };

        /// <summary>Stan okna, który zapisuje profil: plik, arkusz, kolumny i ich cele, listy, pola wyboru, liczby, teksty, nagłówek.</summary>
        private static Dictionary<string, string> Stan(Okno okno)
        {
            // Every value is kept as a string, so whole states compare with one Assert.Equal on
            // the dictionaries.
            var stan = Listy.ToDictionary(n => n, n => okno.Combo(n).SelectedIndex.ToString());
            foreach (string n in Pola) stan[n] = ((dynamic)okno.Pole<ButtonBase>(n)).Checked.ToString();
            foreach (string n in new[] { "textBox1", "khTextBox", "nrDokTextBox" }) stan[n] = okno.Pole<TextBox>(n).Text;
            foreach (string n in new[] { "numericUpDownOdWiersza", "numericUpDownIlosc" }) stan[n] = okno.Pole<NumericUpDown>(n).Value.ToString();
            stan["arkusz"] = okno.Combo("arkuszeCombo").Text;
            stan["kolumny"] = string.Join("|", okno.Pole<DataGridView>("dataGridView1").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            stan["mapowanie"] = string.Join("|", okno.Mapowanie());
            stan["naglowek"] = okno.Pole<NaglowekDokumentu>("naglowek").Opis();
            return stan;
        }

        /// <summary>
        /// Both profile tests delete or create this folder, so they depend on the same location on
        /// disk.
        /// </summary>
        private static string FolderProfili => Path.Combine(UstawieniaGlobalne.FolderAplikacji, "Profile");

        [Fact]
        public void ProfilZapisanyWracaPoRestarcieZPlikiemArkuszemMapowaniemIOpcjami()
        {
            // Dostawa has a title row with headers on row 2, which is why the first-row setting is
            // set to 2 before loading; Arkusz1 has other columns, so choosing Dostawa changes the
            // column list.
            string plik = Xlsx("profil", ("Arkusz1", new[] { W("Cennik"), W("Symbol", "Ilość") }),
                ("Dostawa", new[] { W("Zamówienie 7/2025"), W("Kod", "Opis", "Ilość", "Cena"), W("DH-200", "Herbata", "2", "8,50") }));
            Dictionary<string, string> zapisany;
            using (var okno = new Okno())
            {
                // Removes earlier profiles so OdczytajProfile later returns exactly the one saved
                // here; Single would throw otherwise.
                if (Directory.Exists(FolderProfili)) Directory.Delete(FolderProfili, true);
                okno.Pole<NumericUpDown>("numericUpDownOdWiersza").Value = 2;
                okno.Wczytaj(plik);
                okno.Combo("arkuszeCombo").SelectedItem = "Dostawa";
                okno.Mapuj(0, "Symbol u dostawcy");
                okno.Mapuj(1, "Nazwa");
                okno.Mapuj(3, "Cena netto");
                okno.Combo("comboBoxTypDokumentu").SelectedItem = "(FZ) Faktura zakupu";
                // The last item is chosen so that, as the final assertion checks, each saved value
                // differs from a fresh window's.
                foreach (string n in Listy.Where(n => n != "comboBoxTypDokumentu" && n != "comboBoxWaluta"))
                    okno.Combo(n).SelectedIndex = okno.Combo(n).Items.Count - 1;
                okno.Combo("comboBoxWaluta").SelectedValue = "EUR";
                foreach (string n in Pola)
                    ((dynamic)okno.Pole<ButtonBase>(n)).Checked = true;
                okno.Pole<TextBox>("khTextBox").Text = "DEMO";
                okno.Pole<TextBox>("nrDokTextBox").Text = "FV 7/2025";
                okno.Pole<NumericUpDown>("numericUpDownIlosc").Value = 5;
                Odbicie.UstawPole(okno.W, "naglowek", new NaglowekDokumentu { Tytul = "Dostawa", Uwagi = "Pilne" });
                // Captured before saving, while the window still holds the edited state.
                zapisany = Stan(okno);
                // Menedżer profili jest za sprawdzeniem licencji All Inclusive: test zaczyna za nim (jak btnDodajProfil_Click)
                ProfilManager.ZapiszProfile(new List<ProfilImportu> { (ProfilImportu)okno.Wywolaj("StworzProfilZUI", "Dostawca A") });
            }
            using (var okno = new Okno())
            {
                // A fresh window's state before loading, used to prove each key really changed
                // rather than matching a default.
                var przed = Stan(okno);
                ProfilImportu profil = ProfilManager.OdczytajProfile().Single();
                okno.Wywolaj("WczytajWybranyProfilDoUI", profil);

                // The columns come from row 2 of Dostawa; column 2 was not mapped by the test, yet
                // the mapping shows Ilość for it.
                Assert.Equal("Kod|Opis|Ilość|Cena", zapisany["kolumny"]);
                Assert.Equal("Symbol u dostawcy|Nazwa|Ilość|Cena netto", zapisany["mapowanie"]);
                Assert.Equal(zapisany, Stan(okno));
                Assert.All(zapisany.Keys, k => Assert.True(przed[k] != zapisany[k], k + " nie zmienione: " + przed[k]));
            }
        }

        [Fact]
        public void UszkodzonyPlikProfiliJestOdkladanyAListaStartujePusta()
        {
            using (var okno = new Okno())
            {
                string xml = Path.Combine(FolderProfili, "Profile.xml");
                Directory.CreateDirectory(FolderProfili);
                // Unclosed elements make the file unreadable as a profile list.
                File.WriteAllText(xml, "<ArrayOfProfilImportu><ProfilImportu><NazwaProfilu>A");

                // InicjalizujProfile za sprawdzeniem licencji
                Odbicie.UstawPole(okno.W, "listaProfili", ProfilManager.OdczytajProfile());
                // The dialogs checked below follow from reading and refreshing together; the bad
                // file is expected under the name Profile.xml.uszkodzony.
                okno.Wywolaj("OdswiezListeProfili");

                Assert.True(okno.Dialogi.Bylo("Błąd odczytu profili"));
                Assert.True(okno.Dialogi.Bylo("Profile.xml.uszkodzony"));
                Assert.Empty(okno.Pole<ListBox>("listZapisaneProfile").Items);
                // The broken file is moved, not copied: the original path is gone and the backup
                // keeps the exact text.
                Assert.False(File.Exists(xml));
                Assert.Equal("<ArrayOfProfilImportu><ProfilImportu><NazwaProfilu>A", File.ReadAllText(xml + ".uszkodzony"));
            }
        }

        [Fact]
        public void UstawieniaOknaWracajaPoPonownymUruchomieniu()
        {
            string[] listy = { "comboBoxTypDokumentu", "comboBoxRodzajTransakcji", "comboBoxSkutekMag", "comboBoxMagazyn", "comboBoxCenyLiczoneOd",
                "comboBoxRozpoznajTw", "comboBoxGdyBrakTw" };
            string[] pola = { "checkBoxAktualizuj", "checkBoxDoliczajAkcyze", "checkBoxDodawajPowiazane", "checkBoxPomijajZeroweIlosci" };
            Func<Okno, string[]> stan = o => listy.Select(n => n + "=" + o.Combo(n).SelectedIndex)
                .Concat(pola.Select(n => n + "=" + o.Pole<CheckBox>(n).Checked))
                .Concat(new[] { "odWiersza=" + o.Pole<NumericUpDown>("numericUpDownOdWiersza").Value }).ToArray();
            string[] domyslny, ustawiony;
            // Reset then Save leaves defaults on disk, so after Reload only values written by the
            // first window's control handlers can differ.
            Okno.Ustawienia().Reset();
            Okno.Ustawienia().Save(); // na dysku domyślne: Reload niżej odczyta tylko to, co zapisały handlery kontrolek
            using (var okno = new Okno())
            {
                domyslny = stan(okno);
                okno.Combo("comboBoxTypDokumentu").SelectedItem = "(FZ) Faktura zakupu";
                foreach (string n in listy.Skip(1))
                    okno.Combo(n).SelectedIndex = okno.Combo(n).Items.Count - 1;
                foreach (string n in pola)
                    okno.Pole<CheckBox>(n).Checked = true;
                okno.Pole<NumericUpDown>("numericUpDownOdWiersza").Value = 3;
                ustawiony = stan(okno);
            }
            // Reload reads back what the first window saved, simulating a restart; the second
            // window passes zachowajUstawienia: true and must show those values.
            Okno.Ustawienia().Reload();
            using (var okno = new Okno(zachowajUstawienia: true))
            {
                Assert.Equal(ustawiony, stan(okno));
                // Entries are "name=value" strings, so an empty intersection means none of the
                // twelve (7 lists, 4 boxes, first row) kept its default.
                Assert.Empty(ustawiony.Intersect(domyslny));
            }
        }
    }
}
