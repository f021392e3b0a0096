// Zastępnik GenericParserAdapter z biblioteki GenericParsing (GenericParsing.dll, nie ma jej w NuGet).
// Ma tylko członków, których używa program (GetDataTableFromCsv), a samo parsowanie przekazuje do CsvHelper.
// Nazwy kolumn jak w GenericParsing: bez nagłówka "Column1", "Column2", ...; z nagłówkiem pusta nazwa
// daje "ColumnN", a powtórzona dostaje kolejny numer ("Cena", "Cena1", ...).
// Wszystkie wartości są tekstem; puste wiersze są pomijane.

using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using CsvHelper;
using CsvHelper.Configuration;

namespace GenericParsing
{
    public class GenericParserAdapter : IDisposable
    {
        private string path;
        private Encoding encoding;

        public GenericParserAdapter(string path)
        {
            this.path = path;
        }

        /// <summary>Bez znaczenia dla zastępnika: CsvHelper sam zarządza buforem.</summary>
        public int MaxBufferSize { get; set; }

        /// <summary>Program zawsze ustawia 0 (bez ograniczenia liczby wierszy).</summary>
        public int MaxRows { get; set; }

        public char? ColumnDelimiter { get; set; }

        public char? TextQualifier { get; set; }

        public bool FirstRowHasHeader { get; set; }

        public void SetDataSource(string path, Encoding encoding)
        {
            this.path = path;
            this.encoding = encoding;
        }

        public DataTable GetDataTable()
        {
            var config = new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                Delimiter = ColumnDelimiter.Value.ToString(),
                Quote = TextQualifier.Value,
                HasHeaderRecord = false,
                BadDataFound = null,
                MissingFieldFound = null,
                DetectColumnCountChanges = false,
                IgnoreBlankLines = true,
                Encoding = encoding,
            };

            var table = new DataTable();
            table.BeginLoadData();
            using (var reader = new StreamReader(path, encoding, true))
            using (var csv = new CsvReader(reader, config))
            {
                bool naglowek = FirstRowHasHeader;
                while (csv.Read())
                {
                    string[] pola = csv.Parser.Record ?? new string[0];
                    if (naglowek)
                    {
                        foreach (string nazwa in pola)
                            DodajKolumne(table, nazwa);
                        naglowek = false;
                        continue;
                    }
                    while (table.Columns.Count < pola.Length)
                        DodajKolumne(table, null);
                    var wiersz = table.NewRow();
                    for (int i = 0; i < table.Columns.Count; i++)
                        wiersz[i] = i < pola.Length ? pola[i] : "";
                    table.Rows.Add(wiersz);
                }
            }
            table.EndLoadData();
            return table;
        }

        // Pusta nazwa daje "ColumnN"; zajęta dostaje 1, 2, ... na końcu.
        private static void DodajKolumne(DataTable table, string nazwa)
        {
            if (string.IsNullOrEmpty(nazwa))
                nazwa = "Column" + (table.Columns.Count + 1);
            string unikalna = nazwa;
            for (int n = 1; table.Columns.Contains(unikalna); n++)
                unikalna = nazwa + n;
            table.Columns.Add(unikalna, typeof(string));
        }

        public void Dispose()
        {
        }
    }
}
