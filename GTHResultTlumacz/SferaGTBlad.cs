/*
 * Holds one error entry: a numeric code, a description and a name, with the code also available as
 * fixed-width hex text.
 */
namespace GTHResultTlumacz
{
    public class SferaGTBlad
    {
        public uint Kod { get; }
        public string Opis { get; }
        public string Nazwa { get; }

        public SferaGTBlad(uint kod, string opis, string nazwa)
        {
            Kod = kod;
            Opis = opis;
            Nazwa = nazwa;
        }

        /// <summary>
        /// Always eight uppercase digits with leading zeros, e.g. code 5 gives "0x00000005".
        /// </summary>
        public string KodHex => "0x" + Kod.ToString("X8");
    }
}
