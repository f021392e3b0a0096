namespace Subiekt_excel_import
{
    /// <summary>Wynik importu jednego wiersza pliku - trafia do raportu (CheckListForm).</summary>
    public class WiadomoscDoBG
    {
        public bool typ;
        public string nazwaTw;
        public string symbol;
        public string wiadomosc;
        public bool sukces;
        public int nr;
        public int suma;
        public string analizaOstatniaDostawa;
        public string cenaZPliku;
        public string cenaOstatnia;
        public string analizaMinDostawa;
        public string analizaMaxDostawa;
        public string analizaKartotekowa;
    }

    /// <summary>Pozycja towaru i pozycja jego kaucji (numery pozycji dokumentu od 1) do odliczenia po dodaniu wszystkich towarów.</summary>
    public class KaucjaDoOdliczeniaDane
    {
        /// <summary>
        /// Keep both values 1-based as documented. A 0-based list index here would point at the
        /// neighbouring document line.
        /// </summary>
        public int PozycjaIdx { get; set; }
        public int PozKaucjaIdx { get; set; }
    }
}
