namespace Subiekt_excel_import
{
    public class AnalizaCenDane
    {
        public int PozycjaIdx { get; set; } // pozycja dostawy
        public WiadomoscDoBG WdBg { get; set; } // wiadomość do SELDELOR
        /// <summary>
        /// Nullable, so an absent delivery price stays distinct from a zero price.
        /// </summary>
        public decimal? CenaOstatniejDostawy { get; set; }
        public decimal? CenaMinimalnaZDostaw { get; set; }
        public decimal? CenaMaksymalnaZDostaw { get; set; }
        /// <summary>
        /// Not nullable: reads 0 when never set.
        /// </summary>
        public decimal CenaKartotekowa { get; set; }
        public int RowIdx { get; set; } // idx wiersza arkusza z dostawami
    }
}
