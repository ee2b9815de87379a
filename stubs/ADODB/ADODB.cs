// Stand-in for Microsoft's ADO COM library (ADODB): not the real library; a plain replacement that runs
// the program's SQL against the replacement MariaDB database through MySqlConnector. See README.md.
using System;
using System.Collections.Generic;
using MySqlConnector;

namespace ADODB {
    public enum CursorLocationEnum { adUseClient = 3 }
    public enum CursorTypeEnum { adOpenForwardOnly = 0 }
    public enum LockTypeEnum { adLockReadOnly = 1 }

    public class Connection {
        // Used by the InsERT stand-in (same assembly) for its own parameterised commands.
        internal MySqlConnection Conn;

        public void Open(string connectionString) {
            var c = new MySqlConnection(connectionString);
            c.Open();
            Conn = c;
        }

        public void Close() {
            Conn?.Dispose();
            Conn = null;
        }
    }

    // Client cursor: all rows are read into memory on Open.
    public class Recordset {
        internal readonly List<object[]> Rows = new List<object[]>();
        internal readonly Dictionary<string, int> Cols = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        internal int Pos;

        public Recordset() { Fields = new Fields(this); }

        public CursorLocationEnum CursorLocation { get; set; } = CursorLocationEnum.adUseClient;
        public Fields Fields { get; }
        public bool EOF => Pos >= Rows.Count;

        public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options) {
            var conn = (ActiveConnection as Connection)?.Conn
                ?? throw new InvalidOperationException("Recordset.Open: połączenie nie jest otwarte");
            Close();
            using (var cmd = new MySqlCommand(Convert.ToString(Source), conn))
            using (var r = cmd.ExecuteReader()) {
                for (int i = 0; i < r.FieldCount; i++)
                    if (!Cols.ContainsKey(r.GetName(i))) Cols[r.GetName(i)] = i;
                while (r.Read()) {
                    var row = new object[r.FieldCount];
                    r.GetValues(row);
                    Rows.Add(row);
                }
            }
        }

        public void MoveNext() {
            if (EOF) throw new InvalidOperationException("Recordset: EOF");
            Pos++;
        }

        public void Close() {
            Rows.Clear();
            Cols.Clear();
            Pos = 0;
        }
    }

    public class Fields {
        readonly Recordset rs;
        internal Fields(Recordset rs) { this.rs = rs; }

        // The current row's value; DBNull for NULL.
        public Field this[string name] => new Field {
            Value = !rs.Cols.TryGetValue(name, out int i) ? throw new IndexOutOfRangeException("Recordset: brak pola " + name)
                : rs.EOF ? throw new InvalidOperationException("Recordset: EOF") : rs.Rows[rs.Pos][i]
        };
    }

    public class Field {
        public object Value { get; internal set; }
    }
}
