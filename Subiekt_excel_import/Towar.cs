/*
 * Holds one product's data in public fields: prices, identifiers, VAT rates and up to eight
 * features, filled through ustawTowar and dodajCeche.
 */
using System.Data.Common;
using System.Data.SqlClient;

namespace Subiekt_excel_import
{
    public class Towar
    {
        public decimal CenaNettoZakupu = 0.00M;
        public decimal CenaNetto1 = 0.00M;
        public decimal CenaNetto2 = 0.00M;
        public decimal CenaNetto3 = 0.00M;
        public string Symbol;
        public string Nazwa;
        public string Opis;
        public int RodzajId;
        public string JednostkaMiary;
        public int DostawcaId;
        public string GrupaNazwa;
        public int GrupaId;
        public int ProducentId;
        public string SymbolDostawcy;
        public string[] Cechy = new string[8];
        public string Uwagi;
        public string Aktywny;
        public decimal StawkaVatSprzedazy;
        public decimal StawkaVatZakupu;
        public SqlConnection conn;
        private int liczbaCech;

        /// <summary>
        /// Sets both sale and purchase VAT to the same given rate.
        /// </summary>
        public void ustawTowar(string symbol, string nazwa, int rodzaj, string jm, decimal vat)
        {
            Symbol = symbol;
            Nazwa = nazwa;
            RodzajId = rodzaj;
            JednostkaMiary = jm;
            StawkaVatSprzedazy = vat;
            StawkaVatZakupu = vat;
        }

        /// <summary>
        /// Stores features in call order up to eight; later calls still bump liczbaCech but are
        /// dropped, so a ninth call leaves Cechy unchanged and the count at 9.
        /// </summary>
        public void dodajCeche(string cecha)
        {
            if (liczbaCech < 8)
            {
                this.Cechy[liczbaCech] = cecha;
            }

            liczbaCech++;
        }
    }
}
