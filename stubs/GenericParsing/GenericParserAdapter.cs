// Stand-in for GenericParsing's GenericParserAdapter (GenericParsing.dll by Andrew Rissing,
// not served on NuGet). It offers only the members the program calls and hands the
// parsing itself to CsvHelper. Column naming follows GenericParsing: without a header
// the columns are "Column1", "Column2", ...; with a header an empty name becomes
// "ColumnN" and a repeated name gets a number appended ("Cena", "Cena1", ...).
// All values are strings; empty lines are skipped; MaxRows 0 means no limit.

using System;
using System.Collections.Generic;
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
        private Encoding encoding = Encoding.UTF8;

        public GenericParserAdapter(string path)
        {
            this.path = path;
        }

        /// <summary>Kept for compatibility; CsvHelper manages its own buffer.</summary>
        public int MaxBufferSize { get; set; } = 4096;

        /// <summary>Largest number of data rows to read (header not counted); 0 = no limit.</summary>
        public int MaxRows { get; set; }

        public char? ColumnDelimiter { get; set; } = ',';

        public char? TextQualifier { get; set; } = '"';

        public bool FirstRowHasHeader { get; set; }

        public void SetDataSource(string path, Encoding encoding)
        {
            this.path = path;
            this.encoding = encoding ?? Encoding.UTF8;
        }

        public DataTable GetDataTable()
        {
            var config = new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                Delimiter = (ColumnDelimiter ?? ',').ToString(),
                HasHeaderRecord = false,
                BadDataFound = null,
                MissingFieldFound = null,
                DetectColumnCountChanges = false,
                IgnoreBlankLines = true,
                Encoding = encoding,
            };
            if (TextQualifier.HasValue)
                config.Quote = TextQualifier.Value;
            else
                config.Mode = CsvMode.NoEscape;

            var table = new DataTable();
            table.BeginLoadData();
            using (var reader = new StreamReader(path, encoding, true))
            using (var csv = new CsvReader(reader, config))
            {
                bool header = FirstRowHasHeader;
                while ((MaxRows <= 0 || table.Rows.Count < MaxRows) && csv.Read())
                {
                    string[] fields = csv.Parser.Record ?? new string[0];
                    if (header)
                    {
                        foreach (string name in fields)
                            AddColumn(table, name);
                        header = false;
                        continue;
                    }
                    while (table.Columns.Count < fields.Length)
                        AddColumn(table, null);
                    var row = table.NewRow();
                    for (int i = 0; i < table.Columns.Count; i++)
                        row[i] = i < fields.Length ? fields[i] : "";
                    table.Rows.Add(row);
                }
            }
            table.EndLoadData();
            return table;
        }

        // An empty name becomes "ColumnN"; a taken name gets 1, 2, ... appended.
        private static void AddColumn(DataTable table, string name)
        {
            if (string.IsNullOrEmpty(name))
                name = "Column" + (table.Columns.Count + 1);
            string unique = name;
            for (int n = 1; table.Columns.Contains(unique); n++)
                unique = name + n;
            table.Columns.Add(unique, typeof(string));
        }

        public void Dispose()
        {
        }
    }
}
