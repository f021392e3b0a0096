/*
 * Drives the import wizard's work with InsERT objects: it creates and updates stock items,
 * prepares sales, purchase and warehouse documents, and resolves VAT rates and GTU codes from free
 * text found in the import file. Import progress and per-item results arrive through
 * importProgressChanged and are passed on to checkForm. While the import runs, zablokujInterfejs
 * disables the controls, and importCompleted re-enables them through odblokujInterfejs. A single
 * prepared document is kept in przygotowanyDokument, which is always closed and cleared before it
 * is replaced. Import profiles are saved to and loaded from .impsch files; each file is one row
 * that holds the grid's chosen column mappings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using System.IO;
using OfficeOpenXml;
using System.Drawing;
using ADODB;
using System.Security.Cryptography;
using InsERT;

namespace Subiekt_excel_import
{
    public partial class Wizard : Form
    {
        /// <summary>
        /// Shows one item's result from the background import and returns whatever
        /// checkForm.dodajInfo returns. The dodajInfo overload is chosen by three things: whether
        /// the item failed, whether a message exists, and whether price analysis data
        /// (analizaOstatniaDostawa) is present.
        /// </summary>
        private int importProgressChanged(int valueIn, WiadomoscDoBG wdBG)
        {
            // valueIn must lie between the bar's Minimum and Maximum, or the ProgressBar setter
            // throws.
            progressBar1.Value = valueIn;
            // When the last item is reached (nr equals suma), the bar is forced to 100 so it ends
            // full even if the computed percentage was rounded down.
            if (wdBG.nr == wdBG.suma)
            {
                progressBar1.Value = 100;
            }
            // A failed item only passes its name, symbol and error text. Type and price analysis
            // are not shown for failures.
            if (wdBG.sukces == false)
            {
                return checkForm.dodajInfo(wdBG.nazwaTw, wdBG.symbol, wdBG.wiadomosc);
            }
            else
            {
                // A null or empty message sends null instead of the text, so the row in checkForm
                // carries no message.
                if (wdBG.wiadomosc == null || wdBG.wiadomosc == "")
                {
                    if (wdBG.analizaOstatniaDostawa != null)
                    {
                        return checkForm.dodajInfo(wdBG.nazwaTw, wdBG.symbol, wdBG.typ, null, wdBG.analizaOstatniaDostawa, wdBG.cenaZPliku,
                            wdBG.cenaOstatnia, wdBG.analizaMinDostawa, wdBG.analizaMaxDostawa, wdBG.analizaKartotekowa);
                    }
                    else
                    {
                        return checkForm.dodajInfo(wdBG.nazwaTw, wdBG.symbol, wdBG.typ);
                    }
                }
                else
                {
                    if (wdBG.analizaOstatniaDostawa != null)
                    {
                        return checkForm.dodajInfo(wdBG.nazwaTw, wdBG.symbol, wdBG.typ, wdBG.wiadomosc, wdBG.analizaOstatniaDostawa, wdBG.cenaZPliku,
                            wdBG.cenaOstatnia, wdBG.analizaMinDostawa, wdBG.analizaMaxDostawa, wdBG.analizaKartotekowa);
                    }
                    else
                    {
                        return checkForm.dodajInfo(wdBG.nazwaTw, wdBG.symbol, wdBG.typ, wdBG.wiadomosc);
                    }
                }
            }
        }

        /// <summary>
        /// Closes out an import: it shows the results form, fills the bar, clears the status label
        /// and re-enables the controls that zablokujInterfejs turned off.
        /// </summary>
        private void importCompleted()
        {
            checkForm.Show();
            progressBar1.Value = 100;
            if (labelOpisPrac != null)
            {
                labelOpisPrac.Text = "";
                labelOpisPrac.Refresh();
            }
            odblokujInterfejs();
        }

        /// <summary>
        /// Turns a raw access-denied error text into a readable message. The exact full phrase is
        /// swapped in place. Any other text that still contains E_ACCESSDENIED is replaced as a
        /// whole. A null tresc throws.
        /// </summary>
        private string NadpiszErrorAccessDenied(string tresc)
        {
            tresc = tresc.Replace("Odmowa dostępu. (Wyjątek od HRESULT: 0x80070005 (E_ACCESSDENIED))", "Brak dostępu do tej operacji dla zalogowanego użytkownika Subiekta");
            if (tresc.Contains("E_ACCESSDENIED"))
            {
                tresc = "Brak dostępu do tej operacji dla zalogowanego użytkownika Subiekta";
            }
            return tresc;
        }        


        /// <summary>
        /// Creates and saves a new stock item through TowaryManager and returns it still open. The
        /// caller is responsible for closing it. A cena of -1 means no price is set; 0 is a valid
        /// price because the test is cena &gt; -1.
        /// </summary>
        private InsERT.Towar dodajTowar(string symbol, string nazwa, string symbolDost = "", StawkaVAT vat = null,
            double cena = -1, string jm = "szt.", string KodK = "", bool przycinajDlZNakow = true,
            int plu = -1, string gtu = null)
        {
            TowaryManager twMan = sub.TowaryManager;
            InsERT.Towar tw = twMan.DodajTowar();

            // With trimming on, a 25-character symbol is cut to its first 20 characters and a
            // 60-character name to its first 50. Text already within the limits is left unchanged.
            if (przycinajDlZNakow)
            {
                if (!string.IsNullOrWhiteSpace(symbol))
                {
                    // ograniczenie do 20 znaków
                    symbol = symbol.Length > 20 ? symbol.Substring(0, 20) : symbol;
                }
                if (!string.IsNullOrWhiteSpace(nazwa))
                {
                    // ograniczenie do 50 znaków
                    nazwa = nazwa.Length > 50 ? nazwa.Substring(0, 50) : nazwa;
                }
                if (!string.IsNullOrWhiteSpace(symbolDost))
                {
                    // ograniczenie do 20 znaków
                    symbolDost = symbolDost.Length > 20 ? symbolDost.Substring(0, 20) : symbolDost;
                }
            }

            // A blank symbol is not assigned, so the new item keeps whatever symbol the new object
            // already has. Name and supplier symbol, by contrast, are assigned even when empty.
            if (!string.IsNullOrWhiteSpace(symbol))
                tw.Symbol = symbol;

            tw.Nazwa = nazwa;
            tw.SymbolUDostawcy = symbolDost;

            try
            {
                // Only a VAT rate with a positive ID is applied by ID. Any exception raised while
                // setting the rate is ignored, so the item is still saved.
                if (vat != null && vat.ID > 0)
                {
                    tw.SprzedazVatId = vat.ID;
                }
                else
                {
                    vat = new StawkaVAT();
                    tw.SprzedazVatId = vat.Symbol;
                }
            }
            catch (Exception) { }

            if (!string.IsNullOrWhiteSpace(jm))
                tw.Miary.Podstawowa = jm;

            if (!string.IsNullOrWhiteSpace(KodK))
            {
                // A rejected barcode stops the whole creation before Zapisz runs, and the barcode
                // is put into the message.
                try
                {
                    tw.KodyKreskowe.Podstawowy = KodK;
                }
                catch (Exception ex)
                {
                    throw new Exception("Nie można było ustawić kodu kreskowego (" + KodK + "): " + ex.Message);
                }

            }

            if (plu > 0)
            {
                try
                {
                    // PLU errors are ignored, so an invalid PLU never blocks creating the item.
                    tw.PLU = plu;
                }
                catch (Exception) { }

            }

            if (!string.IsNullOrWhiteSpace(gtu))
            {
                try
                {
                    // An unknown GTU text gives null from ZnajdzGTU. The inner exception is then
                    // wrapped again, so the final message reads "Nie można było ustawić kodu GTU
                    // (x): Nie znaleziono takiego oznaczenia JPK VAT".
                    OznaczenieTowJpkVatEnum? gtuEnum = ZnajdzGTU(gtu);
                    if (gtuEnum != null)
                    {
                        tw.OznaczenieJpkVat = (OznaczenieTowJpkVatEnum)gtuEnum;
                    }
                    else
                    {
                        throw new Exception("Nie znaleziono takiego oznaczenia JPK VAT: \"" + gtu + "\"");
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Nie można było ustawić kodu GTU (" + gtu + "): " + ex.Message);
                }

            }


            // The item is saved first. It receives its Identyfikator only here, and the price step
            // below needs that identifier.
            tw.Zapisz();

            // When a price is given, the saved item is closed and loaded again by ID. The
            // catalogue price is then set, the other prices are recalculated from it, and the item
            // is saved a second time. In that case the returned object is the reloaded one.
            if (cena > -1)
            {
                int id = tw.Identyfikator;
                tw.Zamknij();

                tw = twMan.Wczytaj(id);
                tw.CenaKartotekowa = cena;
                tw.PrzeliczCenyWgCenyKartotekowej();
                tw.Zapisz();
            }

            return tw;
        }

        /// <summary>
        /// Updates an existing item and saves it. Only non-blank arguments overwrite fields, so
        /// empty cells in the import leave the current values in place. Note the parameter order:
        /// gtu comes before przycinajDlZNakow, which is the reverse of dodajTowar, so positional
        /// calls must not be copied between the two.
        /// </summary>
        private InsERT.Towar aktualizujTowar(InsERT.Towar tw, string symbol, string nazwa, string symbolDost = "", StawkaVAT vat = null,
            double cena = -1, string jm = null, string KodK = "", string gtu = null, bool przycinajDlZNakow = true)
        {
            // Trimming uses the same 20/50/20 character limits as dodajTowar.
            if (przycinajDlZNakow)
            {
                if (!string.IsNullOrWhiteSpace(symbol))
                {
                    // ograniczenie do 20 znaków
                    symbol = symbol.Length > 20 ? symbol.Substring(0, 20) : symbol;
                }
                if (!string.IsNullOrWhiteSpace(nazwa))
                {
                    // ograniczenie do 50 znaków
                    nazwa = nazwa.Length > 50 ? nazwa.Substring(0, 50) : nazwa;
                }
                if (!string.IsNullOrWhiteSpace(symbolDost))
                {
                    // ograniczenie do 20 znaków
                    symbolDost = symbolDost.Length > 20 ? symbolDost.Substring(0, 20) : symbolDost;
                }
            }

            if (!string.IsNullOrWhiteSpace(symbol))
                tw.Symbol = symbol;

            if (!string.IsNullOrWhiteSpace(nazwa))
                tw.Nazwa = nazwa;

            if (!string.IsNullOrWhiteSpace(symbolDost))
                tw.SymbolUDostawcy = symbolDost;


            // Unlike dodajTowar, a failure to set VAT here is rethrown with the rate in the
            // message, and nothing is saved.
            if (vat != null && vat.ID > 0)
            {
                try
                {
                    tw.SprzedazVatId = vat.ID;
                }
                catch (Exception errId)
                {
                    throw new Exception("Nie można było ustawić stawki VAT (" + vat + "): " + errId.Message);
                }

            }

            // The catalogue price is set directly, and PrzeliczCenyWgCenyKartotekowej is not
            // called here, unlike in dodajTowar.
            if (cena > -1)
                tw.CenaKartotekowa = cena;

            // jm defaults to null, so the unit of measure stays unchanged unless a non-blank value
            // is passed.
            if (!string.IsNullOrWhiteSpace(jm))
                tw.Miary.Podstawowa = jm;

            if (!string.IsNullOrWhiteSpace(KodK))
            {
                try
                {
                    tw.KodyKreskowe.Podstawowy = KodK;
                }
                catch (Exception ex)
                {
                    throw new Exception("Nie można było ustawić kodu kreskowego (" + KodK + "): " + ex.Message);
                }

            }

            // GTU handling matches dodajTowar. An unrecognised code throws before Zapisz, leaving
            // the earlier field changes unsaved.
            if (!string.IsNullOrWhiteSpace(gtu))
            {
                try
                {
                    OznaczenieTowJpkVatEnum? gtuEnum = ZnajdzGTU(gtu);
                    if (gtuEnum != null)
                    {
                        tw.OznaczenieJpkVat = (OznaczenieTowJpkVatEnum)gtuEnum;
                    }
                    else
                    {
                        throw new Exception("Nie znaleziono takiego oznaczenia JPK VAT: \"" + gtu + "\"");
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception("Nie można było ustawić kodu GTU (" + gtu + "): " + ex.Message);
                }

            }
            // One save covers every change made above. The item is returned still open.
            tw.Zapisz();
            return tw;
        }

        /// <summary>
        /// Disables every input the user could change during an import. Any control added here must
        /// also be added to odblokujInterfejs, or it stays disabled after the import.
        /// </summary>
        private void zablokujInterfejs()
        {
            groupBox1.Enabled = false;
            groupBox2.Enabled = false;
            groupBox3.Enabled = false;
            groupBox4.Enabled = false;
            groupBox5.Enabled = false;
            panelManagerProfili.Enabled = false;
            checkBoxWyswietlPrzedZapisem.Enabled = false;
            checkBoxDoliczajKaucje.Enabled = false;
            checkBoxWylaczAnalizeCen.Enabled = false;
            importBtn.Enabled = false;
        }

        /// <summary>
        /// Mirror of zablokujInterfejs. It is called from importCompleted.
        /// </summary>
        private void odblokujInterfejs()
        {
            groupBox1.Enabled = true;
            groupBox2.Enabled = true;
            groupBox3.Enabled = true;
            groupBox4.Enabled = true;
            groupBox5.Enabled = true;
            panelManagerProfili.Enabled = true;
            checkBoxWyswietlPrzedZapisem.Enabled = true;
            checkBoxDoliczajKaucje.Enabled = true;
            checkBoxWylaczAnalizeCen.Enabled = true;
            importBtn.Enabled = true;
        }


        /// <summary>
        /// Closes any previously prepared document before building a new one, so at most one
        /// prepared document is open at a time.
        /// </summary>
        private void buttonPrzygotuj_Click(object sender, EventArgs e)
        {
            try
            {
                UsunPrzygotowanyDok();
                UtworzDokument(ref przygotowanyDokument);
                // The null check is needed because UtworzDokument leaves the field null for
                // inventory (IW) or for unrecognised combo text, since UsunPrzygotowanyDok has
                // just cleared it.
                przygotowanyDokument?.Wyswietl(false);
            }
            catch (Exception error)
            {
                // Errors from creating or displaying the document are shown to the user and are
                // not rethrown.
                MessageBox.Show("Wystąpił błąd:\n\n" + error.Message);
            }
        }

        /// <summary>
        /// Maps the combo box text to the matching dokManager.Dodaj call and sets DokumentMagOut to
        /// true for issuing document types and false for receiving ones. The text must match a case
        /// label exactly. Otherwise both dok and DokumentMagOut keep their previous values.
        /// </summary>
        private void UtworzDokument(ref InsERT.SuDokument dok)
        {
            switch (comboBoxTypDokumentu.Text)
            {
                case "(FM) Faktura marża":
                    dok = dokManager.DodajFM();
                    DokumentMagOut = true;
                    break;
                case "(FS) Faktura sprzedaży":
                    dok = dokManager.DodajFS();
                    DokumentMagOut = true;
                    break;
                // TypFakturaZakupu must be a constant string, because C# switch case labels only
                // accept constants.
                case TypFakturaZakupu:
                    dok = dokManager.DodajFZ();
                    DokumentMagOut = false;
                    break;
                case "(RZ) Rachunek zakupu":
                    dok = dokManager.DodajRZ();
                    DokumentMagOut = false;
                    break;
                case "(RS) Rachunek sprzedaży":
                    dok = dokManager.DodajRS();
                    DokumentMagOut = true;
                    break;
                case "(MM) Przesunięcie międzymagazynowe":
                    dok = dokManager.DodajMM();
                    DokumentMagOut = true;
                    break;
                case "(PZ) Przyjęcie zewnętrzne":
                    dok = dokManager.DodajPZ();
                    DokumentMagOut = false;
                    break;
                case "(PZv) Przyjęcie zewnętrzne z VAT":
                    dok = dokManager.DodajPZv();
                    DokumentMagOut = false;
                    break;
                case "(WZ) Wydanie zewnętrzne":
                    dok = dokManager.DodajWZ();
                    DokumentMagOut = true;
                    break;
                case "(WZv) Wydanie zewnętrzne z VAT":
                    dok = dokManager.DodajWZv();
                    DokumentMagOut = true;
                    break;
                case "(PW) Przychód wewnętrzny":
                    dok = dokManager.DodajPW();
                    DokumentMagOut = false;
                    break;
                case "(RW) Rozchód wewnętrzny":
                    dok = dokManager.DodajRW();
                    DokumentMagOut = true;
                    break;
                case "(ZK) Zamówienie od klienta":
                    dok = dokManager.DodajZK();
                    DokumentMagOut = true;
                    break;
                case "(ZKzal) Zamówienie zaliczkowe":
                    dok = dokManager.DodajZKzal();
                    DokumentMagOut = true;
                    break;
                case "(ZD) Zamówienie do dostawcy":
                    dok = dokManager.DodajZD();
                    DokumentMagOut = false;
                    break;
                case "(PA) Paragon detaliczny":
                    dok = dokManager.DodajPA();
                    DokumentMagOut = true;
                    break;
                case "(PAi) Paragon imienny":
                    dok = dokManager.DodajPAi();
                    DokumentMagOut = true;
                    break;
                // The collective sales invoice (FSz) is marked false here, even though other sales
                // types are marked true.
                case "(FSz) Faktura sprzedaży zbiorcza":
                    dok = dokManager.DodajFSz();
                    DokumentMagOut = false;
                    break;
                // For inventory only a message is shown, and no document is created.
                case "(IW) Inwentaryzacja":
                    MessageBox.Show("Funkcja niedostępna dla tego typu dokumentu");
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// Closes the prepared document if one exists. The finally block clears the field even if
        /// Zamknij throws, and that exception is ignored, so a broken document never blocks
        /// preparing the next one.
        /// </summary>
        private void UsunPrzygotowanyDok()
        {
            if (przygotowanyDokument != null)
            {
                try
                {
                    przygotowanyDokument.Zamknij();
                }
                catch { }
                finally
                {
                    przygotowanyDokument = null;
                }
            }
        }



        /// <summary>
        /// Pobiera slownik stawek VAT
        /// </summary>
        public List<StawkaVAT> getStawkiVAT()
        {
            // Reads all VAT rates from sl_StawkaVAT using a client-side, forward-only, read-only
            // recordset on subConn.
            List<StawkaVAT> stawki = new List<StawkaVAT>();
            ADODB.Recordset rsStawkiVAT = new ADODB.Recordset();
            String command = "SELECT vat_Id, vat_Nazwa, vat_Stawka, vat_Symbol FROM sl_StawkaVAT";
            rsStawkiVAT.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
            rsStawkiVAT.Open(command, subConn, ADODB.CursorTypeEnum.adOpenForwardOnly,
                ADODB.LockTypeEnum.adLockReadOnly, -1);
            while (!rsStawkiVAT.EOF)
            {
                // vat_Id and vat_Stawka are cast directly to int and decimal, so a NULL in those
                // columns throws InvalidCastException. For name and symbol, a DBNull becomes an
                // empty string through ToString.
                stawki.Add(new StawkaVAT(
                    (int)rsStawkiVAT.Fields["vat_Id"].Value,
                    rsStawkiVAT.Fields["vat_Nazwa"].Value.ToString(),
                    (decimal)rsStawkiVAT.Fields["vat_Stawka"].Value,
                    rsStawkiVAT.Fields["vat_Symbol"].Value.ToString()
                    ));
                rsStawkiVAT.MoveNext();
            }

            rsStawkiVAT.Close();

            return stawki;
        }

        /// <summary>
        /// Finds a VAT rate from import text, first by symbol or name and then by percentage. The
        /// rate list is loaded lazily on first use, or again whenever it is empty. Returns null
        /// when nothing matches. A null wartosc throws at Trim.
        /// </summary>
        private StawkaVAT ZnajdzStawke(string wartosc)
        {
            if (stawkiVAT == null || (stawkiVAT != null && stawkiVAT.Count == 0))
                stawkiVAT = getStawkiVAT();

            // Every space is removed, so " 23 %" becomes "23%" before it is compared.
            wartosc = wartosc.Trim().Replace(" ", "");

            // Symbol and name are compared case-insensitively, and the first match in database
            // order wins.
            StawkaVAT foundVAT = stawkiVAT.Where(s => s.Symbol.ToLower() == wartosc.ToLower() || s.Nazwa.ToLower() == wartosc.ToLower()).FirstOrDefault();

            if (foundVAT == null)
            {
                decimal stawkaDec = decimal.MinusOne;
                // The comma is turned into a dot and the percent sign is removed, and parsing uses
                // the invariant culture. For example, "23%" gives 23 and "0,08" gives 0.08.
                if (decimal.TryParse(wartosc.Replace(",", ".").Replace("%", ""), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out stawkaDec))
                {
                    // Values below 1 are treated as fractions: 0.08 becomes 8 and 0.23 becomes 23.
                    // A value of 0 stays 0, so "0" still matches a zero rate.
                    if (stawkaDec < 1)
                        stawkaDec *= 100;

                    foundVAT = stawkiVAT.Where(s => s.Stawka == stawkaDec).FirstOrDefault();
                }
            }
            return foundVAT;
        }

        /// <summary>
        /// Turns free-text GTU markings into the JPK VAT enum. The text is lowercased, trimmed and
        /// stripped of Polish diacritics, then tested by exact digit, by two-digit code anywhere in
        /// the text, or by keyword. Returns null for empty or unrecognised input.
        /// </summary>
        public static OznaczenieTowJpkVatEnum? ZnajdzGTU(string wartosc)
        {
            if (!String.IsNullOrEmpty(wartosc))
            {
                wartosc = wartosc.ToLower().Trim()
                                .Replace("ą", "a")
                                .Replace("ć", "c")
                                .Replace("ę", "e")
                                .Replace("ś", "s")
                                .Replace("ń", "n")
                                .Replace("ó", "o")
                                .Replace("ż", "z")
                                .Replace("ź", "z")
                                .Replace("ł", "l");

                // The branches are checked in order and the first hit wins. For example, "GTU_05"
                // becomes "gtu_05", fails the checks for "01" through "04", and contains "05", so
                // it returns the waste category. "GTU_12" reaches the "12" branch only after the
                // "10" and "11" tests fail.
                if (wartosc == "1" || wartosc.Contains("01") || wartosc.Contains("napoje alkoholowe"))
                    return OznaczenieTowJpkVatEnum.gtaOznaczTowJpkVat01_NapojeAlk;
                else if (wartosc == "2" || wartosc.Contains("02") || wartosc.Contains("paliwa"))
                    return OznaczenieTowJpkVatEnum.gtaOznaczTowJpkVat02_Paliwa;
                else if (wartosc == "3" || wartosc.Contains("03") || wartosc.Contains("oleje opalowe") || wartosc.Contains("olejeopal"))
                    return OznaczenieTowJpkVatEnum.gtaOznaczTowJpkVat03_OlejeOpal;
                else if (wartosc == "4" || wartosc.Contains("04") || wartosc.Contains("wyroby tytoniowe") || wartosc.Contains("tyton"))
                    return OznaczenieTowJpkVatEnum.gtaOznaczTowJpkVat04_Tyton;
                else if (wartosc == "5" || wartosc.Contains("05") || wartosc.Contains("odpady") || wartosc.Contains("odpady"))
                    return OznaczenieTowJpkVatEnum.gtaOznaczTowJpkVat05_Odpady;
                else if (wartosc == "6" || wartosc.Contains("06") || wartosc.Contains("urzadzenia elektroniczne") || wartosc.Contains("urzelektr"))
                    return OznaczenieTowJpkVatEnum.gtaOznaczTowJpkVat06_UrzElektr;
                else if (wartosc == "7" || wartosc.Contains("07") || wartosc.Contains("pojazy oraz czesci samochodowe") || wartosc.Contains("pojazdy"))
                    return OznaczenieTowJpkVatEnum.gtaOznaczTowJpkVat07_Pojazdy;
                else if (wartosc == "8" || wartosc.Contains("08") || wartosc.Contains("metale szlachetne oraz nieszlachetne") || wartosc.Contains("metszla"))
                    return OznaczenieTowJpkVatEnum.gtaOznaczTowJpkVat08_MetSzla;
                else if (wartosc == "9" || wartosc.Contains("09") || wartosc.Contains("leki i wyroby medyczne") || wartosc.Contains("leki"))
                    return OznaczenieTowJpkVatEnum.gtaOznaczTowJpkVat09_Leki;
                else if (wartosc == "10" || wartosc.Contains("10") || wartosc.Contains("budynki, budowlne i grunty") || wartosc.Contains("budynki"))
                    return OznaczenieTowJpkVatEnum.gtaOznaczTowJpkVat10_Budynki;
                else if (wartosc == "11" || wartosc.Contains("11") || wartosc.Contains("uslugi przenoszenia uprawnien do emisji gazow cieplarnianych") || wartosc.Contains("uslprzenouprgaz"))
                    return OznaczenieTowJpkVatEnum.gtaOznaczTowJpkVat11_UslPrzenoUprGaz;
                else if (wartosc == "12" || wartosc.Contains("12") || wartosc.Contains("uslugi niematerialne") || wartosc.Contains("uslniemat"))
                    return OznaczenieTowJpkVatEnum.gtaOznaczTowJpkVat12_UslNiemat;
                else if (wartosc == "13" || wartosc.Contains("13") || wartosc.Contains("uslugi transportowe i magazynowe") || wartosc.Contains("usltransimag"))
                    return OznaczenieTowJpkVatEnum.gtaOznaczTowJpkVat13_UslTransIMag;
                else if (wartosc == "0" || wartosc.Contains("nie wymaga") || wartosc.Contains("nie oznaczaj") || wartosc.Contains("brak"))
                    return OznaczenieTowJpkVatEnum.gtaOznaczTowJpkVat00_NieOznaczaj;

                return null;
            }
            return null;
        }

        /// <summary>
        /// Checks whether the contractor typed in khTextBox exists and colours the box green if it
        /// does, red if it does not. Any exception from Wczytaj is treated as not found.
        /// </summary>
        private void buttonSzukajKh_Click(object sender, EventArgs e)
        {
            if (sub != null)
            {
                Kontrahent kontr = null;

                try
                {
                    kontr = sub.KontrahenciManager.Wczytaj(khTextBox.Text);
                }
                catch (Exception)
                {

                }

                if (kontr == null)
                {
                    MessageBox.Show("Nie znaleziono takiego kontrahenta");

                    khTextBox.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    khTextBox.ForeColor = System.Drawing.Color.Green;
                    // The contractor was loaded only to check that it exists, so it is closed
                    // right away.
                    kontr.Zamknij();
                }
            }
        }

        /// <summary>
        /// Any edit turns the box red again, so green always means the current text passed a check.
        /// </summary>
        private void khTextBox_TextChanged(object sender, EventArgs e)
        {
            this.khTextBox.ForeColor = System.Drawing.Color.Red;
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the default mail client with a preset subject through a mailto URI.
            Process.Start("mailto:info@vendor.example?subject=W sprawie programu Subiekt GT Importer Dokumentu");
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(UstawieniaGlobalne.LinkPobierz);
        }

        /// <summary>
        /// The "Uzupełnij istniejący" mode needs an active All Inclusive licence for the current
        /// NIP. Without it, the selection is switched back to the new-document mode and groupBox3
        /// is not updated in this call.
        /// </summary>
        private void radioButtonTryb_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonTrybUzupelnij.Checked && !UstawieniaGlobalne.CzyMaLicencjeAllIn(nip, false))
            {
                MessageBox.Show("Opcja \"Uzupełnij istniejący\" dostępna jest tylko dla posiadaczy aktywnego pakietu All Inclusive.", "Brak licencji All Inclusive", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                radioButtonTrybNowyDok.Checked = true;
                return;
            }
            // The new-document options in groupBox3 are available only while the new-document mode
            // is selected.
            groupBox3.Enabled = radioButtonTrybNowyDok.Checked;
        }


        /// <summary>
        /// Sets bladSubiekta to false only when the given NIP matches the company's NIP with
        /// hyphens ignored, or when it is the literal "demo". For example, "123-456-78-90" matches
        /// "1234567890". Any other outcome, including no connection or an exception, sets it to
        /// true.
        /// </summary>
        public void sprawdzNIP(string nip)
        {
            if (sub != null)
            {
                try
                {
                    string subNip = sub.DanePodmiotu.NIP.Replace("-", string.Empty);
                    nip = nip.Replace("-", string.Empty);
                    if (subNip.Equals(nip) || nip.Equals("demo"))
                        bladSubiekta = false;
                    else
                    {
                        bladSubiekta = true;
                        MessageBox.Show("Podany NIP nie odpowiada numerowi NIP wybranego podmiotu w Subiekcie GT. Sprawdź poprawność numeru NIP. \n" +
                            "\nAby skorzystaj z wersji demonstracyjnej wpisz \"demo\" w pola NIP i Klucz.", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception)
                {
                    bladSubiekta = true;
                }
            }
            else
            {
                bladSubiekta = true;

            }
        }

        /// <summary>
        /// Saves the current column mapping as one semicolon-separated line of quoted values, one
        /// value per grid row taken from the second cell. Unset cells are written as "---". For
        /// example, three rows with "Symbol", nothing and "Nazwa" give "Symbol";"---";"Nazwa".
        /// </summary>
        private void buttonZapiszSchemat_Click(object sender, EventArgs e)
        {
            // The check for an empty grid also guarantees at least one trailing semicolon, so
            // Remove below never gets a negative index.
            if (dataGridView1.Rows.Count == 0)
            {
                MessageBox.Show("Musisz najpierw wczytać plik z danymi, które chcesz importować (Excel lub CSV).");
                return;
            }
            string schemat = "";
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                schemat += "\"" + (dataGridView1.Rows[i].Cells[1].Value ?? "---").ToString() + "\";";
            }
            // Drops the final semicolon left by the loop.
            schemat = schemat.Remove(schemat.Length - 1);

            using (var sfd = new SaveFileDialog())
            {
                sfd.Filter = "Pliki schematów|*.impsch";
                sfd.Title = "Zapisz schemat importu";
                // The suggested file name is built from the loaded data file name, so
                // nazwaWczytanegoPliku must be set whenever the grid has rows.
                sfd.FileName = "Schemat importu " +
                    Path.GetFileNameWithoutExtension(nazwaWczytanegoPliku) + ".impsch";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        File.WriteAllText(sfd.FileName, schemat);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Loads a saved mapping into the grid's combo cells. Column i of the schema's first row
        /// goes to grid row i, so the schema is a single row whose column count should equal the
        /// grid's row count.
        /// </summary>
        private void buttonOtworzSchemat_Click(object sender, EventArgs e)
        {
            if (dataGridView1.Rows.Count > 0)
            {
                using OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "Plik schematu importu |*.impsch";
                openFileDialog.FilterIndex = 1;
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        if (openFileDialog.FileName != null)
                        {
                            // The schema is parsed as CSV with a semicolon separator and
                            // double-quote quoting in UTF-8. This is the same layout that
                            // buttonZapiszSchemat_Click writes.
                            schematDT = GetDataTableFromCsv(openFileDialog.FileName, ';', '\"', "utf-8", false);
                            int liczbaKolumn = schematDT.Columns.Count; //ilosc kolumn w pliku schematu
                            bool warunekIloscKol = true;
                            // When the counts differ, the user may still choose to continue. The
                            // loop then copies only as many entries as the smaller of the two
                            // counts.
                            if (liczbaKolumn != dataGridView1.Rows.Count)
                            {
                                if (MessageBox.Show("Ilość kolumn w pliku importu i w pliku schematu się nie zgadza. Czy chcesz otworzyć ten schemat mimo to?", "Czy na pewno chcesz otworzyć?",
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                                    warunekIloscKol = false;
                            }
                            if (warunekIloscKol)
                            {
                                for (int i = 0; i < liczbaKolumn && i < dataGridView1.Rows.Count; i++)
                                {
                                    (dataGridView1.Rows[i].Cells[1] as DataGridViewComboBoxCell).Value = schematDT.Rows[0][i].ToString();
                                }
                                MessageBox.Show("Wczytano schemat", "Poprawnie", MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                            }
                        }
                    }
                    catch (Exception error)
                    {
                        // On any error the partly loaded schema is discarded, so schematDT is
                        // never left holding a failed load.
                        schematDT = null;
                        MessageBox.Show(error.Message);
                    }
                }
            }
            else
            {
                MessageBox.Show("Musisz najpierw wczytać plik z danymi, które chcesz importować (Excel lub CSV).");
            }
        }
    }
}
