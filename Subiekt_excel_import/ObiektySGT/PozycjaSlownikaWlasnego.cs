namespace Subiekt_excel_import.ObiektySGT
{
    /// <summary>
    /// Pozycja słownika pola własnego.
    /// </summary>
    public class PozycjaSlownikaWlasnego
    {
        public int Id { get; set; }
        /// <summary>
        /// This is the id of the dictionary that this entry belongs to.
        /// </summary>
        public int SlownikId { get; set; }
        public string Nazwa { get; set; }
    }
}
