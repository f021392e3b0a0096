using System;
using System.Collections.Generic;
using System.IO;
using Zenrilor.Api;

namespace Subiekt_excel_import
{
    /// <summary>
    /// Dane dodatku, którymi przedstawiamy się serwisowi producenta.
    /// </summary>
    public class DaneDodatku
    {
        /// <summary>
        /// Symbol dodatku w serwisie producenta (licencje, wersje, log).
        /// </summary>
        public string Symbol { get; set; }
    }

    /// <summary>
    /// Ustawienia wspólne dla całego programu: wersja, linki, folder danych i licencje.
    /// </summary>
    public static class UstawieniaGlobalne
    {
        /// <summary>
        /// Wersja programu (porównywana z najnowszą wersją część po części).
        /// </summary>
        public static readonly string Wersja = "3.6.0";

        /// <summary>
        /// Strona producenta, z której można pobrać najnowszą wersję.
        /// </summary>
        public static readonly string LinkPobierz = "https://www.vendor-site.example/moduly/gt/importer_dokumentu.html";

        /// <summary>
        /// Folder programu w danych aplikacji użytkownika (profile są w podfolderze "Profile").
        /// </summary>
        public static readonly string FolderAplikacji = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Subiekt GT Importer Dokumentu");

        /// <summary>
        /// Informacja o najnowszej wersji pobrana z serwisu producenta ([0] = numer wersji); null, gdy nie pobrano.
        /// </summary>
        public static string[] InfoOWersji { get; set; }

        /// <summary>
        /// Klient serwisu internetowego producenta.
        /// </summary>
        public static readonly KlientApiZenrilor ApiZenrilor = new KlientApiZenrilor();

        /// <summary>
        /// This is sent with every licence query and returned by Pobierz_DaneDodatku.
        /// </summary>
        private const string SymbolDodatku = "GT_IMPORTER_DOKUMENTU";

        // ostatnia odpowiedź serwisu o pakiet All Inclusive dla danego NIP (same cyfry)
        private static readonly Dictionary<string, bool> ostatnieOdpowiedziAllIn = new Dictionary<string, bool>();
        private static readonly object blokadaOdpowiedzi = new object();

        public static DaneDodatku Pobierz_DaneDodatku()
        {
            return new DaneDodatku { Symbol = SymbolDodatku };
        }

        /// <summary>
        /// Pyta serwis producenta, czy dla NIP jest ważna licencja. Demo i każdy błąd serwisu = brak licencji.
        /// </summary>
        public static bool CzyWaznaLicencja(string nip)
        {
            string nipCyfry = NipDoZapytania(nip);
            if (nipCyfry == null) return false;

            try
            {
                return ApiZenrilor.CzyWaznaLicencja(SymbolDodatku, nipCyfry);
            }
            catch (Exception)
            {
                // Any exception, including a network failure, means no licence rather than an
                // error for the caller.
                return false;
            }
        }

        /// <summary>
        /// Czy dla NIP jest aktywny pakiet All Inclusive. Demo i każdy błąd serwisu = brak.
        /// </summary>
        /// <param name="odswiez">true - zapytaj serwis ponownie; false - weź ostatnią zapamiętaną
        /// odpowiedź dla tego NIP (serwis jest pytany tylko, gdy jeszcze jej nie ma).</param>
        public static bool CzyMaLicencjeAllIn(string nip, bool odswiez = true)
        {
            string nipCyfry = NipDoZapytania(nip);
            if (nipCyfry == null) return false;

            if (!odswiez)
            {
                // The dictionary is static and shared, so reads and writes go under the same lock.
                // The service call itself runs outside the lock, so concurrent calls may both
                // query it, and the last write wins.
                lock (blokadaOdpowiedzi)
                {
                    if (ostatnieOdpowiedziAllIn.TryGetValue(nipCyfry, out bool zapamietana))
                        return zapamietana;
                }
            }

            bool maLicencje;
            try
            {
                maLicencje = ApiZenrilor.CzyMaLicencjeAllIn(SymbolDodatku, nipCyfry);
            }
            catch (Exception)
            {
                maLicencje = false;
            }

            // Every answer is stored, including false caused by a service error. A later call with
            // odswiez false returns that false until a refreshing call replaces it.
            lock (blokadaOdpowiedzi)
            {
                ostatnieOdpowiedziAllIn[nipCyfry] = maLicencje;
            }
            return maLicencje;
        }

        // NIP w postaci samych cyfr; null dla demo i pustego NIP (wtedy nie ma licencji)
        private static string NipDoZapytania(string nip)
        {
            if (string.IsNullOrWhiteSpace(nip)) return null;
            // "demo" in any letter case, with surrounding spaces ignored, counts as no licence and
            // never reaches the service.
            if (nip.Trim().Equals("demo", StringComparison.OrdinalIgnoreCase)) return null;

            string nipCyfry = ApiZenrilor.FormatujNip(nip);
            // An empty result from FormatujNip is treated like a missing NIP, so the service is
            // not queried.
            return nipCyfry.Length == 0 ? null : nipCyfry;
        }
    }
}
