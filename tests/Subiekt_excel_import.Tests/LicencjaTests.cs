/*
 * Checks what the window does when the license service refuses the package. Each locked control
 * shows exactly one message, returns to its previous state and saves nothing. JedenKomunikat wraps
 * an action, pumps pending events and asserts that exactly one new message box appeared. The
 * windows are built with a NIP so that the license is actually requested. The last tests cover the
 * version label after a failed update check and the mail link built by the report and suggestion
 * windows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Subiekt_excel_import.Profile;
using Xunit;
using static Subiekt_excel_import.Tests.Pliki;

namespace Subiekt_excel_import.Tests
{
    /// <summary>Licencja All Inclusive (zastępnik serwisu zawsze odmawia), wersja programu i zgłoszenia do producenta.</summary>
    public class LicencjaTests
    {
        // NIP podmiotu z bazy demo: serwis licencji jest pytany (i odmawia), a nie pomijany jak przy „demo”.
        private const string Nip = "123-456-32-18";

        /// <summary>Wykonuje akcję, sprawdza, że pokazała dokładnie jedno okno komunikatu, i zwraca jego treść.</summary>
        private static string JedenKomunikat(Okno okno, Action akcja)
        {
            // Counting before and after, rather than using Bylo, makes a repeated or extra message
            // fail the test.
            int przed = okno.Dialogi.Teksty.Count;
            akcja();
            // A handler may post its message after returning, so pumping lets it show before
            // counting.
            Application.DoEvents();
            Assert.Equal(przed + 1, okno.Dialogi.Teksty.Count);
            return okno.Dialogi.Teksty.Last();
        }

        [Fact]
        public void BezLicencjiPolaIOpcjeAllInclusiveWracajaDoStanuPoczatkowego()
        {
            using (var okno = new Okno(nip: Nip))
            {
                okno.Wczytaj(Xlsx("licencja", W("Symbol", "Ilość", "Kontrahent"), W("KAWA-250", "1", "DEMO")));

                Assert.Contains("Pole 'Dokument-Kontrahent' dostępne jest tylko dla posiadaczy aktywnego pakietu All Inclusive",
                    JedenKomunikat(okno, () => okno.Mapuj(2, "Dokument-Kontrahent")));
                // The refused field leaves the column unmapped.
                Assert.Equal("---", okno.Mapowanie()[2]);

                Assert.Contains("Opcja \"Uzupełnij istniejący\" dostępna jest tylko dla posiadaczy aktywnego pakietu All Inclusive",
                    JedenKomunikat(okno, () => okno.Pole<RadioButton>("radioButtonTrybUzupelnij").Checked = true));
                // The refused mode is undone by selecting new-document mode again.
                Assert.False(okno.Pole<RadioButton>("radioButtonTrybUzupelnij").Checked);
                Assert.True(okno.Pole<RadioButton>("radioButtonTrybNowyDok").Checked);

                foreach (string forma in new[] { "radioButtonFormaDokDoKSeF", "radioButtonFormaDokTradycyjna" })
                {
                    Assert.Contains("Wybranie formy dokumentu innej niż 'Automatyczna' jest dostępne tylko w pakiecie All Inclusive",
                        JedenKomunikat(okno, () => okno.Pole<RadioButton>(forma).PerformClick()));
                    Assert.True(okno.Pole<RadioButton>("radioButtonFormaDokAutomatyczna").Checked, forma);
                }
                // The refused form is also not stored in the settings; index 0 is the automatic
                // form.
                Assert.Equal(0, (int)Okno.Ustawienia()["UI_FormaDokumentuIndeks"]);

                TextBox ksef = okno.Pole<TextBox>("textBoxDoDokKSeFNumer");
                Assert.Contains("Ręczne wpisywanie numeru KSeF jest dostępne tylko w pakiecie All Inclusive",
                    JedenKomunikat(okno, () => ksef.Text = "5260250995-20260115-0A1B2C-3D"));
                // The typed KSeF number is cleared again.
                Assert.Equal("", ksef.Text);

                foreach (string opcja in new[] { "checkBoxFormatAngielski", "checkBoxDoliczajKaucje", "checkBoxOdliczajKaucjeOdWartosci" })
                {
                    CheckBox pole = okno.Pole<CheckBox>(opcja);
                    // The box is ticked first. The click handler these three boxes share is then
                    // invoked directly and must untick it.
                    pole.Checked = true;
                    Assert.Contains("Ta opcja wymaga posiadania pakietu All Inclusive",
                        JedenKomunikat(okno, () => okno.Wywolaj("WymagaAllIn_CheckBoxFormatAngielski_Click", pole, EventArgs.Empty)));
                    Assert.False(pole.Checked, opcja);
                }
            }
        }

        [Fact]
        public void BezLicencjiNaglowekIProfileTylkoPokazujaKomunikat()
        {
            using (var okno = new Okno(nip: Nip))
            {
                string plikProfili = Path.Combine(UstawieniaGlobalne.FolderAplikacji, "Profile", "Profile.xml");
                // The write time is recorded so the end can show that no click rewrote the profile
                // file; it is null when no file exists.
                DateTime? zapisProfili = File.Exists(plikProfili) ? File.GetLastWriteTimeUtc(plikProfili) : (DateTime?)null;
                // lista profili jak po wczytaniu z licencją, zaznaczony środkowy: bez blokady każdy przycisk by go zmienił
                var profile = new List<ProfilImportu>
                {
                    new ProfilImportu { NazwaProfilu = "A", Kontrahent = "KH-A" },
                    new ProfilImportu { NazwaProfilu = "B", Kontrahent = "KH-B" },
                    new ProfilImportu { NazwaProfilu = "C", Kontrahent = "KH-C" }
                };
                // The field is set by reflection and the list refreshed, as if profiles had loaded
                // under a license.
                Odbicie.UstawPole(okno.W, "listaProfili", profile);
                okno.Wywolaj("OdswiezListeProfili");
                ListBox lista = okno.Pole<ListBox>("listZapisaneProfile");
                lista.SelectedIndex = 1;
                okno.Pole<TextBox>("khTextBox").Text = "DEMO";
                var naglowek = okno.Pole<NaglowekDokumentu>("naglowek");
                string opisNaglowka = okno.Pole<Label>("labelNaglowekInfo").Text;

                Assert.Contains("Nagłówek dokumentu i pola własne z okna lub profilu są dostępne tylko w pakiecie All Inclusive",
                    JedenKomunikat(okno, () => okno.Kliknij("buttonNaglowek_Click")));
                // The header must be the same instance, not replaced by a new one.
                Assert.Same(naglowek, okno.Pole<NaglowekDokumentu>("naglowek"));
                Assert.Equal(opisNaglowka, okno.Pole<Label>("labelNaglowekInfo").Text);

                foreach (string przycisk in new[] { "btnDodajProfil_Click", "btnUsunProfil_Click", "btnPrzesunWgore_Click", "btnPrzesunWdol_Click", "listZapisaneProfile_DoubleClick" })
                {
                    Assert.Contains("Funkcjonalność Menedżera Profili wymaga licencji All Inclusive",
                        JedenKomunikat(okno, () => okno.Kliknij(przycisk)));
                    // After each click, the order, the selection and the contractor are unchanged,
                    // so nothing was added, removed, moved or loaded.
                    Assert.Equal(new[] { "A", "B", "C" }, profile.Select(p => p.NazwaProfilu));
                    Assert.Equal(1, lista.SelectedIndex);
                    Assert.Equal("DEMO", okno.Pole<TextBox>("khTextBox").Text);
                }
                // An unchanged write time, or a file that still does not exist, shows that nothing
                // was saved.
                Assert.Equal(zapisProfili, File.Exists(plikProfili) ? File.GetLastWriteTimeUtc(plikProfili) : (DateTime?)null);
            }
        }

        [Fact]
        public void NaglowekZPlikuBezLicencjiJestPominietyJednymWpisemADokumentSieZapisuje()
        {
            string plik = Xlsx("naglowek", W("Symbol", "Ilość", "Tytuł"), W("KAWA-250", "1", "Dostawa z pliku"));
            // Default window with no NIP. MapujZaBlokada gets the header column past the mapping
            // lock, so the import itself must skip it.
            using (var okno = ImportTests.Importuj(plik, "(FZ) Faktura zakupu", o => o.MapujZaBlokada(2, "Dokument-Tytuł")))
            {
                // A single report row with Dokument in column 2 carries the skip notice, while the
                // position is still saved.
                var wiersz = Assert.Single(okno.Raport(), r => r[2] == "Dokument");
                Assert.Contains("wymagają pakietu All Inclusive — pominięto", wiersz[4]);
                var dok = okno.Sql("SELECT * FROM dok__Dokument").Single();
                Assert.Equal("", dok["dok_Tytul"]);
                Assert.Single(okno.Sql("SELECT * FROM dok_Pozycja"));
            }
        }

        [Fact]
        public void EtykietaWersjiPokazujeWersjeMimoNieudanegoSprawdzeniaNajnowszej()
        {
            using (var okno = new Okno(nip: Nip))
            {
                LinkLabel etykieta = okno.Pole<LinkLabel>("linkLabel1");
                // sprawdzenie najnowszej wersji idzie w tle; zastępnik serwisu od razu zgłasza brak połączenia
                for (DateTime koniec = DateTime.Now.AddMilliseconds(500); DateTime.Now < koniec;)
                    Application.DoEvents();

                Assert.Equal("Wersja: " + UstawieniaGlobalne.Wersja, etykieta.Text);
                // The link colour matches a fresh LinkLabel, so no update link was set.
                Assert.Equal(new LinkLabel().LinkColor, etykieta.LinkColor);
                Assert.Null(UstawieniaGlobalne.InfoOWersji);
            }
        }

        [Theory]
        [InlineData("labelZglosBlad_Click", "Zgłoś błąd", "Zgłoszenie błędu")]
        [InlineData("labelWyslijSugestie_Click", "Wyślij sugestię", "Sugestia")]
        public void ZgloszenieDoProducentaBudujeWiadomoscAPustejNiePrzyjmuje(string handler, string tytulOkna, string rodzaj)
        {
            using (var okno = new Okno(nip: Nip))
            {
                // The ampersand checks that the body is escaped, since an unescaped one would cut
                // the body short in the split below.
                const string tresc = "Import zatrzymuje się na 7. wierszu & nie kończy.";
                bool zamkniete = false, otwartePoPustej = false, zamknietePoWyslaniu = false;
                // Only the report window is handled here; other message boxes fall through to the
                // recorder.
                okno.Dialogi.Obsluz = f =>
                {
                    if (f.Text != tytulOkna) return false;
                    f.FormClosing += (s, e) => zamkniete = true;
                    // poza zdarzeniem zegara, żeby komunikaty okna (modalne) też zostały zamknięte
                    f.BeginInvoke((Action)(() =>
                    {
                        // Empty text first: the window must stay open and ask for content.
                        Dialogi.KliknijPrzycisk(f, "Wyślij");
                        otwartePoPustej = !zamkniete;
                        Odbicie.Pole<TextBox>(f, "textBoxTresc").Text = tresc;
                        Dialogi.KliknijPrzycisk(f, "Wyślij");
                        zamknietePoWyslaniu = zamkniete;
                        // Closed here if sending did not close it, so the modal call returns and
                        // the asserts below report the failure.
                        if (!zamkniete) f.Close();
                    }));
                    return true;
                };

                // Returns once the window has closed.
                okno.Kliknij(handler);

                Assert.True(otwartePoPustej);
                Assert.True(okno.Dialogi.Bylo("Wpisz treść wiadomości."));
                Assert.True(zamknietePoWyslaniu);
                // Mono nie ma programu pocztowego: okno pokazuje link do wysłania ręcznie
                const string adres = "mailto:info@vendor.example?subject=";
                // The message about failing to open a mail program carries the link; only its
                // first line is parsed.
                string komunikat = okno.Dialogi.Teksty.Single(t => t.Contains(adres));
                Assert.Contains("Nie udało się otworzyć programu pocztowego", komunikat);
                string link = komunikat.Substring(komunikat.IndexOf(adres)).Split('\n')[0];
                // Subject and body are split on &body= and unescaped. The subject carries the
                // report kind, the version and the NIP without dashes.
                string[] czesci = link.Substring(adres.Length).Split(new[] { "&body=" }, StringSplitOptions.None);
                Assert.Equal(rodzaj + " - Subiekt GT Importer Dokumentu (GT_IMPORTER_DOKUMENTU), wersja " + UstawieniaGlobalne.Wersja + ", NIP 1234563218",
                    Uri.UnescapeDataString(czesci[0]));
                Assert.Equal(tresc, Uri.UnescapeDataString(czesci[1]));
            }
        }
    }
}
