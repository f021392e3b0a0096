/*
 * Checks how Subiekt COM error codes are turned into Polish user messages, through both a
 * HResultTlumacz instance and the static SferaGTTlumaczBledow. The cases are a code found in a
 * message text, a COMException nested as an inner exception, the RPC server message, an unknown
 * code with the rest of its message appended, and a description parameter replaced by an ellipsis.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using GTHResultTlumacz;
using Xunit;

namespace Subiekt_excel_import.Tests
{
    public class HResultTlumaczTests
    {
        [Fact]
        public void ZnanyKodZKomunikatuDajeOpisSfery()
        {
            string opis = new HResultTlumacz().ZnajdzBlad("Wyjątek od HRESULT: 0x80020005");
            Assert.Equal("Subiekt zwrócił błąd: Niezgodność typów. (0x80020005)", opis);
        }

        [Fact]
        public void COMExceptionWewnatrzInnegoWyjatkuDajeTekstOdmowyDostepu()
        {
            // The cast is unchecked because the code exceeds int.MaxValue. The COMException sits
            // only as InnerException, so the translator must look past the outer exception to find
            // it.
            var ex = new InvalidOperationException("opakowanie", new COMException("x", unchecked((int)0x80070005)));
            Assert.StartsWith("Odmowa dostępu - zalogowany operator programu Subiekt", new HResultTlumacz().ZnajdzBlad(ex));
        }

        [Fact]
        public void NiedostepnySerwerRPCDajeTekstRPC()
        {
            Assert.StartsWith("Komunikacja z programem Subiekt została niespodziewanie zerwana",
                SferaGTTlumaczBledow.ZnajdzBlad("Serwer RPC jest niedostępny. (Wyjątek od HRESULT: 0x800706BA)"));
        }

        [Fact]
        public void NieznanyKodDajeNieznanyBladZResztaKomunikatu()
        {
            // For an unknown code, the text after " - " ends up in parentheses after the code.
            Assert.Equal("Subiekt zwrócił nieznany błąd 0x8004C123 (coś poszło nie tak)",
                SferaGTTlumaczBledow.ZnajdzBlad("Wyjątek od HRESULT: 0x8004C123 - coś poszło nie tak"));
        }

        [Fact]
        public void ParametrOpisuJestZastepowanyWielokropkiem()
        {
            Assert.Equal("Subiekt zwrócił błąd: … nie jest prawidłową aplikacją systemu Win32. (0x800700C1)",
                SferaGTTlumaczBledow.OpiszKod(0x800700C1));
        }
    }
}
