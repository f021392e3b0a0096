/*
 * Describes a combo box entry whose displayed text and identity are its Nazwa, with two flags
 * carried alongside.
 */
namespace Subiekt_excel_import
{
    public class ComboBoxItemData
    {
        public string Nazwa { get; set; }
        public bool DlaAllIn { get; set; }
        public bool JestMulti { get; set; }

        public ComboBoxItemData(string nazwa, bool dlaAllIn = false, bool jestMulti = false)
        {
            Nazwa = nazwa;
            DlaAllIn = dlaAllIn;
            JestMulti = jestMulti;
        }

        public override string ToString()
        {
            return Nazwa;
        }

        /// <summary>
        /// Equality compares Nazwa only, so entries differing just in DlaAllIn or JestMulti count
        /// as equal; GetHashCode matches this.
        /// </summary>
        public override bool Equals(object obj)
        {
            ComboBoxItemData p = obj as ComboBoxItemData;
            return p != null && Nazwa == p.Nazwa;
        }

        public override int GetHashCode()
        {
            return Nazwa?.GetHashCode() ?? 0;
        }
    }
}
