/*
 * Inserts and updates products in a SQL Server database through three tables: product rows in
 * tw__Towar, price rows in tw_Cena and stock rows in tw_Stan. Callers first store the server,
 * database, user and password through the setters, open the shared connection with ConnectToSql or
 * ConnectToSqlPo, and then fill the public dictionaries. After that they call dodajTowar for a new
 * product or update_towaru for an existing one. Both methods compute VAT ids, gross prices,
 * profit, markup and margin on the shared connection, then write all rows in one transaction on a
 * second connection built from the same connection string. Dictionary values are written in SQL
 * literal form, and Parametr turns each one into a command parameter.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace Subiekt_excel_import
{
    public class Subiekt
    {
        /// <summary>
        /// Shared connection used by every lookup helper and by the public getters.
        /// MultipleActiveResultSets in its connection string allows more than one open reader on it
        /// at a time.
        /// </summary>
        private SqlConnection conn = new SqlConnection();
        /// <summary>
        /// These four fields are only stored by the setters and are read when ConnectToSql or
        /// ConnectToSqlPo builds the connection string.
        /// </summary>
        private string serwer;
        private string baza;
        private string user;
        private string password;

        /// <summary>
        /// Values for a new tw__Towar row, keyed by column name, in SQL literal form: NULL, a
        /// quoted text such as 'szt.', or a bare number. The last two entries, vat_sp and vat_zak,
        /// are VAT rates in percent rather than columns. dodajTowar writes only the first Count - 2
        /// entries, so these two must stay last. vat_zak = -1 means "use the sale rate". The insert
        /// statement is built from Keys and Values in enumeration order, which keeps column names
        /// and values aligned.
        /// </summary>
        public Dictionary<string, string> insertTowar = new Dictionary<string, string>()
            {
                {"tw_Id","NULL" },
                {"tw_Zablokowany","0" },
                {"tw_Rodzaj","1" },
                {"tw_Symbol","NULL" },
                {"tw_Nazwa","NULL" },
                {"tw_Opis","''" },
                {"tw_IdVatSp","NULL" },
                {"tw_IdVatZak","NULL" },
                {"tw_JakPrzySp","1" },
                {"tw_JednMiary","'szt.'" },
                {"tw_PKWiU","''" },
                {"tw_SWW","''" },
                {"tw_IdRabat","NULL" },
                {"tw_IdOpakowanie","NULL" },
                {"tw_PrzezWartosc","0" },
                {"tw_IdPodstDostawca","NULL" },
                {"tw_DostSymbol","''" },
                {"tw_CzasDostawy","NULL" },
                {"tw_UrzNazwa","''" },
                {"tw_PLU","NULL" },
                {"tw_PodstKodKresk","''" },
                {"tw_IdTypKodu","NULL" },
                {"tw_CenaOtwarta","0" },
                {"tw_WagaEtykiet","0" },
                {"tw_KontrolaTW","0" },
                {"tw_StanMin","NULL" },
                {"tw_JednStanMin","''" },
                {"tw_DniWaznosc","0" },
                {"tw_IdGrupa","NULL" },
                {"tw_WWW","0" },
                {"tw_SklepInternet","0" },
                {"tw_Pole1","''" },
                {"tw_Pole2","''" },
                {"tw_Pole3","''" },
                {"tw_Pole4","''" },
                {"tw_Pole5","''" },
                {"tw_Pole6","''" },
                {"tw_Pole7","''" },
                {"tw_Pole8","''" },
                {"tw_Uwagi","''" },
                {"tw_Logo","NULL" },
                {"tw_Usuniety","0" },
                {"tw_Objetosc","NULL" },
                {"tw_Masa","NULL" },
                {"tw_Charakter","NULL" },
                {"tw_JednMiaryZak","'szt.'" },
                {"tw_JMZakInna","0" },
                {"tw_KodTowaru","NULL" },
                {"tw_IdKrajuPochodzenia","NULL" },
                {"tw_IdUJM","NULL" },
                {"tw_JednMiarySprz","'szt.'" },
                {"tw_JMSprzInna","0" },
                {"tw_SerwisAukcyjny","0" },
                {"tw_IdProducenta","NULL" },
                {"tw_SprzedazMobilna","0" },
                {"tw_IsFundPromocji","NULL" },
                {"tw_IdFundPromocji","NULL" },
                {"tw_DomyslnaKategoria","NULL" },
                {"tw_Wysokosc","NULL" },
                {"tw_Szerokosc","NULL" },
                {"tw_Glebokosc","NULL" },
                {"tw_StanMaks","NULL" },
                {"tw_Akcyza","0" },
                {"tw_AkcyzaZaznacz","0" },
                {"tw_AkcyzaKwota","NULL" },
                {"tw_ObrotMarza","0" },
                {"vat_sp","23" },
                {"vat_zak","-1" }
            };

        /// <summary>
        /// Values for a new tw_Cena row in the same literal form. dodajTowar treats level 0
        /// (tc_CenaNetto0) as the cost base and measures levels 1 to 10 against it. It overwrites
        /// tc_Id, tc_IdTowar, the gross prices and the profit, markup and margin entries, so
        /// callers normally set only the net prices. Every price entry must be non-null before
        /// dodajTowar runs, because it calls Replace on each one.
        /// </summary>
        public Dictionary<string, string> insertCena = new Dictionary<string, string>()
            {
                { "tc_Id", "NULL" },
                { "tc_IdTowar", "NULL" },
                { "tc_CenaNetto0", "0.00"},
                { "tc_CenaBrutto0", "0.00" },
                { "tc_WalutaId","'PLN'" },
                { "tc_IdWalutaKurs","0" },
                { "tc_WalutaKurs","NULL" },
                { "tc_CenaNettoWaluta","0.00" },
                { "tc_CenaNettoWaluta2","NULL" },
                { "tc_CenaWalutaNarzut","NULL" },
                { "tc_WalutaJedn","''" },
                {"tc_PodstawaKC","0" },
                {"tc_CenaNetto1","0.00" },
                {"tc_CenaNetto2","0.00" },
                {"tc_CenaNetto3","0.00" },
                {"tc_CenaNetto4","0.00" },
                {"tc_CenaNetto5","0.00" },
                {"tc_CenaNetto6","0.00" },
                {"tc_CenaNetto7","0.00" },
                {"tc_CenaNetto8","0.00" },
                {"tc_CenaNetto9","0.00" },
                {"tc_CenaNetto10","0.00" },
                {"tc_CenaBrutto1","0.00" },
                {"tc_CenaBrutto2","0.00" },
                {"tc_CenaBrutto3","0.00" },
                {"tc_CenaBrutto4","0.00" },
                {"tc_CenaBrutto5","0.00" },
                {"tc_CenaBrutto6","0.00" },
                {"tc_CenaBrutto7","0.00" },
                {"tc_CenaBrutto8","0.00" },
                {"tc_CenaBrutto9","0.00" },
                {"tc_CenaBrutto10","0.00" },
                {"tc_Zysk1","NULL" },
                {"tc_Zysk2","NULL" },
                {"tc_Zysk3","NULL" },
                {"tc_Zysk4","NULL" },
                {"tc_Zysk5","NULL" },
                {"tc_Zysk6","NULL" },
                {"tc_Zysk7","NULL" },
                {"tc_Zysk8","NULL" },
                {"tc_Zysk9","NULL" },
                {"tc_Zysk10","NULL" },
                {"tc_Narzut1","NULL" },
                {"tc_Narzut2","NULL" },
                {"tc_Narzut3","NULL" },
                {"tc_Narzut4","NULL" },
                {"tc_Narzut5","NULL" },
                {"tc_Narzut6","NULL" },
                {"tc_Narzut7","NULL" },
                {"tc_Narzut8","NULL" },
                {"tc_Narzut9","NULL" },
                {"tc_Narzut10","NULL" },
                {"tc_Marza1","NULL" },
                {"tc_Marza2","NULL" },
                {"tc_Marza3","NULL" },
                {"tc_Marza4","NULL" },
                {"tc_Marza5","NULL" },
                {"tc_Marza6","NULL" },
                {"tc_Marza7","NULL" },
                {"tc_Marza8","NULL" },
                {"tc_Marza9","NULL" },
                {"tc_Marza10","NULL" },
                {"tc_IdWaluta0","'PLN'" },
                {"tc_IdWaluta1","'PLN'" },
                {"tc_IdWaluta2","'PLN'" },
                {"tc_IdWaluta3","'PLN'" },
                {"tc_IdWaluta4","'PLN'" },
                {"tc_IdWaluta5","'PLN'" },
                {"tc_IdWaluta6","'PLN'" },
                {"tc_IdWaluta7","'PLN'" },
                {"tc_IdWaluta8","'PLN'" },
                {"tc_IdWaluta9","'PLN'" },
                {"tc_IdWaluta10","'PLN'" },
                {"tc_KursWaluty1","NULL" },
                {"tc_KursWaluty2","NULL" },
                {"tc_KursWaluty3","NULL" },
                {"tc_KursWaluty4","NULL" },
                {"tc_KursWaluty5","NULL" },
                {"tc_KursWaluty6","NULL" },
                {"tc_KursWaluty7","NULL" },
                {"tc_KursWaluty8","NULL" },
                {"tc_KursWaluty9","NULL" },
                {"tc_KursWaluty10","NULL" },
                {"tc_DataKursuWaluty","NULL" },
                {"tc_BankKursuWaluty","NULL" }

            };

        /// <summary>
        /// Stock row added with every new product. dodajTowar fills st_TowId, and all quantities
        /// start at 0.00.
        /// </summary>
        public Dictionary<string, string> insertStan = new Dictionary<string, string>()
            {
                { "st_TowId", "NULL" },
                { "st_MagId", "1" },
                { "st_Stan", "0.00" },
                { "st_StanMin", "0.00" },
                { "st_StanRez", "0.00" },
                { "st_StanMax", "0.00" }
            };

        /// <summary>
        /// Column values for update_towaru, with the same keys and order as insertTowar. A null
        /// value means "leave this column unchanged", because only non-null entries reach the SET
        /// list. vat_sp and vat_zak hold rates in percent and are never written. update_towaru
        /// fills tw_IdVatSp and tw_IdVatZak itself and does not clear anything afterwards. Values
        /// therefore stay set for the next call unless the caller resets them.
        /// </summary>
        public Dictionary<string, string> updateTowar = new Dictionary<string, string>()
        {
            {"tw_Id",null},
            {"tw_Zablokowany",null},
            {"tw_Rodzaj",null},
            {"tw_Symbol",null},
            {"tw_Nazwa",null},
            {"tw_Opis",null},
            {"tw_IdVatSp",null},
            {"tw_IdVatZak",null},
            {"tw_JakPrzySp",null},
            {"tw_JednMiary",null},
            {"tw_PKWiU",null},
            {"tw_SWW",null},
            {"tw_IdRabat",null},
            {"tw_IdOpakowanie",null},
            {"tw_PrzezWartosc",null},
            {"tw_IdPodstDostawca",null},
            {"tw_DostSymbol",null},
            {"tw_CzasDostawy",null},
            {"tw_UrzNazwa",null},
            {"tw_PLU",null},
            {"tw_PodstKodKresk",null},
            {"tw_IdTypKodu",null},
            {"tw_CenaOtwarta",null},
            {"tw_WagaEtykiet",null},
            {"tw_KontrolaTW",null},
            {"tw_StanMin",null},
            {"tw_JednStanMin",null},
            {"tw_DniWaznosc",null},
            {"tw_IdGrupa",null},
            {"tw_WWW",null},
            {"tw_SklepInternet",null},
            {"tw_Pole1",null},
            {"tw_Pole2",null},
            {"tw_Pole3",null},
            {"tw_Pole4",null},
            {"tw_Pole5",null},
            {"tw_Pole6",null},
            {"tw_Pole7",null},
            {"tw_Pole8",null},
            {"tw_Uwagi",null},
            {"tw_Logo",null},
            {"tw_Usuniety",null},
            {"tw_Objetosc",null},
            {"tw_Masa",null},
            {"tw_Charakter",null},
            {"tw_JednMiaryZak",null},
            {"tw_JMZakInna",null},
            {"tw_KodTowaru",null},
            {"tw_IdKrajuPochodzenia",null},
            {"tw_IdUJM",null},
            {"tw_JednMiarySprz",null},
            {"tw_JMSprzInna",null},
            {"tw_SerwisAukcyjny",null},
            {"tw_IdProducenta",null},
            {"tw_SprzedazMobilna",null},
            {"tw_IsFundPromocji",null},
            {"tw_IdFundPromocji",null},
            {"tw_DomyslnaKategoria",null},
            {"tw_Wysokosc",null},
            {"tw_Szerokosc",null},
            {"tw_Glebokosc",null},
            {"tw_StanMaks",null},
            {"tw_Akcyza",null},
            {"tw_AkcyzaZaznacz",null},
            {"tw_AkcyzaKwota",null},
            {"tw_ObrotMarza",null},
            {"vat_sp",null },
            {"vat_zak",null }
        };

        /// <summary>
        /// Price columns for update_towaru, where null again means unchanged. Every non-null entry
        /// is written to all tw_Cena rows whose tc_IdTowar matches the product. update_towaru
        /// always leaves tc_CenaNetto0 non-null, loading it from the database when the caller gave
        /// none.
        /// </summary>
        public Dictionary<string, string> updateCena = new Dictionary<string, string>()
        {
            { "tc_Id", null },
            { "tc_IdTowar", null },
            { "tc_CenaNetto0", null},
            { "tc_CenaBrutto0", null },
            { "tc_WalutaId",null },
            { "tc_IdWalutaKurs",null },
            { "tc_WalutaKurs",null },
            { "tc_CenaNettoWaluta",null },
            { "tc_CenaNettoWaluta2",null },
            { "tc_CenaWalutaNarzut",null },
            { "tc_WalutaJedn",null },
            { "tc_PodstawaKC",null },
            { "tc_CenaNetto1",null },
            { "tc_CenaNetto2",null },
            { "tc_CenaNetto3",null },
            { "tc_CenaNetto4",null },
            { "tc_CenaNetto5",null },
            { "tc_CenaNetto6",null },
            { "tc_CenaNetto7",null },
            { "tc_CenaNetto8",null },
            { "tc_CenaNetto9",null },
            { "tc_CenaNetto10",null },
            { "tc_CenaBrutto1",null },
            { "tc_CenaBrutto2",null },
            { "tc_CenaBrutto3",null },
            { "tc_CenaBrutto4",null },
            { "tc_CenaBrutto5",null },
            { "tc_CenaBrutto6",null },
            { "tc_CenaBrutto7",null },
            { "tc_CenaBrutto8",null },
            { "tc_CenaBrutto9",null },
            { "tc_CenaBrutto10",null },
            { "tc_Zysk1",null },
            { "tc_Zysk2",null },
            { "tc_Zysk3",null },
            { "tc_Zysk4",null },
            { "tc_Zysk5",null },
            { "tc_Zysk6",null },
            { "tc_Zysk7",null },
            { "tc_Zysk8",null },
            { "tc_Zysk9",null },
            { "tc_Zysk10",null },
            { "tc_Narzut1",null },
            { "tc_Narzut2",null },
            { "tc_Narzut3",null },
            { "tc_Narzut4",null },
            { "tc_Narzut5",null },
            { "tc_Narzut6",null },
            { "tc_Narzut7",null },
            { "tc_Narzut8",null },
            { "tc_Narzut9",null },
            { "tc_Narzut10",null },
            { "tc_Marza1",null },
            { "tc_Marza2",null },
            { "tc_Marza3",null },
            { "tc_Marza4",null },
            { "tc_Marza5",null },
            { "tc_Marza6",null },
            { "tc_Marza7",null },
            { "tc_Marza8",null },
            { "tc_Marza9",null },
            { "tc_Marza10",null },
            { "tc_IdWaluta0",null },
            { "tc_IdWaluta1",null },
            { "tc_IdWaluta2",null },
            { "tc_IdWaluta3",null },
            { "tc_IdWaluta4",null },
            { "tc_IdWaluta5",null },
            { "tc_IdWaluta6",null },
            { "tc_IdWaluta7",null },
            { "tc_IdWaluta8",null },
            { "tc_IdWaluta9",null },
            { "tc_IdWaluta10",null },
            { "tc_KursWaluty1",null },
            { "tc_KursWaluty2",null },
            { "tc_KursWaluty3",null },
            { "tc_KursWaluty4",null },
            { "tc_KursWaluty5",null },
            { "tc_KursWaluty6",null },
            { "tc_KursWaluty7",null },
            { "tc_KursWaluty8",null },
            { "tc_KursWaluty9",null },
            { "tc_KursWaluty10",null },
            { "tc_DataKursuWaluty",null },
            { "tc_BankKursuWaluty",null }
        };


        /// <summary>
        /// The four setters only store text. Nothing is validated until a connect method
        /// concatenates the values into the connection string.
        /// </summary>
        public void setServer(string serwer)
        {
            this.serwer = serwer;
        }
        public void setPass(string password)
        {
            this.password = password;
        }
        public void setUser(string user)
        {
            this.user = user;
        }
        public void setBaza(string baza)
        {
            this.baza = baza;
        }
        /// <summary>
        /// Builds a SQL-login connection string from the stored fields, opens the shared connection
        /// and reports the result in a message box. On any exception it shows the exception message
        /// and returns false. Call it only while conn is closed: SqlConnection refuses a new
        /// ConnectionString while it is open, and that assignment sits outside the try.
        /// </summary>
        public bool ConnectToSql()
        {
            conn.ConnectionString = "user id=" + user +
                                       "; Password=" + password +
                                       "; Data Source=" + serwer +
                                       "; database=" + baza +
                                       "; connection timeout=30" +
                                       "; Trusted_Connection=no" +
                                       ";MultipleActiveResultSets=True";
            try
            {
                conn.Open();
                MessageBox.Show("Połączono z Subiektem!", "Połączono");
                return true;
            }
            catch(Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
        }
        /// <summary>
        /// Same as ConnectToSql, except that a successful connection shows no message box. Only
        /// failures are reported to the user.
        /// </summary>
        public bool ConnectToSqlPo()
        {
            conn.ConnectionString = "user id=" + user +
                                       "; Password=" + password +
                                       "; Data Source=" + serwer +
                                       "; database=" + baza +
                                       "; connection timeout=30" +
                                       "; Trusted_Connection=no" +
                                       ";MultipleActiveResultSets=True";
            try
            {
                conn.Open();
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Closes the shared connection. dodajTowar and update_towaru reopen it themselves if they
        /// find it closed, but the lookup getters do not.
        /// </summary>
        public void CloseConnection()
        {
            conn.Close();
        }

        /// <summary>
        /// Returns the company name and tax number from the first row of pd__Podmiot, joined by a
        /// newline. An empty table or any exception both lead to null, so callers cannot tell the
        /// two apart.
        /// </summary>
        public string firma()
        {
            try
            {
                SqlDataReader r = null;
                String sqlQuery = "select pd_LicNazwaFirmy, pd_LicNIP from [dbo].[pd__Podmiot]";
                SqlCommand c = new SqlCommand(sqlQuery, conn);
                r = c.ExecuteReader();
                while (r.Read())
                {
                    string firma = r["pd_LicNazwaFirmy"].ToString() + "\n" + r["pd_LicNIP"].ToString();
                    r.Close();
                    return firma;
                }
                r.Close();
            }
            catch (Exception)
            {
            }
            return null;
        }
        /// <summary>
        /// Reads the ten price-level names from the first row of tw_Parametr. List index i holds
        /// twp_NazwaCeny(i+1), so index 0 names price level 1. GetString throws on a database NULL
        /// or a missing row, and any exception returns null instead of a partial list.
        /// </summary>
        public List<string> getNazwyCen()
        {
            List<string> nazwyCen = new List<string>();
            try
            {
                SqlDataReader r = null;
                string sqlQuery = "select twp_NazwaCeny1,"
                    + "twp_NazwaCeny2,"
                    + "twp_NazwaCeny3,"
                    + "twp_NazwaCeny4,"
                    + "twp_NazwaCeny5,"
                    + "twp_NazwaCeny6,"
                    + "twp_NazwaCeny7,"
                    + "twp_NazwaCeny8,"
                    + "twp_NazwaCeny9,"
                    + "twp_NazwaCeny10 from [dbo].[tw_Parametr]";
                SqlCommand c = new SqlCommand(sqlQuery, conn);
                r = c.ExecuteReader();
                r.Read();
                for (int i = 0; i < r.FieldCount; i++)
                {
                    nazwyCen.Add(r.GetString(i));
                }
                r.Close();
            }
            catch (Exception)
            {
                return null;
            }
            return nazwyCen;
        }
        /// <summary>
        /// Adds one product from insertTowar, insertCena and insertStan. It assigns new ids,
        /// resolves the VAT ids, normalizes decimal commas and computes gross prices and the
        /// profit, markup and margin of each level. It then inserts the product, price and stock
        /// rows in one transaction. A duplicate symbol or a SqlException surfaces as a
        /// SystemException carrying the message.
        /// </summary>
        public void dodajTowar()
        {
            // The id, VAT and symbol lookups below all run on conn, so it must be open first.
            if (conn.State == System.Data.ConnectionState.Closed)
            {
                conn.Open();
            }

            //ustalenie id rekordow
            int tw_Id = get_max_twid() + 1;
            // New ids are the current maximum plus one, so an empty table gives id 1. They are
            // read on conn before the transaction starts.
            int tc_Id = get_max_tcid() + 1;
            //przypisanie ich do słowników

            insertTowar["tw_Id"] = tw_Id.ToString();
            // tc_IdTowar links the price row to the new product, just as st_TowId does for the
            // stock row further down.
            insertCena["tc_Id"] = tc_Id.ToString();
            insertCena["tc_IdTowar"] = tw_Id.ToString();

            //vat sprzedaży
            int vatSpId = get_vatId(decimal.Parse(insertTowar["vat_sp"]));

            //vat zakupu
            int vatZakId;
            // The sentinel is compared as text, so only exactly "-1" selects the sale rate. Both
            // rates are parsed with decimal.Parse in the current culture before get_vatId looks up
            // their ids.
            if (insertTowar["vat_zak"].Equals("-1"))
            {
                vatZakId = vatSpId;
            }
            else
            {
                vatZakId = get_vatId(decimal.Parse(insertTowar["vat_zak"]));
            }

            // Only the ids go into real columns. vat_sp and vat_zak keep the percent rates, which
            // the gross-price calculation below still reads.
            insertTowar["tw_IdVatSp"] = vatSpId.ToString();
            insertTowar["tw_IdVatZak"] = vatZakId.ToString();

            // zmiana , na . w cenach
            insertCena["tc_CenaNetto0"] = insertCena["tc_CenaNetto0"].Replace(',', '.');
            // Together with the Netto0 line above, turns decimal commas into dots. The licz_
            // helpers parse with the invariant culture, and Parametr passes the text on unchanged.
            // Without this step, input such as "12,50" would fail to parse.
            insertCena["tc_CenaNetto1"] = insertCena["tc_CenaNetto1"].Replace(',', '.');
            insertCena["tc_CenaNetto2"] = insertCena["tc_CenaNetto2"].Replace(',', '.');
            insertCena["tc_CenaNetto3"] = insertCena["tc_CenaNetto3"].Replace(',', '.');
            insertCena["tc_CenaNetto4"] = insertCena["tc_CenaNetto4"].Replace(',', '.');
            insertCena["tc_CenaNetto5"] = insertCena["tc_CenaNetto5"].Replace(',', '.');
            insertCena["tc_CenaNetto6"] = insertCena["tc_CenaNetto6"].Replace(',', '.');
            insertCena["tc_CenaNetto7"] = insertCena["tc_CenaNetto7"].Replace(',', '.');
            insertCena["tc_CenaNetto8"] = insertCena["tc_CenaNetto8"].Replace(',', '.');
            insertCena["tc_CenaNetto9"] = insertCena["tc_CenaNetto9"].Replace(',', '.');
            insertCena["tc_CenaNetto10"] = insertCena["tc_CenaNetto10"].Replace(',', '.');

            // Gross prices are normalized too, although gross 0 and every level with a non-null
            // net price are recalculated below.
            insertCena["tc_CenaBrutto0"] = insertCena["tc_CenaBrutto0"].Replace(',', '.');
            insertCena["tc_CenaBrutto1"] = insertCena["tc_CenaBrutto1"].Replace(',', '.');
            insertCena["tc_CenaBrutto2"] = insertCena["tc_CenaBrutto2"].Replace(',', '.');
            insertCena["tc_CenaBrutto3"] = insertCena["tc_CenaBrutto3"].Replace(',', '.');
            insertCena["tc_CenaBrutto4"] = insertCena["tc_CenaBrutto4"].Replace(',', '.');
            insertCena["tc_CenaBrutto5"] = insertCena["tc_CenaBrutto5"].Replace(',', '.');
            insertCena["tc_CenaBrutto6"] = insertCena["tc_CenaBrutto6"].Replace(',', '.');
            insertCena["tc_CenaBrutto7"] = insertCena["tc_CenaBrutto7"].Replace(',', '.');
            insertCena["tc_CenaBrutto8"] = insertCena["tc_CenaBrutto8"].Replace(',', '.');
            insertCena["tc_CenaBrutto9"] = insertCena["tc_CenaBrutto9"].Replace(',', '.');
            insertCena["tc_CenaBrutto10"] = insertCena["tc_CenaBrutto10"].Replace(',', '.');

            //obliczenie zysku, marzy itd.
            insertCena["tc_Zysk1"] = licz_zysk(insertCena["tc_CenaNetto0"], insertCena["tc_CenaNetto1"]);
            insertCena["tc_Narzut1"] = licz_narzut(insertCena["tc_CenaNetto0"], insertCena["tc_CenaNetto1"]);
            insertCena["tc_Marza1"] = licz_marze(insertCena["tc_CenaNetto0"], insertCena["tc_CenaNetto1"]);

            // Gross level 0 is net 0 at the purchase rate, or at the sale rate when the sentinel
            // is set. Example: net 100.00 at 23 becomes 100.00 × 0.23 + 100.00 = 123.
            if(insertTowar["vat_zak"].Equals("-1"))
            {
                insertCena["tc_CenaBrutto0"] = licz_cene_brutto(insertCena["tc_CenaNetto0"], insertTowar["vat_sp"]);
            }
            else
            {
                insertCena["tc_CenaBrutto0"] = licz_cene_brutto(insertCena["tc_CenaNetto0"], insertTowar["vat_zak"]);
            }

            // For each level 1 to 10, computes gross at the sale rate and compares the level with
            // net 0. Example: cost 80 and level price 100 give profit 20, markup 25 and margin 20.
            for(int i=1; i<11; i++)
            {
                if(insertCena["tc_CenaNetto"+i.ToString()] != null)
                {
                   insertCena["tc_CenaBrutto" + i.ToString()] = licz_cene_brutto(insertCena["tc_CenaNetto" + i.ToString()], insertTowar["vat_sp"]);
                   insertCena["tc_Zysk" + i.ToString()] = licz_zysk(insertCena["tc_CenaNetto0"], insertCena["tc_CenaNetto" + i.ToString()]);
                   insertCena["tc_Narzut" + i.ToString()] = licz_narzut(insertCena["tc_CenaNetto0"], insertCena["tc_CenaNetto" + i.ToString()]);
                   insertCena["tc_Marza" + i.ToString()] = licz_marze(insertCena["tc_CenaNetto0"], insertCena["tc_CenaNetto" + i.ToString()]);
                }
            }

            // The stock row is linked to the new product id.
            insertStan["st_TowId"] = tw_Id.ToString();

            using SqlConnection cnn = new SqlConnection(conn.ConnectionString);
            // A second connection with the same string keeps the transaction apart from the lookup
            // queries on conn. The using declaration disposes it when the method ends.
            cnn.Open();
            SqlTransaction transaction;

            transaction = cnn.BeginTransaction();

            // The symbol check runs on conn, outside the transaction. A null symbol counts as not
            // existing, so the insert goes ahead.
            if(czySymbolIstnieje(insertTowar["tw_Symbol"]) == false)
            {
                try
                {
                    string zapytanieTowaru = "INSERT INTO [dbo].[tw__Towar] (";

                    // Lists the first Count - 2 columns, leaving out vat_sp and vat_zak. With 68
                    // entries, i runs from 0 to 65. A comma follows each name up to index 64, and
                    // ") " closes the list after index 65.
                    for(short i=0; i<(insertTowar.Count - 2); i++)
                    {
                        zapytanieTowaru += insertTowar.Keys.ElementAt(i);
                        if (i < insertTowar.Count - 3)//vat sprzedaz i vat zakup podane osobno
                        {
                            zapytanieTowaru += ", ";
                        }
                        else
                        {
                            zapytanieTowaru += ") ";
                        }
                    }
                    zapytanieTowaru += " VALUES (";
                    List<SqlParameter> parametryTowaru = new List<SqlParameter>();
                    // Values are taken in the same order as the column names. For each value
                    // Parametr returns either an inline NULL or a new @pN placeholder, adding the
                    // matching parameter to the list. Each parameter carries a string, so SQL
                    // Server converts it to the column's type.
                    for (short i = 0; i < (insertTowar.Count - 2); i++)
                    {
                        zapytanieTowaru += Parametr(parametryTowaru, insertTowar.Values.ElementAt(i));
                        if (i < insertTowar.Count - 3)
                        {
                            zapytanieTowaru += ", ";
                        }
                        else
                        {
                            zapytanieTowaru += ") ";
                        }
                    }

                    // A command on a connection with an open transaction must be given that
                    // transaction, or execution fails.
                    SqlCommand polecenieTowaru = new SqlCommand(zapytanieTowaru, cnn, transaction);
                    polecenieTowaru.Parameters.AddRange(parametryTowaru.ToArray());
                    polecenieTowaru.ExecuteNonQuery();


                    // Every price entry is a real column, so the whole dictionary is written with
                    // no skipped tail.
                    string zapytanieCeny = "INSERT INTO [dbo].[tw_Cena] (";
                    for (short i = 0; i < insertCena.Count; i++)
                    {
                        zapytanieCeny += insertCena.Keys.ElementAt(i);
                        if (i < insertCena.Count - 1)
                        {
                            zapytanieCeny += ", ";
                        }
                        else
                        {
                            zapytanieCeny += ") ";
                        }
                    }
                    zapytanieCeny += " VALUES (";
                    List<SqlParameter> parametryCeny = new List<SqlParameter>();
                    for (short i = 0; i < insertCena.Count; i++)
                    {
                        zapytanieCeny += Parametr(parametryCeny, insertCena.Values.ElementAt(i));
                        if (i < insertCena.Count - 1)
                        {
                            zapytanieCeny += ", ";
                        }
                        else
                        {
                            zapytanieCeny += ") ";
                        }
                    }

                    SqlCommand polecenieCeny = new SqlCommand(zapytanieCeny, cnn, transaction);
                    polecenieCeny.Parameters.AddRange(parametryCeny.ToArray());
                    polecenieCeny.ExecuteNonQuery();

                    // The stock insert follows the same pattern over all entries of insertStan.
                    string zapytanieStanu = "INSERT INTO [dbo].[tw_Stan] (";
                    for (short i = 0; i < insertStan.Count; i++)
                    {
                        zapytanieStanu += insertStan.Keys.ElementAt(i);
                        if (i < insertStan.Count - 1)
                        {
                            zapytanieStanu += ", ";
                        }
                        else
                        {
                            zapytanieStanu += ") ";
                        }
                    }
                    zapytanieStanu += " VALUES (";
                    List<SqlParameter> parametryStanu = new List<SqlParameter>();
                    for (short i = 0; i < insertStan.Count; i++)
                    {
                        zapytanieStanu += Parametr(parametryStanu, insertStan.Values.ElementAt(i));
                        if (i < insertStan.Count - 1)
                        {
                            zapytanieStanu += ", ";
                        }
                        else
                        {
                            zapytanieStanu += ") ";
                        }
                    }
                    SqlCommand polecenieStanu = new SqlCommand(zapytanieStanu, cnn, transaction);
                    polecenieStanu.Parameters.AddRange(parametryStanu.ToArray());
                    polecenieStanu.ExecuteNonQuery();

                    // The commit comes only after all three inserts have succeeded. A SqlException
                    // from any of them rolls all of them back. Any other exception leaves through
                    // the disposal of cnn, without being caught here.
                    transaction.Commit();
                }
                catch(SqlException ex)
                {
                    // Rolls back the partial inserts and rethrows the database message as a
                    // SystemException.
                    transaction.Rollback();
                    cnn.Close();
                    throw new SystemException(ex.Message);
                }
                cnn.Close();
            }
            else
            {
                // The duplicate-symbol branch closes the unused transaction's connection and
                // reports the conflict to the caller.
                cnn.Close();
                throw new SystemException("Towar o takim symbolu jest już w bazie");
            }
        }

        /// <summary>
        /// Updates the product with id tw_Id from the non-null entries of updateTowar and
        /// updateCena. Rates and prices the caller left null are filled from the database where
        /// later steps need them. The product and price updates run in one transaction. A symbol
        /// already used by another product, or a SqlException, surfaces as a SystemException.
        /// </summary>
        public void update_towaru(System.Int32 tw_Id)
        {
            if (conn.State == System.Data.ConnectionState.Closed)
            {
                conn.Open();
            }

            //vat sprzedaży
            int vatSpId;
            // With a new rate, its id is looked up. Otherwise the product's current id is reused.
            // Either way tw_IdVatSp is non-null and is rewritten, so the product UPDATE always has
            // at least the two VAT-id columns.
            if(updateTowar["vat_sp"] != null)
            {
                vatSpId = get_vatId(decimal.Parse(updateTowar["vat_sp"]));
                updateTowar["tw_IdVatSp"] = vatSpId.ToString();
            }
            else
            {
                 vatSpId = get_vatSprzedazyId(tw_Id);
                updateTowar["tw_IdVatSp"] = vatSpId.ToString();
            }

            //vat zakupu
            int vatZakId;
            if (updateTowar["vat_zak"] != null)
            {
                // The purchase VAT id follows the same rule, and later steps use its rate for
                // gross level 0.
                vatZakId = get_vatId(decimal.Parse(updateTowar["vat_zak"]));
                updateTowar["tw_IdVatZak"] = vatZakId.ToString();
            }
            else
            {
                vatZakId = get_vatZakupuId(tw_Id);
                updateTowar["tw_IdVatZak"] = vatZakId.ToString();
            }

            //aktualizacja ceny zakupu
            if (updateCena["tc_CenaNetto0"] != null)
            {
                // With a new cost, gross level 0 is recomputed from the rate of the purchase VAT
                // id. get_stawkaVatPoId returns a decimal whose text may use a comma, which
                // licz_cene_brutto turns back into a dot.
                updateCena["tc_CenaNetto0"] = updateCena["tc_CenaNetto0"].Replace(',', '.');
                updateCena["tc_CenaBrutto0"] = licz_cene_brutto(updateCena["tc_CenaNetto0"], get_stawkaVatPoId(vatZakId).ToString());
                updateCena["tc_CenaBrutto0"] = updateCena["tc_CenaBrutto0"].Replace(',', '.');
            }
            else
            {
                // Without a new cost, the stored one is loaded so the level calculations below
                // have a base. Its culture-formatted text is normalized to a dot, and it is
                // written back unchanged.
                updateCena["tc_CenaNetto0"] = getCenaZakupu(tw_Id);
                updateCena["tc_CenaNetto0"] = updateCena["tc_CenaNetto0"].Replace(',', '.');
            }

            // zmiana , na . w cenach
            if (updateCena["tc_CenaNetto1"] != null)
            {
                // Only net prices the caller supplied are normalized. Null entries stay null and
                // are left out of the UPDATE.
                updateCena["tc_CenaNetto1"] = updateCena["tc_CenaNetto1"].Replace(',', '.');
            }
            if (updateCena["tc_CenaNetto2"] != null)
            {
                updateCena["tc_CenaNetto2"] = updateCena["tc_CenaNetto2"].Replace(',', '.');
            }
            if (updateCena["tc_CenaNetto3"] != null)
            {
                updateCena["tc_CenaNetto3"] = updateCena["tc_CenaNetto3"].Replace(',', '.');
            }
            if (updateCena["tc_CenaNetto4"] != null)
            {
                updateCena["tc_CenaNetto4"] = updateCena["tc_CenaNetto4"].Replace(',', '.');
            }
            if (updateCena["tc_CenaNetto5"] != null)
            {
                updateCena["tc_CenaNetto5"] = updateCena["tc_CenaNetto5"].Replace(',', '.');
            }
            if (updateCena["tc_CenaNetto6"] != null)
            {
                updateCena["tc_CenaNetto6"] = updateCena["tc_CenaNetto6"].Replace(',', '.');
            }
            if (updateCena["tc_CenaNetto7"] != null)
            {
                updateCena["tc_CenaNetto7"] = updateCena["tc_CenaNetto7"].Replace(',', '.');
            }
            if (updateCena["tc_CenaNetto8"] != null)
            {
                updateCena["tc_CenaNetto8"] = updateCena["tc_CenaNetto8"].Replace(',', '.');
            }
            if (updateCena["tc_CenaNetto9"] != null)
            {
                updateCena["tc_CenaNetto9"] = updateCena["tc_CenaNetto9"].Replace(',', '.');
            }
            if (updateCena["tc_CenaNetto10"] != null)
            {
                updateCena["tc_CenaNetto10"] = updateCena["tc_CenaNetto10"].Replace(',', '.');
            }

            // zmiana , na . w cenach
            if (updateCena["tc_CenaBrutto0"] != null)
            {
                // Normalizes supplied gross prices. Levels with a net price are recomputed below
                // anyway.
                updateCena["tc_CenaBrutto0"] = updateCena["tc_CenaBrutto0"].Replace(',', '.');
            }
            if (updateCena["tc_CenaBrutto1"] != null)
            {
                updateCena["tc_CenaBrutto1"] = updateCena["tc_CenaBrutto1"].Replace(',', '.');
            }
            if (updateCena["tc_CenaBrutto2"] != null)
            {
                updateCena["tc_CenaBrutto2"] = updateCena["tc_CenaBrutto2"].Replace(',', '.');
            }
            if (updateCena["tc_CenaBrutto3"] != null)
            {
                updateCena["tc_CenaBrutto3"] = updateCena["tc_CenaBrutto3"].Replace(',', '.');
            }
            if (updateCena["tc_CenaBrutto4"] != null)
            {
                updateCena["tc_CenaBrutto4"] = updateCena["tc_CenaBrutto4"].Replace(',', '.');
            }
            if (updateCena["tc_CenaBrutto5"] != null)
            {
                updateCena["tc_CenaBrutto5"] = updateCena["tc_CenaBrutto5"].Replace(',', '.');
            }
            if (updateCena["tc_CenaBrutto6"] != null)
            {
                updateCena["tc_CenaBrutto6"] = updateCena["tc_CenaBrutto6"].Replace(',', '.');
            }
            if (updateCena["tc_CenaBrutto7"] != null)
            {
                updateCena["tc_CenaBrutto7"] = updateCena["tc_CenaBrutto7"].Replace(',', '.');
            }
            if (updateCena["tc_CenaBrutto8"] != null)
            {
                updateCena["tc_CenaBrutto8"] = updateCena["tc_CenaBrutto8"].Replace(',', '.');
            }
            if (updateCena["tc_CenaBrutto9"] != null)
            {
                updateCena["tc_CenaBrutto9"] = updateCena["tc_CenaBrutto9"].Replace(',', '.');
            }
            if (updateCena["tc_CenaBrutto10"] != null)
            {
                updateCena["tc_CenaBrutto10"] = updateCena["tc_CenaBrutto10"].Replace(',', '.');
            }

            // For each level with a new net price, computes gross at the sale rate and compares
            // the level with net 0. The rate is queried again on every pass. Levels without a net
            // price keep their stored gross, profit, markup and margin.
            for (int i = 1; i < 11; i++)
            {
                if (updateCena["tc_CenaNetto" + i.ToString()] != null)
                {
                    updateCena["tc_CenaBrutto" + i.ToString()] = licz_cene_brutto(updateCena["tc_CenaNetto" + i.ToString()], get_stawkaVatPoId(vatSpId).ToString());
                    updateCena["tc_Zysk" + i.ToString()] = licz_zysk(updateCena["tc_CenaNetto0"], updateCena["tc_CenaNetto" + i.ToString()]);
                    updateCena["tc_Narzut" + i.ToString()] = licz_narzut(updateCena["tc_CenaNetto0"], updateCena["tc_CenaNetto" + i.ToString()]);
                    updateCena["tc_Marza" + i.ToString()] = licz_marze(updateCena["tc_CenaNetto0"], updateCena["tc_CenaNetto" + i.ToString()]);
                }
            }

            using SqlConnection cnn = new SqlConnection(conn.ConnectionString);
            // Separate connection for the transaction, as in dodajTowar, while the symbol check
            // below still runs on conn.
            cnn.Open();
            SqlTransaction transaction;

            transaction = cnn.BeginTransaction();

            // The update is refused when the symbol exists on a product other than tw_Id.
            // znajdzPoSymbolu also throws when several products share the symbol, so the update
            // stops in that case too.
            if (czySymbolIstnieje(updateTowar["tw_Symbol"]) == true && znajdzPoSymbolu(updateTowar["tw_Symbol"]) != tw_Id)
            {
                cnn.Close();
                throw new SystemException("Towar o takim symbolu jest już w bazie");
            }
            try
            {
                // Builds "col = value, " for each non-null entry among the first Count - 2, so
                // vat_sp and vat_zak are never written.
                string zapytanieTowaru = "UPDATE [dbo].[tw__Towar] "
                              + "SET ";
                List<SqlParameter> parametryTowaru = new List<SqlParameter>();
                short changes = 0;
                for (short i = 0; i < updateTowar.Count - 2; i++)
                {
                    if(updateTowar.Values.ElementAt(i) != null)
                    {
                        zapytanieTowaru += updateTowar.Keys.ElementAt(i);
                        zapytanieTowaru += " = ";
                        zapytanieTowaru += Parametr(parametryTowaru, updateTowar.Values.ElementAt(i));
                        zapytanieTowaru += ", ";
                        changes++;
                    }
                }
                //rozpatrzenie przypadku, gdy nie wprowadzono żadnych zmian
                if (changes > 0)
                {
                    // Drops the trailing ", ", for example "SET tw_Nazwa = @p0, " becomes "SET
                    // tw_Nazwa = @p0". tw_Id is an int, so it is inlined as a number.
                    zapytanieTowaru = zapytanieTowaru.Remove(zapytanieTowaru.Length - 2);//usuniecie spacji i przecinka na koncu
                    zapytanieTowaru += " WHERE tw_Id = " + tw_Id.ToString();
                    SqlCommand command = new SqlCommand(zapytanieTowaru, cnn, transaction);
                    command.Parameters.AddRange(parametryTowaru.ToArray());
                    command.ExecuteNonQuery();
                }

                string zapytanieCeny = "UPDATE [dbo].[tw_Cena] "
                                +" SET ";
                List<SqlParameter> parametryCeny = new List<SqlParameter>();
                changes = 0;
                for (short i = 0; i < updateCena.Count; i++)
                {
                    if(updateCena.Values.ElementAt(i) != null)
                    {
                        zapytanieCeny += updateCena.Keys.ElementAt(i);
                        zapytanieCeny += " = ";
                        zapytanieCeny += Parametr(parametryCeny, updateCena.Values.ElementAt(i));
                        zapytanieCeny += ", ";
                        changes++;
                    }
                }
                //rozpatrzenie przypadku, gdy nie wprowadzono żadnych zmian
                if (changes > 0)
                {
                    zapytanieCeny = zapytanieCeny.Remove(zapytanieCeny.Length - 2);//usuniecie spacji i przecinka na koncu
                    // Every price row of the product is updated with the same values.
                    zapytanieCeny += " WHERE tc_IdTowar = " + tw_Id.ToString();
                    SqlCommand command = new SqlCommand(zapytanieCeny, cnn, transaction);
                    command.Parameters.AddRange(parametryCeny.ToArray());
                    command.ExecuteNonQuery();
                }
                // Both updates become visible together. A SqlException in either one rolls both
                // back.
                transaction.Commit();
            }
            catch(SqlException ex)
            {
                transaction.Rollback();
                cnn.Close();
                throw new SystemException(ex.Message);
            }
            cnn.Close();
            
        }

        //dodatkowe

        private int get_max_twid()
        {
            // Returns MAX(tw_Id), or 0 for an empty table. An aggregate with no GROUP BY yields
            // exactly one row, so the loop body runs once. Any error is replaced by a generic
            // SystemException.
            try
            {
                SqlDataReader r = null;
                String sqlQuery = "select max(tw_Id) as \"max\" from [dbo].[tw__Towar]";
                SqlCommand c = new SqlCommand(sqlQuery, conn);
                r = c.ExecuteReader();
                while (r.Read())
                {
                    int max = r["max"] == DBNull.Value ? 0 : (int)r["max"];
                    r.Close();
                    return max;
                }
            }
            catch (Exception)
            {
                throw new SystemException("Błąd podczas ustalania identyfikatora nowego towaru.");
            }
            return -1;
        }

        /// <summary>
        /// Returns the percentage stored for a VAT id. update_towaru calls it for both purchase and
        /// sale ids. A missing row makes the column read throw, which becomes a SystemException.
        /// </summary>
        private decimal get_stawkaVatPoId(int idVat)
        {
            try
            {
                decimal stawka = decimal.MinusOne;
                string sqlQuery = "SELECT vat_Stawka FROM [dbo].[sl_StawkaVAT] WHERE vat_Id = " + idVat.ToString();
                SqlCommand c = new SqlCommand(sqlQuery, conn);
                SqlDataReader r = c.ExecuteReader();
                r.Read();
                stawka = (decimal)r["vat_Stawka"];
                r.Close();
                return stawka;
            }
            catch (Exception)
            {
                throw new SystemException("Błąd podczas znajdowania stawki VAT zakupu dla tego towaru.");
            }
            
        }

        /// <summary>
        /// Finds the id of the first VAT entry whose rate equals stawka. The rate is formatted in
        /// the current culture and any comma becomes a dot to form a SQL number, so 8.5 gives WHERE
        /// vat_Stawka = 8.5. A rate that has no row, and any error, both throw the same "not found"
        /// SystemException.
        /// </summary>
        private int get_vatId(decimal stawka)
        {
            try
            {
                SqlDataReader r = null;
                string stawka_str = stawka.ToString();
                stawka_str = stawka_str.Replace(',', '.');
                String sqlQuery = "SELECT vat_Id FROM [dbo].[sl_StawkaVAT] WHERE vat_Stawka = " + stawka_str;
                SqlCommand c = new SqlCommand(sqlQuery, conn);
                r = c.ExecuteReader();
                while (r.Read())
                {
                    int vat_Id = (int)r["vat_Id"];
                    r.Close();
                    return vat_Id;
                }
                r.Close();
            }
            catch (Exception)
            {
                throw new SystemException("Nie znaleziono stawki VAT. Należy najpierw dodać taką do systemu Subiekta.");
            }
            throw new SystemException("Nie znaleziono stawki VAT. Należy najpierw dodać taką do systemu Subiekta.");
        }

        /// <summary>
        /// Reads the product's current sale VAT id. A missing product or a NULL column fails the
        /// int cast and becomes a SystemException.
        /// </summary>
        private int get_vatSprzedazyId(int tw_Id)
        {
            try
            {
                string sqlQuery = "SELECT tw_IdVatSp FROM [dbo].[tw__Towar] WHERE tw_Id = " + tw_Id.ToString();
                SqlCommand c = new SqlCommand(sqlQuery, conn);
                SqlDataReader r = c.ExecuteReader();
                r.Read();
                int vatId = (int)r["tw_IdVatSp"];
                r.Close();
                return vatId;
            }
            catch (Exception)
            {
                throw new SystemException("Nie znaleziono stawki VAT dla tego towaru.");
            }
        }

        /// <summary>
        /// Reads the product's current purchase VAT id, with the same failure behaviour as the sale
        /// lookup.
        /// </summary>
        private int get_vatZakupuId(int tw_Id)
        {
            try
            {
                String sqlQuery = "SELECT tw_IdVatZak FROM [dbo].[tw__Towar] WHERE tw_Id = " + tw_Id.ToString();
                SqlCommand c = new SqlCommand(sqlQuery, conn);
                SqlDataReader r = c.ExecuteReader();
                r.Read();
                int vatId = (int)r["tw_IdVatZak"];
                r.Close();
                return vatId;
            }
            catch (Exception)
            {
                throw new SystemException("Nie znaleziono stawki VAT dla tego towaru.");
            }
        }

        /// <summary>
        /// Returns MAX(tc_Id) from tw_Cena, or 0 for an empty table, following the same pattern as
        /// get_max_twid.
        /// </summary>
        private int get_max_tcid()
        {
            try
            {
                SqlDataReader r = null;
                String sqlQuery = "select max(tc_Id) as \"max\" from [dbo].[tw_Cena]";
                SqlCommand c = new SqlCommand(sqlQuery, conn);
                r = c.ExecuteReader();
                while (r.Read())
                {
                    int max = r["max"] == DBNull.Value ? 0 : (int)r["max"];
                    r.Close();
                    return max;
                }
            }
            catch (Exception)
            {
                throw new SystemException("Błąd podczas ustalania identyfikatora nowego wpisu ceny.");
            }
            return -1;
        }

        /// <summary>
        /// Reports whether any product has exactly this symbol. The value goes through Parametr, so
        /// the literal form "'ABC'" from the dictionaries is matched as ABC. A symbol of NULL (any
        /// case) becomes "= NULL", which matches no row, so the method returns false. Errors become
        /// a generic SystemException.
        /// </summary>
        private Boolean czySymbolIstnieje(String symbol)
        {
            if(symbol == null)
            {
                return false;
            }
            try
            {
                List<SqlParameter> p = new List<SqlParameter>();
                String sqlQuery = "select tw_Symbol from [dbo].[tw__Towar] where tw_Symbol = " + Parametr(p, symbol);
                SqlCommand c = new SqlCommand(sqlQuery, conn);
                c.Parameters.AddRange(p.ToArray());
                SqlDataReader r = c.ExecuteReader();
                r.Read();
                bool istnieje = r.HasRows;
                r.Close();
                return istnieje;
            }
            catch (Exception)
            {
                throw new SystemException("Błąd bazy danych");
            }
        }
        
        /// <summary>
        /// Profit is the sale price minus the cost, as dot-decimal text. For example, cost "80" and
        /// price "100" give "20". Both arguments must be non-null numbers, or the method throws.
        /// </summary>
        private String licz_zysk(String cena_z, String cena_s)
        {
            cena_z = cena_z.Replace(',', '.');
            cena_s = cena_s.Replace(',', '.');

            decimal db_cena_zak = decimal.Parse(cena_z, System.Globalization.CultureInfo.InvariantCulture);
            decimal db_cena_sp = decimal.Parse(cena_s, System.Globalization.CultureInfo.InvariantCulture);

            String zysk = (db_cena_sp - db_cena_zak).ToString();
            zysk = zysk.Replace(',', '.');

            return zysk;
        }

        /// <summary>
        /// Markup is (price / cost − 1) × 100. For example, 80 and 100 give (1.25 − 1) × 100 = 25.
        /// When either price is zero it returns "null", which Parametr writes as SQL NULL, and this
        /// also avoids dividing by zero.
        /// </summary>
        private String licz_narzut(String cena_z, String cena_s)
        {
            

            if ((Double.Parse(cena_z, System.Globalization.CultureInfo.InvariantCulture) == 0.00) || (Double.Parse(cena_s, System.Globalization.CultureInfo.InvariantCulture) == 0.00))
            {
                return "null";
            }

            cena_z = cena_z.Replace(',', '.');
            cena_s = cena_s.Replace(',', '.');

            decimal db_cena_zak = decimal.Parse(cena_z, System.Globalization.CultureInfo.InvariantCulture);
            decimal db_cena_sp = decimal.Parse(cena_s, System.Globalization.CultureInfo.InvariantCulture);

            String narzut = (((db_cena_sp / db_cena_zak) - 1.00m) * 100).ToString();
            narzut = narzut.Replace(',', '.');

            return narzut;
        }

        /// <summary>
        /// Margin is (price − cost) / price × 100. For example, 80 and 100 give 20. A zero price
        /// returns "-100.00" before any division can happen, and a zero cost returns "100.00".
        /// </summary>
        private String licz_marze(String cena_z, String cena_s)
        {
            if((Double.Parse(cena_s, System.Globalization.CultureInfo.InvariantCulture) == 0.00))
            {
                return "-100.00";
            }
            if ((Double.Parse(cena_z, System.Globalization.CultureInfo.InvariantCulture)) == 0.00)
            {
                return "100.00";
            }

            cena_z = cena_z.Replace(',', '.');
            cena_s = cena_s.Replace(',', '.');

            decimal db_cena_zak = decimal.Parse(cena_z, System.Globalization.CultureInfo.InvariantCulture);
            decimal db_cena_sp = decimal.Parse(cena_s, System.Globalization.CultureInfo.InvariantCulture);

            String marza = (((db_cena_sp - db_cena_zak)/db_cena_sp)*100).ToString();
            marza = marza.Replace(',', '.');

            return marza;
        }

        /// <summary>
        /// Gross is net × (rate / 100) + net. For example, 100 at 23 gives 123. Decimal keeps the
        /// scale of its inputs, so the result may carry trailing zeros.
        /// </summary>
        private String licz_cene_brutto(String cena, String vat)
        {
            cena = cena.Replace(',', '.');
            vat = vat.Replace(',', '.');

            decimal db_cena = decimal.Parse(cena, System.Globalization.CultureInfo.InvariantCulture);
            decimal db_vat = decimal.Parse(vat, System.Globalization.CultureInfo.InvariantCulture);

            String cena_brutto = (db_cena * (db_vat / 100) + db_cena).ToString();

            cena_brutto = cena_brutto.Replace(',', '.');

            return cena_brutto;
        }

        /// <summary>
        /// Returns the tw_Id of the single product with this symbol. A count query runs first and
        /// throws when no product or more than one product matches. Only after that does a second
        /// query read the id. The catch rewraps the exception but keeps its message.
        /// </summary>
        public int znajdzPoSymbolu(String symbol)
        {
            //zwraca tw_Id
            try
            {
                SqlDataReader r = null;
                List<SqlParameter> p = new List<SqlParameter>();
                string sqlQuery = "SELECT COUNT(tw_Id) AS 'SUMA' FROM [dbo].[tw__Towar] WHERE tw_Symbol =" + Parametr(p, symbol) + ";";
                SqlCommand c = new SqlCommand(sqlQuery, conn);
                c.Parameters.AddRange(p.ToArray());
                r = c.ExecuteReader();
                r.Read();

                if(int.Parse(r["SUMA"].ToString())>1)
                    {
                    r.Close();
                    throw new SystemException("Istnieje kilka towarów o takim samym symbolu");
                }
                else if (int.Parse(r["SUMA"].ToString()) == 0)
                {
                    r.Close();
                    throw new SystemException("Nie ma towaru o takim symbolu");
                }
                r.Close();
                p.Clear();
                sqlQuery = "SELECT tw_Id FROM [dbo].[tw__Towar] WHERE tw_Symbol = " + Parametr(p, symbol) + ";";
                SqlCommand c2 = new SqlCommand(sqlQuery, conn);
                c2.Parameters.AddRange(p.ToArray());
                r = c2.ExecuteReader();
                r.Read();
                int ret = int.Parse(r["tw_Id"].ToString());
                r.Close();
                return ret;
            }
            catch (Exception e)
            {
                throw new SystemException(e.Message);
            }
        }
        /// <summary>
        /// Same two-step lookup by tw_DostSymbol, with messages that name the supplier symbol.
        /// </summary>
        public int znajdzPoSymboluDostawcy(String symbolDostawcy)
        {
            //zwraca tw_Id
            try
            {

                SqlDataReader r = null;
                List<SqlParameter> p = new List<SqlParameter>();
                string sqlQuery = "SELECT COUNT(tw_Id) AS 'SUMA' FROM [dbo].[tw__Towar] WHERE tw_DostSymbol =" + Parametr(p, symbolDostawcy) + ";";
                SqlCommand c = new SqlCommand(sqlQuery, conn);
                c.Parameters.AddRange(p.ToArray());
                r = c.ExecuteReader();
                r.Read();

                if (int.Parse(r["SUMA"].ToString()) > 1)
                {
                    r.Close();
                    throw new SystemException("Istnieje kilka towarów o takim samym symbolu dostawcy");
                }
                else if (int.Parse(r["SUMA"].ToString()) == 0)
                {
                    r.Close();
                    throw new SystemException("Nie ma towaru o takim symbolu dostawcy");
                }
                r.Dispose();
                p.Clear();
                sqlQuery = "SELECT tw_Id FROM [dbo].[tw__Towar] WHERE tw_DostSymbol = " + Parametr(p, symbolDostawcy) + ";";
                SqlCommand c2 = new SqlCommand(sqlQuery, conn);
                c2.Parameters.AddRange(p.ToArray());
                r = c2.ExecuteReader();
                r.Read();
                int ret = int.Parse(r["tw_Id"].ToString());
                r.Close();
                return ret;
            }
            catch (Exception e)
            {
                throw new SystemException(e.Message);
            }
        }
        /// <summary>
        /// Same two-step lookup by tw_Nazwa. The catch replaces every message, including the count
        /// messages, with one generic message, so callers cannot tell "none" from "several".
        /// </summary>
        public int znajdzPoNazwie(String nazwa)
        {
            //zwraca tw_Id
            try
            {
                SqlDataReader r = null;
                List<SqlParameter> p = new List<SqlParameter>();
                string sqlQuery = "SELECT COUNT(tw_Id) AS 'SUMA' FROM [dbo].[tw__Towar] WHERE tw_Nazwa =" + Parametr(p, nazwa) + ";";
                SqlCommand c = new SqlCommand(sqlQuery, conn);
                c.Parameters.AddRange(p.ToArray());
                r = c.ExecuteReader();
                r.Read();

                if (int.Parse(r["SUMA"].ToString()) > 1)
                {
                    r.Close();
                    throw new SystemException("Istnieje kilka towarów o takiej samej nazwie");
                }
                else if (int.Parse(r["SUMA"].ToString()) == 0)
                {
                    r.Close();
                    throw new SystemException("Nie ma towaru o takiej nazwie");
                }
                r.Dispose();
                p.Clear();
                sqlQuery = "SELECT tw_Id FROM [dbo].[tw__Towar] WHERE tw_Nazwa = " + Parametr(p, nazwa) + ";";
                SqlCommand c2 = new SqlCommand(sqlQuery, conn);
                c2.Parameters.AddRange(p.ToArray());
                r = c2.ExecuteReader();
                r.Read();
                int ret = int.Parse(r["tw_Id"].ToString());
                r.Close();
                return ret;
            }
            catch (Exception)
            {
                throw new SystemException("Błąd podczas znajdowania nazwy towaru");
            }
        }

        // wartość ze słownika w zapisie SQL (NULL, 'tekst' albo liczba) trafia do zapytania jako parametr; NULL zostaje w tekście
        private static string Parametr(List<SqlParameter> parametry, string wartosc)
        {
            // Both C# null and the text NULL in any case are written inline. This also covers the
            // "null" that licz_narzut returns.
            if (wartosc == null || wartosc.Equals("NULL", StringComparison.OrdinalIgnoreCase))
                return "NULL";
            // Strips the outer quotes and undoes SQL quote doubling, so 'O''Brien' becomes
            // O'Brien. A lone "'" is shorter than two characters and passes through unchanged.
            if (wartosc.Length > 1 && wartosc.StartsWith("'") && wartosc.EndsWith("'"))
                wartosc = wartosc.Substring(1, wartosc.Length - 2).Replace("''", "'");
            // Placeholders are numbered by the list size, @p0, @p1 and so on, so each command
            // needs its own list.
            parametry.Add(new SqlParameter("@p" + parametry.Count, wartosc));
            return "@p" + (parametry.Count - 1);
        }

        /// <summary>
        /// Returns the product name, or "(brak nazwy)" when the row is missing or any error occurs.
        /// </summary>
        public String getNazwaTowaru(int tw_Id)
        {
            try
            {
                String sqlQuery = "SELECT tw_Nazwa FROM [dbo].[tw__Towar] WHERE tw_Id =" + tw_Id.ToString() +";";
                SqlCommand c = new SqlCommand(sqlQuery, conn);
                SqlDataReader r = c.ExecuteReader();
                r.Read();
                string nazwa = r["tw_Nazwa"].ToString();
                r.Close();
                return nazwa;
            }
            catch (Exception )
            {
                return "(brak nazwy)";
            }
        }

        /// <summary>
        /// Returns net level 0 of the product's first price row, formatted in the current culture,
        /// which update_towaru then normalizes to a dot. A missing row becomes a SystemException.
        /// </summary>
        public String getCenaZakupu(int tw_Id)
        {
            try
            {
                String sqlQuery = "SELECT tc_CenaNetto0 FROM [dbo].[tw_Cena] WHERE tc_IdTowar =" + tw_Id.ToString()+";";
                SqlCommand c = new SqlCommand(sqlQuery, conn);
                SqlDataReader r = c.ExecuteReader();
                r.Read();
                string cena = r["tc_CenaNetto0"].ToString();
                r.Close();
                return cena;
            }
            catch (Exception)
            {
                throw new SystemException("Błąd podczas znajdowania ceny zakupu dla tego towaru.");
            }
        }

    }
}
