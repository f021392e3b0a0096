/*
 * Plain holder pairing a Nazwa with the IdGrupy and NazwaGrupy it belongs to.
 */
namespace Subiekt_excel_import.ObiektySGT
{
    public class FlagaWlasna
    {
        public string Nazwa { get; set; }
        public int IdGrupy { get; set; }
        public string NazwaGrupy { get; set; }
    }
}
