using System;
using System.Collections.Generic;
using System.Linq;

namespace GTHResultTlumacz
{
    /// <summary>
    /// Służy do tłumaczenia kodów HRESULT na czytelne opisy błędów Sfery GT.
    /// </summary>
    public class HResultTlumacz
    {
        public List<HResult> lista = new List<HResult>();

        public HResultTlumacz()
        {
            // Built once per instance; editing this list does not change what ZnajdzBlad returns,
            // since lookups go to SferaGTTlumaczBledow.
            lista = SferaGTBledy.Wszystkie.Select(b => new HResult(b.KodHex, b.Opis)).ToList();
        }

        public string ZnajdzBlad(string kod)
        {
            // Both overloads always pass "Subiekt" as the second argument.
            return SferaGTTlumaczBledow.ZnajdzBlad(kod, "Subiekt");
        }

        public string ZnajdzBlad(Exception ex)
        {
            return SferaGTTlumaczBledow.ZnajdzBlad(ex, "Subiekt");
        }
    }

    /// <summary>
    /// Reprezentuje rekord (parę) kod–opis.
    /// </summary>
    public class HResult
    {
        public string Kod;
        public string Opis;

        public HResult(string kod, string opis)
        {
            Kod = kod;
            Opis = opis;
        }
    }
}
