/*
 * Describes one custom document field definition and turns text into a value of that field's type.
 * A private static table maps document-type labels to object-type codes, and
 * TypObiektuDlaTypuDokumentu and SkrotTypuDokumentu read it in opposite directions.
 * SprobujPrzeliczWartosc trims the input and switches on Typ. It hands integer-backed types to
 * PrzeliczLiczbeCalkowita and flags to PrzeliczFlage, and numbers are parsed by the function the
 * caller supplies. On failure it returns false with a message in blad instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Subiekt_excel_import.ObiektySGT
{
    /// <summary>
    /// Definicja pola własnego dokumentu z bazy Subiekta.
    /// </summary>
    public class PoleWlasneDokumentu
    {
        /// <summary>
        /// Typy pola: 1 = data, 2 = liczba, 3 = tekst, 4 = kwota, 5 = słownikowe,
        /// 6 = SQL, 7 = flaga.
        /// </summary>
        public const int TypData = 1;
        public const int TypLiczba = 2;
        public const int TypTekst = 3;
        public const int TypKwota = 4;
        public const int TypSlownik = 5;
        public const int TypSql = 6;
        public const int TypFlaga = 7;

        /// Prefiks nazwy kolumny pola własnego.
        public const string PrefiksKolumny = "Dokument-Pole własne: ";

        /// <summary>
        /// Nazwa typu dokumentu -> typ obiektu pola własnego.
        /// </summary>
        private static readonly Dictionary<string, int> TypyObiektow = new Dictionary<string, int>(StringComparer.Ordinal)
        {
            { "(FS) Faktura sprzedaży", -2 },
            { "(FSz) Faktura sprzedaży zbiorcza", -33 },
            { "(FZ) Faktura zakupu", -1 },
            { "(FM) Faktura marża", -135 },
            { "(RZ) Rachunek zakupu", -29 },
            { "(RS) Rachunek sprzedaży", -28 },
            { "(PZ) Przyjęcie zewnętrzne", -3 },
            { "(PZv) Przyjęcie zewnętrzne z VAT", -43 },
            { "(WZ) Wydanie zewnętrzne", -4 },
            { "(WZv) Wydanie zewnętrzne z VAT", -45 },
            { "(PW) Przychód wewnętrzny", -5 },
            { "(RW) Rozchód wewnętrzny", -6 },
            { "(ZK) Zamówienie od klienta", -8 },
            { "(ZKzal) Zamówienie zaliczkowe", -8 },
            { "(ZD) Zamówienie do dostawcy", -7 },
            { "(PA) Paragon detaliczny", -9 },
            { "(PAi) Paragon imienny", -16 },
            { "(MM) Przesunięcie międzymagazynowe", -27 }
        };

        public int Id { get; set; }
        public int TypObiektu { get; set; }
        public string Nazwa { get; set; }

        /// <summary>
        /// Typ pola (jedna ze stałych Typ*).
        /// </summary>
        public int Typ { get; set; }

        /// <summary>
        /// Identyfikator słownika dla pola słownikowego.
        /// </summary>
        public int IdSlownika { get; set; }

        /// <summary>
        /// Największa dopuszczalna długość tekstu; 0 oznacza brak ograniczenia.
        /// </summary>
        public int DlugoscMax { get; set; }

        /// <summary>
        /// For example, Nazwa "Uwagi" gives "Dokument-Pole własne: Uwagi", and a null Nazwa leaves
        /// just the prefix.
        /// </summary>
        public string NazwaKolumny => PrefiksKolumny + Nazwa;

        /// <summary>
        /// Opis typu do raportów i podpowiedzi — poza zakres 1..7 oznacza wartość
        /// nierozpoznaną.
        /// </summary>
        public string OpisTypu
        {
            get
            {
                switch (Typ)
                {
                    case TypData: return "data";
                    case TypLiczba: return "liczba";
                    case TypTekst: return "tekst";
                    case TypKwota: return "kwota";
                    case TypSlownik: return "słownik";
                    case TypSql: return "SQL";
                    case TypFlaga: return "flaga";
                    default: return "inny";
                }
            }
        }

        /// <summary>Wszystkie typy obiektów, które pole własne może reprezentować.</summary>
        public static IEnumerable<int> WszystkieTypyObiektow => TypyObiektow.Values.Distinct();

        public static int TypObiektuDlaTypuDokumentu(string typDokumentu)
        {
            int typObiektu;
            // A null label is replaced by "" so TryGetValue cannot throw. The lookup is ordinal
            // and case-sensitive, and any unmatched label yields 0.
            return TypyObiektow.TryGetValue(typDokumentu ?? "", out typObiektu) ? typObiektu : 0;
        }

        /// <summary>Skrót typu dokumentu stosowany na etykietach ("PZ", "PZv", "FS"...).</summary>
        public static string SkrotTypuDokumentu(int typObiektu)
        {
            // When nothing matches, FirstOrDefault gives a default pair with a null Key, and the
            // next line turns that into the number itself, for example "-99". Code -8 sits under
            // two labels, so the result for it depends on which pair FirstOrDefault meets first.
            string opis = TypyObiektow.FirstOrDefault(p => p.Value == typObiektu).Key;
            if (opis == null) return typObiektu.ToString(CultureInfo.InvariantCulture);
            int koniec = opis.IndexOf(')');
            // Takes the text between the first character and the first ')'. In "(PZv) Przyjęcie
            // zewnętrzne z VAT" the ')' is at 4, so Substring(1, 3) gives "PZv"; with no ')' past
            // position 1 the whole label is returned.
            return koniec > 1 ? opis.Substring(1, koniec - 1) : opis;
        }

        /// <summary>
        /// Przeliczenie tekstu ze schematu na wartość pola wg jego typu.
        /// </summary>
        public bool SprobujPrzeliczWartosc(string tekst, Func<string, double?> parsujLiczbe,
            out object wartosc, out string blad)
        {
            wartosc = null;
            blad = null;
            // Null becomes empty and surrounding whitespace is dropped before any type check, so
            // length limits and parsing see the trimmed text.
            string t = (tekst ?? "").Trim();

            switch (Typ)
            {
                case TypTekst:
                    // A DlugoscMax of 0 or less disables the limit. For example, 12 trimmed
                    // characters against a limit of 10 fails.
                    if (DlugoscMax > 0 && t.Length > DlugoscMax)
                    {
                        blad = $"tekst ma {t.Length.ToString(CultureInfo.InvariantCulture)} znaków, " +
                               $"pole przyjmuje najwyżej {DlugoscMax.ToString(CultureInfo.InvariantCulture)}";
                        return false;
                    }
                    wartosc = t;
                    return true;

                case TypLiczba:
                case TypSlownik:
                case TypSql:
                    // Do pola idzie zawsze liczba całkowita.
                    return PrzeliczLiczbeCalkowita(t, parsujLiczbe, out wartosc, out blad);

                case TypKwota:
                    // Text containing any letter is refused before parsing, so "12 zł" fails even
                    // if parsujLiczbe would accept it.
                    double? kwota = t.Any(char.IsLetter) ? null : parsujLiczbe(t);
                    if (kwota == null)
                    {
                        blad = $"„{t}” nie jest kwotą";
                        return false;
                    }
                    wartosc = (decimal)kwota.Value;
                    return true;

                case TypData:
                    // The current culture is tried first and the invariant culture only if that
                    // fails, so text valid in both is read the local way.
                    if (DateTime.TryParse(t, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime data) ||
                        DateTime.TryParse(t, CultureInfo.InvariantCulture, DateTimeStyles.None, out data))
                    {
                        wartosc = data;
                        return true;
                    }
                    blad = $"„{t}” nie jest datą";
                    return false;

                case TypFlaga:
                    return PrzeliczFlage(t, out wartosc, out blad);

                default:
                    blad = $"nieobsługiwany typ pola ({Typ.ToString(CultureInfo.InvariantCulture)})";
                    return false;
            }
        }

        private bool PrzeliczLiczbeCalkowita(string t, Func<string, double?> parsujLiczbe,
            out object wartosc, out string blad)
        {
            wartosc = null;
            blad = null;
            double? liczba = t.Any(char.IsLetter) ? null : parsujLiczbe(t);
            // Rejects a missing result, fractions (3.5 floors to 3, which is unequal), NaN (never
            // equal to itself) and anything outside int range, including infinities. A value of
            // 7.0 passes and becomes 7.
            if (liczba == null || liczba.Value != Math.Floor(liczba.Value) ||
                liczba.Value < int.MinValue || liczba.Value > int.MaxValue)
            {
                // Only TypLiczba gets the plain integer message; TypSlownik and TypSql report a
                // missing dictionary entry instead.
                blad = Typ == TypLiczba
                    ? $"„{t}” nie jest liczbą całkowitą"
                    : $"nie znaleziono pozycji „{t}” w słowniku tego pola (podaj nazwę pozycji ze słownika Subiekta albo jej numer)";
                return false;
            }
            wartosc = (int)liczba.Value;
            return true;
        }

        /// <summary>
        /// Teksty rozpoznawane jako wartości flagi.
        /// </summary>
        private static readonly string[] TekstyPrawda =
            new[] { "1", "tak", "t", "true", "prawda", "x" };
        /// <summary>
        /// The empty string is listed here, so blank or whitespace-only input, emptied by the
        /// earlier Trim, sets the flag to false.
        /// </summary>
        private static readonly string[] TekstyFalsz =
            new[] { "0", "nie", "n", "false", "fałsz", "falsz", "" };

        private static bool PrzeliczFlage(string t, out object wartosc, out string blad)
        {
            wartosc = null;
            blad = null;
            // The text is lowercased with invariant rules before an exact match, so "TAK" and
            // "Tak" both give true, while other text such as "yes" fails.
            string norm = t.ToLowerInvariant();
            if (TekstyPrawda.Contains(norm)) { wartosc = true; return true; }
            if (TekstyFalsz.Contains(norm)) { wartosc = false; return true; }
            blad = $"„{t}” nie jest flagą (tak/nie, 1/0)";
            return false;
        }
    }
}
