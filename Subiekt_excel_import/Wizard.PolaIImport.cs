/*
 * Builds the list of field names a user can assign to spreadsheet columns, and runs the import
 * when the import button is clicked. GenerujListy fills ComboboxLista, adds the "---" placeholder,
 * then reorders the list in place. importBtn_Click copies option checkboxes into fields and checks
 * that the product-matching field is mapped. It may look up the contractor and rebuilds schemat
 * from the grid's column assignments. It checks the licence before calling importuj and
 * importCompleted. Errors are shown to the user, and the interface is unlocked afterwards in every
 * path that does not throw from the catch.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Subiekt_excel_import
{
    public partial class Wizard : Form
    {

        void GenerujListy()
        {
            ComboboxLista.Add(new ComboBoxItemData("Symbol u dostawcy", false, false));
            ComboboxLista.Add(new ComboBoxItemData("Symbol", false, false));
            ComboboxLista.Add(new ComboBoxItemData("Vat", false, false));
            ComboboxLista.Add(new ComboBoxItemData("Nazwa", false, false));
            ComboboxLista.Add(new ComboBoxItemData("Rabat", false, false));
            ComboboxLista.Add(new ComboBoxItemData("Cena netto", false, false));
            ComboboxLista.Add(new ComboBoxItemData("Cena brutto", false, false));
            ComboboxLista.Add(new ComboBoxItemData("Ilość", false, false));
            ComboboxLista.Add(new ComboBoxItemData("JednostkaMiary", false, false));
            ComboboxLista.Add(new ComboBoxItemData("Kod Kreskowy", false, false));
            ComboboxLista.Add(new ComboBoxItemData("Opis pozycji", false, false));
            ComboboxLista.Add(new ComboBoxItemData("Kod Dostawy", false, false));
            ComboboxLista.Add(new ComboBoxItemData("GTU", false, false));
            ComboboxLista.Add(new ComboBoxItemData("Termin ważności", false, false));
            ComboboxLista.Add(new ComboBoxItemData("Wartość netto przed rabatem", false, false));
            ComboboxLista.Add(new ComboBoxItemData("Wartość netto po rabacie", false, false));
            ComboboxLista.Add(new ComboBoxItemData("Wartość brutto przed rabatem", false, false));
            ComboboxLista.Add(new ComboBoxItemData("Wartość brutto po rabacie", false, false));
            ComboboxLista.Add(new ComboBoxItemData("PLU", false, false));
            ComboboxLista.Add(new ComboBoxItemData("PW1", false, false));
            ComboboxLista.Add(new ComboBoxItemData("PW2", false, false));
            ComboboxLista.Add(new ComboBoxItemData("PW3", false, false));
            ComboboxLista.Add(new ComboBoxItemData("PW4", false, false));
            ComboboxLista.Add(new ComboBoxItemData("PW5", false, false));
            ComboboxLista.Add(new ComboBoxItemData("PW6", false, false));
            ComboboxLista.Add(new ComboBoxItemData("PW7", false, false));
            ComboboxLista.Add(new ComboBoxItemData("PW8", false, false));
            ComboboxLista.Add(new ComboBoxItemData("PW dowolne", false, false));

            ComboboxLista.Add(new ComboBoxItemData("Dokument-Numer oryginalny", true, false));
            ComboboxLista.Add(new ComboBoxItemData("Dokument-Numer KSeF", true, false));
            ComboboxLista.Add(new ComboBoxItemData("Dokument-Kontrahent", true, false));
            ComboboxLista.Add(new ComboBoxItemData("Dokument-Data wystawienia", true, false));
            ComboboxLista.Add(new ComboBoxItemData("Dokument-Data magazynowa", true, false));
            ComboboxLista.Add(new ComboBoxItemData("Dokument-Magazyn", true, false));
            ComboboxLista.Add(new ComboBoxItemData("Dokument-Waluta", true, false));

            ComboboxLista.Add(new ComboBoxItemData("PKWiU", true, false));
            ComboboxLista.Add(new ComboBoxItemData("Intrastat kod wg CN", true, false));
            ComboboxLista.Add(new ComboBoxItemData("Masa netto", true, false));
            ComboboxLista.Add(new ComboBoxItemData("Masa brutto", true, false));
            ComboboxLista.Add(new ComboBoxItemData("Głębokość", true, false));
            ComboboxLista.Add(new ComboBoxItemData("Szerokość", true, false));
            ComboboxLista.Add(new ComboBoxItemData("Wysokość", true, false));
            ComboboxLista.Add(new ComboBoxItemData("Objętość", true, false));

            // Runs after the fixed entries, so whatever it appends is also included in the sorting
            // below.
            DodajKolumnyNaglowka(ComboboxLista);

            // Added after DodajKolumnyNaglowka so the placeholder is present exactly once from
            // this method, whatever that call appended.
            ComboboxLista.Add(new ComboBoxItemData("---", false, true));

            // Sort key is 0 for "---", 2 for items with DlaAllIn set and 1 otherwise, then the
            // name ignoring case. For example, "---" comes first, then "Cena brutto", "Cena netto"
            // and the other key-1 items alphabetically, with DlaAllIn items at the end.
            List<ComboBoxItemData> posortowanaLista = ComboboxLista.OrderBy(x => x.Nazwa == "---" ? 0 : x.DlaAllIn ? 2 : 1).ThenBy(x => x.Nazwa, StringComparer.CurrentCultureIgnoreCase).ToList();
            // Clear plus AddRange keeps the same list object, so any other reference to
            // ComboboxLista sees the sorted order.
            ComboboxLista.Clear();
            ComboboxLista.AddRange(posortowanaLista);
        }

        private void importBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // odCzego ends up true when symbols are generated automatically or a column is
                // mapped to "Symbol"; odCzegoInny when a column is mapped to "Nazwa".
                bool odCzego = false;
                bool odCzegoInny = false;

                odCzego = CzyAutoSymbole();

                // ustala czy ma doliczać akcyzę
                DoliczajAkcyze = checkBoxDoliczajAkcyze.Checked;
                DoliczajKaucje = checkBoxDoliczajKaucje.Checked;
                OdliczajKaucjeOdWartosci = checkBoxOdliczajKaucjeOdWartosci.Checked;

                if (comboBoxRozpoznajTw.SelectedItem == null)
                    MessageBox.Show("Musisz wybrać według jakiego pola rozpoznawane będą towary (np. Symbol, Nazwa, Symbol u dostawcy, Kod kreskowy). \n\n(Opcja \"Rozpoznaj towary według:\")", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                {
                    bool CzyRozpoznajTwpoznanoWsrod = false;

                    // When the document is saved without a preview, the contractor is looked up
                    // first; a red khTextBox is taken as the not-found signal, and the preview is
                    // then forced.
                    if (!checkBoxWyswietlPrzedZapisem.Checked)
                    {
                        buttonSzukajKh_Click(null, null);
                        if (khTextBox.ForeColor == Color.Red)
                        {
                            MessageBox.Show("Kontrahent nie został znaleziony, dlatego dokument zostanie wyświetlony przed próbą zapisu.", "Brak kontrahenta", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            checkBoxWyswietlPrzedZapisem.Checked = true;
                        }
                    }

                    // Grid row l holds the field chosen for table column l in cell 1, so schemat
                    // must have at least as many slots as dTable has columns. A null cell value
                    // throws here and ends up in the catch below.
                    for (int l = 0; l < dTable.Columns.Count; l++)
                    {
                        schemat[l] = dataGridView1.Rows[l].Cells[1].Value.ToString();
                        // Detects whether the field chosen under "Rozpoznaj towary według" is
                        // mapped to any column; without it products could not be matched.
                        if (schemat[l].Equals(comboBoxRozpoznajTw.SelectedItem.ToString()))
                        {
                            CzyRozpoznajTwpoznanoWsrod = true;
                        }
                        if (dataGridView1.Rows[l].Cells[1].Value.ToString().Equals("Symbol"))
                        {
                            odCzego = true;
                        }
                        else if (dataGridView1.Rows[l].Cells[1].Value.ToString().Equals("Nazwa"))
                        {
                            odCzegoInny = true;
                        }
                    }

                    // The licence is rechecked only while not in demo mode; a failed check
                    // switches to demo for the rest of the session, but the import below still
                    // runs.
                    if (!demo)
                    {
                        var licencjaPoprawna = UstawieniaGlobalne.CzyWaznaLicencja(nip);

                        if (!licencjaPoprawna)
                        {
                            demo = true;
                            MessageBox.Show("Nie udało się pobrać danych licencji. Być może w trakcie działania programu licencja właśnie wygasła lub nastąpił problem z połączeniem internetowym lub chwilowo nie działa serwer licencji.\n\n" +
                                "Program przechodzi w tryb demo. Jeżeli posiadasz aktywną licencję, uruchom program ponownie i sprawdź status licencji.", "Błąd licencji", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                    if (CzyRozpoznajTwpoznanoWsrod)
                    {
                        // Auto-adding missing products needs both a symbol source and a name. For
                        // example, "Dodaj automatycznie" with Symbol mapped but no Nazwa column
                        // reaches the error below, while any other option imports without either.
                        if (comboBoxGdyBrakTw.Text == "Dodaj automatycznie" && odCzego & odCzegoInny)
                        {
                            importuj();
                            importCompleted();
                        }
                        else if (comboBoxGdyBrakTw.Text != "Dodaj automatycznie")
                        {
                            importuj();
                            importCompleted();
                        }
                        else
                            MessageBox.Show("Nie wybrałeś obowiązkowych pól, które będą potrzebne przy automatycznym dodawaniu towaru - Symbol i Nazwa.", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                        MessageBox.Show("Na schemacie nie wybrano pola, które zaznaczono w opcji \"Rozpoznaj towary według:\".", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from validation, the contractor lookup, the licence check and the
                // import itself all end here. Their message is shown, except that an
                // E_ACCESSDENIED message is replaced with an explanation about operator
                // permissions.
                string infoSubiektaJakJestBrakDostepuDoMagazynu = ex.Message;
                if(infoSubiektaJakJestBrakDostepuDoMagazynu.Contains("E_ACCESSDENIED"))
                {
                    infoSubiektaJakJestBrakDostepuDoMagazynu = "Brak dostępu dla zalogowanego użytkownika.\n\n" +
                    "Operator wybrany przy uruchamianiu programu nie ma dostępu do którejś z wykonywanej przez program operacji.\n" +
                    "Niestety Subiekt nie informuje jakie to konkretne uprawnienie. Może to być np. dostęp do danego typu dokumentu, magazynu, zmiany cen " +
                    "na dokumencie, dodawania/aktualizowania kartotek itp.";
                }
                MessageBox.Show("Błąd podczas importu:\n\n" + infoSubiektaJakJestBrakDostepuDoMagazynu, "Błąd importu", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Reached after success, validation errors and handled exceptions alike, so the
            // interface is unlocked whatever the outcome.
            odblokujInterfejs();
        }

    }
}
