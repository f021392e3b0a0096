/*
 * Id-and-Nazwa pair whose ToString yields Nazwa, so any string conversion of an instance shows the
 * name.
 */
namespace Subiekt_excel_import.ObiektySGT
{
    /// <summary>
    /// Kategoria dokumentu.
    /// </summary>
    public class KategoriaDokumentu
    {
        public int Id { get; set; }
        public string Nazwa { get; set; }

        public override string ToString() => Nazwa;
    }
}
