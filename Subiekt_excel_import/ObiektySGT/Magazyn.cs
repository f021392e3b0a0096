/*
 * Pairs a symbol with an id, both set by the constructor and still writable afterwards.
 */
namespace Subiekt_excel_import.ObiektySGT
{
    public class Magazyn
    {
        public string symbol { get; set; }
        public int id { get; set; }

        public Magazyn(string symbol, int id)
        {
            this.symbol = symbol;
            this.id = id;
        }


    }


}
