/*
 * Pairs an InsERT.Towar with a message for a report entry. The one-argument constructor sets an
 * empty message, and both values are read back only through the two getters.
 */
namespace Subiekt_excel_import
{
    class PozycjaRaportu
    {
        private InsERT.Towar towar;
        private string wiadomosc;

        public PozycjaRaportu(InsERT.Towar towar)
        {
            this.towar = towar;
            this.wiadomosc = "";
        }

        public PozycjaRaportu(InsERT.Towar towar, string wiadomosc)
        {
            this.towar = towar;
            this.wiadomosc = wiadomosc;
        }

        public InsERT.Towar getTowar()
        {
            return this.towar;
        }

        public string getWiadomosc()
        {
            return this.wiadomosc;
        }
    }
}
