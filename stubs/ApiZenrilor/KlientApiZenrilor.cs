// ZASTĘPNIK (stub) klienta serwisu internetowego producenta dodatku ("Api Zenrilor"):
// licencje, informacja o najnowszej wersji, publiczny adres IP, log uruchomień.
// Prawdziwego serwisu nie da się tu użyć, więc ta klasa:
//  - na każde pytanie o licencję odpowiada "brak licencji" (false), zawsze,
//  - przy wersji, adresie IP i logu zachowuje się jak nieosiągalny serwis
//    (rzuca System.Net.WebException), nie łącząc się z siecią,
//  - FormatujNip wykonuje prawdziwą pracę (zostawia same cyfry).
// Zawiera tylko te składowe, które wywołuje program.

using System.Linq;
using System.Net;

namespace Zenrilor.Api
{
    public class KlientApiZenrilor
    {
        private const string KomunikatBrakSerwisu = "Serwis producenta jest nieosiągalny (brak połączenia z serwerem).";

        /// <summary>
        /// Czy dla podanego NIP jest ważna licencja dodatku. Zastępnik: zawsze false.
        /// </summary>
        public bool CzyWaznaLicencja(string symbol, string nip)
        {
            return false;
        }

        /// <summary>
        /// Czy dla podanego NIP jest aktywny pakiet All Inclusive. Zastępnik: zawsze false.
        /// </summary>
        public bool CzyMaLicencjeAllIn(string symbol, string nip)
        {
            return false;
        }

        /// <summary>
        /// Informacja o najnowszej wersji dodatku ([0] = numer wersji). Zastępnik: serwis nieosiągalny.
        /// </summary>
        public string[] PobierzInfoWersji(string symbol)
        {
            throw BrakSerwisu();
        }

        /// <summary>
        /// Publiczny adres IP komputera widziany przez serwis. Zastępnik: serwis nieosiągalny.
        /// </summary>
        public string GetPublicIP()
        {
            throw BrakSerwisu();
        }

        /// <summary>
        /// Zapis uruchomienia programu w logu producenta. Zastępnik: serwis nieosiągalny.
        /// </summary>
        public void WyslijLog(string symbol, string nip, string wersja, string ip, string host, string podmiot)
        {
            throw BrakSerwisu();
        }

        /// <summary>
        /// Zostawia w NIP same cyfry, np. "123-456-32-18" -> "1234563218".
        /// </summary>
        public string FormatujNip(string nip)
        {
            if (string.IsNullOrEmpty(nip)) return string.Empty;
            return new string(nip.Where(c => c >= '0' && c <= '9').ToArray());
        }

        private static WebException BrakSerwisu()
        {
            return new WebException(KomunikatBrakSerwisu, WebExceptionStatus.ConnectFailure);
        }
    }
}
