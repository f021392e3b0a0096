using System.Collections.Generic;

namespace GTHResultTlumacz
{
    public static partial class SferaGTBledy
    {
        // Tylko kody o powszechnie znanym znaczeniu: standardowe HRESULT-y COM, automatyzacji OLE,
        // RPC i ADO, które zgłasza wywołanie Sfery. Kodów własnych InsERT GT (gta.chm) tu nie ma.
        static SferaGTBledy()
        {
            // The dictionary must exist before the first Dodaj call, since every entry below is
            // added into it.
            slownik = new Dictionary<uint, SferaGTBlad>();
            Dodaj(0x80004001, "Nie zaimplementowano.", "E_NOTIMPL");
            Dodaj(0x80004002, "Interfejs nie jest obsługiwany.", "E_NOINTERFACE");
            Dodaj(0x80004003, "Nieprawidłowy wskaźnik.", "E_POINTER");
            Dodaj(0x80004004, "Operacja została przerwana.", "E_ABORT");
            Dodaj(0x80004005, "Nieokreślony błąd.", "E_FAIL");
            Dodaj(0x8000FFFF, "Błąd krytyczny (nieoczekiwany).", "E_UNEXPECTED");
            // Codes starting with 0x8007 are Win32 errors wrapped as HRESULTs; the low 16 bits
            // hold the Win32 number, e.g. 0x80070005 carries error 5.
            Dodaj(0x80070005, "Odmowa dostępu.", "E_ACCESSDENIED");
            Dodaj(0x80070006, "Nieprawidłowe dojście.", "E_HANDLE");
            Dodaj(0x8007000E, "Za mało pamięci, aby ukończyć tę operację.", "E_OUTOFMEMORY");
            Dodaj(0x80070057, "Jeden lub więcej argumentów jest nieprawidłowych.", "E_INVALIDARG");
            Dodaj(0x80070002, "Nie można odnaleźć określonego pliku.", "ERROR_FILE_NOT_FOUND");
            Dodaj(0x8007007E, "Nie można odnaleźć określonego modułu.", "ERROR_MOD_NOT_FOUND");
            // The %1 placeholder is stored literally; Dodaj does no substitution.
            Dodaj(0x800700C1, "%1 nie jest prawidłową aplikacją systemu Win32.", "ERROR_BAD_EXE_FORMAT");
            Dodaj(0x80020001, "Nieznany interfejs.", "DISP_E_UNKNOWNINTERFACE");
            Dodaj(0x80020003, "Nie znaleziono elementu członkowskiego.", "DISP_E_MEMBERNOTFOUND");
            Dodaj(0x80020004, "Nie znaleziono parametru.", "DISP_E_PARAMNOTFOUND");
            Dodaj(0x80020005, "Niezgodność typów.", "DISP_E_TYPEMISMATCH");
            Dodaj(0x80020006, "Nieznana nazwa.", "DISP_E_UNKNOWNNAME");
            Dodaj(0x80020007, "Brak nazwanych argumentów.", "DISP_E_NONAMEDARGS");
            Dodaj(0x80020008, "Nieprawidłowy typ zmiennej.", "DISP_E_BADVARTYPE");
            Dodaj(0x80020009, "Wystąpił wyjątek.", "DISP_E_EXCEPTION");
            Dodaj(0x8002000A, "Przepełnienie - wartość spoza zakresu.", "DISP_E_OVERFLOW");
            Dodaj(0x8002000B, "Nieprawidłowy indeks.", "DISP_E_BADINDEX");
            Dodaj(0x8002000E, "Nieprawidłowa liczba parametrów.", "DISP_E_BADPARAMCOUNT");
            Dodaj(0x8002000F, "Parametr nie jest opcjonalny.", "DISP_E_PARAMNOTOPTIONAL");
            Dodaj(0x80020012, "Dzielenie przez zero.", "DISP_E_DIVBYZERO");
            Dodaj(0x800401F3, "Nieprawidłowy ciąg klasy.", "CO_E_CLASSSTRING");
            Dodaj(0x80040154, "Klasa nie jest zarejestrowana.", "REGDB_E_CLASSNOTREG");
            Dodaj(0x80010001, "Wywołanie zostało odrzucone przez wywoływanego.", "RPC_E_CALL_REJECTED");
            Dodaj(0x80010105, "Serwer zgłosił wyjątek.", "RPC_E_SERVERFAULT");
            Dodaj(0x8001010A, "Aplikacja jest zajęta.", "RPC_E_SERVERCALL_RETRYLATER");
            Dodaj(0x800706BA, "Serwer RPC jest niedostępny.", "RPC_S_SERVER_UNAVAILABLE");
            Dodaj(0x80040E14, "Polecenie zawierało co najmniej jeden błąd.", "DB_E_ERRORSINCOMMAND");
            Dodaj(0x80040E21, "Operacja wieloetapowa OLE DB spowodowała błędy.", "DB_E_ERRORSOCCURRED");
            // ADO codes keep the ADO error number in the low 16 bits, e.g. 0x0BB9 = 3001 for
            // adErrInvalidArgument.
            Dodaj(0x800A0BB9, "Argumenty są nieprawidłowego typu, są spoza akceptowalnego zakresu lub są w konflikcie ze sobą.", "adErrInvalidArgument");
            Dodaj(0x800A0BCD, "Wartość BOF lub EOF jest równa True albo bieżący rekord został usunięty. Żądana operacja wymaga bieżącego rekordu.", "adErrNoCurrentRecord");
            Dodaj(0x800A0CC1, "Nie można odnaleźć elementu w kolekcji odpowiadającego żądanej nazwie lub liczbie porządkowej.", "adErrItemNotFound");
            Dodaj(0x800A0E78, "Operacja jest niedozwolona, gdy obiekt jest zamknięty.", "adErrObjectClosed");
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated code, and inside the static constructor that
        /// surfaces as TypeInitializationException, making the whole class unusable, so each code
        /// may appear only once. Keys are uint, so a signed HRESULT such as -2147467259 matches
        /// 0x80004005 only after an unchecked cast.
        /// </summary>
        private static void Dodaj(uint kod, string opis, string nazwa)
        {
            slownik.Add(kod, new SferaGTBlad(kod, opis, nazwa));
        }
    }
}
