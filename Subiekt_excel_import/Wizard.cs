using ADODB;
using GenericParsing;
using InsERT;
using OfficeOpenXml;
using Subiekt_excel_import.ObiektySGT;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace Subiekt_excel_import
{
    public partial class Wizard : System.Windows.Forms.Form
    {
        private OleDbConnection excelConn;
        // Wykorzystane zmienne globalne
        public CheckListForm checkForm;
        private bool demo = false;
        public bool bladSubiekta = false;
        public bool DoliczajAkcyze = false;
        public bool DoliczajKaucje = false;
        public bool OdliczajKaucjeOdWartosci = false;
        private bool LadowaniePliku = false;

        private DataTable schematDT;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button wczytajbt;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button przegladajbt;
        private System.Windows.Forms.OpenFileDialog openExcelFile;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.BindingSource twTowarBindingSource;
        public System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button importBtn;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ComboBox comboBoxRozpoznajTw;
        private System.Windows.Forms.Label label12;
        public System.ComponentModel.BackgroundWorker updateWorker;
        public System.ComponentModel.BackgroundWorker importWorker;
        public System.ComponentModel.BackgroundWorker updImpWorker;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox KontrahentComboBox;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox comboBoxTypDokumentu;
        private System.Windows.Forms.ComboBox comboBoxGdyBrakTw;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.DateTimePicker dateTimePickerDataWystawienia;
        private System.Windows.Forms.CheckBox checkBoxWyswietlPrzedZapisem;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.ComboBox comboBoxSkutekMag;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox nrDokTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button buttonSzukajKh;
        private System.Windows.Forms.TextBox khTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox arkuszeCombo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colExcel;
        private System.Windows.Forms.DataGridViewComboBoxColumn colSubiekt;
        private System.Windows.Forms.Panel panelPrawy;
        private System.Windows.Forms.Panel panelDol;
        private System.Windows.Forms.Panel panelProgress;
        private System.Windows.Forms.Label labelPanelTop;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelDGV;
        private System.Windows.Forms.Panel panelGora;
        private System.Windows.Forms.NumericUpDown numericUpDownIlosc;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxMagazyn;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button buttonOtworzSchemat;
        private System.Windows.Forms.Button buttonZapiszSchemat;
        private System.Windows.Forms.Button buttonPrzygotuj;
        private System.Windows.Forms.CheckBox checkBoxAktualizuj;
        private System.Windows.Forms.NumericUpDown numericUpDownOdWiersza;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.CheckBox checkBoxDoliczajAkcyze;
        private System.Windows.Forms.Button buttonWyczysc;
        private System.Windows.Forms.ComboBox comboBoxWaluta;
        private System.Windows.Forms.Label labelWaluta;
        private System.Windows.Forms.ComboBox comboBoxRodzajTransakcji;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox checkBoxDodawajPowiazane;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.DateTimePicker dateTimePickerDataMagazynowa;
        private System.Windows.Forms.CheckBox checkBoxPomijajZeroweIlosci;
        private System.Windows.Forms.ComboBox comboBoxCenyLiczoneOd;
        private System.Windows.Forms.Button buttonNaglowek;
        private System.Windows.Forms.Label labelNaglowekInfo;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Panel panelManagerProfili;
        private System.Windows.Forms.ListBox listZapisaneProfile;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Button btnDodajProfil;
        private System.Windows.Forms.Button btnPrzesunWdol;
        private System.Windows.Forms.Button btnPrzesunWgore;
        private System.Windows.Forms.Button btnUsunProfil;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.RadioButton radioButtonTrybUzupelnij;
        private System.Windows.Forms.RadioButton radioButtonTrybNowyDok;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Panel panelWyslij;
        private System.Windows.Forms.Label labelZglosBlad;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label labelWyslijSugestie;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.GroupBox groupBoxFormaDokumentu;
        private System.Windows.Forms.RadioButton radioButtonFormaDokDoKSeF;
        private System.Windows.Forms.RadioButton radioButtonFormaDokAutomatyczna;
        private System.Windows.Forms.TextBox textBoxDoDokKSeFNumer;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.CheckBox checkBoxFormatAngielski;
        private System.Windows.Forms.RadioButton radioButtonFormaDokTradycyjna;
        private System.Windows.Forms.LinkLabel linkLabelAllInclusive;
        private System.Windows.Forms.CheckBox checkBoxDoliczajKaucje;
        private System.Windows.Forms.CheckBox checkBoxMpNieWczytujPliku;
        private System.Windows.Forms.CheckBox checkBoxWylaczAnalizeCen;
        private System.Windows.Forms.Label labelOpisPrac;
        private System.Windows.Forms.CheckBox checkBoxOdliczajKaucjeOdWartosci;
        
        #region Wspólne obiekty i zmienne dodatkowe
        private static InsERT.Subiekt sub;
        private InsERT.GT gt = new InsERT.GT();
        private static Connection subConn;
        private List<StawkaVAT> stawkiVAT;
        private bool DokumentMagOut;
        private SuDokument przygotowanyDokument;
        private SuDokumentyManager dokManager;
        private TowaryManager towaryManager;

        #endregion Wspólne obiekty i zmienne dodatkowe
        #region nagłówek dokumentu

        private void WczytajKategorie()
        {
            DlaKazdegoRekordu(
                "SELECT kat_Id, kat_Nazwa FROM sl_Kategoria WHERE kat_Typ = 2 ORDER BY kat_Nazwa", 
                pola => kategorie.Add(new KategoriaDokumentu
                {
                    Id = (int)pola["kat_Id"].Value,
                    Nazwa = (pola["kat_Nazwa"].Value ?? "").ToString().Trim()
                }));
        }

        private void WczytajFlagiWlasne()
        {
            // BETWEEN includes both ends, so groups GrupaFlagDokumentowOd through
            // GrupaFlagDokumentowDo are loaded. The bounds are formatted with InvariantCulture so
            // the SQL literal never picks up culture-specific characters. Flags are ordered by
            // group, then by flag number.
            DlaKazdegoRekordu(
                $"SELECT f.flg_Text, f.flg_IdGrupy, g.flp_Nazwa FROM fl__Flagi f JOIN fl_Grupy g ON g.flp_Id = f.flg_IdGrupy " +
                $"WHERE f.flg_IdGrupy BETWEEN {GrupaFlagDokumentowOd.ToString(CultureInfo.InvariantCulture)} AND {GrupaFlagDokumentowDo.ToString(CultureInfo.InvariantCulture)} ORDER BY f.flg_IdGrupy, f.flg_Numer", 
                pola => flagiWlasne.Add(new FlagaWlasna
                {
                    Nazwa = (pola["flg_Text"].Value ?? "").ToString().Trim(),
                    IdGrupy = (int)pola["flg_IdGrupy"].Value,
                    NazwaGrupy = (pola["flp_Nazwa"].Value ?? "").ToString().Trim()
                }));
        }

        /// <summary>Przechodzi po wszystkich rekordach zapytania SQL i wywołuje <paramref name="odczytajRekord"/> dla każdego z nich.</summary>
        private static void DlaKazdegoRekordu(string query, Action<Fields> odczytajRekord)
        {
            Recordset rsLista = new Recordset();
            // A client-side, forward-only, read-only cursor is enough here because rows are only
            // read once, in order, and never written back.
            rsLista.CursorLocation = CursorLocationEnum.adUseClient;
            // Uses the shared static subConn, so the Subiekt connection must be open before any of
            // the loaders run.
            rsLista.Open(query, subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly);

            while (rsLista.EOF == false)
            {
                // The callback gets the live Fields of the current row and must read the values
                // before MoveNext moves the cursor.
                odczytajRekord(rsLista.Fields);
                rsLista.MoveNext();
            }
            rsLista.Close();
        }

        /// <summary>Wczytuje ze SGT definicje pól własnych obiektów dokumentu (PwPola) i zawartość słowników własnych (SlWlasny).</summary>
        private void WczytajPolaWlasneDokumentow()
        {
            // The object-type list for IN is built with InvariantCulture so the numbers stay plain
            // SQL integers under any Windows locale.
            string typy = string.Join(",", PoleWlasneDokumentu.WszystkieTypyObiektow.Select(t => t.ToString(CultureInfo.InvariantCulture)));
            DlaKazdegoRekordu(
                $"SELECT pwp_Id, pwp_TypObiektu, pwp_Nazwa, pwp_Typ, pwp_IdSlownika, pwp_Format FROM pw_Pole WHERE pwp_TypObiektu IN ({typy}) ORDER BY pwp_Nazwa", 
                pola => {
                    PoleWlasneDokumentu pole = new PoleWlasneDokumentu
                    {
                        Id = (int)pola["pwp_Id"].Value,
                        TypObiektu = (int)pola["pwp_TypObiektu"].Value,
                        Nazwa = (pola["pwp_Nazwa"].Value ?? "").ToString().Trim(),
                        Typ = (int)pola["pwp_Typ"].Value,
                        IdSlownika = pola["pwp_IdSlownika"].Value is DBNull ? 0 : Convert.ToInt32(pola["pwp_IdSlownika"].Value),
                        DlugoscMax = (int)pola["pwp_Typ"].Value == PoleWlasneDokumentu.TypTekst ? (int)pola["pwp_Format"].Value : 0
                    };
                    // Fields whose trimmed name is empty are dropped, so they never appear as
                    // mapping targets or match a profile entry.
                    if (pole.Nazwa.Length > 0)
                        polaWlasneDokumentow.Add(pole);
                });
            // Must run after the loop above, because it reads the dictionary ids from
            // polaWlasneDokumentow.
            WczytajSlownikiWlasne();
        }

        /// <summary>Pobiera pozycje wszystkich słowników własnych używanych przez pola własne typu „słownikowe” (wartość pola = Id pozycji słownika).</summary>
        private void WczytajSlownikiWlasne()
        {
            // Distinct avoids listing the same dictionary twice when several fields share it.
            List<int> idSlownikow = polaWlasneDokumentow.Where(p => p.IdSlownika > 0).Select(p => p.IdSlownika).Distinct().ToList();
            // With no dictionary fields there is nothing to load, and an empty IN () list would
            // not be valid SQL.
            if (idSlownikow.Count == 0)
                return;
            string ids = string.Join(",", idSlownikow.Select(i => i.ToString(CultureInfo.InvariantCulture)));
            DlaKazdegoRekordu(
                $"SELECT sw_Id, sw_SlownikId, sw_Nazwa FROM sl_Wlasny WHERE sw_SlownikId IN ({ids})", 
                pola => slownikiWlasne.Add(new PozycjaSlownikaWlasnego
                {
                    Id = (int)pola["sw_Id"].Value,
                    SlownikId = (int)pola["sw_SlownikId"].Value,
                    Nazwa = (pola["sw_Nazwa"].Value ?? "").ToString().Trim()
                }));
        }

        private const string KolumnaUwagi = "Dokument-Uwagi";
        private const string KolumnaTytul = "Dokument-Tytuł";
        private const string KolumnaPodtytul = "Dokument-Podtytuł";
        private const string KolumnaKategoria = "Dokument-Kategoria";
        private const string KolumnaOdebral = "Dokument-Odebrał";
        private const string KolumnaKursWaluty = "Dokument-Kurs waluty";
        private const string KolumnaFlaga = "Dokument-Flaga";
        private const string KolumnaKomentarzFlagi = "Dokument-Komentarz flagi";

        /// <summary>Cele kolumn nagłówka dokumentu dostępne w mapowaniu kolumn i profilu.</summary>
        private void DodajKolumnyNaglowka(List<ComboBoxItemData> lista)
        {
            foreach (var kol in new[] { KolumnaUwagi, KolumnaTytul, KolumnaPodtytul, KolumnaKategoria, KolumnaOdebral, KolumnaKursWaluty, KolumnaFlaga, KolumnaKomentarzFlagi })
                lista.Add(new ComboBoxItemData(kol, dlaAllIn: true, jestMulti: false));
            // Names are merged case-insensitively across all object types. For example, a field
            // "Projekt" defined for two document types gives one "Projekt" column target. The
            // concrete definition is chosen at import time from the selected document type.
            foreach (string nazwaPola in polaWlasneDokumentow.Select(p => p.Nazwa).Distinct(StringComparer.OrdinalIgnoreCase))
                lista.Add(new ComboBoxItemData(PoleWlasneDokumentu.PrefiksKolumny + nazwaPola, dlaAllIn: true, jestMulti: false));
        }

        private const string RaportDokument = "Dokument";

        private const int GrupaFlagDokumentowOd = 4;
        private const int GrupaFlagDokumentowDo = 13;
        private const string TypFakturaZakupu = "(FZ) Faktura zakupu";

        /// <summary>Otwiera okno edycji nagłówka dokumentu (atrybuty stałe + mapowanie kolumn zaawansowane).</summary>
        private void buttonNaglowek_Click(object sender, EventArgs e)
        {
            if (!UstawieniaGlobalne.CzyMaLicencjeAllIn(nip))
            {
                MessageBox.Show("Nagłówek dokumentu i pola własne z okna lub profilu są dostępne tylko w pakiecie All Inclusive.",
                    "Wymagana licencja All Inclusive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            using (NaglowekDokumentuForm okno = new NaglowekDokumentuForm(naglowek, kategorie, polaWlasneDokumentow, flagiWlasne))
            {
                if (okno.ShowDialog(this) == DialogResult.OK)
                {
                    naglowek = okno.Wynik;
                    OdswiezOpisNaglowka();
                }
            }
        }

        private void OdswiezOpisNaglowka()
        {
            labelNaglowekInfo.Text = naglowek.Opis();
        }

        /// <summary>Kopia nagłówka ze stałych atrybutów formularza z wartościami kolumn z pliku (pierwszy wiersz danych), jeśli mapowanie zezwala.</summary>
        private Profile.NaglowekDokumentu NaglowekZPlikuIProfilu()
        {
            // Works on a clone so that values from the file never overwrite the header set in the
            // form or profile. Each call starts again from the stored header.
            var n = naglowek.Klonuj();
            // With no data rows, only the fixed attributes apply.
            if (dTable.Rows.Count == 0) return n;
            for (int k = 0; k < dTable.Columns.Count; k++)
            {
                // Assumes grid row k describes data column k, so the mapping grid must keep one
                // row per dTable column in the same order. Cells[1] holds the chosen target.
                string cel = dataGridView1.Rows[k].Cells[1].Value?.ToString();
                // Only the first data row is read. Header values in later rows are ignored.
                string wartosc = dTable.Rows[0].ItemArray[k]?.ToString()?.Trim();
                // An empty cell or an unmapped column leaves the attribute from the form or
                // profile in place.
                if (string.IsNullOrEmpty(cel) || string.IsNullOrEmpty(wartosc)) continue;

                switch (cel)
                {
                    case KolumnaUwagi: n.Uwagi = wartosc; break;
                    case KolumnaTytul: n.Tytul = wartosc; break;
                    case KolumnaPodtytul: n.Podtytul = wartosc; break;
                    case KolumnaKategoria: n.Kategoria = wartosc; break;
                    case KolumnaOdebral: n.Odebral = wartosc; break;
                    case KolumnaKursWaluty: n.KursWaluty = wartosc; break;
                    case KolumnaFlaga: n.Flaga = wartosc; break;
                    case KolumnaKomentarzFlagi: n.KomentarzFlagi = wartosc; break;
                    default:
                        // Targets that are neither header columns nor prefixed custom fields are
                        // item mappings and are skipped here.
                        if (cel.StartsWith(PoleWlasneDokumentu.PrefiksKolumny, StringComparison.Ordinal))
                            n.UstawPoleWlasne(cel.Substring(PoleWlasneDokumentu.PrefiksKolumny.Length), wartosc);
                        break;
                }
            }
            return n;
        }

        /// <summary>Ustawia atrybuty nagłówka ręcznie wyprodukowanego dokumentu (przed jego zapisaniem). Brakujące elementy nie zatrzymują już importu dokumentu.</summary>
        private void UstawNaglowekDokumentu(SuDokument dok, Profile.NaglowekDokumentu n, string? walutaDokumentu)
        {
            // An empty header returns before the licence check, so it adds no report entry.
            if(n.CzyPusty)
                return;
            if (!UstawieniaGlobalne.CzyMaLicencjeAllIn(nip))
            {
                checkForm.dodajInfo(RaportDokument, "Nagłówek dokumentu i pola własne (tytuł, uwagi, kategoria, odebrał, kurs) wymagają pakietu All Inclusive — pominięto.");
                return;
            }
            // Each attribute is set on its own. A failure is only reported, and the remaining
            // attributes are still attempted.
            UstawAtrybutNaglowka("Tytuł", n.Tytul, () => dok.Tytul = n.Tytul);
            UstawAtrybutNaglowka("Podtytuł", n.Podtytul, () => dok.Podtytul = n.Podtytul);
            UstawAtrybutNaglowka("Uwagi", n.Uwagi, () => dok.Uwagi = n.Uwagi);
            UstawAtrybutNaglowka("Odebrał", n.Odebral, () => dok.Odebral = n.Odebral);
            UstawKategorie(dok, n.Kategoria);
            UstawKursWaluty(dok, n.KursWaluty, walutaDokumentu);
            UstawPolaWlasneDokumentu(dok, n.PolaWlasne);
        }

        private void UstawAtrybutNaglowka(string nazwa, string? wartosc, Action ustaw)
        {
            // A blank value is skipped, so it never clears what Subiekt has already put in the
            // document.
            if (string.IsNullOrWhiteSpace(wartosc))
                return;
            try
            {
                ustaw();
            }
            catch (Exception ex)
            {
                // The exception is swallowed after reporting, so one bad attribute never stops the
                // document from being saved.
                checkForm.dodajInfo(RaportDokument, $"Nie udało się ustawić pola „{nazwa}” ({wartosc}). " + OpiszBladSfery(ex));
            }
        }

        private void UstawKategorie(SuDokument dok, string? nazwa)
        {
            if (string.IsNullOrWhiteSpace(nazwa))
                return;
            // Matches on the trimmed name, ignoring case. If the dictionary holds duplicate names,
            // the first one (in name order) wins.
            KategoriaDokumentu? kategoria = kategorie.FirstOrDefault(k => string.Equals(k.Nazwa, nazwa.Trim(), StringComparison.OrdinalIgnoreCase));
            if (kategoria == null)
            {
                checkForm.dodajInfo(RaportDokument, $"Nie znaleziono kategorii „{nazwa}” w słowniku Subiekta — dokument dostał kategorię domyślną.");
                return;
            }
            // The name is passed only for the report text. The document gets the matched Id.
            UstawAtrybutNaglowka("Kategoria", nazwa,
                () => dok.KategoriaId = kategoria.Id);
        }

        private void UstawKursWaluty(SuDokument dok, string? kursTekst, string? walutaDokumentu)
        {
            if (string.IsNullOrWhiteSpace(kursTekst))
                return;
            // A null currency is treated as PLN, so the rate is skipped.
            if (walutaDokumentu == null || walutaDokumentu == "PLN")
            {
                checkForm.dodajInfo(RaportDokument, $"Kurs waluty „{kursTekst}” pominięty — dokument jest w PLN.");
                return;
            }
            // The rate must parse and be greater than 0. For example, "4,31" sets 4.31, while "0"
            // or "abc" fall back to the rate from Subiekt parameters.
            if (TryParsujLiczbeDouble(kursTekst, out double kurs) && kurs > 0)
                UstawAtrybutNaglowka("Kurs waluty", kursTekst, () => dok.WalutaKurs = (decimal)kurs);
            else
            {
                checkForm.dodajInfo(RaportDokument, $"Nieprawidłowy kurs waluty w pliku/profilu: „{kursTekst}” — pobrano kurs wg parametrów Subiekta.");
                try
                {
                    dok.PobierzKursWalutyWgParametrow();
                }
                catch (Exception ex)
                {
                    checkForm.dodajInfo(RaportDokument, "Nie udało się pobrać kursu waluty wg parametrów. " + OpiszBladSfery(ex));
                }
            }
        }

        /// <summary>Ustawia flagę własną na zapisanym dokumencie: flaga (nazwa z Fl#...) i komentarz. Flagi własne są przypisane do grup Dokumenty (4-13).</summary>
        private void UstawFlageDokumentu(int dokId, Profile.NaglowekDokumentu? n)
        {
            // A null header, or one with no flag and no flag comment, leaves the document
            // untouched.
            if (n == null || !n.MaFlage)
                return;
            // Without the licence this returns silently. UstawNaglowekDokumentu reports the
            // licence message whenever the header has any content.
            if (!UstawieniaGlobalne.CzyMaLicencjeAllIn(nip))
                return;
            // A comment alone cannot be stored, because Subiekt attaches it to a flag.
            if (string.IsNullOrWhiteSpace(n.Flaga))
            {
                checkForm.dodajInfo(RaportDokument, $"Komentarz flagi „{n.KomentarzFlagi}” pominięty — nie podano flagi.");
                return;
            }
            string flaga = n.Flaga!.Trim();
            // The flag name is checked against the flags loaded from document groups first, so an
            // unknown name costs no extra load and save of the document.
            if (!flagiWlasne.Any(f => string.Equals(f.Nazwa, flaga, StringComparison.OrdinalIgnoreCase)))
            {
                checkForm.dodajInfo(RaportDokument, $"Nie znaleziono flagi własnej „{flaga}” w Subiekcie (Parametry → Flagi własne) — pominięto.");
                return;
            }
            SuDokument? dok = null;
            try
            {
                // The flag is set on the document already saved under dokId. It is reloaded and
                // saved again, so a failure here leaves the saved document without the flag.
                dok = dokManager.Wczytaj(dokId);
                dok.FlagaNazwa = flaga;
                if (!string.IsNullOrWhiteSpace(n.KomentarzFlagi))
                    dok.FlagaKomentarz = n.KomentarzFlagi;
                dok.Zapisz();
            }
            catch (Exception ex)
            {
                checkForm.dodajInfo(RaportDokument, $"Nie udało się ustawić flagi „{flaga}” (dokument jest zapisany, bez flagi). " + OpiszBladSfery(ex));
            }
            finally
            {
                // Edycję należy zamknąć, żeby nie blokowała dalszych zapisów.
                try { if (dok != null) dok.Zamknij(); }
                catch (Exception ex) { checkForm.dodajInfo(RaportDokument, "Nie udało się zamknąć dokumentu po nadaniu flagi. " + OpiszBladSfery(ex)); }
            }
        }

        /// <summary>Przypisuje numer KSeF do zapisywanego dokumentu — wyłącznie faktura zakupu (FZ).</summary>
        private void PrzypiszNumerKSeFDokumentu(SuDokument dok, string? numer, string zrodlo)
        {
            string num = (numer ?? "").Trim();
            if (num.Length == 0) return;
            // Compares the displayed text of the type combo with TypFakturaZakupu exactly, so the
            // two strings must stay identical.
            if (comboBoxTypDokumentu.Text != TypFakturaZakupu)
            {
                checkForm.dodajInfo(RaportDokument, $"Numer KSeF „{num}” {zrodlo} pominięty — w Subiekcie GT numer KSeF przypisuje się tylko fakturom zakupu (FZ).");
                return;
            }
            try
            {
                // The issue date is used as the KSeF assignment date. An exception from the cast
                // or the call is caught below and only reported.
                dok.PrzypiszNumerKSeF(num, (DateTime)dok.DataWystawienia);
            }
            catch (Exception ex)
            {
                checkForm.dodajInfo(RaportDokument, $"Nie udało się przypisać numeru KSeF „{num}” {zrodlo}. " + OpiszBladSfery(ex));
            }
        }

        /// <summary>Opis błędu wywołania API Sfery GT — na bazie GTHResultTlumacz.</summary>
        private static string OpiszBladSfery(Exception ex)
            => $"Błąd: {GTHResultTlumacz.SferaGTTlumaczBledow.ZnajdzBlad(ex, "Subiekt")}";

        /// <summary>Wartość pola własnego wg wpisanego tekstu. Dla pola słownikowego zwraca Id pozycji słownika o podanej nazwie (gdy jest), w przeciwnym razie tekst.</summary>
        private string TekstPolaWlasnego(PoleWlasneDokumentu definicja, string tekst)
        {
            if (definicja.Typ != PoleWlasneDokumentu.TypSlownik)    //pole zwykłe — tekst przekazywany wprost
                return tekst;
            // Looks only inside the dictionary that belongs to this field, by trimmed name,
            // ignoring case.
            PozycjaSlownikaWlasnego? pozycja = slownikiWlasne.FirstOrDefault(s => s.SlownikId == definicja.IdSlownika
                                                                                && string.Equals(s.Nazwa, tekst.Trim(), StringComparison.OrdinalIgnoreCase));
            // Returns the entry Id as invariant text. If no entry matches, the original text goes
            // on unchanged, and SprobujPrzeliczWartosc decides whether it is usable.
            return pozycja?.Id.ToString(CultureInfo.InvariantCulture) ?? tekst;
        }

        /// <summary>Ustawia pola własne dokumentu wg ich definicji dla wybranego typu dokumentu. Pole bez definicji albo wartość, której nie da się przeliczyć, daje wpis w raporcie; reszta idzie dalej.</summary>
        private void UstawPolaWlasneDokumentu(SuDokument dok, List<Profile.PoleWlasneWartosc> pola)
        {
            // Definitions are resolved for the currently selected document type. A field defined
            // only for another type is reported as undefined.
            int typObiektu = PoleWlasneDokumentu.TypObiektuDlaTypuDokumentu(comboBoxTypDokumentu.Text);
            // Blank values are skipped, so they never overwrite a field.
            foreach (Profile.PoleWlasneWartosc pole in pola.Where(p => !string.IsNullOrWhiteSpace(p.Wartosc)))
            {
                PoleWlasneDokumentu? definicja = polaWlasneDokumentow.FirstOrDefault(d => d.TypObiektu == typObiektu
                                                                                     && string.Equals(d.Nazwa, pole.Nazwa.Trim(), StringComparison.OrdinalIgnoreCase));
                if (definicja == null)
                {
                    checkForm.dodajInfo(RaportDokument, $"Pole własne „{pole.Nazwa}” nie jest zdefiniowane dla dokumentu {PoleWlasneDokumentu.SkrotTypuDokumentu(typObiektu)} — pominięto.");
                    continue;
                }
                if (!definicja.SprobujPrzeliczWartosc(TekstPolaWlasnego(definicja, pole.Wartosc), ParsujLiczbe, out object wartosc, out string blad))
                {
                    checkForm.dodajInfo(RaportDokument, $"Pole własne „{definicja.Nazwa}” ({definicja.OpisTypu}): {blad} — pominięto.");
                    continue;
                }
                // The report shows the text from the file or profile, not the converted value.
                UstawAtrybutNaglowka("Pole własne: " + definicja.Nazwa, pole.Wartosc, () => dok.UstawPoleWlasne(definicja.Id, wartosc));
            }
        }

        #endregion
        #region profile importu

        /// <summary>
        /// Returns null when the text does not parse, which SprobujPrzeliczWartosc treats as a
        /// conversion failure.
        /// </summary>
        private double? ParsujLiczbe(string? tekst) => TryParsujLiczbeDouble(tekst, out double v) ? v : default(double?);

        /// <summary>Pokazuje panel zarządzania profilami; zapisane profile wczytuje tylko z licencją All Inclusive.</summary>
        private void InicjalizujProfile()
        {
            // The panel is shown even without the licence. The profile list is simply left
            // unfilled.
            panelManagerProfili.Visible = true;
            if (!UstawieniaGlobalne.CzyMaLicencjeAllIn(nip))
                return;
            listaProfili = Profile.ProfilManager.OdczytajProfile();
            OdswiezListeProfili();
        }

        /// <summary>Odświeża listę profili w panelu. Nazwy profili są wiązane do listy przez DisplayMember.</summary>
        private void OdswiezListeProfili()
        {
            // Clearing DataSource first forces a rebind. Assigning the same list instance again
            // would not refresh the items after they change.
            listZapisaneProfile.DataSource = null;
            listZapisaneProfile.DataSource = listaProfili;
            listZapisaneProfile.DisplayMember = nameof(Profile.ProfilImportu.NazwaProfilu);
        }
        #endregion
    }
}
