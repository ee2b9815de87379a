// Stand-in for the ERP's COM API (InsERT): not the real library; a plain replacement that runs the
// program against the replacement MariaDB database. See README.md.
// Shared DB helpers: parameterised queries as "@name", value pairs; NULL is read as null.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using MySqlConnector;

namespace InsERT {
    internal class Sql {
        readonly MySqlConnection conn;
        readonly MySqlTransaction tx;

        public Sql(MySqlConnection conn, MySqlTransaction tx = null) { this.conn = conn; this.tx = tx; }

        MySqlCommand Cmd(string sql, object[] p) {
            var cmd = new MySqlCommand(sql, conn, tx);
            for (int i = 0; i < p.Length; i += 2)
                cmd.Parameters.Add(new MySqlParameter((string)p[i], p[i + 1] ?? DBNull.Value));
            return cmd;
        }

        public List<object[]> Rows(string sql, params object[] p) {
            var rows = new List<object[]>();
            using (var cmd = Cmd(sql, p))
            using (var r = cmd.ExecuteReader()) {
                while (r.Read())
                    rows.Add(Enumerable.Range(0, r.FieldCount).Select(i => r.IsDBNull(i) ? null : r.GetValue(i)).ToArray());
            }
            return rows;
        }

        public object[] Row(string sql, params object[] p) => Rows(sql, p).FirstOrDefault();

        public object Scalar(string sql, params object[] p) => Row(sql, p)?[0];

        public int Exec(string sql, params object[] p) {
            using (var cmd = Cmd(sql, p)) return Wykonaj(cmd);
        }

        // A write that the database user may not make fails as the COM API reports a missing
        // permission: E_ACCESSDENIED.
        static int Wykonaj(MySqlCommand cmd) {
            try {
                return cmd.ExecuteNonQuery();
            } catch (MySqlException ex) when (ex.ErrorCode == MySqlErrorCode.TableAccessDenied) {
                throw new COMException("Odmowa dostępu. (E_ACCESSDENIED)", unchecked((int)0x80070005));
            }
        }

        // INSERT / UPDATE of "column", value pairs (column names come from code only).
        public int Insert(string table, params object[] cv) {
            var cols = Enumerable.Range(0, cv.Length / 2).Select(i => (string)cv[2 * i]);
            string sql = $"INSERT INTO {table} ({string.Join(", ", cols)}) VALUES ({string.Join(", ", cols.Select(c => "@" + c))})";
            using (var cmd = Cmd(sql, Par(cv))) {
                Wykonaj(cmd);
                return (int)cmd.LastInsertedId;
            }
        }

        public int Update(string table, string idCol, int id, params object[] cv) {
            var set = Enumerable.Range(0, cv.Length / 2).Select(i => $"{cv[2 * i]} = @{cv[2 * i]}");
            return Exec($"UPDATE {table} SET {string.Join(", ", set)} WHERE {idCol} = @id",
                Par(cv).Concat(new object[] { "@id", id }).ToArray());
        }

        static object[] Par(object[] cv) => cv.Select((o, i) => i % 2 == 0 ? "@" + o : o).ToArray();

        // Object-typed API values (boxed, possibly null or DBNull) to nullable values.
        static bool Empty(object o) => o == null || o is DBNull;
        public static int? Int(object o) => Empty(o) ? (int?)null : Convert.ToInt32(o);
        public static double? Dbl(object o) => Empty(o) ? (double?)null : Convert.ToDouble(o);
        public static DateTime? Date(object o) => Empty(o) ? (DateTime?)null : Convert.ToDateTime(o);
    }
}
