/*
 * Implements the wizard form's profile manager and its startup. StworzProfilZUI copies the form's
 * controls into a new ProfilImportu, and WczytajWybranyProfilDoUI writes one back, loading the
 * source file first so the grid's column combo boxes exist before the saved column schema is
 * applied. The add, delete and move handlers edit listaProfili, save the whole list through
 * ProfilManager.ZapiszProfile and refresh the list box; each one first checks the All Inclusive
 * licence for nip. The constructor starts the Subiekt session and fills warehouses, currencies,
 * categories, custom fields and flags. It then applies default selections and queues background
 * version, licence and usage-log calls, after which Wizard_Load validates the NIP and initialises
 * the profiles.
 */
using ADODB;
using GenericParsing;
using InsERT;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using win = Microsoft.Win32;
using Subiekt_excel_import.Profile;
using Subiekt_excel_import.ObiektySGT;
using System.Threading.Tasks;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace Subiekt_excel_import
{
    public partial class Wizard : Form
    {
        #region Menedżer Profili

        /// <summary>
        /// Header settings currently shown in the form. Loading a profile replaces this with a
        /// clone of the profile's header, and saving stores a clone, so a saved profile and the
        /// form do not share one instance.
        /// </summary>
        private NaglowekDokumentu naglowek = new NaglowekDokumentu();

        private List<KategoriaDokumentu> kategorie = new List<KategoriaDokumentu>();
        private List<FlagaWlasna> flagiWlasne = new List<FlagaWlasna>();
        private List<PoleWlasneDokumentu> polaWlasneDokumentow = new List<PoleWlasneDokumentu>();
        private List<PozycjaSlownikaWlasnego> slownikiWlasne = new List<PozycjaSlownikaWlasnego>();
        /// <summary>
        /// The handlers use listZapisaneProfile.SelectedIndex directly as an index into this list,
        /// so the list box must show the profiles in this same order.
        /// </summary>
        private List<ProfilImportu> listaProfili = new List<ProfilImportu>();

        /// <summary>
        /// Applies a saved profile to the form in a fixed order: the start row, then the source
        /// file, then the column schema, then the document options and finally the header. The file
        /// must come before the schema because the grid rows must exist first. A setting stored as
        /// an index is applied only when it falls inside the target combo box's item range, so an
        /// out-of-range or -1 value leaves that control unchanged. Exceptions are not caught here;
        /// listZapisaneProfile_DoubleClick catches and reports them.
        /// </summary>
        private void WczytajWybranyProfilDoUI(ProfilImportu profil)
        {
            // A start row of zero or less counts as unset and keeps the current value. A value
            // outside the control's Minimum–Maximum range makes the NumericUpDown throw.
            if (profil.OdWiersza > 0) numericUpDownOdWiersza.Value = profil.OdWiersza;

            // Bezpieczne wczytanie pliku: jeśli ścieżki brak lub plik nie istnieje, pomiń (zostaw obecny plik), chyba że zaznaczono opcję niewczytywania pliku.
            if (!checkBoxMpNieWczytujPliku.Checked && !string.IsNullOrEmpty(profil.SciezkaPliku) && File.Exists(profil.SciezkaPliku))
            {
                // The path is written to textBox1 before loading, because StworzProfilZUI later
                // reads the file path back from this box.
                textBox1.Text = profil.SciezkaPliku;
                
                // GenerujListy tutaj jest potrzebne, żeby comboBoxyKolumn były wypełnione, zanim będziemy z listy przypisywać do nich indeksy z profilu
                if (ComboboxLista.Count == 0) GenerujListy();
                
                // Przed wczytaniem pliku wyczyść listę arkuszy.
                arkuszeCombo.Items.Clear();

                // The loader is chosen by the lowercased extension, so "Data.XLSX" matches only
                // the third branch. A path with any other extension is still put into textBox1,
                // but no loader runs.
                if (profil.SciezkaPliku.ToLower().EndsWith(".csv")) wczytajCSV(profil.SciezkaPliku);
                else if (profil.SciezkaPliku.ToLower().EndsWith(".xls")) wczytajXLS(profil.SciezkaPliku);
                else if (profil.SciezkaPliku.ToLower().EndsWith(".xlsx")) wczytajXLSX(profil.SciezkaPliku);

                // Jeżeli w profilu zapisany był konkretny arkusz, a plik zawiera ten arkusz - wybierz go
                if (arkuszeCombo.Items.Contains(profil.Arkusz))
                {
                    // The sheet is reselected, and the workbook loaded again, only when no sheet
                    // or a different sheet is selected. For example, profile sheet "Sheet2" with
                    // "Sheet1" selected costs one extra load, while a match skips it. CSV paths
                    // are never reloaded here.
                    if (arkuszeCombo.SelectedItem == null || arkuszeCombo.SelectedItem.ToString() != profil.Arkusz)
                    {
                        arkuszeCombo.SelectedItem = profil.Arkusz;
                        if (profil.SciezkaPliku.ToLower().EndsWith(".xls")) wczytajXLS(profil.SciezkaPliku);
                        else if (profil.SciezkaPliku.ToLower().EndsWith(".xlsx")) wczytajXLSX(profil.SciezkaPliku);
                    }
                }
            }

            // Podstaw schemat kolumn
            int comboBoxyKolumn = Math.Min(dataGridView1.Rows.Count, profil.SchematKolumn.Count);
            // Only rows present in both the grid and the saved schema are mapped. With 10 grid
            // rows and 7 saved names, rows 0–6 are set and rows 7–9 keep their current values.
            for (int i = 0; i < comboBoxyKolumn; i++)
            {
                // Column 1 holds the field-mapping combo; a row whose cell is of another type is
                // skipped.
                var cell = dataGridView1.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                if (cell != null)
                {
                    // Saved names are compared with each item's Nazwa. StworzProfilZUI stores
                    // cell.Value.ToString(), so the two match only when that ToString returns
                    // Nazwa.
                    var item = ComboboxLista.FirstOrDefault(x => x.Nazwa == profil.SchematKolumn[i]);
                    if (item != null)
                    {
                        cell.Value = item;
                    }
                    else
                    {
                        // A name no longer in ComboboxLista falls back to the "---" item, or to
                        // the first item when there is no "---". Indexing [0] throws when
                        // ComboboxLista is empty.
                        cell.Value = ComboboxLista.FirstOrDefault(x => x.Nazwa == "---") ?? ComboboxLista[0];
                    }
                }
            }

            // Podstaw opcje UI ogólne
            if (profil.TypDokumentuIndeks >= 0 && profil.TypDokumentuIndeks < comboBoxTypDokumentu.Items.Count)
                comboBoxTypDokumentu.SelectedIndex = profil.TypDokumentuIndeks;
            
            khTextBox.Text = profil.Kontrahent;
            if (!string.IsNullOrEmpty(khTextBox.Text))
            {
                // The search is called with a null sender and null args, so buttonSzukajKh_Click
                // must not depend on them. With an empty contractor name the search is skipped and
                // the text box is just emptied.
                buttonSzukajKh_Click(null, null); // Jeżeli jest znaleziony - podstaw kontrahenta
            }
            
            nrDokTextBox.Text = profil.NumerOryginalny;

            if (profil.SkutekMagazynowyIndeks >= 0 && profil.SkutekMagazynowyIndeks < comboBoxSkutekMag.Items.Count)
                comboBoxSkutekMag.SelectedIndex = profil.SkutekMagazynowyIndeks;

            // Items of type Magazyn are matched by symbol; any other item is matched as text,
            // either exactly or by the "SYMBOL -" prefix. For example, profile value "MAG" selects
            // the text item "MAG - Town". The first match wins, and no match leaves the selection
            // as it was.
            if (!string.IsNullOrEmpty(profil.Magazyn) && comboBoxMagazyn.Items.Count > 0)
            {
                for (int i = 0; i < comboBoxMagazyn.Items.Count; i++)
                {
                    var mag = comboBoxMagazyn.Items[i] as Magazyn;
                    if (mag != null)
                    {
                        if (mag.symbol == profil.Magazyn)
                        {
                            comboBoxMagazyn.SelectedIndex = i;
                            break;
                        }
                    }
                    else if (comboBoxMagazyn.Items[i].ToString().StartsWith(profil.Magazyn + " -") || comboBoxMagazyn.Items[i].ToString() == profil.Magazyn)
                    {
                        // Poprawka pod kątem starszych profili zapisanych jako string w porównywaniu "SYMBOL - MIEJSCOWOSC"
                        comboBoxMagazyn.SelectedIndex = i;
                        break;
                    }
                }
            }

            if (!string.IsNullOrEmpty(profil.Waluta))
            {
                // W starych profilach zapisało się stringowo typ obiektu, lub ISO. Poprawiamy odwołania wstecz.
                string szukanySymbol = profil.Waluta;
                if (szukanySymbol == "Subiekt_excel_import.ObiektySGT.Waluta") szukanySymbol = "PLN";

                // The first item matching the symbol wins, whether it is a Waluta object or plain
                // text; if nothing matches, the current currency stays selected.
                for (int i = 0; i < comboBoxWaluta.Items.Count; i++)
                {
                    var walOb = comboBoxWaluta.Items[i] as Waluta;
                    if (walOb != null && walOb.Symbol == szukanySymbol)
                    {
                        comboBoxWaluta.SelectedIndex = i;
                        break;
                    }
                    else if (walOb == null && comboBoxWaluta.Items[i].ToString() == szukanySymbol)
                    {
                        comboBoxWaluta.SelectedIndex = i;
                        break;
                    }
                }
            }

            if (profil.RodzajTransakcjiIndeks >= 0 && profil.RodzajTransakcjiIndeks < comboBoxRodzajTransakcji.Items.Count)
                comboBoxRodzajTransakcji.SelectedIndex = profil.RodzajTransakcjiIndeks;

            if (profil.CenyLiczoneOdIndeks >= 0 && profil.CenyLiczoneOdIndeks < comboBoxCenyLiczoneOd.Items.Count)
                comboBoxCenyLiczoneOd.SelectedIndex = profil.CenyLiczoneOdIndeks;

            if (profil.RozpoznajPoIndeks >= 0 && profil.RozpoznajPoIndeks < comboBoxRozpoznajTw.Items.Count)
                comboBoxRozpoznajTw.SelectedIndex = profil.RozpoznajPoIndeks;

            if (profil.GdyBrakTwIndeks >= 0 && profil.GdyBrakTwIndeks < comboBoxGdyBrakTw.Items.Count)
                comboBoxGdyBrakTw.SelectedIndex = profil.GdyBrakTwIndeks;

            // A saved value outside the control's Minimum–Maximum range makes the NumericUpDown
            // throw.
            numericUpDownIlosc.Value = profil.IloscGdyBrak;

            checkBoxAktualizuj.Checked = profil.AktualizujKartoteke;
            checkBoxDoliczajAkcyze.Checked = profil.DoliczajAkcyze;
            checkBoxDodawajPowiazane.Checked = profil.DodawajPowiazane;
            checkBoxPomijajZeroweIlosci.Checked = profil.PomijajZeroweIlosci;
            checkBoxDoliczajKaucje.Checked = profil.DoliczajKaucje;
            checkBoxOdliczajKaucjeOdWartosci.Checked = profil.OdliczajKaucjeOdWartosci;
            
            // Checking one radio button clears its partner in the same group, so setting just one
            // is enough.
            if (profil.TrybUzupelnij)
                radioButtonTrybUzupelnij.Checked = true;
            else
                radioButtonTrybNowyDok.Checked = true;

            // Values 0, 1 and 2 map to the three form radio buttons, using the same encoding as
            // StworzProfilZUI. Any other value leaves the current choice.
            if (profil.FormaDokumentuIndeks == 0) radioButtonFormaDokAutomatyczna.Checked = true;
            else if (profil.FormaDokumentuIndeks == 1) radioButtonFormaDokDoKSeF.Checked = true;
            else if (profil.FormaDokumentuIndeks == 2) radioButtonFormaDokTradycyjna.Checked = true;

            textBoxDoDokKSeFNumer.Text = profil.KSeFNumer;
            checkBoxFormatAngielski.Checked = profil.FormatAngielski;
            // This null check lets the form run without this control; saving uses the same guard.
            if (checkBoxWylaczAnalizeCen != null)
            {
                checkBoxWylaczAnalizeCen.Checked = profil.WylaczAnalizeCen;
            }


            // Wczytaj ustawienia nagłówka
            naglowek = (profil.Naglowek ?? new NaglowekDokumentu()).Klonuj();
            // Must run after the assignment above so that the description shows the newly cloned
            // header.
            OdswiezOpisNaglowka();
        }

        /// <summary>
        /// Builds a modal name dialog in code and returns the trimmed text on OK, for example "
        /// Faktury  " becomes "Faktury". Closing the dialog any other way returns an empty string,
        /// which callers treat as a cancel.
        /// </summary>
        private string PoprosONazweProfilu(string wartoscDomyslna = "")
        {
            using (var prompt = new Form()
            {
                Width = 400,
                Height = 150,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                Text = "Nazwa profilu",
                StartPosition = FormStartPosition.CenterParent,
                MaximizeBox = false,
                MinimizeBox = false
            })
            {
                Label textLabel = new Label() { Left = 20, Top = 20, Text = "Podaj nazwę dla tego profilu:", AutoSize = true };
                TextBox inputBox = new TextBox() { Left = 20, Top = 45, Width = 340, Text = wartoscDomyslna };
                Button confirmation = new Button() { Text = "Zapisz", Left = 260, Width = 100, Top = 75, DialogResult = DialogResult.OK };
                
                prompt.Controls.Add(textLabel);
                prompt.Controls.Add(inputBox);
                prompt.Controls.Add(confirmation);
                // AcceptButton lets Enter confirm, and the button's DialogResult closes the dialog
                // with OK.
                prompt.AcceptButton = confirmation;
                
                return prompt.ShowDialog() == DialogResult.OK ? inputBox.Text.Trim() : string.Empty;
            }
        }

        /// <summary>
        /// Snapshot of the form, the inverse of WczytajWybranyProfilDoUI. Combo settings are stored
        /// as SelectedIndex, which is -1 when nothing is selected; the loader's range checks then
        /// ignore it. Warehouse and currency are stored as symbols, so they still match if the
        /// items are listed in a different order.
        /// </summary>
        private ProfilImportu StworzProfilZUI(string nazwaProfilu)
        {
            ProfilImportu profil = new ProfilImportu();
            profil.NazwaProfilu = nazwaProfilu;
            profil.SciezkaPliku = textBox1.Text;
            profil.Arkusz = arkuszeCombo.Text;
            profil.OdWiersza = numericUpDownOdWiersza.Value;

            // Zapisz schemat bindowany
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                var cell = row.Cells[1] as DataGridViewComboBoxCell;
                // Adds one entry per grid row, in row order, with "---" when the mapping is unset;
                // the loader later matches these entries by position.
                profil.SchematKolumn.Add(cell.Value != null ? cell.Value.ToString() : "---");
            }

            profil.TypDokumentuIndeks = comboBoxTypDokumentu.SelectedIndex;
            profil.Kontrahent = khTextBox.Text;
            profil.NumerOryginalny = nrDokTextBox.Text;
            profil.SkutekMagazynowyIndeks = comboBoxSkutekMag.SelectedIndex;
            
            if (comboBoxMagazyn.SelectedItem != null)
            {
                var m = comboBoxMagazyn.SelectedItem as Magazyn;
                if (m != null)
                {
                    profil.Magazyn = m.symbol;
                }
                else
                {
                    // Fallback w razie załadowania czegoś innego
                    profil.Magazyn = comboBoxMagazyn.SelectedItem.ToString().Split(new[] { " -" }, StringSplitOptions.None)[0];
                }
            }

            if (comboBoxWaluta.SelectedItem != null)
            {
                var w = comboBoxWaluta.SelectedItem as Waluta;
                if (w != null)
                {
                    profil.Waluta = w.Symbol;
                }
                else
                {
                    // Without a Waluta object the displayed text is stored, and the loader
                    // compares it with each item's text.
                    profil.Waluta = comboBoxWaluta.Text;
                }
            }

            profil.RodzajTransakcjiIndeks = comboBoxRodzajTransakcji.SelectedIndex;
            profil.CenyLiczoneOdIndeks = comboBoxCenyLiczoneOd.SelectedIndex;
            profil.RozpoznajPoIndeks = comboBoxRozpoznajTw.SelectedIndex;
            profil.GdyBrakTwIndeks = comboBoxGdyBrakTw.SelectedIndex;
            profil.IloscGdyBrak = numericUpDownIlosc.Value;

            profil.AktualizujKartoteke = checkBoxAktualizuj.Checked;
            profil.DoliczajAkcyze = checkBoxDoliczajAkcyze.Checked;
            profil.DodawajPowiazane = checkBoxDodawajPowiazane.Checked;
            profil.PomijajZeroweIlosci = checkBoxPomijajZeroweIlosci.Checked;
            profil.DoliczajKaucje = checkBoxDoliczajKaucje.Checked;
            profil.OdliczajKaucjeOdWartosci = checkBoxOdliczajKaucjeOdWartosci.Checked;
            if (checkBoxWylaczAnalizeCen != null)
            {
                profil.WylaczAnalizeCen = checkBoxWylaczAnalizeCen.Checked;
            }
            profil.TrybUzupelnij = radioButtonTrybUzupelnij.Checked;
            // If none of the three form radio buttons is checked, FormaDokumentuIndeks keeps
            // whatever value a new ProfilImportu has.
            if (radioButtonFormaDokAutomatyczna.Checked) profil.FormaDokumentuIndeks = 0;
            else if (radioButtonFormaDokDoKSeF.Checked) profil.FormaDokumentuIndeks = 1;
            else if (radioButtonFormaDokTradycyjna.Checked) profil.FormaDokumentuIndeks = 2;
            profil.KSeFNumer = textBoxDoDokKSeFNumer.Text;
            profil.FormatAngielski = checkBoxFormatAngielski.Checked;

            // Zapisz kopię nagłówka do profilu
            profil.Naglowek = naglowek.Klonuj();

            return profil;
        }

        /// <summary>
        /// Adds the current form state as a new profile. The order is: licence check, name prompt,
        /// a case-insensitive duplicate check, then append, save the whole list and select the new
        /// last entry. Selecting Count - 1 relies on the list box showing the profiles in list
        /// order.
        /// </summary>
        private void btnDodajProfil_Click(object sender, EventArgs e)
        {
            if (!UstawieniaGlobalne.CzyMaLicencjeAllIn(nip))
            {
                MessageBox.Show("Funkcjonalność Menedżera Profili wymaga licencji All Inclusive.", "Brak licencji", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string nowaNazwa = PoprosONazweProfilu();
            if (string.IsNullOrWhiteSpace(nowaNazwa)) return;

            // Zapobieganie duplikatom
            if (listaProfili.Any(p => p.NazwaProfilu.Equals(nowaNazwa, StringComparison.OrdinalIgnoreCase)))
            {
                MessageBox.Show("Profil o takiej nazwie już istnieje!", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            ProfilImportu nowyProfil = StworzProfilZUI(nowaNazwa);
            listaProfili.Add(nowyProfil);
            // The whole list is written on every change, so the saved order always follows
            // listaProfili.
            ProfilManager.ZapiszProfile(listaProfili);

            OdswiezListeProfili();
            listZapisaneProfile.SelectedIndex = listaProfili.Count - 1; // Zaznacz nowy
        }

        /// <summary>
        /// Deletes the selected profile after a Yes confirmation and does nothing when no
        /// ProfilImportu is selected. Remove receives the exact object taken from the list box, not
        /// a name.
        /// </summary>
        private void btnUsunProfil_Click(object sender, EventArgs e)
        {
            if (!UstawieniaGlobalne.CzyMaLicencjeAllIn(nip))
            {
                MessageBox.Show("Funkcjonalność Menedżera Profili wymaga licencji All Inclusive.", "Brak licencji", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (listZapisaneProfile.SelectedItem is ProfilImportu profil)
            {
                if (MessageBox.Show($"Czy na pewno chcesz usunąć profil '{profil.NazwaProfilu}'?", "Potwierdzenie usunięcia", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    listaProfili.Remove(profil);
                    ProfilManager.ZapiszProfile(listaProfili);
                    OdswiezListeProfili();
                }
            }
        }

        /// <summary>
        /// Moves the selected profile up one place. For example, index 2 is removed and reinserted
        /// at 1, the list is saved and refreshed, and the selection moves to 1. Index 0 or -1 does
        /// nothing.
        /// </summary>
        private void btnPrzesunWgore_Click(object sender, EventArgs e)
        {
            if (!UstawieniaGlobalne.CzyMaLicencjeAllIn(nip)) { MessageBox.Show("Funkcjonalność Menedżera Profili wymaga licencji All Inclusive.", "Brak licencji", MessageBoxButtons.OK, MessageBoxIcon.Information); return; }
            int index = listZapisaneProfile.SelectedIndex;
            if (index > 0)
            {
                ProfilImportu temp = listaProfili[index];
                listaProfili.RemoveAt(index);
                listaProfili.Insert(index - 1, temp);
                ProfilManager.ZapiszProfile(listaProfili);
                OdswiezListeProfili();
                // Reselects the moved profile at its new position after the refresh.
                listZapisaneProfile.SelectedIndex = index - 1;
            }
        }

        /// <summary>
        /// Mirror of the move-up handler. The bounds check ignores the last item and a missing
        /// selection (-1); with 4 profiles only indexes 0–2 can move down.
        /// </summary>
        private void btnPrzesunWdol_Click(object sender, EventArgs e)
        {
            if (!UstawieniaGlobalne.CzyMaLicencjeAllIn(nip)) { MessageBox.Show("Funkcjonalność Menedżera Profili wymaga licencji All Inclusive.", "Brak licencji", MessageBoxButtons.OK, MessageBoxIcon.Information); return; }
            int index = listZapisaneProfile.SelectedIndex;
            if (index >= 0 && index < listaProfili.Count - 1)
            {
                ProfilImportu temp = listaProfili[index];
                listaProfili.RemoveAt(index);
                listaProfili.Insert(index + 1, temp);
                ProfilManager.ZapiszProfile(listaProfili);
                OdswiezListeProfili();
                listZapisaneProfile.SelectedIndex = index + 1;
            }
        }

        /// <summary>
        /// Loads the selected profile into the form on a double click. Any exception is shown in a
        /// message box, and controls the loader had already set before the failure keep their new
        /// values.
        /// </summary>
        private void listZapisaneProfile_DoubleClick(object sender, EventArgs e)
        {
            if (!UstawieniaGlobalne.CzyMaLicencjeAllIn(nip)) { MessageBox.Show("Funkcjonalność Menedżera Profili wymaga licencji All Inclusive.", "Brak licencji", MessageBoxButtons.OK, MessageBoxIcon.Information); return; }
            if (listZapisaneProfile.SelectedItem is ProfilImportu profil)
            {
                try
                {
                    WczytajWybranyProfilDoUI(profil);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Wystąpił błąd podczas ładowania profilu: " + ex.Message, "Błąd odczytu", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        #endregion

        #region declares
        Subiekt subiekt = new Subiekt();

        System.Data.DataTable dTable = new System.Data.DataTable();
        List<ComboBoxItemData> ComboboxLista = new List<ComboBoxItemData>();
        string[] schemat = new string[500];
        List<string> ceny = new List<string>();

        string kluczUpdatu = "";

        /// <summary>
        /// Starts as "demo"; the constructor replaces it with the passed NIP. Licence checks, the
        /// NIP check and the usage log all read this value.
        /// </summary>
        string nip = "demo";
        public List<Magazyn> magazyny = new List<Magazyn>();
        public List<Waluta> waluty = new List<Waluta>();
        #endregion
        private string nazwaWczytanegoPliku = "";
        private bool LadowanieUI = true;
        private string searchString = "";
        private DateTime lastKeyPressTime = DateTime.Now;

        /// <summary>
        /// Startup order matters here. The session must be running before the warehouse, currency
        /// and other lists load, and those lists must be loaded before the default selections are
        /// set. A failure to start the session is rethrown with a message prefix, so the form is
        /// not built. A failure in any single list is only shown in a message box, and startup
        /// continues.
        /// </summary>
        public Wizard(bool demo, string nip)
        {
            InitializeComponent();
            linkLabel1.Text = "Wersja: " + UstawieniaGlobalne.Wersja;

            this.demo = demo;
            // Dashes and spaces are stripped, so "123-456 78 90" becomes "1234567890".
            this.nip = nip.Replace("-", string.Empty).Replace(" ", string.Empty).Trim();

            // The version check starts on Load rather than here so that the form handle exists
            // when its result is passed back with Invoke.
            this.Load += (s, e) =>
            {
                PobierzInfoWersji();
                
            };

            // initializowanie polaczenia z bazą danych subiekta
            try
            {

               
                gt.Produkt = InsERT.ProduktEnum.gtaProduktSubiekt;

                int uruchomOpcje = 0;
                // With autoUruchom set, the session starts without server, database or credentials
                // being assigned here; otherwise they all come from application settings.
                if (Properties.Settings.Default.autoUruchom)
                {
                    int autoLogowanie = 2;
                    
                    sub = (InsERT.Subiekt)gt.Uruchom(uruchomOpcje, autoLogowanie);
                }
                else
                {
                    int inteaktywne = 2;

                    gt.Baza = Properties.Settings.Default.db;
                    gt.Serwer = Properties.Settings.Default.server;

                    // Windows authentication needs no SQL user; mixed authentication takes the
                    // user and password from settings.
                    if (Properties.Settings.Default.autentykacja == true)
                    {
                        gt.Autentykacja = AutentykacjaEnum.gtaAutentykacjaWindows;
                    
                    }
                    else
                    {
                        gt.Autentykacja = AutentykacjaEnum.gtaAutentykacjaMieszana;
                        gt.Uzytkownik = Properties.Settings.Default.user;
                        gt.UzytkownikHaslo = Properties.Settings.Default.pass;
                    }

                    // A COM object created from this class id supplies Szyfruj, whose result, not
                    // the plain setting, is assigned as the operator password.
                    var dodatki = (InsERT.Dodatki)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("E75FAF1E-827E-4971-A436-7921540C40DE")));
                    gt.Operator = Properties.Settings.Default.InsUser.ToString();
                    gt.OperatorHaslo = dodatki.Szyfruj(Properties.Settings.Default.InsHaslo);
                    sub = (InsERT.Subiekt)gt.Uruchom(uruchomOpcje, inteaktywne);


                }
                // The connection and managers are kept in fields for use by other methods, and the
                // session's own window is hidden.
                subConn = sub.Baza.Polaczenie;
                sub.Okno.Widoczne = false;
                dokManager = sub.SuDokumentyManager;
                towaryManager = sub.TowaryManager; 
            }
            catch (Exception ex)
            {
                throw new Exception("Błąd uruchamiania Sfery Subiekta: " + ex.Message);
            }
            

            


            try
            {
                loadMagazynyToComboBox();
            }
            catch (Exception ex) { MessageBox.Show("Błąd podczas ładowania magazynów z Subiekta:\n\n" + ex.Message); }

            try
            {
                loadWalutyToComboBox();
            }
            catch (Exception ex) { MessageBox.Show("Błąd podczas ładowania walut z Subiekta:\n\n" + ex.Message); }

            try
            {
                WczytajKategorie();
            }
            catch (Exception ex) { MessageBox.Show("Błąd podczas ładowania kategorii z Subiekta:\n\n" + ex.Message); }

            try
            {
                WczytajPolaWlasneDokumentow();
            }
            catch (Exception ex) { MessageBox.Show("Błąd podczas ładowania pól własnych dokumentów z Subiekta:\n\n" + ex.Message); }

            try
            {
                WczytajFlagiWlasne();
            }
            catch (Exception ex) { MessageBox.Show("Błąd podczas ładowania flag własnych z Subiekta:\n\n" + ex.Message); }

            

            // Defaults are set only after the lists have loaded. Each of these combos needs at
            // least one item, or setting SelectedIndex to 0 throws.
            comboBoxTypDokumentu.SelectedIndex = 0;
            comboBoxSkutekMag.SelectedIndex = 0;
            comboBoxRozpoznajTw.SelectedIndex = 0;
            comboBoxGdyBrakTw.SelectedIndex = 0;

            if (comboBoxMagazyn.Items.Count > 0)
                comboBoxMagazyn.SelectedIndex = 0; // Ustaw pierwszy magazyn

            // Domyślnie wybierz walutę PLN jeśli istnieje
            var walutaPLN = waluty.FirstOrDefault(x => x.Symbol.Trim().ToUpper() == "PLN");
            if (walutaPLN != null)
            {
                comboBoxWaluta.SelectedValue = walutaPLN.Symbol;
            }

            WyslijLog();
            try
            {
                // Adds operator, company name and version to the title; if reading any of them
                // fails, the title stays unchanged.
                this.Text += " (" + sub.OperatorNazwa + " - " + sub.DanePodmiotu.Nazwa + " [" + sub.Wersja + "])";

            } catch (Exception ex) { }

            UstawieniaUI_Zaladuj();

            // Ustaw szerokość dropdownu dla comboBoxTypDokumentu
            try
            {
                comboBoxTypDokumentu.DropDownWidth = DropDownWidth(comboBoxTypDokumentu);

            }
            catch (Exception ex) { }

            // Licencja jest weryfikowana w tle, żeby nie blokowało startu programu
            this.Load += (s, e) =>
            {
                // The licence check runs off the UI thread. Its result is passed back with Invoke
                // only when the handle exists, and the All Inclusive link is shown only when no
                // licence is found.
                System.Threading.Tasks.Task.Run(() =>
                {
                    bool maLicencje = UstawieniaGlobalne.CzyMaLicencjeAllIn(nip);
                    if (this.IsHandleCreated)
                    {
                        this.Invoke((MethodInvoker)delegate
                        {
                            linkLabelAllInclusive.Visible = !maLicencje;
                        });
                    }
                });
            };
        }

        // brakujące części numeru wersji liczone jako 0, np. "3.6" to "3.6.0.0"
        private static Version PelnaWersja(string tekst)
        {
            // Version.Parse throws on text that is not a version; the caller's catch absorbs this.
            Version v = Version.Parse(tekst);
            return new Version(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0));
        }

        private void PobierzInfoWersji()
        {

            Task.Run(() =>
            {
                try
                {

                    var daneDodatku = UstawieniaGlobalne.Pobierz_DaneDodatku();
                    string[] infoOWersji = UstawieniaGlobalne.ApiZenrilor.PobierzInfoWersji(daneDodatku.Symbol);
                    UstawieniaGlobalne.InfoOWersji = infoOWersji;

                    string wersjaAtualna = UstawieniaGlobalne.Wersja;
                    if (infoOWersji != null && infoOWersji[0] != null)
                    {
                        try
                        {
                            Version wersjaZainstalowana = PelnaWersja(wersjaAtualna);
                            Version wersjaNajnowsza = PelnaWersja(infoOWersji[0]);

                            // Label changes run on the UI thread through Invoke.
                            this.Invoke((MethodInvoker)delegate
                            {

                                if (wersjaNajnowsza == wersjaZainstalowana)
                                {
                                    linkLabel1.LinkColor = Color.DarkGreen;

                                }
                                else
                                {
                                    if (wersjaZainstalowana < wersjaNajnowsza)
                                    {
                                        linkLabel1.LinkColor = Color.DarkRed;
                                        linkLabel1.Text += " (jest już " + infoOWersji[0] + ")";

                                    }
                                }
                            });
                        }
                        catch
                        {

                        }

                    }
                }
                catch (Exception ex) { }

            });

        }

        /// <summary>
        /// Demo mode only shows a warning. Otherwise the NIP is checked with czyNipPoprawny, and a
        /// mismatch ends the process with Environment.Exit after the message. InicjalizujProfile
        /// runs last so that profiles load only after the constructor has filled the combos.
        /// </summary>
        private void Wizard_Load(object sender, EventArgs e)
        {
            if (demo)
            {
                MessageBox.Show("Program działa w wersji demo. \n\nTo znaczy, że można importować do 5 pozycji na dokument. \nJeśli chcesz skorzystać z pełnej funkcjonalności musisz zakupić licencję.", "Wersja demo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                nip = nip.Replace("-", string.Empty);
                if (czyNipPoprawny(nip) == false)
                {
                    MessageBox.Show("Podany NIP nie odpowiada numerowi NIP wybranego podmiotu w Subiekcie. Sprawdź poprawność numeru NIP. \n\nAby skorzystaj z wersji demonstracyjnej wpisz \"demo\" w pola NIP i Klucz.", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Environment.Exit(0);
                }
            }

            // Zainicjalizuj profile po wczytaniu kontrolek i danych (magazyny, waluty)
            InicjalizujProfile();
        }

        /// <summary>
        /// Closing disposes checkForm, then calls UsunPrzygotowanyDok before sub.Zakoncz. Each
        /// block swallows its own errors, so if UsunPrzygotowanyDok throws, Zakoncz is skipped.
        /// </summary>
        private void Wizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (checkForm != null) { checkForm.Dispose(); }
            }
            catch { }
            try
            {
                UsunPrzygotowanyDok();
                sub.Zakoncz();
            }
            catch { }
        }

        /// <summary>
        /// Reads the host name, company name and company NIP on the calling thread, then in the
        /// background finds an IP and sends one usage log entry. The values from sub are read
        /// before Task.Run, so the background work never touches the session object.
        /// </summary>
        private void WyslijLog()
        {
            string hostName = Dns.GetHostName();
            string podmiot = "";
            string nipPodmiotu = "";
            try {
                podmiot = sub.PodmiotNazwa;
                nipPodmiotu = sub.DanePodmiotu.NIP;
            }
            catch {}

            // The task captures this local copy of nip.
            string currentNip = nip;

            Task.Run(() =>
            {
                string publicIp = "nie pobrano";
                // If GetPublicIP throws, the first IPv4 address of the local host is used instead;
                // if both fail, the value stays "nie pobrano".
                try
                {
                    publicIp = UstawieniaGlobalne.ApiZenrilor.GetPublicIP();
                }
                catch
                {
                    try
                    {
                        IPHostEntry hostEntry = Dns.GetHostEntry(hostName);
                        IPAddress adresIPv4 = hostEntry.AddressList.Where(a => a.AddressFamily == AddressFamily.InterNetwork).FirstOrDefault();
                        if (adresIPv4 != null)
                        {
                            publicIp = adresIPv4.ToString();
                        }
                    }
                    catch { }
                }

                try
                {
                    var fullHostEntry = Dns.GetHostEntry(hostName);
                    
                    try
                    {
                        // When the company's NIP differs from the entered one after FormatujNip is
                        // applied to both, it is appended to the company name in brackets, for
                        // example "Firma(1234567890)".
                        if (!string.IsNullOrEmpty(nipPodmiotu) && UstawieniaGlobalne.ApiZenrilor.FormatujNip(nipPodmiotu) != UstawieniaGlobalne.ApiZenrilor.FormatujNip(currentNip))
                        {
                            podmiot = podmiot + "(" + nipPodmiotu + ")";
                        }
                    }
                    catch { }

                    // Any failure, including host resolution, silently drops the log entry.
                    UstawieniaGlobalne.ApiZenrilor.WyslijLog(UstawieniaGlobalne.Pobierz_DaneDodatku().Symbol, currentNip, UstawieniaGlobalne.Wersja, publicIp, fullHostEntry.HostName, podmiot);
                }
                catch { }
            });
        }

    }
}
