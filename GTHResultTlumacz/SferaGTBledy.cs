/*
 * Looks up error entries by unsigned code in one shared static dictionary, and also reports their
 * count and lists them all.
 */
using System.Collections.Generic;

namespace GTHResultTlumacz
{
    public static partial class SferaGTBledy
    {
        public const string ZrodloWersja = "gta.chm z InsERT GT 1.89 SP1, lista bledow z 2026-09-23";

        private static readonly Dictionary<uint, SferaGTBlad> slownik;

        public static int Liczba => slownik.Count;

        /// <summary>
        /// Returns null for an unknown code instead of throwing, so callers must check the result.
        /// </summary>
        public static SferaGTBlad Znajdz(uint kod)
        {
            if (!slownik.TryGetValue(kod, out var b))
                return null;
            return b;
        }

        public static IEnumerable<SferaGTBlad> Wszystkie => slownik.Values;
    }
}
