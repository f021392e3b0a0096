/*
 * Turns exceptions and error messages into readable Polish messages. ZnajdzBlad(Exception) walks
 * the inner-exception chain looking for a COMException whose code OpiszKod recognises, and
 * otherwise falls back to the string overload. That overload first matches known RPC and
 * access-denied phrases, then pulls the first hex code out of the text. OpiszKod handles three
 * fixed codes, then looks the code up in SferaGTBledy and returns null when it is unknown, so
 * callers can try other routes.
 */
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace GTHResultTlumacz
{
    public static class SferaGTTlumaczBledow
    {
        /// <summary>
        /// Takes the first "0x" followed by exactly eight hex digits.
        /// </summary>
        private static readonly Regex wzorzecKodu = new Regex(@"0x[0-9A-Fa-f]{8}", RegexOptions.Compiled);
        private static readonly Regex wzorzecParametru = new Regex(@"%\d", RegexOptions.Compiled);

        private const uint RPC_NIEDOSTEPNY = 0x800706BAu;
        private const uint ODMOWA_DOSTEPU = 0x80070005u;
        private const uint KLASA_NIEZAREJESTROWANA = 0x80040154u;

        public static string ZnajdzBlad(Exception ex, string produkt = "Subiekt")
        {
            if (ex == null) return "";

            // Goes from the outermost exception inward; the first recognised code wins, and
            // unrecognised COM codes do not stop the search.
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                if (e is COMException comEx)
                {
                    // ErrorCode is signed, so the cast turns -2147481926 into 0x800706BA.
                    string opis = OpiszKod((uint)comEx.ErrorCode, produkt);
                    if (opis != null) return opis;
                }
            }

            return ZnajdzBlad(ex.Message, produkt);
        }

        public static string ZnajdzBlad(string komunikat, string produkt = "Subiekt")
        {
            // Null gives an empty string; whitespace-only text is returned unchanged.
            if (string.IsNullOrWhiteSpace(komunikat)) return komunikat ?? "";

            // These phrases are checked before any hex code, so such messages are mapped even when
            // they carry no code.
            if (komunikat.IndexOf("Serwer RPC jest niedostępny", StringComparison.OrdinalIgnoreCase) >= 0 ||
                komunikat.IndexOf("RPC server is unavailable", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return OpiszKod(RPC_NIEDOSTEPNY, produkt);
            }

            if (komunikat.IndexOf("Odmowa dostępu", StringComparison.OrdinalIgnoreCase) >= 0 ||
                komunikat.IndexOf("E_ACCESSDENIED", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return OpiszKod(ODMOWA_DOSTEPU, produkt);
            }

            Match match = wzorzecKodu.Match(komunikat);
            if (!match.Success) return komunikat;

            // Substring(2) drops "0x"; eight hex digits always fit in a uint.
            uint kod = Convert.ToUInt32(match.Value.Substring(2), 16);
            string opis = OpiszKod(kod, produkt);
            if (opis != null) return opis;

            // Keeps only the extra text: "Exception from HRESULT: 0x80041234" leaves nothing,
            // giving just the generic message with the code.
            string rest = komunikat.Replace("Wyjątek od HRESULT: ", "")
                                   .Replace("Exception from HRESULT: ", "")
                                   .Replace(match.Value, "")
                                   .Trim(' ', ':', '-', '.');

            return $"{produkt} zwrócił nieznany błąd 0x{kod:X8}" + (rest.Length > 0 ? " (" + rest + ")" : "");
        }

        public static string OpiszKod(uint kod, string produkt = "Subiekt")
        {
            // Fixed codes are checked before the table lookup, so their wording takes priority.
            if (kod == KLASA_NIEZAREJESTROWANA)
                return $"Sfera programu {produkt} nie jest zarejestrowana na tym komputerze (brak lub uszkodzona instalacja InsERT GT).";

            if (kod == ODMOWA_DOSTEPU)
                return $"Odmowa dostępu - zalogowany operator programu {produkt} nie ma uprawnień do tej operacji lub zasobu.";

            if (kod == RPC_NIEDOSTEPNY)
            {
                return $"Komunikacja z programem {produkt} została niespodziewanie zerwana (Serwer RPC jest niedostępny).\n\n" +
                       "Możliwe przyczyny:\n" +
                       "1. Zasoby środowiska (serwer, sieć, komputer) są przeciążone i nie obsługują takiej liczby operacji.\n" +
                       "2. Antywirus lub firewall zablokował komunikację, traktując ją jak atak.\n" +
                       "Skontaktuj się z administratorem środowiska IT.";
            }

            SferaGTBlad b = SferaGTBledy.Znajdz(kod);
            // Null means an unknown code.
            if (b == null) return null;

            // Ukryj parametry %n w opisie błędu
            string opis = wzorzecParametru.Replace(b.Opis, "…");

            return $"{produkt} zwrócił błąd: {opis} ({b.KodHex})";
        }
    }
}
