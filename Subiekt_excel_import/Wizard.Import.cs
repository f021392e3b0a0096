/*
 * Builds one document through the InsERT API from the rows of an imported sheet: an inventory
 * document (IWcDokument) for the inventory type, otherwise a trade document (SuDokument), either
 * new or chosen by the user for completion. The sheet is held in dTable. Row i of dataGridView1
 * holds, in cell 1, the field name mapped to dTable column i, and header values are read from the
 * first data row only. The header is set up first. Then, for each row, the product card is found
 * or created by the chosen key and a position is added. After the rows the document is
 * recalculated, deposits are deducted, the price analysis goes into checkForm, and the document is
 * saved or shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using InsERT;
using System.Resources;
using System.Drawing;
using System.Data.OleDb;
using ADODB;
using OfficeOpenXml;
using Subiekt_excel_import.Profile;
using Subiekt_excel_import.ObiektySGT;
using System.Globalization;
using GenericParsing;

namespace Subiekt_excel_import
{
    public partial class Wizard : Form
    {
        /// <summary>
        /// Runs the whole import from report setup to saving. A failure in a single row is caught
        /// inside the row loop and reported through importProgressChanged. Failures while creating
        /// the document, setting parts of the header or choosing an existing document leave the
        /// method at once. With an empty dTable every file-based header value stays null and the
        /// form controls are used instead.
        /// </summary>
        private void importuj()
        {
            // A report form left from an earlier run is disposed before a new one is built; any
            // exception from disposing is swallowed so it cannot stop the import.
            try
            { 
            
                if (checkForm != null)
            {
                checkForm.Dispose();
                checkForm = null;
            }
            }
            catch (Exception) { }

            // A fresh report for this run. Row entries, document-level notes (dodajInfo with
            // RaportDokument) and price analysis cells are all written into it as the import goes
            // on.
            checkForm = new CheckListForm();


            // Copies the chosen search key into kluczUpdatu. Each branch stores the same text the
            // combo shows. When the selection matches none of these texts, kluczUpdatu keeps the
            // value it already had, and the row switch below falls into its default case when that
            // value is not a listed key.
            if (comboBoxRozpoznajTw.SelectedItem.Equals("Symbol"))
            {
                kluczUpdatu = "Symbol";
            }
            else if (comboBoxRozpoznajTw.SelectedItem.Equals("Symbol u dostawcy"))
            {
                kluczUpdatu = "Symbol u dostawcy";
            }
            else if (comboBoxRozpoznajTw.SelectedItem.Equals("Nazwa"))
            {
                kluczUpdatu = "Nazwa";
            }
            else if (comboBoxRozpoznajTw.SelectedItem.Equals("Kod Kreskowy"))
            {
                kluczUpdatu = "Kod Kreskowy";
            }
            else if (comboBoxRozpoznajTw.SelectedItem.Equals("PLU"))
            {
                kluczUpdatu = "PLU";
            }
            else if (comboBoxRozpoznajTw.SelectedItem.Equals("PW1"))
            {
                kluczUpdatu = "PW1";
            }
            else if (comboBoxRozpoznajTw.SelectedItem.Equals("PW2"))
            {
                kluczUpdatu = "PW2";
            }
            else if (comboBoxRozpoznajTw.SelectedItem.Equals("PW3"))
            {
                kluczUpdatu = "PW3";
            }
            else if (comboBoxRozpoznajTw.SelectedItem.Equals("PW4"))
            {
                kluczUpdatu = "PW4";
            }
            else if (comboBoxRozpoznajTw.SelectedItem.Equals("PW5"))
            {
                kluczUpdatu = "PW5";
            }
            else if (comboBoxRozpoznajTw.SelectedItem.Equals("PW6"))
            {
                kluczUpdatu = "PW6";
            }
            else if (comboBoxRozpoznajTw.SelectedItem.Equals("PW7"))
            {
                kluczUpdatu = "PW7";
            }
            else if (comboBoxRozpoznajTw.SelectedItem.Equals("PW8"))
            {
                kluczUpdatu = "PW8";
            }
            else if (comboBoxRozpoznajTw.SelectedItem.Equals("PW dowolne"))
            {
                kluczUpdatu = "PW dowolne";
            }

            // The interface is locked before any document work. Refresh repaints the status label
            // at once, so the text is visible while the following blocking steps run.
            zablokujInterfejs();
            if (labelOpisPrac != null)
            {
                labelOpisPrac.Text = "Tworzenie dokumentu w Subiekcie...";
                labelOpisPrac.Refresh();
            }

            // --- Wykryj magazyn z pierwszego wiersza pliku (kolumna "Dokument-Magazyn") ---
            string magZPliku = null;
            // Finds the dTable column whose mapping cell reads Dokument-Magazyn and takes its
            // value from the first data row. The loop stops at the first match, so a second column
            // mapped the same way is ignored. The same lookup is repeated below for contractor,
            // dates, original number, KSeF number and currency.
            for (int i = 0; i < dTable.Columns.Count; i++)
            {
                // The dTable.Rows.Count check keeps an empty sheet from indexing Rows[0]; in that
                // case magZPliku stays null and the combo box decides.
                if (dataGridView1.Rows[i].Cells[1].Value != null &&
                    dataGridView1.Rows[i].Cells[1].Value.ToString() == "Dokument-Magazyn" &&
                    dTable.Rows.Count > 0)
                {
                    magZPliku = dTable.Rows[0].ItemArray[i]?.ToString();
                    break;
                }
            }

            // Records whether the file supplied a known warehouse, so the combo box fallback below
            // applies only when it did not.
            bool magFromPlik = false;
            if (!string.IsNullOrWhiteSpace(magZPliku))
            {
                // The symbol from the file is trimmed and then matched case-insensitively against
                // the loaded magazyny list. For example, " mag1 " finds a warehouse whose symbol
                // is "MAG1".
                magZPliku = magZPliku.Trim();
                var foundMag = magazyny.FirstOrDefault(m => m.symbol.Equals(magZPliku, StringComparison.OrdinalIgnoreCase));
                if (foundMag != null)
                {
                    // The warehouse is set on the session object sub before UtworzDokument runs
                    // further down.
                    sub.MagazynId = foundMag.id;
                    magFromPlik = true;
                }
                else
                {
                    // info poza listą wierszy produktów - musi trafić do raportu końcowego z dokładnym komunikatem
                    checkForm.dodajInfo(RaportDokument, "Nie znaleziono magazynu podanego w pliku: " + magZPliku);
                }
            }
            // The combo box is the fallback when the file gave no warehouse or an unknown one; the
            // cast expects SelectedValue to hold an int.
            if (!magFromPlik && comboBoxMagazyn.SelectedValue != null)
            {
                sub.MagazynId = (int)comboBoxMagazyn.SelectedValue;
            }

            // In completion mode the user picks an existing document in the list window of the
            // API. The form is minimised while that window is open and restored afterwards.
            if (radioButtonTrybUzupelnij.Checked)
            {
                InsERT.SuDokumentyManager suDokManager = sub.SuDokumentyManager;
                InsERT.SuDokumentyLista suDokLista = suDokManager.Wybierz();
                // Single selection limits the loop below to one document. If several ids did come
                // back, przygotowanyDokument would hold the last one loaded.
                suDokLista.MultiSelekcja = false;
                this.WindowState = FormWindowState.Minimized;
                suDokLista.Wyswietl();
                this.WindowState = FormWindowState.Normal;
                // When ZaznaczoneId returns null, the exception below leaves importuj before any
                // row is read or any document is created.
                if (suDokLista.ZaznaczoneId() != null)
                {
                    foreach (object idDok in suDokLista.ZaznaczoneId())
                    {
                        // The selected id comes back as an object and is converted to int before
                        // Wczytaj loads the document.
                        int docId = Convert.ToInt32(idDok);
                        przygotowanyDokument = suDokManager.Wczytaj(docId);
                    }
                }
                else
                {
                    throw new Exception("Nie wybrano żadnego dokumentu");
                }
            }

            // The code fills dokMM for the inventory type and suDok for every other case. Later
            // steps test suDok != null to pick the trade path or the inventory path.
            SuDokument suDok = null;
            IWcDokument dokMM = null;
            // Header data from file and profile. It stays null unless a new trade document is
            // built; the flag note and UstawFlageDokumentu at the end receive it as it is.
            Subiekt_excel_import.Profile.NaglowekDokumentu naglowek = null;


            // The inventory manager is taken up front but used only when the inventory type is
            // chosen.
            InsERT.InwentaryzacjaManager inwentaryzacjaManager = sub.InwentaryzacjaManager;
            if (przygotowanyDokument == null)
            {
                // The inventory type is picked by the exact combo text. Its document is created
                // with the issue date as a short date string and then given the full DateTime
                // picker value as well.
                if (comboBoxTypDokumentu.Text == "(IW) Inwentaryzacja")
                {
                    dokMM = inwentaryzacjaManager.Dodaj(dateTimePickerDataWystawienia.Value.ToShortDateString());
                    dokMM.DataWystawienia = dateTimePickerDataWystawienia.Value;
                }
                else
                {
                    // UtworzDokument fills suDok through ref; every non-inventory type of a new
                    // document goes this way.
                    UtworzDokument(ref suDok);
                }
            }
            else
            {
                // Completion mode reuses the loaded document. Its header is left alone, because
                // the header block below runs only in new-document mode.
                suDok = przygotowanyDokument;
            }
            // Holds the product card of the current row. It is reset at the start of each row and
            // closed at the end of the row, on success or failure.
            InsERT.Towar towar = null;

            // Lista używana do wypelnienia raportu końcowego z analizą cen. Pozwala na aktualizację raportu w przypadku analizy przeliczonej dopiero po zamknięciu dokumentu SGT
            List<AnalizaCenDane> analizaCenDane = new List<AnalizaCenDane>();

            // Lista do śledzenia pozycji kaucji do odliczenia (liczone PO dodaniu towarów aby zsumować pełną wartość faktury)
            List<KaucjaDoOdliczeniaDane> kaucjeDoOdliczenia = new List<KaucjaDoOdliczeniaDane>();

            // --- logika dokumentu / konfiguracji wierszy, dzieje się jednorazowo przed pętlą wierszy ---

            if (radioButtonTrybNowyDok.Checked && suDok != null)
            {
                // AutoPrzeliczanie OFF + PominAsortymentPowiazany = !checkBoxDodawajPowiazane
                suDok.AutoPrzeliczanie = false;
                // Related assortment is added along with a product only when
                // checkBoxDodawajPowiazane is ticked.
                suDok.PominAsortymentPowiazany = !checkBoxDodawajPowiazane.Checked;
                // Index 1 makes the document priced from net prices and index 2 from gross prices.
                // Any other index leaves the document's own setting.
                if (comboBoxCenyLiczoneOd.SelectedIndex == 1)
                {
                    suDok.LiczonyOdCenNetto = true;
                }
                else if (comboBoxCenyLiczoneOd.SelectedIndex == 2)
                {
                    suDok.LiczonyOdCenBrutto = true;
                }

                // Contractor column from the first data row, found with the same mapping lookup as
                // the warehouse.
                string kontrahentZPliku = null;
                for (int i = 0; i < dTable.Columns.Count; i++)
                {
                    if (dataGridView1.Rows[i].Cells[1].Value != null &&
                        dataGridView1.Rows[i].Cells[1].Value.ToString() == "Dokument-Kontrahent" &&
                        dTable.Rows.Count > 0)
                    {
                        kontrahentZPliku = dTable.Rows[0].ItemArray[i]?.ToString();
                        break;
                    }
                }

                bool kontrahentFromPlik = false;
                if (!string.IsNullOrWhiteSpace(kontrahentZPliku))
                {
                    // The trimmed text is passed as it is to Istnieje and Wczytaj. A missing
                    // contractor only adds a note to the document section of the report.
                    kontrahentZPliku = kontrahentZPliku.Trim();
                    if (sub.KontrahenciManager.Istnieje(kontrahentZPliku))
                    {
                        var kh = sub.KontrahenciManager.Wczytaj(kontrahentZPliku);
                        // Buyer and recipient both get the contractor's id. The loaded contractor
                        // object is closed right away because only its id is needed.
                        suDok.KontrahentId = kh.Identyfikator;
                        suDok.OdbiorcaId = suDok.KontrahentId;
                        kh.Zamknij();
                        kontrahentFromPlik = true;
                    }
                    else
                    {
                        checkForm.dodajInfo(RaportDokument, "Nie znaleziono kontrahenta podanego w pliku: " + kontrahentZPliku);
                    }
                }
                // Fallback to the form field only when the file gave no usable contractor. The
                // code treats a green text colour in khTextBox as the sign that its text names a
                // contractor that can be loaded.
                if (!kontrahentFromPlik && khTextBox.ForeColor == Color.Green)
                {
                    var kh = sub.KontrahenciManager.Wczytaj(khTextBox.Text);
                    suDok.KontrahentId = kh.Identyfikator;
                    suDok.OdbiorcaId = suDok.KontrahentId;
                    kh.Zamknij();
                }

                // Unlike the other header lookups, this loop does not stop at a match, so it picks
                // up both date columns in one pass. If a field is mapped twice, the later column
                // wins.
                string dataWyStr = null, dataMaStr = null;
                for (int i = 0; i < dTable.Columns.Count; i++)
                {
                    if (dataGridView1.Rows[i].Cells[1].Value != null && dTable.Rows.Count > 0)
                    {
                        string kol = dataGridView1.Rows[i].Cells[1].Value.ToString();
                        if (kol == "Dokument-Data wystawienia")
                        {
                            dataWyStr = dTable.Rows[0].ItemArray[i]?.ToString();
                        }
                        else if (kol == "Dokument-Data magazynowa")
                        {
                            dataMaStr = dTable.Rows[0].ItemArray[i]?.ToString();
                        }
                    }
                }
                // The date is parsed with the current culture, and a valid issue date also becomes
                // the receipt date. A non-empty text that does not parse is reported, and both
                // dates fall back to the issue date picker.
                if (!string.IsNullOrWhiteSpace(dataWyStr) && DateTime.TryParse(dataWyStr, out DateTime dw))
                {
                    suDok.DataWystawienia = dw;
                    suDok.DataOtrzymania = dw;
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(dataWyStr))
                    {
                        checkForm.dodajInfo(RaportDokument, "Nieprawidłowy format daty wystawienia w pliku: " + dataWyStr);
                    }
                    suDok.DataWystawienia = dateTimePickerDataWystawienia.Value;
                    suDok.DataOtrzymania = dateTimePickerDataWystawienia.Value;
                }

                DateTime dataMagDate;
                // The stock date falls back to its picker when it is missing or unparsable; only a
                // non-empty unparsable value is reported.
                if (string.IsNullOrWhiteSpace(dataMaStr) || !DateTime.TryParse(dataMaStr, out dataMagDate))
                {
                    dataMagDate = dateTimePickerDataMagazynowa.Value;
                    if (!string.IsNullOrWhiteSpace(dataMaStr))
                    {
                        checkForm.dodajInfo(RaportDokument, "Nieprawidłowy format daty magazynowej w pliku: " + dataMaStr);
                    }
                }
                // Stock, sale and delivery-end dates all get the stock date. Each assignment has
                // its own empty catch, so a document type that rejects one of them still gets the
                // others.
                try { suDok.DataMagazynowa = dataMagDate; } catch { }

                // Dodatkowo ustaw Data sprzedaży oraz Data zakończenia dostawy
                try { suDok.DataSprzedazy = dataMagDate; } catch { }
                try { suDok.DataZakonczeniaDostawy = dataMagDate; } catch { }

                // Original number column from the first data row.
                string numerOryg = null;
                for (int i = 0; i < dTable.Columns.Count; i++)
                {
                    if (dataGridView1.Rows[i].Cells[1].Value != null &&
                        dataGridView1.Rows[i].Cells[1].Value.ToString() == "Dokument-Numer oryginalny" &&
                        dTable.Rows.Count > 0)
                    {
                        numerOryg = dTable.Rows[0].ItemArray[i]?.ToString();
                        break;
                    }
                }
                // The value from the file is trimmed. The text box value is used untrimmed, and
                // only when it is not empty.
                if (!string.IsNullOrWhiteSpace(numerOryg))
                {
                    suDok.NumerOryginalny = numerOryg.Trim();
                }
                else if (nrDokTextBox.Text != "")
                {
                    suDok.NumerOryginalny = nrDokTextBox.Text;
                }

                // Ustawianie numeru KSeF
                string numerKSeF = null;
                // KSeF number column from the first data row.
                for (int i = 0; i < dTable.Columns.Count; i++)
                {
                    if (dataGridView1.Rows[i].Cells[1].Value != null &&
                        dataGridView1.Rows[i].Cells[1].Value.ToString() == "Dokument-Numer KSeF" &&
                        dTable.Rows.Count > 0)
                    {
                        numerKSeF = dTable.Rows[0].ItemArray[i]?.ToString();
                        break;
                    }
                }
                // A KSeF number from the file wins over the one typed in the window. The third
                // argument names the source for PrzypiszNumerKSeFDokumentu.
                if (!string.IsNullOrWhiteSpace(numerKSeF))
                {
                    PrzypiszNumerKSeFDokumentu(suDok, numerKSeF, "z pliku");
                }
                else if (textBoxDoDokKSeFNumer.Text != "")
                {
                    PrzypiszNumerKSeFDokumentu(suDok, textBoxDoDokKSeFNumer.Text, "z pola na oknie");
                }

                // The document form is set only when one of the two radio buttons is checked. A
                // document type that rejects the property produces a note in the report instead of
                // stopping the import.
                try
                {
                    if (radioButtonFormaDokDoKSeF.Checked)
                    {
                        suDok.FormaDokumentu = InsERT.FormaDokumentuEnum.gtaFormaDokumentuFakturaKSeF;
                    }
                    else if (radioButtonFormaDokTradycyjna.Checked)
                    {
                        suDok.FormaDokumentu = InsERT.FormaDokumentuEnum.gtaFormaDokumentuFakturaTradycyjna;
                    }
                }
                catch (Exception exForma)
                {
                    checkForm.dodajInfo(RaportDokument, "Nie udało się przypisać Formy Dokumentu. Możliwe, że ten typ dokumentu nie obsługuje tego pola. Błąd: " + exForma.Message);
                }



                // With the stock effect set to Wycofaj, StatusDokumentu is set to false; every
                // other choice leaves the status as the document was created.
                if (comboBoxSkutekMag.Text == "Wycofaj")
                {
                    suDok.StatusDokumentu = false;
                }

                // The transaction kind is applied only when SelectedValue is a boxed int; null or
                // any other type is skipped by the pattern match.
                if (comboBoxRodzajTransakcji.SelectedValue is int rodzTransInt)
                {
                    suDok.TransakcjaRodzajOperacjiVat = rodzTransInt;
                }

                // --- Header-level ustawienia z profilu ---
                naglowek = NaglowekZPlikuIProfilu();

                // The header from file and profile is read just before this, because its
                // MaKursWaluty decides below whether the rate is fetched here. The currency column
                // comes from the first data row like the other header fields.
                string walutaZPliku = null;
                for (int i = 0; i < dTable.Columns.Count; i++)
                {
                    if (dataGridView1.Rows[i].Cells[1].Value != null &&
                        dataGridView1.Rows[i].Cells[1].Value.ToString() == "Dokument-Waluta" &&
                        dTable.Rows.Count > 0)
                    {
                        walutaZPliku = dTable.Rows[0].ItemArray[i]?.ToString();
                        break;
                    }
                }

                string symWaluty = null;
                if (!string.IsNullOrWhiteSpace(walutaZPliku))
                {
                    // Currency symbols are compared trimmed and upper-cased on both sides. For
                    // example, " eur" from the file matches a list entry stored as "EUR ".
                    walutaZPliku = walutaZPliku.Trim().ToUpper();
                    if (waluty.Any(w => w.Symbol.Trim().ToUpper() == walutaZPliku))
                    {
                        symWaluty = walutaZPliku;
                    }
                    else
                    {
                        checkForm.dodajInfo(RaportDokument, "Nie znaleziono waluty podanej w pliku: " + walutaZPliku);
                    }
                }
                // The combo value is the fallback when the file had no currency or an unknown one,
                // normalised the same way.
                if (symWaluty == null && comboBoxWaluta.SelectedValue != null)
                {
                    symWaluty = comboBoxWaluta.SelectedValue.ToString()?.Trim()?.ToUpper();
                }
                // With no currency from either source, the document keeps its own currency and no
                // rate is fetched.
                if (symWaluty != null)
                {
                    suDok.WalutaSymbol = symWaluty;

                    // Kurs waluty wg parametrów pobieramy zaraz po ustawieniu symbolu waluty,
                    // tylko gdy kurs nie spływa z nagłówka (profilu) w UstawNaglowekDokumentu.
                    try
                    {
                        // A rate is fetched from parameters only for a currency other than PLN,
                        // and only when the header does not bring its own rate. A failure is shown
                        // in a message box and the import goes on without that rate.
                        if (symWaluty != "PLN" && !naglowek.MaKursWaluty)
                        {
                            suDok.PobierzKursWalutyWgParametrow();
                        }
                    }
                    catch (Exception exKurs)
                    {
                        MessageBox.Show("Błąd podczas pobierania kursu waluty:\n\n" + exKurs.Message,
                            "Błąd ustawiania kursu", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                // Header settings are applied after the currency, so values from the profile land
                // on a document that already has its currency and rate.
                UstawNaglowekDokumentu(suDok, naglowek, symWaluty);
            }

            // One pass per sheet row. Each row reports to importProgressChanged either from the
            // normal path below or from the catch at the end of the loop body.
            for (int wiersz = 0; wiersz < dTable.Rows.Count; wiersz++)
            {
                // In demo mode only the first five rows, indexes 0 to 4, are processed.
                if (demo && wiersz >= 5)
                    break;

                // The report entry for this row. typ starts true and is set to false when no card
                // was found and one was created, prepared by hand or replaced by a one-off
                // service.
                WiadomoscDoBG wDoBazy = new WiadomoscDoBG();
                wDoBazy.typ = true;
                towar = null;

                // A value of -1 means the column was not given. Only values above -1 are applied
                // later, so an explicit price of 0 is still set on the position.
                double cenaNetto = -1;
                double cenaBrutto = -1;
                // The default quantity comes from the spinner, converted to a string and parsed
                // back with the current culture in both directions.
                double ilosc = double.Parse(numericUpDownIlosc.Value.ToString());
                double rabat = 0;
                string jednostkaMiary = "";
                string opis = "";
                string kodDostawy = "";
                string terminWaznosci = "";
                double wNetPrzedRabatem = -1;
                double wNetPoRabacie = -1;
                double wBrutPrzedRabatem = -1;
                double wBrutPoRabacie = -1;
                // Default VAT rate, looked up before any column is read; it is replaced only if a
                // Vat column is mapped.
                StawkaVAT stawkaVAT = ZnajdzStawke("23");
                // Zmienne do dodania nowego towaru (gdy "Dodaj automatycznie")
                string newSymbol = "";
                // Values for a card that may have to be created or updated. They are filled by the
                // second column scan below, whatever the search key is.
                string newSupplierSymbol = "";
                string newKodKreskowy = "";
                string newNazwa = "";
                string newJm = null;
                // -1 marks that no PLU column was mapped. A mapped but unparsable PLU ends up as 0
                // from int.TryParse.
                int newPlu = -1;
                string newGTU = null;
                string newPKWiU = null;
                string newIntrastat = null;
                // Dimension and mass fields stay null unless their column parses, and null means
                // the card property is not touched.
                float? newMasaNetto = null, newMasa = null, newGlebokosc = null,
                       newSzerokosc = null, newWysokosc = null, newObjetosc = null;
                // Set true as soon as a Vat column is mapped, even if its cell is empty. It
                // decides whether the rate is passed to an updated card and put on the position.
                bool stawkaPodana = false;

                try
                {
                    // Looks the product up by kluczUpdatu. Each case scans for the first column
                    // mapped to the key and stops there. If no column is mapped to the key, towar
                    // stays null and the row goes on as a product that was not found.
                    switch (kluczUpdatu)
                    {
                        case "Symbol":
                            for (int col = 0; col < dTable.Columns.Count; col++)
                            {
                                if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Symbol"))
                                {
                                    // The symbol is cut to 20 characters before the lookup, so a
                                    // 25-character symbol is searched by its first 20 characters.
                                    string krytSymbol = dTable.Rows[wiersz].ItemArray[col].ToString();
                                    if (krytSymbol != "")
                                    {
                                        krytSymbol = krytSymbol.Length > 20 ? krytSymbol.Substring(0, 20) : krytSymbol;
                                        // The search value is stored in the report entry early, so
                                        // a row that fails later still shows what was searched.
                                        wDoBazy.nazwaTw = krytSymbol;
                                        if (towaryManager.Istnieje(krytSymbol))
                                        {
                                            towar = towaryManager.Wczytaj(krytSymbol);
                                        }
                                    }
                                    else
                                    {
                                        // An empty key is tolerated only in the manual-add mode,
                                        // where the user fills in the card in the API window.
                                        if (comboBoxGdyBrakTw.Text != "Dodaj ręcznie")
                                        {
                                            throw new SystemException("Puste pole symbol; ");
                                        }
                                    }
                                    break;
                                }
                            }
                            break;
                        case "Kod Kreskowy":
                            for (int col = 0; col < dTable.Columns.Count; col++)
                            {
                                if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Kod Kreskowy"))
                                {
                                    // The barcode text goes through the same Istnieje and Wczytaj
                                    // calls as the symbol, without truncation.
                                    string kreskowy = dTable.Rows[wiersz].ItemArray[col].ToString();
                                    if (kreskowy != "")
                                    {
                                        wDoBazy.nazwaTw = kreskowy;
                                        if (towaryManager.Istnieje(kreskowy))
                                        {
                                            towar = towaryManager.Wczytaj(kreskowy);
                                        }

                                    }
                                    else
                                    {
                                        if (comboBoxGdyBrakTw.Text != "Dodaj ręcznie")
                                        {
                                            throw new SystemException("Puste pole Kod Kreskowy; ");
                                        }
                                    }
                                    break;
                                }
                            }
                            break;
                        case "Symbol u dostawcy":
                            for (int col = 0; col < dTable.Columns.Count; col++)
                            {
                                if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Symbol u dostawcy"))
                                {
                                    string dostSymbol = dTable.Rows[wiersz].ItemArray[col].ToString();
                                    // An empty supplier symbol fails the row in every mode, unlike
                                    // the Symbol and barcode cases.
                                    if (string.IsNullOrEmpty(dostSymbol)) { throw new Exception("Błąd wyszukiwania - Puste pole Symbol u dostawcy"); }
                                    dostSymbol = dostSymbol.Length > 20 ? dostSymbol.Substring(0, 20) : dostSymbol;
                                    wDoBazy.nazwaTw = dostSymbol;

                                    // Matching cards are read straight from tw__Towar, leaving out
                                    // blocked cards (tw_Zablokowany=0), so duplicates of this key
                                    // can be counted. Apostrophes are doubled to keep the value
                                    // one SQL string literal; for example ab'c becomes 'ab''c'.
                                    Recordset rs = new Recordset();
                                    // docelowo odpytuje bezpośrednio na bazę danych w celu zbadania ilości towarów o takim samym symbolu dostawcy
                                    String query = "SELECT tw_Id FROM tw__Towar WHERE tw_DostSymbol = '" + dostSymbol.Replace("'", "''") + "' AND tw_Zablokowany=0";
                                    // A client-side, forward-only, read-only cursor over the
                                    // shared connection subConn.
                                    rs.CursorLocation = CursorLocationEnum.adUseClient;
                                    rs.Open(query, subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);

                                    int towaryCount = 0;
                                    // Each match is loaded in turn and the previous card closed,
                                    // so after the loop towar holds the last match. Zero matches
                                    // leave it null.
                                    while (!rs.EOF)
                                    {
                                        towar?.Zamknij();
                                        towar = towaryManager.Wczytaj(rs.Fields["tw_Id"].Value);
                                        towaryCount++;
                                        rs.MoveNext();
                                    }
                                    rs.Close();

                                    // Two or more matches fail the row instead of picking one;
                                    // three cards with the same supplier symbol give a message
                                    // with the count 3.
                                    if (towaryCount > 1)
                                    {
                                        throw new SystemException("Istnieje kilka towarów (" + towaryCount + ") o takim samym symbolu dostawcy (" + dostSymbol + ")");
                                    }
                                    break;
                                }
                            }
                            break;
                        case "Nazwa":
                                for (int col = 0; col < dTable.Columns.Count; col++)
                                {
                                    if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Nazwa"))
                                    {
                                        string krytNazwa = dTable.Rows[wiersz].ItemArray[col].ToString();
                                        // An empty name fails the row in every mode. The name is
                                        // cut to 50 characters for the query, so a longer name is
                                        // searched by its first 50 characters.
                                        if (string.IsNullOrEmpty(krytNazwa)) { throw new Exception("Błąd wyszukiwania - Puste pole Nazwa"); }
                                        krytNazwa = krytNazwa.Length > 50 ? krytNazwa.Substring(0, 50) : krytNazwa;
                                        wDoBazy.nazwaTw = krytNazwa;

                                        // Same counting query as for the supplier symbol, run
                                        // against tw_Nazwa.
                                        Recordset rs = new Recordset();
                                        // docelowo odpytuje bezpośrednio na bazę danych w celu zbadania ilości towarów o takiej samej nazwie
                                        String query = "SELECT tw_Id FROM tw__Towar WHERE tw_Nazwa = '" + krytNazwa.Replace("'", "''") + "' AND tw_Zablokowany=0";
                                        rs.CursorLocation = CursorLocationEnum.adUseClient;
                                        rs.Open(query, subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);

                                        int towaryCount = 0;
                                        while (!rs.EOF)
                                        {
                                            towar?.Zamknij();
                                            towar = towaryManager.Wczytaj(rs.Fields["tw_Id"].Value);
                                            towaryCount++;
                                            rs.MoveNext();
                                        }
                                        rs.Close();

                                        if (towaryCount > 1)
                                        {
                                            throw new SystemException("Istnieje kilka towarów (" + towaryCount + ") o nazwie: " + krytNazwa);
                                        }
                                        break;
                                    }
                                }
                            break;
                        case "PLU":
                            for (int col = 0; col < dTable.Columns.Count; col++)
                            {
                                if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("PLU"))
                                {
                                    string krytPlu = dTable.Rows[wiersz].ItemArray[col].ToString();
                                    if (string.IsNullOrEmpty(krytPlu)) { throw new Exception("Błąd wyszukiwania - Puste pole PLU"); }
                                    wDoBazy.nazwaTw = krytPlu;
                                    // PLU must be a plain integer in the invariant culture: " 42 "
                                    // is accepted after trimming, while "42a" or "4.2" fails the
                                    // row. The parsed number goes into the query unquoted.
                                    if (!int.TryParse(krytPlu.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int pluLiczba))
                                    {
                                        throw new SystemException("Błędne pole PLU: " + krytPlu);
                                    }
                                    Recordset rs = new Recordset();
                                    String query = "SELECT tw_Id FROM tw__Towar WHERE tw_PLU=" + pluLiczba.ToString(CultureInfo.InvariantCulture) + " AND tw_Zablokowany=0";
                                    rs.CursorLocation = CursorLocationEnum.adUseClient;
                                    rs.Open(query, subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);

                                    int towaryCount = 0;
                                    while (!rs.EOF)
                                    {
                                        towar?.Zamknij();
                                        towar = towaryManager.Wczytaj(rs.Fields["tw_Id"].Value);
                                        towaryCount++;
                                        rs.MoveNext();
                                    }
                                    rs.Close();

                                    // More than one active card with this PLU fails the row; none
                                    // leaves towar null.
                                    if (towaryCount > 1)
                                    {
                                        throw new SystemException("Istnieje kilka towarów (" + towaryCount + ") z nr PLU: " + krytPlu);
                                    }
                                    break;
                                }
                            }
                            break;
                        case "PW1":
                            for (int col = 0; col < dTable.Columns.Count; col++)
                            {
                                if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("PW1"))
                                {
                                    string krytPW = dTable.Rows[wiersz].ItemArray[col].ToString();
                                    // The custom-field keys PW1 to PW8 share one pattern. An empty
                                    // value fails the row, and the query compares against the
                                    // matching tw_PoleN column with the same duplicate check.
                                    if (string.IsNullOrEmpty(krytPW)) { throw new Exception("Błąd wyszukiwania - Puste pole PW1"); }
                                    wDoBazy.nazwaTw = krytPW;
                                    Recordset rs = new Recordset();
                                    // PW1 maps to tw_Pole1. The following cases differ only in the
                                    // column number and in the message.
                                    String query = "SELECT tw_Id FROM tw__Towar WHERE tw_Pole1='" + krytPW.Replace("'", "''") + "' AND tw_Zablokowany=0";
                                    rs.CursorLocation = CursorLocationEnum.adUseClient;
                                    rs.Open(query, subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);

                                    int towaryCount = 0;
                                    while (!rs.EOF)
                                    {
                                        towar?.Zamknij();
                                        towar = towaryManager.Wczytaj(rs.Fields["tw_Id"].Value);
                                        towaryCount++;
                                        rs.MoveNext();
                                    }
                                    rs.Close();

                                    if (towaryCount > 1)
                                    {
                                        throw new SystemException("Istnieje " + towaryCount + " towarów o takiej wartości PW1: " + krytPW);
                                    }
                                    break;
                                }
                            }
                            break;
                        case "PW2":
                            for (int col = 0; col < dTable.Columns.Count; col++)
                            {
                                if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("PW2"))
                                {
                                    string krytPW = dTable.Rows[wiersz].ItemArray[col].ToString();
                                    if (string.IsNullOrEmpty(krytPW)) { throw new Exception("Błąd wyszukiwania - Puste pole PW2"); }
                                    wDoBazy.nazwaTw = krytPW;
                                    Recordset rs = new Recordset();
                                    String query = "SELECT tw_Id FROM tw__Towar WHERE tw_Pole2='" + krytPW.Replace("'", "''") + "' AND tw_Zablokowany=0";
                                    rs.CursorLocation = CursorLocationEnum.adUseClient;
                                    rs.Open(query, subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);

                                    int towaryCount = 0;
                                    while (!rs.EOF)
                                    {
                                        towar?.Zamknij();
                                        towar = towaryManager.Wczytaj(rs.Fields["tw_Id"].Value);
                                        towaryCount++;
                                        rs.MoveNext();
                                    }
                                    rs.Close();

                                    if (towaryCount > 1)
                                    {
                                        throw new SystemException("Istnieje " + towaryCount + " towarów o takiej wartości PW2: " + krytPW);
                                    }
                                    break;
                                }
                            }
                            break;
                        case "PW3":
                            for (int col = 0; col < dTable.Columns.Count; col++)
                            {
                                if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("PW3"))
                                {
                                    string krytPW = dTable.Rows[wiersz].ItemArray[col].ToString();
                                    if (string.IsNullOrEmpty(krytPW)) { throw new Exception("Błąd wyszukiwania - Puste pole PW3"); }
                                    wDoBazy.nazwaTw = krytPW;
                                    Recordset rs = new Recordset();
                                    String query = "SELECT tw_Id FROM tw__Towar WHERE tw_Pole3='" + krytPW.Replace("'", "''") + "' AND tw_Zablokowany=0";
                                    rs.CursorLocation = CursorLocationEnum.adUseClient;
                                    rs.Open(query, subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);

                                    int towaryCount = 0;
                                    while (!rs.EOF)
                                    {
                                        towar?.Zamknij();
                                        towar = towaryManager.Wczytaj(rs.Fields["tw_Id"].Value);
                                        towaryCount++;
                                        rs.MoveNext();
                                    }
                                    rs.Close();

                                    if (towaryCount > 1)
                                    {
                                        throw new SystemException("Istnieje " + towaryCount + " towarów o takiej wartości PW3: " + krytPW);
                                    }
                                    break;
                                }
                            }
                            break;
                        case "PW4":
                            for (int col = 0; col < dTable.Columns.Count; col++)
                            {
                                if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("PW4"))
                                {
                                    string krytPW = dTable.Rows[wiersz].ItemArray[col].ToString();
                                    if (string.IsNullOrEmpty(krytPW)) { throw new Exception("Błąd wyszukiwania - Puste pole PW4"); }
                                    wDoBazy.nazwaTw = krytPW;
                                    Recordset rs = new Recordset();
                                    String query = "SELECT tw_Id FROM tw__Towar WHERE tw_Pole4='" + krytPW.Replace("'", "''") + "' AND tw_Zablokowany=0";
                                    rs.CursorLocation = CursorLocationEnum.adUseClient;
                                    rs.Open(query, subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);

                                    int towaryCount = 0;
                                    while (!rs.EOF)
                                    {
                                        towar?.Zamknij();
                                        towar = towaryManager.Wczytaj(rs.Fields["tw_Id"].Value);
                                        towaryCount++;
                                        rs.MoveNext();
                                    }
                                    rs.Close();

                                    if (towaryCount > 1)
                                    {
                                        throw new SystemException("Istnieje " + towaryCount + " towarów o takiej wartości PW4: " + krytPW);
                                    }
                                    break;
                                }
                            }
                            break;
                        case "PW5":
                            for (int col = 0; col < dTable.Columns.Count; col++)
                            {
                                if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("PW5"))
                                {
                                    string krytPW = dTable.Rows[wiersz].ItemArray[col].ToString();
                                    if (string.IsNullOrEmpty(krytPW)) { throw new Exception("Błąd wyszukiwania - Puste pole PW5"); }
                                    wDoBazy.nazwaTw = krytPW;
                                    Recordset rs = new Recordset();
                                    String query = "SELECT tw_Id FROM tw__Towar WHERE tw_Pole5='" + krytPW.Replace("'", "''") + "' AND tw_Zablokowany=0";
                                    rs.CursorLocation = CursorLocationEnum.adUseClient;
                                    rs.Open(query, subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);

                                    int towaryCount = 0;
                                    while (!rs.EOF)
                                    {
                                        towar?.Zamknij();
                                        towar = towaryManager.Wczytaj(rs.Fields["tw_Id"].Value);
                                        towaryCount++;
                                        rs.MoveNext();
                                    }
                                    rs.Close();

                                    if (towaryCount > 1)
                                    {
                                        throw new SystemException("Istnieje " + towaryCount + " towarów o takiej wartości PW5: " + krytPW);
                                    }
                                    break;
                                }
                            }
                            break;
                        case "PW6":
                            for (int col = 0; col < dTable.Columns.Count; col++)
                            {
                                if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("PW6"))
                                {
                                    string krytPW = dTable.Rows[wiersz].ItemArray[col].ToString();
                                    if (string.IsNullOrEmpty(krytPW)) { throw new Exception("Błąd wyszukiwania - Puste pole PW6"); }
                                    wDoBazy.nazwaTw = krytPW;
                                    Recordset rs = new Recordset();
                                    String query = "SELECT tw_Id FROM tw__Towar WHERE tw_Pole6='" + krytPW.Replace("'", "''") + "' AND tw_Zablokowany=0";
                                    rs.CursorLocation = CursorLocationEnum.adUseClient;
                                    rs.Open(query, subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);

                                    int towaryCount = 0;
                                    while (!rs.EOF)
                                    {
                                        towar?.Zamknij();
                                        towar = towaryManager.Wczytaj(rs.Fields["tw_Id"].Value);
                                        towaryCount++;
                                        rs.MoveNext();
                                    }
                                    rs.Close();

                                    if (towaryCount > 1)
                                    {
                                        throw new SystemException("Istnieje " + towaryCount + " towarów o takiej wartości PW6: " + krytPW);
                                    }
                                    break;
                                }
                            }
                            break;
                        case "PW7":
                            for (int col = 0; col < dTable.Columns.Count; col++)
                            {
                                if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("PW7"))
                                {
                                    string krytPW = dTable.Rows[wiersz].ItemArray[col].ToString();
                                    if (string.IsNullOrEmpty(krytPW)) { throw new Exception("Błąd wyszukiwania - Puste pole PW7"); }
                                    wDoBazy.nazwaTw = krytPW;
                                    Recordset rs = new Recordset();
                                    String query = "SELECT tw_Id FROM tw__Towar WHERE tw_Pole7='" + krytPW.Replace("'", "''") + "' AND tw_Zablokowany=0";
                                    rs.CursorLocation = CursorLocationEnum.adUseClient;
                                    rs.Open(query, subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);

                                    int towaryCount = 0;
                                    while (!rs.EOF)
                                    {
                                        towar?.Zamknij();
                                        towar = towaryManager.Wczytaj(rs.Fields["tw_Id"].Value);
                                        towaryCount++;
                                        rs.MoveNext();
                                    }
                                    rs.Close();

                                    if (towaryCount > 1)
                                    {
                                        throw new SystemException("Istnieje " + towaryCount + " towarów o takiej wartości PW7: " + krytPW);
                                    }
                                    break;
                                }
                            }
                            break;
                        case "PW8":
                            for (int col = 0; col < dTable.Columns.Count; col++)
                            {
                                if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("PW8"))
                                {
                                    string krytPW = dTable.Rows[wiersz].ItemArray[col].ToString();
                                    if (string.IsNullOrEmpty(krytPW)) { throw new Exception("Błąd wyszukiwania - Puste pole PW8"); }
                                    wDoBazy.nazwaTw = krytPW;
                                    Recordset rs = new Recordset();
                                    String query = "SELECT tw_Id FROM tw__Towar WHERE tw_Pole8='" + krytPW.Replace("'", "''") + "' AND tw_Zablokowany=0";
                                    rs.CursorLocation = CursorLocationEnum.adUseClient;
                                    rs.Open(query, subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);

                                    int towaryCount = 0;
                                    while (!rs.EOF)
                                    {
                                        towar?.Zamknij();
                                        towar = towaryManager.Wczytaj(rs.Fields["tw_Id"].Value);
                                        towaryCount++;
                                        rs.MoveNext();
                                    }
                                    rs.Close();

                                    if (towaryCount > 1)
                                    {
                                        throw new SystemException("Istnieje " + towaryCount + " towarów o takiej wartości PW8: " + krytPW);
                                    }
                                    break;
                                }
                            }
                            break;
                        case "PW dowolne":
                            for (int col = 0; col < dTable.Columns.Count; col++)
                            {
                                if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("PW dowolne"))
                                {
                                    string krytPW = dTable.Rows[wiersz].ItemArray[col].ToString();
                                    if (string.IsNullOrEmpty(krytPW)) { throw new Exception("Błąd wyszukiwania - Puste pole PW dowolne"); }
                                    wDoBazy.nazwaTw = krytPW;
                                    Recordset rs = new Recordset();
                                    // Compares the value with all eight custom-field columns at
                                    // once. A card counts once even if several of its fields hold
                                    // the value, but two cards sharing it in any fields fail the
                                    // row.
                                    String query = "SELECT tw_Id FROM tw__Towar WHERE tw_Zablokowany=0 AND (tw_Pole1='" + krytPW.Replace("'", "''") + "' OR tw_Pole2='" + krytPW.Replace("'", "''") + "' OR tw_Pole3='" + krytPW.Replace("'", "''") + "' OR tw_Pole4='" + krytPW.Replace("'", "''") + "' OR tw_Pole5='" + krytPW.Replace("'", "''") + "' OR  tw_Pole6='" + krytPW.Replace("'", "''") + "' OR  tw_Pole7='" + krytPW.Replace("'", "''") + "' OR  tw_Pole8='" + krytPW.Replace("'", "''") + "')";
                                    rs.CursorLocation = CursorLocationEnum.adUseClient;
                                    rs.Open(query, subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);

                                    int towaryCount = 0;
                                    while (!rs.EOF)
                                    {
                                        towar?.Zamknij();
                                        towar = towaryManager.Wczytaj(rs.Fields["tw_Id"].Value);
                                        towaryCount++;
                                        rs.MoveNext();
                                    }
                                    rs.Close();

                                    if (towaryCount > 1)
                                    {
                                        throw new SystemException("Istnieje " + towaryCount + " towarów o takiej wartości Pola Własnego zwykłego: " + krytPW);
                                    }
                                    break;
                                }
                            }
                            break;

                        default:
                            // A key outside the listed cases fails every row with this message.
                            wDoBazy.wiadomosc += "Nie znaleziono klucza według, którego ma być wyszukiwany towar; ";
                            throw new Exception(wDoBazy.wiadomosc);
                    }
                    // Pobieram dane z datagrida z bieżącego wiersza importu
                    try
                    {
                        // First column scan: quantities, prices, discount and position texts.
                        // Parse failures only add a note to the report entry, and the row goes on
                        // with whatever value TryParsujLiczbeDouble left.
                        for (int col = 0; col < dTable.Columns.Count; col++)
                        {
                            if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Cena netto"))
                            {
                                string cenaNettoStr = dTable.Rows[wiersz].ItemArray[col].ToString();
                                if (!TryParsujLiczbeDouble(cenaNettoStr, out cenaNetto))
                                {
                                    wDoBazy.wiadomosc += "Błąd pole cena netto; ";
                                }
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Cena brutto"))
                            {
                                string cenaBruttoStr = dTable.Rows[wiersz].ItemArray[col].ToString();
                                if (!TryParsujLiczbeDouble(cenaBruttoStr, out cenaBrutto))
                                {
                                    wDoBazy.wiadomosc += "Błąd pole cena brutto; ";
                                }
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Ilość"))
                            {
                                string iloscStr = dTable.Rows[wiersz].ItemArray[col].ToString();
                                // An empty quantity cell falls back to the spinner value rather
                                // than failing.
                                if (dTable.Rows[wiersz].ItemArray[col].ToString() == "") { ilosc = (double)numericUpDownIlosc.Value; }
                                else
                                {
                                    if (!TryParsujLiczbeDouble(iloscStr, out ilosc))
                                    {
                                        wDoBazy.wiadomosc += "Błąd pole Ilość; ";
                                    }
                                }
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Rabat"))
                            {
                                string rabatStr = dTable.Rows[wiersz].ItemArray[col].ToString();
                                if (TryParsujLiczbeDouble(rabatStr, out rabat))
                                {
                                    // Values below 1 are read as shares and turned into percent.
                                    // For example, 0.15 becomes 15, while 5 stays 5 and 1 stays 1
                                    // percent. Negative values are below 1 too, so -0.1 becomes
                                    // -10.
                                    if (rabat < 1)
                                    {
                                        rabat = rabat * 100;
                                    }
                                }
                                else
                                {
                                    wDoBazy.wiadomosc += "Błąd pole Rabat; ";
                                }
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("JednostkaMiary"))
                            {
                                // The unit from the sheet is used only to override the position's
                                // unit when it is not blank.
                                jednostkaMiary = dTable.Rows[wiersz].ItemArray[col].ToString();

                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Opis pozycji"))
                            {
                                // The description is trimmed and cut to 255 characters for
                                // ordinary positions; one-off service positions cut it further
                                // below.
                                opis = dTable.Rows[wiersz].ItemArray[col].ToString();
                                opis = opis.Trim();
                                opis = opis.Length > 255 ? opis.Substring(0, 255) : opis;
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Kod Dostawy"))
                            {
                                // Delivery code and expiry date are kept as raw text here and
                                // interpreted only when the position is built.
                                kodDostawy = dTable.Rows[wiersz].ItemArray[col].ToString();
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Termin ważności"))
                            {
                                terminWaznosci = dTable.Rows[wiersz].ItemArray[col].ToString();
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Wartość netto przed rabatem"))
                            {
                                string wNetPrzedRabatemStr = dTable.Rows[wiersz].ItemArray[col].ToString();
                                if (!TryParsujLiczbeDouble(wNetPrzedRabatemStr, out wNetPrzedRabatem))
                                {
                                    wDoBazy.wiadomosc += "Błąd pola Wartość netto przed rabatem; ";
                                }
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Wartość netto po rabacie"))
                            {
                                string wNetPoRabacieStr = dTable.Rows[wiersz].ItemArray[col].ToString();
                                if (!TryParsujLiczbeDouble(wNetPoRabacieStr, out wNetPoRabacie))
                                {
                                    wDoBazy.wiadomosc += "Błąd pola Wartość netto po rabacie; ";
                                }
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Wartość brutto przed rabatem"))
                            {
                                string wBrutPrzedRabatemStr = dTable.Rows[wiersz].ItemArray[col].ToString();
                                if (!TryParsujLiczbeDouble(wBrutPrzedRabatemStr, out wBrutPrzedRabatem))
                                {
                                    wDoBazy.wiadomosc += "Błąd pola Wartość brutto przed rabatem; ";
                                }
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Wartość brutto po rabacie"))
                            {
                                string wBrutPoRabacieStr = dTable.Rows[wiersz].ItemArray[col].ToString();
                                if (!TryParsujLiczbeDouble(wBrutPoRabacieStr, out wBrutPoRabacie))
                                {
                                    wDoBazy.wiadomosc += "Błąd pola Wartość brutto po rabacie; ";
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Rethrows with the message only; the row-level catch uses nothing but the
                        // message.
                        throw new Exception(ex.Message);
                    }

                    // Parsowanie wartości dla trybu "Dodaj automatycznie" (nowy towar)
                    bool manualSkip = false;
                    // Second column scan: values for creating or updating the card. It runs for
                    // every row, also when the product was found, so a mapped empty Symbol or
                    // Nazwa fails the row outside the manual-add mode.
                    try
                    {
                        for (int col = 0; col < dTable.Columns.Count; col++)
                        {
                            if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Symbol"))
                            {
                                newSymbol = dTable.Rows[wiersz].ItemArray[col].ToString();
                                if (newSymbol == "" && comboBoxGdyBrakTw.Text != "Dodaj ręcznie")
                                {
                                    throw new SystemException("Puste pole symbol; ");
                                }
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Symbol u dostawcy") ||
                                     dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Symbol u dostawcy"))
                            {
                                // The supplier symbol is trimmed and kept even when empty; it
                                // takes part in the manual-add check that needs at least one
                                // identifying value.
                                newSupplierSymbol = dTable.Rows[wiersz].ItemArray[col]?.ToString()?.Trim();
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Nazwa"))
                            {
                                newNazwa = dTable.Rows[wiersz].ItemArray[col]?.ToString()?.Trim();
                                if (newNazwa == "" && comboBoxGdyBrakTw.Text != "Dodaj ręcznie")
                                {
                                    throw new SystemException("Puste pole nazwa; ");
                                }
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Vat"))
                            {
                                // An empty VAT cell falls back to 23 with a note. An unknown rate
                                // leaves a blank StawkaVAT object, and its ID is checked later (ID
                                // > 0) before it goes on a position.
                                stawkaPodana = true;
                                string newVatStr = dTable.Rows[wiersz].ItemArray[col]?.ToString()?.Trim();
                                if (string.IsNullOrWhiteSpace(newVatStr))
                                {
                                    newVatStr = "23";
                                    wDoBazy.wiadomosc += "Puste pole Vat - zostanie przypisana domyślna stawka; ";
                                }
                                stawkaVAT = ZnajdzStawke(newVatStr);
                                if (stawkaVAT == null)
                                {
                                    stawkaVAT = new StawkaVAT();
                                    wDoBazy.wiadomosc += "Nie znaleziono stawki VAT \"" + newVatStr + "\"";
                                }
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("JednostkaMiary"))
                            {
                                newJm = dTable.Rows[wiersz].ItemArray[col]?.ToString()?.Trim();
                                if (string.IsNullOrWhiteSpace(newJm))
                                {
                                    // Brak JM w pliku -> przypisujemy jako szt. (domyślna jednostka)
                                    wDoBazy.wiadomosc += "Puste pole JednostkaMiary - przypisana zostanie domyślna; ";
                                    // An empty unit becomes "szt." with a note. Without a
                                    // JednostkaMiary column, newJm stays null.
                                    newJm = "szt.";
                                }
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Kod Kreskowy"))
                            {
                                newKodKreskowy = dTable.Rows[wiersz].ItemArray[col]?.ToString()?.Trim();
                                if (string.IsNullOrWhiteSpace(newKodKreskowy))
                                {
                                    wDoBazy.wiadomosc += "Puste pole Kod Kreskowy; ";
                                }
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("PLU"))
                            {
                                // Current-culture integer parse. A failure leaves newPlu at 0 and
                                // adds a note; later, in the manual-add path, only a PLU above 0
                                // is written.
                                if (!int.TryParse(dTable.Rows[wiersz].ItemArray[col]?.ToString()?.Trim(), out newPlu))
                                {
                                    wDoBazy.wiadomosc += "Błędne pole PLU; ";
                                }
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("GTU"))
                            {
                                // An empty GTU only adds a note; the empty value is still handed
                                // to dodajTowar or aktualizujTowar, and the manual path skips it.
                                newGTU = dTable.Rows[wiersz].ItemArray[col]?.ToString()?.Trim();
                                if (string.IsNullOrWhiteSpace(newGTU))
                                {
                                    wDoBazy.wiadomosc += "Puste pole GTU; ";
                                }
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("PKWiU"))
                            {
                                newPKWiU = dTable.Rows[wiersz].ItemArray[col]?.ToString()?.Trim();
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Intrastat kod wg CN"))
                            {
                                newIntrastat = dTable.Rows[wiersz].ItemArray[col]?.ToString()?.Trim();
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Masa netto"))
                            {
                                string s = dTable.Rows[wiersz].ItemArray[col]?.ToString()?.Trim();
                                // A comma is turned into a dot and the number is parsed in the
                                // invariant culture, so "1,5" and "1.5" both give 1.5. "1.234,5"
                                // becomes "1.234.5" and fails, which leaves the field null without
                                // a note. The next five fields follow the same rule.
                                if (float.TryParse(s?.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out float v)) newMasaNetto = v;
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Masa brutto"))
                            {
                                string s = dTable.Rows[wiersz].ItemArray[col]?.ToString()?.Trim();
                                if (float.TryParse(s?.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out float v)) newMasa = v;
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Głębokość"))
                            {
                                string s = dTable.Rows[wiersz].ItemArray[col]?.ToString()?.Trim();
                                if (float.TryParse(s?.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out float v)) newGlebokosc = v;
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Szerokość"))
                            {
                                string s = dTable.Rows[wiersz].ItemArray[col]?.ToString()?.Trim();
                                if (float.TryParse(s?.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out float v)) newSzerokosc = v;
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Wysokość"))
                            {
                                string s = dTable.Rows[wiersz].ItemArray[col]?.ToString()?.Trim();
                                if (float.TryParse(s?.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out float v)) newWysokosc = v;
                            }
                            else if (dataGridView1.Rows[col].Cells[1].Value.ToString().Equals("Objętość"))
                            {
                                string s = dTable.Rows[wiersz].ItemArray[col]?.ToString()?.Trim();
                                if (float.TryParse(s?.Replace(",", "."), NumberStyles.Float, CultureInfo.InvariantCulture, out float v)) newObjetosc = v;
                            }
                        }

                        // --- Jeśli towaru nie znaleziono i tryb "Dodaj automatycznie" - tworzymy towar ---
                        if (towar == null)
                        {
                            // Auto mode: dodajTowar creates the card from the collected values.
                            // The extra article fields are then set one by one with each failure
                            // ignored, and the card is saved again only if at least one of them
                            // was set.
                            if (comboBoxGdyBrakTw.Text == "Dodaj automatycznie")
                            {
                                try
                                {
                                    towar = dodajTowar(newSymbol, newNazwa, newSupplierSymbol, stawkaVAT, cenaNetto, newJm, newKodKreskowy, true, newPlu, newGTU);
                                    bool newArtFieldsUpdated = false;

                                    if (!string.IsNullOrEmpty(newPKWiU))
                                    {
                                        try
                                        {
                                            towar.PKWiU = newPKWiU;
                                            newArtFieldsUpdated = true;
                                        }
                                        catch { }
                                    }

                                    if (!string.IsNullOrEmpty(newIntrastat))
                                    {
                                        try
                                        {
                                            towar.IntrastatKodWgCN = newIntrastat;
                                            newArtFieldsUpdated = true;
                                        }
                                        catch { }
                                    }

                                    // Masa netto
                                    if (newMasaNetto.HasValue)
                                    {
                                        try
                                        {
                                            towar.MasaNetto = newMasaNetto.Value;
                                            newArtFieldsUpdated = true;
                                        }
                                        catch { }
                                    }

                                    // Masa brutto
                                    if (newMasa.HasValue)
                                    {
                                        try
                                        {
                                            towar.Masa = newMasa.Value;
                                            newArtFieldsUpdated = true;
                                        }
                                        catch { }
                                    }

                                    // Głębokość
                                    if (newGlebokosc.HasValue)
                                    {
                                        try
                                        {
                                            towar.Glebokosc = newGlebokosc.Value;
                                            newArtFieldsUpdated = true;
                                        }
                                        catch { }
                                    }

                                    // Szerokość
                                    if (newSzerokosc.HasValue)
                                    {
                                        try
                                        {
                                            towar.Szerokosc = newSzerokosc.Value;
                                            newArtFieldsUpdated = true;
                                        }
                                        catch { }
                                    }

                                    // Wysokość
                                    if (newWysokosc.HasValue)
                                    {
                                        try
                                        {
                                            towar.Wysokosc = newWysokosc.Value;
                                            newArtFieldsUpdated = true;
                                        }
                                        catch { }
                                    }

                                    // Objętość
                                    if (newObjetosc.HasValue)
                                    {
                                        try
                                        {
                                            towar.Objetosc = newObjetosc.Value;
                                            newArtFieldsUpdated = true;
                                        }
                                        catch { }
                                    }

                                    if (newArtFieldsUpdated)
                                    {
                                        try
                                        {
                                            // Zapisz stores the extra fields. Its failure is
                                            // swallowed, so the position is still added with the
                                            // card dodajTowar returned.
                                            towar.Zapisz();
                                        }
                                        catch { }
                                    }
                                }
                                catch (Exception exAdd)
                                {
                                    // A failure of dodajTowar itself fails the row with this
                                    // prefix.
                                    throw new Exception("Błąd podczas dodawania towaru: " + exAdd.Message);
                                }
                            }
                            else if (comboBoxGdyBrakTw.Text == "Dodaj ręcznie")
                            {
                                // Manual mode needs at least one identifying value. The new card
                                // is prefilled field by field, each setter in its own empty catch,
                                // and then opened in the API window for the user to finish.
                                if (!string.IsNullOrWhiteSpace(newSymbol) || !string.IsNullOrWhiteSpace(newNazwa) || !string.IsNullOrWhiteSpace(newKodKreskowy) ||
                                    !string.IsNullOrWhiteSpace(newSupplierSymbol))
                                {
                                    try
                                    {
                                        towar = towaryManager.DodajTowar();

                                        try
                                        {
                                            // Symbol and name are cut to the same 20 and 50
                                            // characters as in the lookups.
                                            towar.Symbol = newSymbol.Length > 20 ? newSymbol.Substring(0, 20) : newSymbol;
                                        }
                                        catch (Exception exSym)
                                        {
                                        }

                                        try
                                        {
                                            towar.SymbolUDostawcy = newSupplierSymbol;
                                        }
                                        catch (Exception exSymUDost)
                                        {
                                        }

                                        try
                                        {
                                            towar.Nazwa = newNazwa.Length > 50 ? newNazwa.Substring(0, 50) : newNazwa;
                                        }
                                        catch (Exception exNaz)
                                        {
                                        }

                                        try
                                        {
                                            // With an unknown rate this assigns the ID of the
                                            // blank StawkaVAT; a rejection is ignored like every
                                            // other setter here.
                                            towar.SprzedazVatId = stawkaVAT.ID;
                                        }
                                        catch (Exception exVat)
                                        {
                                        }

                                        try
                                        {
                                            towar.CenaKartotekowa = cenaNetto;
                                        }
                                        catch (Exception exCena)
                                        {
                                        }
                                        try
                                        {
                                            towar.SprzedazJm = newJm;
                                        }
                                        catch (Exception exJm)
                                        {
                                        }
                                        try
                                        {
                                            if (!string.IsNullOrWhiteSpace(newKodKreskowy))
                                            {
                                                towar.KodyKreskowe.Podstawowy = newKodKreskowy;
                                            }
                                        }
                                        catch (Exception exKodKr)
                                        {
                                        }
                                        try
                                        {
                                            // A PLU of 0 or -1 (unparsable or unmapped) is not
                                            // written.
                                            if (newPlu > 0)
                                            {
                                                towar.PLU = newPlu;
                                            }
                                        }
                                        catch (Exception exPlu) { }
                                        try
                                        {
                                            if (!string.IsNullOrWhiteSpace(newGTU))
                                            {
                                                // ZnajdzGTU maps the GTU text to the JPK marking; a
                                                // text it does not recognise leaves the marking
                                                // unset.
                                                OznaczenieTowJpkVatEnum? val = ZnajdzGTU(newGTU);
                                                if (val.HasValue)
                                                {
                                                    towar.OznaczenieJpkVat = val.Value;
                                                }
                                            }
                                        }
                                        catch (Exception exGtu) { }
                                        if (!string.IsNullOrEmpty(newPKWiU))
                                        {
                                            try { towar.PKWiU = newPKWiU; } catch { }
                                        }
                                        if (!string.IsNullOrEmpty(newIntrastat))
                                        {
                                            try { towar.IntrastatKodWgCN = newIntrastat; } catch { }
                                        }
                                        if (newMasaNetto.HasValue)
                                        {
                                            try { towar.MasaNetto = newMasaNetto.Value; } catch { }
                                        }
                                        if (newMasa.HasValue)
                                        {
                                            try { towar.Masa = newMasa.Value; } catch { }
                                        }
                                        if (newGlebokosc.HasValue)
                                        {
                                            try { towar.Glebokosc = newGlebokosc.Value; } catch { }
                                        }
                                        if (newSzerokosc.HasValue)
                                        {
                                            try { towar.Szerokosc = newSzerokosc.Value; } catch { }
                                        }
                                        if (newWysokosc.HasValue)
                                        {
                                            try { towar.Wysokosc = newWysokosc.Value; } catch { }
                                        }
                                        if (newObjetosc.HasValue)
                                        {
                                            try { towar.Objetosc = newObjetosc.Value; } catch { }
                                        }

                                        // After the window closes, the check below accepts the row
                                        // only if towar has an Identyfikator of at least 1.
                                        towar.Wyswietl(false);
                                    }
                                    catch (Exception exMan)
                                    {
                                        // Errors here are shown in a message box rather than
                                        // thrown. The Identyfikator check below still fails the
                                        // row when no saved card came out of it.
                                        MessageBox.Show("Błąd podczas przygotowywania okna Subiekta:\n" + exMan.Message,
                                            "Błąd okna Subiekt", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                                else
                                {
                                    // With every identifying value blank, no window is opened and
                                    // the row fails.
                                    throw new Exception("Nie wyświetlono okna dodawania - wszystkie pola towaru są puste");
                                }
                            }
                            else if (comboBoxGdyBrakTw.Text == "Dodaj jako usługę jednorazową")
                            {
                                // One-off service mode: no card is looked up or created, and the
                                // row becomes a service position later.
                                manualSkip = true;
                            }
                            else
                            {
                                // Inne tryby: wyrzucamy wyjątek, który będzie obsłużony poniżej
                                throw new SystemException("Brak takiego towar - pominięto; ");
                            }
                            // Marks the report entry as a row whose product was not found by the
                            // lookup.
                            wDoBazy.typ = false;
                        }
                        else if (checkBoxAktualizuj.Checked)
                        {
                            // Aktualizacja istniejącego towaru
                            try
                            {
                                // Update mode for a found card. VAT is passed to aktualizujTowar
                                // only when a Vat column is mapped, so the default rate from the
                                // row start is never passed. The extra article fields follow the
                                // same set-then-save pattern as in auto mode.
                                if (stawkaPodana)
                                    towar = aktualizujTowar(towar, newSymbol, newNazwa, newSupplierSymbol, stawkaVAT, cenaNetto, newJm, newKodKreskowy, newGTU, true);
                                else
                                    towar = aktualizujTowar(towar, newSymbol, newNazwa, newSupplierSymbol, null, cenaNetto, newJm, newKodKreskowy, newGTU, true);
                                bool updArtFields = false;
                                if (!string.IsNullOrEmpty(newPKWiU)) { try { towar.PKWiU = newPKWiU; updArtFields = true; } catch { } }
                                if (!string.IsNullOrEmpty(newIntrastat)) { try { towar.IntrastatKodWgCN = newIntrastat; updArtFields = true; } catch { } }
                                if (newMasaNetto.HasValue) { try { towar.MasaNetto = newMasaNetto.Value; updArtFields = true; } catch { } }
                                if (newMasa.HasValue) { try { towar.Masa = newMasa.Value; updArtFields = true; } catch { } }
                                if (newGlebokosc.HasValue) { try { towar.Glebokosc = newGlebokosc.Value; updArtFields = true; } catch { } }
                                if (newSzerokosc.HasValue) { try { towar.Szerokosc = newSzerokosc.Value; updArtFields = true; } catch { } }
                                if (newWysokosc.HasValue) { try { towar.Wysokosc = newWysokosc.Value; updArtFields = true; } catch { } }
                                if (newObjetosc.HasValue) { try { towar.Objetosc = newObjetosc.Value; updArtFields = true; } catch { } }
                                if (updArtFields) { try { towar.Zapisz(); } catch { } }
                            }
                            catch (Exception exAct)
                            {
                                // An update failure fails the row with this prefix.
                                throw new Exception("Błąd aktualizowania towaru: " + exAct.Message);
                            }
                        }
                    } // koniec parsowania dla nowego towaru
                    catch (Exception exSkip)
                    {
                        // Rethrows with the message only, like the first column scan.
                        throw new Exception(exSkip.Message);
                    }

                    // Walidacja: brak towaru i nieobsłużone pominięcie ręczne — rzucamy wyjątek
                    if ((towar == null || DBNull.Value.Equals(towar.Identyfikator) || towar.Identyfikator < 1) && !manualSkip)
                    {
                        // A row without a usable card fails here unless it is a one-off service.
                        // Identifyfikator is tested for DBNull as well as for values below 1.
                        throw new Exception("Nie znaleziono lub nie dodano kartoteki");
                    }

                    // Report name and symbol come from the card. For a one-off service the file
                    // name gets the suffix (usł. jedn.) and the symbol stays null.
                    wDoBazy.nazwaTw = manualSkip ? (newNazwa + " (usł. jedn.)") : towar.Nazwa;

                    wDoBazy.symbol = manualSkip ? null : towar.Symbol;

                    // With the skip option, a quantity of 0 or below adds only a note and no
                    // position; the row is still reported below.
                    if (checkBoxPomijajZeroweIlosci.Checked && ilosc <= 0)
                    {
                        wDoBazy.wiadomosc += "Pominięto - zerowa ilość";
                    }
                    else if (suDok != null)
                    {
                        // Trade document path; the final else branch handles the inventory
                        // document.
                        if (!manualSkip)
                        {
                        // Analiza cen - przygotowanie - przechowanie danych z ostatnich dostaw
                        decimal? poprzedniaCena = null;
                        // Purchase values are read from the card before the position is added, and
                        // they feed the price analysis after the loop. A failure on one read
                        // leaves that value and the ones after it null.
                        decimal? minCena = null;
                        decimal? maxCena = null;
                        decimal cenaKartotekowa = 0m;

                        if (!checkBoxWylaczAnalizeCen.Checked)
                        {
                            try
                            {
                                poprzedniaCena = towar.Zakupy.Wczytaj(1).Wartosc;
                                minCena = towar.Zakupy.Wczytaj(6).Wartosc;
                                maxCena = towar.Zakupy.Wczytaj(7).Wartosc;
                            }
                            catch (Exception)
                            {
                                // Ignorujemy błędy przy odczycie cen
                            }
                        }
                        // The catalog price is captured now for the analysis report, before the
                        // position is added to the document.
                        cenaKartotekowa = towar.CenaKartotekowa;
                        SuPozycja suPoz = suDok.Pozycje.Dodaj(towar);
                        // Pozycje.Liczba right after adding is the 1-based index of the new
                        // position; with 3 positions already present, the new one gets 4. The
                        // deposit deduction and the price analysis both walk Pozycje counting from
                        // 1 and match on this index.
                        int currentPosIdx = suDok.Pozycje.Liczba; // index pozycji głównej, żeby dokleić kaucję za opakowanie tylko do niej (pozycja opakowania zawsze dodawana bezpośrednio po).

                        if (!string.IsNullOrWhiteSpace(jednostkaMiary))
                        {
                            // The sheet's unit overrides the card's unit only when it is given.
                            suPoz.Jm = jednostkaMiary;
                        }
                        // The quantity is set in the position's unit, after the unit override.
                        suPoz.IloscJm = ilosc;

                        // Kaucja za opakowanie — dodajemy bezpośrednio jako asortyment będący samym opakowaniem
                        if (DoliczajKaucje && towar.SystemKaucyjnyCzyPodlega)
                        {
                            // Deposits need the licence checked by CzyMaLicencjeAllIn for nip.
                            // Without it, the row gets a note and no deposit position.
                            if (UstawieniaGlobalne.CzyMaLicencjeAllIn(nip, false))
                            {
                                try
                                {
                                    // A deposit product without a packaging id adds only a note to
                                    // the row.
                                    if (DBNull.Value.Equals(towar.SystemKaucyjnyIdOpakowania) || towar.SystemKaucyjnyIdOpakowania < 1)
                                    {
                                        throw new Exception("Towar podlega systemowi kaucyjnemu, ale nie ma przypisanego opakowania");
                                    }

                                    // The packaging is added as its own position directly after
                                    // the product, with the same quantity. Its 1-based index is
                                    // taken the same way.
                                    SuPozycja suPozKaucja = suDok.Pozycje.Dodaj(towar.SystemKaucyjnyIdOpakowania);
                                    int kaucjaPosIdx = suDok.Pozycje.Liczba;
                                    suPozKaucja.IloscJm = ilosc;

                                    // The pair of indexes is kept so that, after all rows, the
                                    // packaging's gross value can be deducted from the product's
                                    // position.
                                    if (OdliczajKaucjeOdWartosci)
                                    {
                                        kaucjeDoOdliczenia.Add(new KaucjaDoOdliczeniaDane { PozycjaIdx = currentPosIdx, PozKaucjaIdx = kaucjaPosIdx });
                                    }
                                }
                                catch (Exception exKaucja)
                                {
                                    // Deposit problems become a note; the product position stays.
                                    wDoBazy.wiadomosc += "Błąd podczas dodawania kaucji: " + exKaucja.Message + ";";
                                }
                            }
                            else
                            {
                                wDoBazy.wiadomosc += "Aby doliczać kaucję, należy posiadać aktywny pakiet All Inclusive; ";
                            }
                        }

                        // A net price is applied when given. With excise enabled and a position
                        // subject to excise, the excise amount is added: 10.00 plus 0.50 excise
                        // gives 10.50.
                        if (cenaNetto > -1)
                        {
                            try
                            {
                                if (DoliczajAkcyze && suPoz.PodlegaAkcyzie)
                                {
                                    suPoz.CenaNettoPrzedRabatem = cenaNetto + (double)suPoz.KwotaAkcyzy;
                                }
                                else
                                {
                                    suPoz.CenaNettoPrzedRabatem = cenaNetto;
                                }
                            }
                            catch (Exception exCN)
                            {
                                throw new Exception("Błąd podczas ustawiania ceny netto: " + exCN.Message);
                            }
                        }

                        if (cenaBrutto > -1)
                        {
                            try
                            {
                                // Ustawiaj cenę brutto także gdy jest 0.00 (wymagane dla palet)
                                if (!(cenaBrutto == 0 && cenaNetto > 0))
                                {
                                    // A gross price of 0 is skipped only when a positive net price
                                    // was given, so 0 with no net price or a zero net price still
                                    // goes through. Net 5.00 with gross 0 keeps the net-based
                                    // price.
                                    suPoz.CenaBruttoPrzedRabatem = cenaBrutto;
                                }
                            }
                            catch (Exception exCB)
                            {
                                throw new Exception("Błąd podczas ustawiania ceny brutto: " + exCB.Message);
                            }
                        }

                        // Discount and description are always written; with no Rabat column the
                        // discount is 0, and with no description column the description is empty.
                        suPoz.RabatProcent = rabat;
                        suPoz.Opis = opis;

                        // The sheet's VAT rate goes on the position only for a document created in
                        // this run, only when a Vat column exists, and only for a rate whose ID is
                        // above 0. A chosen existing document keeps the rates its positions get.
                        if (przygotowanyDokument == null & stawkaPodana && stawkaVAT != null && stawkaVAT.ID > 0)
                        {
                            try
                            {
                                suPoz.VatId = stawkaVAT.ID;
                            }
                            catch (Exception exVat2)
                            {
                                throw new Exception("Błąd podczas ustawiania stawki VAT: " + exVat2.Message);
                            }
                        }

                        if (!string.IsNullOrWhiteSpace(kodDostawy))
                        {
                            // For documents that take stock out (DokumentMagOut), the code looks
                            // for an available delivery with the given code and assigns the
                            // quantity from it. For other documents the code is written to the
                            // position. Problems add a note and do not fail the row.
                            if (DokumentMagOut)
                            {
                                try
                                {
                                    InsERT.SuDostawy dostawy = suPoz.PodajDostepneDostawy();
                                    bool znaleziono = false;
                                    foreach (InsERT.SuDostawa dostawa in dostawy.Dostawy)
                                    {
                                        // Delivery codes are compared as exact strings; the first
                                        // matching delivery decides.
                                        if (dostawa.KodDostawy.ToString() == kodDostawy)
                                        {
                                            znaleziono = true;
                                            // The remaining amount is compared as a decimal. For
                                            // example, 3 left against a quantity of 5 gives an
                                            // error naming the 3, and the catch turns it into a
                                            // note.
                                            if ((decimal)dostawa.Pozostalo >= (decimal)ilosc)
                                            {
                                                suPoz.Dysponuj(dostawa.DostawaId, ilosc);
                                                break;
                                            }
                                            else
                                                throw new Exception("Dostawa o kodzie " + kodDostawy + " posiada tylko " + dostawa.Pozostalo + " ilości do zadysponowania");
                                        }
                                    }
                                    // No delivery with this code among the available ones becomes
                                    // a note too.
                                    if (!znaleziono)
                                    {
                                        throw new Exception("Nie znaleziono dostępnej dyspozycji o kodzie dostawy: " + kodDostawy);
                                    }
                                }
                                catch (Exception exDyspo)
                                {
                                    wDoBazy.wiadomosc += "Błąd podczas przypisywania Kodu Dostawy: " + exDyspo.Message + ";";
                                }
                            }
                            else
                            {
                                try
                                {
                                    suPoz.KodDostawy = kodDostawy;
                                }
                                catch (Exception exKodDost)
                                {
                                    wDoBazy.wiadomosc += "Błąd podczas przypisywania Kodu Dostawy. Być może dla wybranego dokumentu nie można go wpisać;";
                                }
                            }
                        }

                        // The expiry date is parsed with the current culture; an unparsable text
                        // becomes a note on the row.
                        if (terminWaznosci != "")
                        {
                            try
                            {
                                DateTime dtWaznosci = default(DateTime);
                                if (DateTime.TryParse(terminWaznosci, out dtWaznosci))
                                {
                                    suPoz.Termin = dtWaznosci;
                                }
                                else
                                {
                                    throw new Exception("Błąd podczas odczytu daty terminu ważności (" + terminWaznosci + ")");
                                }
                            }
                            catch (Exception exTermin)
                            {
                                wDoBazy.wiadomosc += "Błąd podczas przypisywania Terminu dostawy:" + exTermin.Message + "\nSprawdź też czy dla wybranego dokumentu można go wpisać;";
                            }
                        }

                        // Values from the sheet are applied after prices and discount, in this
                        // order: net before discount, net after, gross before, gross after. Unlike
                        // the delivery code and expiry date, a failure here fails the row.
                        if (wNetPrzedRabatem > -1)
                        {
                            try
                            {
                                suPoz.WartoscNettoPrzedRabatem = wNetPrzedRabatem;
                            }
                            catch (Exception exWNP)
                            {
                                throw new Exception("Błąd podczas ustawiania wartości netto przed rabatem: " + exWNP.Message);
                            }
                        }

                        if (wNetPoRabacie > -1)
                        {
                            try
                            {
                                suPoz.WartoscNettoPoRabacie = wNetPoRabacie;
                            }
                            catch (Exception exWNPO)
                            {
                                throw new Exception("Błąd podczas ustawiania wartości netto po rabacie: " + exWNPO.Message);
                            }
                        }

                        if (wBrutPrzedRabatem > -1)
                        {
                            try
                            {
                                suPoz.WartoscBruttoPrzedRabatem = wBrutPrzedRabatem;
                            }
                            catch (Exception exWBP)
                            {
                                throw new Exception("Błąd podczas ustawiania wartości brutto przed rabatem: " + exWBP.Message);
                            }
                        }

                        if (wBrutPoRabacie > -1)
                        {
                            try
                            {
                                suPoz.WartoscBruttoPoRabacie = wBrutPoRabacie;
                            }
                            catch (Exception exWBPR)
                            {
                                throw new Exception("Błąd podczas ustawiania wartości brutto po rabacie: " + exWBPR.Message);
                            }
                        }

                        // The analysis entry points at this position's index. RowIdx stays -1
                        // until importProgressChanged returns the report row.
                        if (!checkBoxWylaczAnalizeCen.Checked)
                        {
                            analizaCenDane.Add(new AnalizaCenDane
                            {
                                PozycjaIdx = currentPosIdx,
                                WdBg = wDoBazy,
                                CenaOstatniejDostawy = poprzedniaCena,
                                CenaMinimalnaZDostaw = minCena,
                                CenaMaksymalnaZDostaw = maxCena,
                                CenaKartotekowa = cenaKartotekowa,
                                RowIdx = -1
                            });
                        }

                        // Marks the row as a success once the position is added.
                        wDoBazy.sukces = true;
                        }
                        else
                        {
                            // Pozycja usługi jednorazowej (nie znaleziono towaru)
                            try
                            {
                                // One-off service position: name cut to 50 characters and
                                // description to 183. The unit keeps the position's default when
                                // the sheet has none. Prices, VAT and values follow the same -1
                                // and VAT rules as above, without the zero-gross step.
                                SuPozycja suPozUs = suDok.Pozycje.DodajUslugeJednorazowa();

                                suPozUs.UslJednNazwa = newNazwa.Length > 50 ? newNazwa.Substring(0, 50) : newNazwa;
                                suPozUs.IloscJm = ilosc;
                                if (cenaNetto > -1) suPozUs.CenaNettoPrzedRabatem = cenaNetto;
                                suPozUs.RabatProcent = rabat;
                                suPozUs.Jm = jednostkaMiary != "" ? jednostkaMiary : suPozUs.Jm;
                                suPozUs.Opis = opis.Length > 183 ? opis.Substring(0, 183) : opis;

                                if (przygotowanyDokument == null & stawkaPodana && stawkaVAT != null && stawkaVAT.ID > 0)
                                {
                                    suPozUs.VatId = stawkaVAT.ID;
                                }

                                if (wNetPrzedRabatem > -1) suPozUs.WartoscNettoPrzedRabatem = wNetPrzedRabatem;
                                if (wNetPoRabacie > -1) suPozUs.WartoscNettoPoRabacie = wNetPoRabacie;
                                if (wBrutPrzedRabatem > -1) suPozUs.WartoscBruttoPrzedRabatem = wBrutPrzedRabatem;
                                if (wBrutPoRabacie > -1) suPozUs.WartoscBruttoPoRabacie = wBrutPoRabacie;
                            }
                            catch (Exception exUslJedn)
                            {
                                // Any failure while building the service position is reported
                                // under this one message, with the API's text appended.
                                throw new Exception("Błąd podczas ustawiania wartości brutto po rabacie: " + exUslJedn.Message);
                            }

                            wDoBazy.sukces = true;
                        }
                    }
                    else
                    {
                        // dokument inwentaryzacji
                        IWcPozycja suPoz = dokMM.Pozycje.Dodaj(towar.Identyfikator);
                        // Inventory document: the quantity becomes the counted stock, and net and
                        // gross prices follow the same -1 and zero-gross rules as trade positions.
                        suPoz.StanFaktyczny = ilosc;
                        if (cenaNetto > -1)
                        {
                            suPoz.CenaNetto = cenaNetto;
                        }
                        if (cenaBrutto > -1)
                        {
                            if (!(cenaBrutto == 0 && cenaNetto > 0))
                            {
                                suPoz.CenaBrutto = cenaBrutto;
                            }
                        }
                        // A rejected delivery code on an inventory position only adds a note.
                        if (kodDostawy != "")
                        {
                            try
                            {
                                suPoz.KodDostawy = kodDostawy;
                            }
                            catch
                            {
                                wDoBazy.wiadomosc += "Błąd podczas przypisywania Kodu Dostawy. Być może dla wybranego dokumentu nie można go wpisać;";
                            }
                        }
                        wDoBazy.sukces = true;
                    }
                    // Aktualizacja paska postępu
                    int rowIdx = importProgressChanged((wiersz * 100) / dTable.Rows.Count, wDoBazy);
                    // Progress is the share of rows done before this one, in whole percent; row
                    // index 3 of 8 gives 37. The returned report row index goes into the analysis
                    // entry only if the last entry was created for this very row, checked by the
                    // same WiadomoscDoBG object.
                    var lastAnaliza = analizaCenDane.LastOrDefault();
                    if (lastAnaliza != null && lastAnaliza.WdBg == wDoBazy)
                    {
                        lastAnaliza.RowIdx = rowIdx;
                    }

                    try
                    {
                        // The card is closed after each row; a failure to close is ignored.
                        towar.Zamknij();
                    }
                    catch { }
                }
                catch (Exception exWiersz)
                {
                    // On a row failure the card is closed and the report gets the 1-based row
                    // number. When the lookup never set a name, placeholder name and symbol are
                    // used.
                    try { towar?.Zamknij(); } catch { }
                    wDoBazy.nr = wiersz + 1;
                    if (wDoBazy.nazwaTw == null) { wDoBazy.nazwaTw = "(---)"; wDoBazy.symbol = "(---)"; }

                    // The failure text replaces any notes collected earlier on this row, after
                    // passing through NadpiszErrorAccessDenied.
                    wDoBazy.wiadomosc = NadpiszErrorAccessDenied(exWiersz.Message);

                    wDoBazy.sukces = false;
                    // The failed row is reported with the same progress formula as a successful
                    // one.
                    importProgressChanged((wiersz * 100) / dTable.Rows.Count, wDoBazy);
                }
            }

            if (suDok != null)
            {
                // With all positions in place, the document is recalculated once and automatic
                // recalculation is restored. The deposit deduction and price analysis read the
                // recalculated values.
                suDok.Przelicz();
                suDok.AutoPrzeliczanie = true;

                // Odliczanie kaucji PO dodaniu wszystkich towarów
                if (OdliczajKaucjeOdWartosci && kaucjeDoOdliczenia.Count > 0)
                {
                    // Deposit deduction walks the positions counting from 1. It remembers each
                    // product position that owns a packaging entry and, on reaching that packaging
                    // position, subtracts the packaging's gross value from the product's. A
                    // product gross of 12.30 and packaging of 0.50 leave 11.80 on the product.
                    if (labelOpisPrac != null)
                    {
                        labelOpisPrac.Text = "Odliczanie kaucji...";
                        labelOpisPrac.Refresh();
                    }
                    Dictionary<int, SuPozycja> mapPoz = new Dictionary<int, SuPozycja>();
                    int currIdx = 1;
                    foreach (SuPozycja p in suDok.Pozycje)
                    {
                        // A product position is stored before its packaging is reached, since the
                        // packaging was always added right after it.
                        if (kaucjeDoOdliczenia.FirstOrDefault(k => k.PozycjaIdx == currIdx) != null)
                        {
                            mapPoz.Add(currIdx, p);
                        }
                        var kaucjaEntry = kaucjeDoOdliczenia.FirstOrDefault(k => k.PozKaucjaIdx == currIdx);
                        if (kaucjaEntry != null && mapPoz.ContainsKey(kaucjaEntry.PozycjaIdx))
                        {
                            try
                            {
                                SuPozycja pozycjaGlowna = mapPoz[kaucjaEntry.PozycjaIdx];
                                // The values are cast to decimal so the subtraction is exact. A
                                // failure is ignored, and that product keeps its gross value.
                                pozycjaGlowna.WartoscBruttoPoRabacie = (decimal)pozycjaGlowna.WartoscBruttoPoRabacie - (decimal)p.WartoscBruttoPoRabacie;
                                // The mapping is dropped once used, so a product index is deducted
                                // at most once.
                                mapPoz.Remove(kaucjaEntry.PozycjaIdx);
                            }
                            catch { }
                        }
                        currIdx++;
                    }
                }

            }

            // --- Obsługa analizy cen (Algorytm / AllInclusive) ---
            if (!checkBoxWylaczAnalizeCen.Checked && suDok != null)
            {
                // Price analysis runs only for a trade document and only when it is not disabled.
                // With the licence, real values are filled in; without it, every analysed row gets
                // the ALL_INC_LOCKED marker.
                if (labelOpisPrac != null)
                {
                    labelOpisPrac.Text = "Analiza cen...";
                    labelOpisPrac.Refresh();
                }
                if (UstawieniaGlobalne.CzyMaLicencjeAllIn(nip, false))
                {
                    // Pasek postępu dla analizy cen (licznik: pozycje dokumentu)
                    int currentIdx = 1;
                    // The position count drives the progress bar; position 2 of 8 gives 25
                    // percent.
                    int totalPositions = suDok.Pozycje.Liczba;

                    decimal sumaRoznicCen = 0m;
                    decimal sumaDomniemanejStraty = 0m;

                    foreach (SuPozycja pozycja in suDok.Pozycje)
                    {
                        if (totalPositions > 0)
                        {
                            progressBar1.Value = (currentIdx * 100) / totalPositions;
                            progressBar1.Refresh();
                        }

                        // Tylko dla pozycji artykułowych (zostały dodane do analizaCenDane)
                        AnalizaCenDane daneCeny = analizaCenDane.FirstOrDefault(d => d.PozycjaIdx == currentIdx);
                        // Only positions with an analysis entry are analysed. Packaging, one-off
                        // services and positions that were already on a chosen document have none
                        // and are skipped.
                        if (daneCeny != null)
                        {
                            // The current price is the net price after discount from the
                            // recalculated position.
                            decimal cenaNettoPoRabacie = (decimal)pozycja.CenaNettoPoRabacie;

                            // Without a previous purchase value, only the current price and the
                            // stored minimum, maximum and catalog values are shown.
                            if (daneCeny.CenaOstatniejDostawy == null)
                            {
                                checkForm.aktualizujAnalizeCen(daneCeny.RowIdx,
                                    "Brak poprzednich dostaw",
                                    cenaNettoPoRabacie.ToString("C2"),
                                    "Brak",
                                    daneCeny.CenaMinimalnaZDostaw != null ? daneCeny.CenaMinimalnaZDostaw.Value.ToString("C2") : "Brak",
                                    daneCeny.CenaMaksymalnaZDostaw != null ? daneCeny.CenaMaksymalnaZDostaw.Value.ToString("C2") : "Brak",
                                    daneCeny.CenaKartotekowa.ToString("C2"));
                            }
                            else
                            {
                                // Difference and percent are taken against the previous purchase
                                // value: 10.50 now against 10.00 gives +0.50 and 5.00 percent,
                                // shown as a rise. A previous value of 0 gives 0 percent instead
                                // of a division by zero.
                                decimal roznica = cenaNettoPoRabacie - daneCeny.CenaOstatniejDostawy.Value;
                                decimal procent = daneCeny.CenaOstatniejDostawy.Value != 0m
                                    ? (roznica / daneCeny.CenaOstatniejDostawy.Value) * 100m
                                    : 0m;

                                string trend = "";
                                if (roznica > 0) trend = "🔺 Wzrost"; // Wzrost
                                else if (roznica < 0) trend = "🔻 Spadek"; // Spadek
                                else trend = "➖ Bez zmian";

                                // Running totals: the sum of unit differences, and the sum of
                                // differences times quantity; +0.50 on 20 units adds 10.00 to the
                                // second total. Amounts use the C2 format, so the currency sign
                                // follows the current culture.
                                sumaRoznicCen += roznica;
                                sumaDomniemanejStraty += roznica * (decimal)pozycja.Ilosc;

                                checkForm.aktualizujAnalizeCen(daneCeny.RowIdx,
                                    $"{trend} o {Math.Abs(roznica):C2} ({Math.Abs(procent):N2}%)",
                                    cenaNettoPoRabacie.ToString("C2"),
                                    daneCeny.CenaOstatniejDostawy.Value.ToString("C2"),
                                    daneCeny.CenaMinimalnaZDostaw != null ? daneCeny.CenaMinimalnaZDostaw.Value.ToString("C2") : "Brak",
                                    daneCeny.CenaMaksymalnaZDostaw != null ? daneCeny.CenaMaksymalnaZDostaw.Value.ToString("C2") : "Brak",
                                    daneCeny.CenaKartotekowa.ToString("C2"));
                            }
                        }
                        currentIdx++;
                    }

                    // Both totals go to the report summary after the last position.
                    if (checkForm != null)
                        checkForm.ustawPodsumowanieAnalizy(sumaRoznicCen, sumaDomniemanejStraty);
                }
                else
                {
                    // Without the licence the values are hidden, but each analysed row still gets
                    // its cells filled with the marker.
                    foreach (var daneCeny in analizaCenDane)
                    {
                        checkForm.aktualizujAnalizeCen(daneCeny.RowIdx,
                            "ALL_INC_LOCKED",
                            "ALL_INC_LOCKED",
                            "ALL_INC_LOCKED",
                            "ALL_INC_LOCKED",
                            "ALL_INC_LOCKED",
                            "ALL_INC_LOCKED"
                        );
                    }
                }
            }

            // importCompleted runs before the document is saved or shown, once all rows and the
            // analysis are in the report.
            importCompleted();

            // With the review option, the document is opened unsaved in the API window. It is then
            // closed here, and the prepared document cleared, whatever the user did in the window.
            if (checkBoxWyswietlPrzedZapisem.Checked)
            {
                if (suDok != null)
                {
                    // A header flag is set only after saving in the other branch, through
                    // UstawFlageDokumentu with the saved id, so in this mode the report explains
                    // that it was not set.
                    if (naglowek != null && naglowek.MaFlage)
                    {
                        checkForm.dodajInfo(RaportDokument,
                            "Flaga własna (" + naglowek.Flaga + ") nie została ustawiona — przy „Wyświetl przed zapisaniem” dokument zapisujesz ręcznie w Subiekcie, a flagę można nadać dopiero zapisanemu dokumentowi.");
                    }
                    // The previous window state is remembered, so a maximised form returns
                    // maximised after the API window closes.
                    var poprzedniStanOkna = this.WindowState;
                    this.WindowState = FormWindowState.Minimized;
                    suDok.Wyswietl(false);
                    this.WindowState = poprzedniStanOkna;
                    try
                    {
                        suDok.Zamknij();
                        suDok = null;
                        UsunPrzygotowanyDok();
                    }
                    catch { }
                }
                else
                {
                    var poprzedniStanOkna = this.WindowState;
                    this.WindowState = FormWindowState.Minimized;
                    dokMM.Wyswietl(false);
                    this.WindowState = poprzedniStanOkna;
                    try
                    {
                        dokMM.Zamknij();
                        dokMM = null;
                    }
                    catch { }
                }
            }
            else
            {
                // Saving path: the full number and the id are read before Zamknij. The number is
                // shown to the user, and the flag is set afterwards by id.
                try
                {
                    string nrKoncowy = "";
                    if (suDok != null)
                    {
                        suDok.Zapisz();
                        nrKoncowy = suDok.NumerPelny;
                        int docId = suDok.Identyfikator;
                        suDok.Zamknij();
                        // The flag is set after the document is closed, using only its id and the
                        // header.
                        UstawFlageDokumentu(docId, naglowek);
                        UsunPrzygotowanyDok();
                    }
                    else
                    {
                        dokMM.Zapisz();
                        // The inventory document's number is converted with ToString before it is
                        // closed.
                        nrKoncowy = dokMM.NumerPelny.ToString();
                        dokMM.Zamknij();
                    }
                    MessageBox.Show("Dokument został zapisany.\nJego numer, to: " + nrKoncowy,
                        "Zapisano pomyślnie", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception exZapis)
                {
                    // A failed save is explained through SferaGTTlumaczBledow. The document is
                    // then shown unsaved so the user can correct and save it, and closed
                    // afterwards.
                    MessageBox.Show("Wystąpił błąd podczas zapisywania dokumentu: " + GTHResultTlumacz.SferaGTTlumaczBledow.ZnajdzBlad(exZapis, "Subiekt") + "\n\nDokument zostanie wyświetlony w celu weryfikacji.",
                        "Błąd zapisu", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    if (suDok != null)
                    {
                        var poprzedniStanOkna = this.WindowState;
                        this.WindowState = FormWindowState.Minimized;
                        suDok.Wyswietl(false);
                        this.WindowState = poprzedniStanOkna;
                        try { suDok.Zamknij(); suDok = null; UsunPrzygotowanyDok(); } catch { }
                    }
                    else
                    {
                        var poprzedniStanOkna = this.WindowState;
                        this.WindowState = FormWindowState.Minimized;
                        dokMM.Wyswietl(false);
                        this.WindowState = poprzedniStanOkna;
                        try { dokMM.Zamknij(); dokMM = null; } catch { }
                    }
                }
            }
        }




    }



}
