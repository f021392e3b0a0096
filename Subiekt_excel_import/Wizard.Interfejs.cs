/*
 * Holds the wizard form's interface logic. It saves and restores control state through the
 * application settings, with the LadowanieUI flag stopping saves while values are being restored.
 * It enforces the CzyMaLicencjeAllIn licence check on options, document-form radios, the manual
 * number field and column-mapping choices, reverting any choice the licence does not allow. It
 * manages the column-mapping grid: instant commit of combo edits, type-ahead search, colour-coded
 * drawing of licensed fields and rejection of duplicate single-use fields. It also checks the NIP
 * and parses numbers written with mixed thousands and decimal separators.
 */
using ADODB;
using Subiekt_excel_import.Forms;
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using InsERT;
using GTHResultTlumacz;
using System.Globalization;
using System.Text.RegularExpressions;
using Subiekt_excel_import.ObiektySGT;


namespace Subiekt_excel_import
{
    public partial class Wizard : Form
    {
        #region USTAWIENIA_UI

        /// <summary>
        /// Copies stored settings into the controls. Setting controls here can raise their change
        /// handlers, which call UstawieniaUI_Zapisz. LadowanieUI makes those saves return early, so
        /// a half-restored form never overwrites the stored values.
        /// </summary>
        private void UstawieniaUI_Zaladuj()
        {
            LadowanieUI = true;
            try
            {

                // Each stored combo index is applied only if it lies inside the list's current
                // item count, so a stale index left from a longer list is ignored instead of
                // throwing.
                if (Properties.Settings.Default.comboIdxTypDok >= 0 && Properties.Settings.Default.comboIdxTypDok < comboBoxTypDokumentu.Items.Count)
                    comboBoxTypDokumentu.SelectedIndex = Properties.Settings.Default.comboIdxTypDok;

                if (Properties.Settings.Default.UI_RodzajTransakcjiIdx >= 0 && Properties.Settings.Default.UI_RodzajTransakcjiIdx < comboBoxRodzajTransakcji.Items.Count)
                    comboBoxRodzajTransakcji.SelectedIndex = Properties.Settings.Default.UI_RodzajTransakcjiIdx;

                if (Properties.Settings.Default.comboIdxSkutek >= 0 && Properties.Settings.Default.comboIdxSkutek < comboBoxSkutekMag.Items.Count)
                    comboBoxSkutekMag.SelectedIndex = Properties.Settings.Default.comboIdxSkutek;

                if (Properties.Settings.Default.comboIdxMag >= 0 && Properties.Settings.Default.comboIdxMag < comboBoxMagazyn.Items.Count)
                    comboBoxMagazyn.SelectedIndex = Properties.Settings.Default.comboIdxMag;

                if (Properties.Settings.Default.comboIdxRozpTw >= 0 && Properties.Settings.Default.comboIdxRozpTw < comboBoxRozpoznajTw.Items.Count)
                    comboBoxRozpoznajTw.SelectedIndex = Properties.Settings.Default.comboIdxRozpTw;

                if (Properties.Settings.Default.comboIdxGdyBrakTw >= 0 && Properties.Settings.Default.comboIdxGdyBrakTw < comboBoxGdyBrakTw.Items.Count)
                    comboBoxGdyBrakTw.SelectedIndex = Properties.Settings.Default.comboIdxGdyBrakTw;

                // numericUpDownOdWiersza.Value throws when the stored row number falls outside the
                // control's Minimum..Maximum. The catch below then ends the load silently, and the
                // remaining controls keep their designer defaults.
                checkBoxAktualizuj.Checked = Properties.Settings.Default.checkBoxAktualizuj;
                numericUpDownOdWiersza.Value = Properties.Settings.Default.odWiersza;

                checkBoxDoliczajAkcyze.Checked = Properties.Settings.Default.UI_DoliczajAkcyze;
                checkBoxDodawajPowiazane.Checked = Properties.Settings.Default.UI_DodawajPowiazane;
                checkBoxPomijajZeroweIlosci.Checked = Properties.Settings.Default.UI_PomijajZeroweIlosci;

                // Unlike the other combos, an out-of-range price-basis index falls back to the
                // first item, so this combo has a selection whenever it has items.
                if (Properties.Settings.Default.UI_LiczCenyOdIdx >= 0 && Properties.Settings.Default.UI_LiczCenyOdIdx < comboBoxCenyLiczoneOd.Items.Count)
                    comboBoxCenyLiczoneOd.SelectedIndex = Properties.Settings.Default.UI_LiczCenyOdIdx;
                else if (comboBoxCenyLiczoneOd.Items.Count > 0)
                    comboBoxCenyLiczoneOd.SelectedIndex = 0;

                // Licensed options are restored from settings only when the NIP passes the All-In
                // licence check. Otherwise they are forced off and the document form is reset to
                // automatic.
                if (UstawieniaGlobalne.CzyMaLicencjeAllIn(nip, false))
                {
                    if (checkBoxDoliczajKaucje != null) checkBoxDoliczajKaucje.Checked = Properties.Settings.Default.UI_DoliczajKaucje;
                    if (checkBoxFormatAngielski != null) checkBoxFormatAngielski.Checked = Properties.Settings.Default.UI_FormatAngielski;
                    if (checkBoxWylaczAnalizeCen != null) checkBoxWylaczAnalizeCen.Checked = Properties.Settings.Default.UI_WylaczAnalizeCen;
                    if (checkBoxOdliczajKaucjeOdWartosci != null) checkBoxOdliczajKaucjeOdWartosci.Checked = Properties.Settings.Default.UI_OdliczakKaucjeOdWartosci;

                    int idx = Properties.Settings.Default.UI_FormaDokumentuIndeks;
                    // Stored form index 1 selects the KSeF form and 2 the traditional form. Any
                    // other value, including 0 or a corrupted setting, selects automatic.
                    if (idx == 1) radioButtonFormaDokDoKSeF.Checked = true;
                    else if (idx == 2) radioButtonFormaDokTradycyjna.Checked = true;
                    else radioButtonFormaDokAutomatyczna.Checked = true;
                }
                else
                {
                    if (checkBoxDoliczajKaucje != null) checkBoxDoliczajKaucje.Checked = false;
                    textBoxDoDokKSeFNumer.Text = "";
                    if (checkBoxFormatAngielski != null) checkBoxFormatAngielski.Checked = false;
                    if (checkBoxOdliczajKaucjeOdWartosci != null) checkBoxOdliczajKaucjeOdWartosci.Checked = false;

                    radioButtonFormaDokAutomatyczna.Checked = true;
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                // Cleared in finally so that, even after an exception, later control changes are
                // saved again.
                LadowanieUI = false;
            }
        }

        /// <summary>
        /// Writes every control's current state to the application settings and persists them with
        /// Save. Change handlers call it, so settings are updated after each edit rather than on
        /// close. Failures are swallowed, so the form keeps working when saving fails.
        /// </summary>
        private void UstawieniaUI_Zapisz()
        {
            // Skips saving while UstawieniaUI_Zaladuj is running, so handlers fired by the restore
            // don't persist partial state.
            if (LadowanieUI) return;
            try
            {
                Properties.Settings.Default.comboIdxTypDok = comboBoxTypDokumentu.SelectedIndex;
                Properties.Settings.Default.comboIdxSkutek = comboBoxSkutekMag.SelectedIndex;
                Properties.Settings.Default.comboIdxMag = comboBoxMagazyn.SelectedIndex;
                Properties.Settings.Default.comboIdxRozpTw = comboBoxRozpoznajTw.SelectedIndex;
                Properties.Settings.Default.comboIdxGdyBrakTw = comboBoxGdyBrakTw.SelectedIndex;
                Properties.Settings.Default.checkBoxAktualizuj = checkBoxAktualizuj.Checked;
                Properties.Settings.Default.odWiersza = (int)numericUpDownOdWiersza.Value;

                Properties.Settings.Default.UI_DoliczajAkcyze = checkBoxDoliczajAkcyze.Checked;
                Properties.Settings.Default.UI_DodawajPowiazane = checkBoxDodawajPowiazane.Checked;
                Properties.Settings.Default.UI_PomijajZeroweIlosci = checkBoxPomijajZeroweIlosci.Checked;
                Properties.Settings.Default.UI_LiczCenyOdIdx = comboBoxCenyLiczoneOd.SelectedIndex;
                Properties.Settings.Default.UI_RodzajTransakcjiIdx = comboBoxRodzajTransakcji.SelectedIndex;

                // Stores the radio selection as the same 0/1/2 index the loader reads. If no radio
                // is checked, the previously stored index is kept.
                if (radioButtonFormaDokAutomatyczna.Checked) Properties.Settings.Default.UI_FormaDokumentuIndeks = 0;
                else if (radioButtonFormaDokDoKSeF.Checked) Properties.Settings.Default.UI_FormaDokumentuIndeks = 1;
                else if (radioButtonFormaDokTradycyjna.Checked) Properties.Settings.Default.UI_FormaDokumentuIndeks = 2;

                // These checkboxes are tested for null before use, so the form saves even when
                // they are not present.
                if (checkBoxFormatAngielski != null) Properties.Settings.Default.UI_FormatAngielski = checkBoxFormatAngielski.Checked;
                if (checkBoxWylaczAnalizeCen != null) Properties.Settings.Default.UI_WylaczAnalizeCen = checkBoxWylaczAnalizeCen.Checked;
                if (checkBoxDoliczajKaucje != null) Properties.Settings.Default.UI_DoliczajKaucje = checkBoxDoliczajKaucje.Checked;
                if (checkBoxOdliczajKaucjeOdWartosci != null) Properties.Settings.Default.UI_OdliczakKaucjeOdWartosci = checkBoxOdliczajKaucjeOdWartosci.Checked;

                Properties.Settings.Default.Save();
            }
            catch (Exception) { }
        }

        #endregion

        /// <summary>
        /// Compares the given NIP with the NIP of the connected sub object, after removing hyphens
        /// and spaces from both. For example, "123-456-78-90" matches a stored "1234567890". The
        /// literal "demo" is also accepted. Throws when sub is null, so call it only after the
        /// connection is started.
        /// </summary>
        public bool czyNipPoprawny(string nip)
        {
            if (sub != null)
            {

                string nipZSubiekta = sub.DanePodmiotu.NIP.Replace("-", "").Replace(" ", "");
                nip = nip.Replace("-", "").Replace(" ", "");
                if (nipZSubiekta.Equals(nip) || nip.Equals("demo"))
                {
                    return true;
                }
                else return false;
            }
            else throw new Exception("Nie uruchomiono sfery");
        }

        private void labelWyslijSugestie_Click(object sender, EventArgs e)
        {
            // The third constructor argument is passed empty. The dialog is disposed explicitly
            // because a form shown with ShowDialog is not disposed when it closes.
            ZglosSugestieForm zgs = new ZglosSugestieForm(nip, UstawieniaGlobalne.Pobierz_DaneDodatku(), "");
            zgs.ShowDialog();
            zgs.Dispose();
        }

        private void labelZglosBlad_Click(object sender, EventArgs e)
        {
            ZglosBladForm zgs = new ZglosBladForm(nip, UstawieniaGlobalne.Pobierz_DaneDodatku(), "");
            zgs.ShowDialog();
            zgs.Dispose();
        }

        /// <summary>
        /// Shared handler for the settings combos: every selection change persists all settings at
        /// once.
        /// </summary>
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UstawieniaUI_Zapisz();
        }

        /// <summary>
        /// Any click on a document-form radio without the All-In licence shows a notice and selects
        /// automatic again. Clicking the automatic radio itself just reselects it.
        /// </summary>
        private void WymagaAllIn_RadioClick(object sender, EventArgs e)
        {
            if (!UstawieniaGlobalne.CzyMaLicencjeAllIn(nip, false))
            {
                MessageBox.Show("Wybranie formy dokumentu innej niż 'Automatyczna' jest dostępne tylko w pakiecie All Inclusive. Ustawienie nie zostanie zastosowane.",
                                "Wymagana licencja All Inclusive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                radioButtonFormaDokAutomatyczna.Checked = true;
            }
        }

        /// <summary>
        /// Without the licence, non-empty text is cleared after a notice. Clearing raises
        /// TextChanged again with empty text, which takes the else branch and saves, so the stored
        /// settings never hold the rejected value.
        /// </summary>
        private void WymagaAllIn_TextChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(textBoxDoDokKSeFNumer.Text) && !UstawieniaGlobalne.CzyMaLicencjeAllIn(nip, false))
            {
                MessageBox.Show("Ręczne wpisywanie numeru KSeF jest dostępne tylko w pakiecie All Inclusive. Wartość zostanie wyczyszczona.",
                                "Wymagana licencja All Inclusive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                textBoxDoDokKSeFNumer.Text = "";
            }
            else
            {
                UstawieniaUI_Zapisz();
            }
        }

        /// <summary>
        /// Only turning the option on needs the licence: unchecking always passes straight to the
        /// save. A rejected check is undone before returning, so the save is skipped for that
        /// click.
        /// </summary>
        private void WymagaAllIn_CheckBoxFormatAngielski_Click(object sender, EventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            if (chk != null && chk.Checked && !UstawieniaGlobalne.CzyMaLicencjeAllIn(nip, false))
            {
                MessageBox.Show("Ta opcja wymaga posiadania pakietu All Inclusive.",
                                "Wymagana licencja All Inclusive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                chk.Checked = false;
                return;
            }
            UstawieniaUI_Zapisz();
        }

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            UstawieniaUI_Zapisz();
        }

        /// <summary>
        /// Returns the pixel width of the widest item's text in the combo's font, or 0 when the
        /// combo has no items. The result does not include any padding or scrollbar space.
        /// </summary>
        private int DropDownWidth(ComboBox myCombo)
        {
            int maxWidth = 0;
            int temp = 0;

            foreach (var item in myCombo.Items)
            {
                temp = TextRenderer.MeasureText(item.ToString(), myCombo.Font).Width;
                if (temp > maxWidth)
                {
                    maxWidth = temp;
                }
            }
            return maxWidth;
        }

        /// <summary>
        /// A sheet change re-reads the file through wczytajbt_Click, passing null sender and args.
        /// It is ignored while LadowaniePliku is set, so changes made to the sheet list during a
        /// file load don't start another read.
        /// </summary>
        private void arkuszeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!LadowaniePliku) wczytajbt_Click(null, null);
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.vendor-site.example");
        }

        /// <summary>
        /// SlownikRodzajowTransVat.DokType maps the document type name to a nullable flag. With a
        /// value, the transaction combo is enabled and filled with entries whose Rodzaj equals it.
        /// With null, the combo is disabled and emptied. A null SelectedItem throws into the empty
        /// catch, but settings are still saved afterwards.
        /// </summary>
        private void comboBoxTypDokumentu_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                bool? typVat = ObiektySGT.SlownikRodzajowTransVat.DokType(comboBoxTypDokumentu.SelectedItem.ToString());

                if (typVat != null)
                {
                    comboBoxRodzajTransakcji.Enabled = true;
                    // The DataSource is reset to null before binding the filtered list, so the old
                    // binding is dropped first.
                    comboBoxRodzajTransakcji.DataSource = null;
                    comboBoxRodzajTransakcji.DataSource = ObiektySGT.SlownikRodzajowTransVat.GetList().Where(x => x.Rodzaj == typVat.Value).ToList();
                    comboBoxRodzajTransakcji.DisplayMember = "Nazwa";
                    comboBoxRodzajTransakcji.ValueMember = "VatEnum";
                }
                else
                {
                    comboBoxRodzajTransakcji.Enabled = false;
                    comboBoxRodzajTransakcji.DataSource = null;
                }
            }
            catch (Exception) { }

            UstawieniaUI_Zapisz();
        }

        /// <summary>
        /// Sets the mapping column of every grid row back to the first entry of ComboboxLista. Each
        /// row has its own try, so a failure on one row doesn't stop the rest from being cleared.
        /// </summary>
        private void buttonWyczysc_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                {
                    try
                    {
                        ((DataGridViewComboBoxCell)dataGridView1.Rows[i].Cells[1]).Value = ComboboxLista[0];
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Commits a combo edit as soon as the cell becomes dirty. CellValueChanged then runs the
        /// licence and duplicate checks on selection, rather than only when the user leaves the
        /// cell.
        /// </summary>
        private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dataGridView1.IsCurrentCellDirty)
            {
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// The grid reuses its editing combo between cells, so each handler is removed before it is
        /// added. Otherwise every shown editor would attach another copy and handlers would fire
        /// several times.
        /// </summary>
        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is ComboBox cb)
            {
                // DropDownList stops free-text entry, and AutoCompleteMode.None leaves
                // letter-based selection to ComboBox_KeyPress.
                cb.DropDownStyle = ComboBoxStyle.DropDownList;
                cb.AutoCompleteMode = AutoCompleteMode.None;

                if (cb.DrawMode != DrawMode.OwnerDrawFixed)
                {
                    cb.DrawMode = DrawMode.OwnerDrawFixed;
                }

                cb.DrawItem -= ComboBoxCustom_DrawItem;
                cb.DrawItem += ComboBoxCustom_DrawItem;

                cb.KeyPress -= ComboBox_KeyPress;
                cb.KeyPress += ComboBox_KeyPress;
            }
        }

        /// <summary>
        /// Type-ahead search on item names that uses the shared searchString and lastKeyPressTime.
        /// Keys typed within 500 ms extend the prefix; a longer pause starts a new one. Typing "k"
        /// then "o" quickly selects the first item whose lower-cased name starts with "ko". Control
        /// characters are ignored. Only ComboBoxItemData items are matched, and when nothing
        /// matches the key is left unhandled.
        /// </summary>
        private void ComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (sender is ComboBox cb)
            {
                if ((DateTime.Now - lastKeyPressTime).TotalMilliseconds > 500)
                {
                    searchString = "";
                }
                lastKeyPressTime = DateTime.Now;

                if (!char.IsControl(e.KeyChar))
                {
                    searchString += char.ToLower(e.KeyChar);
                    for (int i = 0; i < cb.Items.Count; i++)
                    {
                        if (cb.Items[i] is ComboBoxItemData item)
                        {
                            if (item.Nazwa.ToLower().StartsWith(searchString))
                            {
                                cb.SelectedIndex = i;
                                e.Handled = true;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Suppresses grid data errors, for example a cell value that is not among its combo's
        /// items, instead of letting the grid raise them.
        /// </summary>
        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }

        /// <summary>
        /// Owner-draws combo items by their Nazwa, falling back to ToString for other item types.
        /// Selected items use the highlight text colour. Unselected items marked DlaAllIn are dark
        /// blue, and the rest use normal window text. A negative index, drawn when there is no
        /// item, is skipped.
        /// </summary>
        private void ComboBoxCustom_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0) return;

            ComboBox cb = sender as ComboBox;
            ComboBoxItemData item = cb.Items[e.Index] as ComboBoxItemData;
            string text = (item != null) ? item.Nazwa : cb.Items[e.Index].ToString();

            e.DrawBackground();

            Brush brush;
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                brush = SystemBrushes.HighlightText;
            }
            else if (item != null && item.DlaAllIn)
            {
                brush = Brushes.DarkBlue;
            }
            else
            {
                brush = SystemBrushes.WindowText;
            }

            e.Graphics.DrawString(text, e.Font, brush, e.Bounds);
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Validates a new choice in the mapping column, column 1. The value is resolved to a
        /// ComboBoxItemData, by name if the cell holds a string. A licensed-only field without the
        /// licence, or a non-multi field already chosen in another row, is replaced by the "---"
        /// entry (or the first list entry if there is none). Writing that value raises this handler
        /// again, where "---" passes both checks.
        /// </summary>
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex >= 0 && e.ColumnIndex == 1)
                {
                    DataGridViewComboBoxCell cell = dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewComboBoxCell;
                    if (cell != null)
                    {
                        ComboBoxItemData selectedItem = cell.Value as ComboBoxItemData;

                        // Jeśli rzutowanie nie zadziałało a wartość istnieje, szukamy w naszej liście obiektów na podstawie stringa
                        if (selectedItem == null && cell.Value != null)
                        {
                            string selectedName = cell.Value.ToString();
                            selectedItem = ComboboxLista.FirstOrDefault(x => x.Nazwa == selectedName);
                        }

                        if (selectedItem != null)
                        {
                            ComboBoxItemData noneItem = ComboboxLista.FirstOrDefault(x => x.Nazwa == "---") ?? ComboboxLista[0];

                            if (selectedItem.DlaAllIn && !UstawieniaGlobalne.CzyMaLicencjeAllIn(nip, false))
                            {
                                MessageBox.Show($"Pole '{selectedItem.Nazwa}' dostępne jest tylko dla posiadaczy aktywnego pakietu All Inclusive.",
                                                "Brak licencji All Inclusive", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                cell.Value = noneItem;
                                return;
                            }

                            // Fields marked JestMulti and the "---" placeholder may appear in many
                            // rows. Any other field may be mapped to only one file column. The row
                            // number in the message is 1-based.
                            if (!selectedItem.JestMulti && selectedItem.Nazwa != "---")
                            {
                                for (int i = 0; i < dataGridView1.Rows.Count; i++)
                                {
                                    if (i != e.RowIndex)
                                    {
                                        DataGridViewComboBoxCell otherCell = dataGridView1.Rows[i].Cells[1] as DataGridViewComboBoxCell;
                                        if (otherCell != null && otherCell.Value != null)
                                        {
                                            ComboBoxItemData otherItem = otherCell.Value as ComboBoxItemData;
                                            string otherName = otherItem != null ? otherItem.Nazwa : otherCell.Value.ToString();

                                            if (otherName == selectedItem.Nazwa)
                                            {
                                                MessageBox.Show($"Pole '{selectedItem.Nazwa}' zostało już wybrane w wierszu nr {i + 1}.\n" +
                                                                $"Nie można przypisać tego samego pola do wielu kolumn z pliku.",
                                                                "Zduplikowane pole", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                cell.Value = noneItem;
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        private void label7_Click(object sender, EventArgs e)
        {
        }

        private void label3_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Parses numbers written in Polish or English styles and returns the result through
        /// InvariantCulture, so "." ends up as the only decimal separator. Empty or whitespace
        /// input returns false with result 0.
        /// </summary>
        private bool TryParsujLiczbeDouble(string wartosc, out double result)
        {
            result = 0.0;
            if (string.IsNullOrWhiteSpace(wartosc)) return false;

            bool formatAmerykanski = false;
            if (checkBoxFormatAngielski != null)
            {
                formatAmerykanski = checkBoxFormatAngielski.Checked;
            }

            // Spaces, non-breaking spaces and apostrophes are thousands separators and are
            // removed. Every other character except digits, '.', ',' and '-' is then dropped, so
            // "12,5 zł" becomes "12,5".
            wartosc = wartosc.Trim().Replace(" ", "").Replace("\u00A0", "").Replace("'", "");
            wartosc = System.Text.RegularExpressions.Regex.Replace(wartosc, @"[^\d.,-]", "");

            int lastDot = wartosc.LastIndexOf('.');
            int lastComma = wartosc.LastIndexOf(',');

            // With both separators present, the later one is the decimal point. "1.234,56" loses
            // its dots and becomes "1234.56", and "1,234.56" loses its commas and becomes
            // "1234.56".
            if (lastDot >= 0 && lastComma >= 0)
            {
                if (lastDot > lastComma)
                    wartosc = wartosc.Replace(",", "");
                else
                    wartosc = wartosc.Replace(".", "").Replace(",", ".");
            }
            else if (lastComma >= 0)
            {
                // Several commas mean thousands separators: "1,234,567" gives 1234567. A single
                // comma depends on checkBoxFormatAngielski. "1,234" gives 1234 when it is checked
                // and 1.234 when it is not.
                if (wartosc.IndexOf(',') != lastComma)
                    wartosc = wartosc.Replace(",", "");
                else if (formatAmerykanski)
                    wartosc = wartosc.Replace(",", "");
                else
                    wartosc = wartosc.Replace(",", ".");
            }
            else if (lastDot >= 0 && wartosc.IndexOf('.') != lastDot)
            {
                // Several dots are taken as thousands separators, so "1.234.567" gives 1234567. A
                // single dot stays as the decimal point.
                wartosc = wartosc.Replace(".", "");
            }

            return double.TryParse(wartosc, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out result);
        }

        private void linkLabelAllInclusive_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://www.vendor-site.example/moduly/gt/all_inclusive.html");
        }

        /// <summary>
        /// Standard form disposal: the designer's components container is disposed with the form
        /// when disposing is true, and then the base class releases the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
