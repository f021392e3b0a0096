/*
 * Plain holder for an Id, a Symbol and a Nazwa.
 */
namespace Subiekt_excel_import.ObiektySGT
{
    public class Waluta
    {
        public int Id { get; set; }
        public string Symbol { get; set; }
        public string Nazwa { get; set; }
    }
}
