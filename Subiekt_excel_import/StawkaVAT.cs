/*
 * Holds one VAT rate: ID, name, numeric rate and symbol. The parameterless constructor fills in a
 * 23% rate and leaves ID at 0, while the other constructor sets all four fields as given.
 */
namespace Subiekt_excel_import
{
    public class StawkaVAT
    {
        public int ID { get; set; }
        public string Nazwa { get; set; }
        public decimal Stawka { get; set; }
        public string Symbol { get; set; }

        public StawkaVAT()
        {
                // wartości domyślne
                this.Nazwa = "Podstawowy podatek VAT 23%";
                this.Stawka = 23;
                this.Symbol = "23";

        }
        public StawkaVAT(int ID, string Nazwa, decimal Stawka, string Symbol)
        {
            this.ID = ID;
            this.Nazwa = Nazwa;
            this.Stawka = Stawka;
            this.Symbol = Symbol;
        }
    }
}
