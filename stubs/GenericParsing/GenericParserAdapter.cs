// Stand-in for the GenericParsing CSV library (not served by the package registry): not the real
// library. It hands the parsing on to CsvHelper. See README.md.
using CsvHelper;
using CsvHelper.Configuration;
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;

namespace GenericParsing {
    public class GenericParserAdapter : IDisposable {
        private string path;
        private Encoding encoding = Encoding.UTF8;

        public int MaxBufferSize { get; set; } = 4096;
        // 0 reads every row.
        public int MaxRows { get; set; }
        public char ColumnDelimiter { get; set; } = ',';
        public char TextQualifier { get; set; } = '"';
        public bool FirstRowHasHeader { get; set; }

        public GenericParserAdapter(string path) {
            this.path = path;
        }

        public void SetDataSource(string path, Encoding encoding) {
            this.path = path;
            this.encoding = encoding;
        }

        /// <summary>
        /// One column per field; named after the header row when there is one, else Column1,
        /// Column2 ... A row with more fields than columns adds the missing columns.
        /// </summary>
        public DataTable GetDataTable() {
            var config = new CsvConfiguration(CultureInfo.InvariantCulture) {
                Delimiter = ColumnDelimiter.ToString(),
                Quote = TextQualifier,
                HasHeaderRecord = false,
                BufferSize = MaxBufferSize,
                BadDataFound = null
            };
            DataTable dt = new DataTable();
            using (var reader = new StreamReader(path, encoding))
            using (var parser = new CsvParser(reader, config)) {
                bool naglowek = FirstRowHasHeader;
                while (parser.Read()) {
                    string[] pola = parser.Record;
                    if (naglowek) {
                        foreach (string nazwa in pola) {
                            dt.Columns.Add(nazwa);
                        }
                        naglowek = false;
                        continue;
                    }
                    while (dt.Columns.Count < pola.Length) {
                        dt.Columns.Add("Column" + (dt.Columns.Count + 1));
                    }
                    dt.Rows.Add(pola);
                    if (MaxRows > 0 && dt.Rows.Count >= MaxRows) {
                        break;
                    }
                }
            }
            return dt;
        }

        public void Dispose() {
        }
    }
}
