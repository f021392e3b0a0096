// Zastępnik (stand-in) biblioteki ADODB (Microsoft ActiveX Data Objects), której nie ma w NuGet.
// Mała, działająca namiastka: Connection nad plikiem SQLite (Mono.Data.Sqlite), Recordset czytający
// wszystkie wiersze zapytania, Fields/Field z wartościami typowanymi wg zadeklarowanego typu kolumny.
// Tylko elementy, których używa program.
using System;
using System.Collections.Generic;
using System.Globalization;
using Mono.Data.Sqlite;

namespace ADODB
{
    public enum CursorLocationEnum { adUseServer = 2, adUseClient = 3 }

    public enum CursorTypeEnum { adOpenForwardOnly = 0 }

    public enum LockTypeEnum { adLockReadOnly = 1 }

    /// <summary>Połączenie z bazą — otwarty plik SQLite.</summary>
    public class Connection
    {
        /// <summary>
        /// Unlike ADO, where a Connection is created empty and opened later with a connection
        /// string, this stub takes the path of a SQLite file and opens it right away in the
        /// constructor.
        /// </summary>
        public Connection(string plik)
        {
            Sqlite = new SqliteConnection("Data Source=" + plik);
            Sqlite.Open();
        }

        public SqliteConnection Sqlite { get; }

        public void Close() => Sqlite.Close();
    }

    /// <summary>Zestaw rekordów: Open wykonuje zapytanie i zapamiętuje wszystkie jego wiersze.</summary>
    public class Recordset
    {
        private readonly List<string> nazwy = new List<string>();
        private readonly List<string> typy = new List<string>();
        private readonly List<object[]> wiersze = new List<object[]>();
        private int biezacy;
        private bool otwarty;

        public CursorLocationEnum CursorLocation { get; set; } = CursorLocationEnum.adUseServer;

        /// <summary>
        /// CursorType, LockType, Options and the CursorLocation property are ignored here: every
        /// row of the query is always read into memory at once, whatever cursor is asked for.
        /// </summary>
        public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options = -1)
        {
            if (otwarty)
                throw new InvalidOperationException("Zestaw rekordów jest już otwarty.");
            Connection polaczenie = ActiveConnection as Connection
                ?? throw new ArgumentException("Brak połączenia z bazą (ActiveConnection).");
            nazwy.Clear();
            typy.Clear();
            wiersze.Clear();
            using (SqliteCommand polecenie = polaczenie.Sqlite.CreateCommand())
            {
                polecenie.CommandText = Convert.ToString(Source);
                using (SqliteDataReader czytnik = polecenie.ExecuteReader())
                {
                    for (int i = 0; i < czytnik.FieldCount; i++)
                    {
                        nazwy.Add(czytnik.GetName(i));
                        typy.Add(czytnik.GetDataTypeName(i));
                    }
                    while (czytnik.Read())
                    {
                        object[] wiersz = new object[czytnik.FieldCount];
                        for (int i = 0; i < wiersz.Length; i++)
                            wiersz[i] = Field.Konwertuj(czytnik.GetValue(i), typy[i]);
                        wiersze.Add(wiersz);
                    }
                }
            }
            biezacy = 0;
            otwarty = true;
        }

        /// <summary>
        /// On a closed or never opened recordset this stub answers true, while ADO raises an error
        /// when EOF is read on a closed object.
        /// </summary>
        public bool EOF => !otwarty || biezacy >= wiersze.Count;

        public Fields Fields
        {
            get
            {
                if (!otwarty)
                    throw new InvalidOperationException("Zestaw rekordów jest zamknięty.");
                return new Fields(nazwy, EOF ? null : wiersze[biezacy]);
            }
        }

        public void MoveNext()
        {
            if (EOF)
                throw new InvalidOperationException("Bieżący rekord jest poza końcem zestawu (EOF).");
            biezacy++;
        }

        public void Close()
        {
            if (!otwarty)
                throw new InvalidOperationException("Zestaw rekordów nie jest otwarty.");
            otwarty = false;
        }
    }

    /// <summary>Klasa tworzona przez <c>new RecordsetClass()</c>.</summary>
    public class RecordsetClass : Recordset
    {
    }

    /// <summary>Pola bieżącego wiersza; indeks to nazwa kolumny albo jej numer.</summary>
    public class Fields
    {
        private readonly List<string> nazwy;
        private readonly object[] wiersz;

        internal Fields(List<string> nazwy, object[] wiersz)
        {
            this.nazwy = nazwy;
            this.wiersz = wiersz;
        }

        public Field this[object Index]
        {
            get
            {
                int i = Index is string nazwa
                    ? nazwy.FindIndex(n => string.Equals(n, nazwa, StringComparison.OrdinalIgnoreCase))
                    : Convert.ToInt32(Index, CultureInfo.InvariantCulture);
                if (i < 0 || i >= nazwy.Count)
                    throw new IndexOutOfRangeException("Nie ma w zestawie rekordów pola: " + Index);
                if (wiersz == null)
                    throw new InvalidOperationException("Brak bieżącego rekordu (BOF lub EOF).");
                return new Field(wiersz[i]);
            }
        }
    }

    public class Field
    {
        internal Field(object wartosc) => Value = wartosc;

        public object Value { get; }

        /// <summary>Wartość z SQLite w typie, jaki dałby SQL Server dla zadeklarowanego typu kolumny:
        /// INT→int, DECIMAL/MONEY/NUMERIC→decimal, BIT→bool, REAL/FLOAT→double, DATE→DateTime, tekst→string, NULL→DBNull.</summary>
        internal static object Konwertuj(object wartosc, string typ)
        {
            if (wartosc == null || wartosc is DBNull)
                return DBNull.Value;
            string t = (typ ?? "").ToUpperInvariant();
            CultureInfo c = CultureInfo.InvariantCulture;
            if (t.Contains("INT"))
                return Convert.ToInt32(wartosc, c);
            if (t.Contains("BIT") || t.Contains("BOOL"))
                return Convert.ToBoolean(wartosc, c);
            if (t.Contains("DEC") || t.Contains("MONEY") || t.Contains("NUMERIC"))
                return Convert.ToDecimal(wartosc, c);
            if (t.Contains("REAL") || t.Contains("FLOA") || t.Contains("DOUB"))
                return Convert.ToDouble(wartosc, c);
            if (t.Contains("DATE") || t.Contains("TIME"))
                return wartosc is DateTime ? wartosc : DateTime.Parse(wartosc.ToString(), c);
            if (t.Contains("CHAR") || t.Contains("TEXT") || t.Contains("CLOB"))
                return wartosc.ToString();
            if (wartosc is long l && l >= int.MinValue && l <= int.MaxValue)
                return (int)l;
            return wartosc;
        }
    }
}
