// Stand-in for System.Data.OleDb with the Jet provider (Mono does not implement OleDb): the
// classes the DAL calls, handing the work to SQLite through Mono.Data.Sqlite. Jet's meaning of
// the DAL's SQL is kept: "Data Source=<file>", SELECT TOP n, and parameters bound by position to
// the distinct @names of the statement in order of first appearance.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        BigInt, Char, Date, Decimal, Integer, LongVarChar, TinyInt, VarChar
    }

    public class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;

        /// <summary>
        /// Only the Data Source value is kept. Provider and the other keywords, which
        /// OleDbConnection passes on to the provider, have no effect here.
        /// </summary>
        public OleDbConnection(string connectionString)
        {
            Match source = Regex.Match(connectionString, @"Data Source\s*=\s*([^;]+)", RegexOptions.IgnoreCase);
            Inner = new SqliteConnection("Data Source=" + source.Groups[1].Value.Trim() + ";Default Timeout=30");
        }

        public ConnectionState State { get { return Inner.State; } }
        public void Open() { Inner.Open(); }
        public void Close() { Inner.Close(); }
        public void Dispose() { Inner.Dispose(); }
        public OleDbTransaction BeginTransaction() { return new OleDbTransaction(Inner.BeginTransaction()); }
    }

    /// <summary>A SQLite transaction; closing the connection before Commit rolls it back.</summary>
    public class OleDbTransaction
    {
        internal readonly SqliteTransaction Inner;
        internal OleDbTransaction(SqliteTransaction inner) { Inner = inner; }
        public void Commit() { Inner.Commit(); }
    }

    public class OleDbParameter
    {
        /// <summary>
        /// Type and size are stored, but Build binds only Value, so no conversion to the OleDbType
        /// happens, unlike OleDb, which converts the value to that type when binding.
        /// </summary>
        public OleDbParameter(string name, OleDbType type, int size)
        {
            ParameterName = name;
            OleDbType = type;
            Size = size;
        }

        public string ParameterName { get; set; }
        public OleDbType OleDbType { get; set; }
        public int Size { get; set; }
        public object Value { get; set; }
    }

    public class OleDbParameterCollection
    {
        private readonly List<OleDbParameter> items = new List<OleDbParameter>();

        public OleDbParameter Add(string name, OleDbType type) { return Add(name, type, 0); }

        public OleDbParameter Add(string name, OleDbType type, int size)
        {
            OleDbParameter p = new OleDbParameter(name, type, size);
            items.Add(p);
            return p;
        }

        public int Count { get { return items.Count; } }
        public OleDbParameter this[int index] { get { return items[index]; } }
    }

    public class OleDbCommand
    {
        private static readonly Regex Top = new Regex(@"^\s*select\s+top\s+(\d+)\s+", RegexOptions.IgnoreCase);
        private static readonly Regex Marker = new Regex(@"'[^']*'|@\w+");

        public OleDbCommand(string sql, OleDbConnection connection)
        {
            CommandText = sql;
            Connection = connection;
            Parameters = new OleDbParameterCollection();
        }

        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbParameterCollection Parameters { get; private set; }
        public OleDbTransaction Transaction { get; set; }

        /// <summary>The SQLite command: TOP n becomes LIMIT n, the i-th distinct @name takes the i-th value.</summary>
        internal SqliteCommand Build()
        {
            string sql = CommandText;
            Match top = Top.Match(sql);
            if (top.Success)
                sql = "SELECT " + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            SqliteCommand cmd = new SqliteCommand(sql, Connection.Inner);
            if (Transaction != null)
                cmd.Transaction = Transaction.Inner;
            List<string> names = new List<string>();
            foreach (Match m in Marker.Matches(sql))
                if (m.Value[0] == '@' && !names.Exists(n => string.Equals(n, m.Value, StringComparison.OrdinalIgnoreCase)))
                    names.Add(m.Value);
            for (int i = 0; i < names.Count && i < Parameters.Count; i++)
                cmd.Parameters.AddWithValue(names[i], Parameters[i].Value ?? DBNull.Value);
            return cmd;
        }

        public int ExecuteNonQuery() { using (SqliteCommand cmd = Build()) return cmd.ExecuteNonQuery(); }
        /// <summary>
        /// An empty result set gives DBNull.Value here, whereas OleDbCommand.ExecuteScalar returns
        /// null for it.
        /// </summary>
        public object ExecuteScalar() { using (SqliteCommand cmd = Build()) return cmd.ExecuteScalar() ?? DBNull.Value; }
        public OleDbDataReader ExecuteReader() { return new OleDbDataReader(Build().ExecuteReader()); }
    }

    public class OleDbDataAdapter
    {
        private readonly OleDbCommand command;

        public OleDbDataAdapter(OleDbCommand command) { this.command = command; }

        public int Fill(DataTable table)
        {
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(command.Build()))
                return adapter.Fill(table);
        }
    }

    /// <summary>Reads the rows of the SQLite reader it wraps.</summary>
    public class OleDbDataReader : DbDataReader
    {
        private readonly DbDataReader inner;

        internal OleDbDataReader(DbDataReader inner) { this.inner = inner; }

        public override object this[string name] { get { return inner[name]; } }
        public override object this[int ordinal] { get { return inner[ordinal]; } }
        public override int Depth { get { return inner.Depth; } }
        public override int FieldCount { get { return inner.FieldCount; } }
        public override bool HasRows { get { return inner.HasRows; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int RecordsAffected { get { return inner.RecordsAffected; } }
        public override bool Read() { return inner.Read(); }
        public override bool NextResult() { return inner.NextResult(); }
        public override void Close() { inner.Close(); }
        public override DataTable GetSchemaTable() { return inner.GetSchemaTable(); }
        public override bool GetBoolean(int i) { return inner.GetBoolean(i); }
        public override byte GetByte(int i) { return inner.GetByte(i); }
        public override long GetBytes(int i, long offset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(i, offset, buffer, bufferOffset, length); }
        public override char GetChar(int i) { return inner.GetChar(i); }
        public override long GetChars(int i, long offset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(i, offset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int i) { return inner.GetDataTypeName(i); }
        public override DateTime GetDateTime(int i) { return inner.GetDateTime(i); }
        public override decimal GetDecimal(int i) { return inner.GetDecimal(i); }
        public override double GetDouble(int i) { return inner.GetDouble(i); }
        public override IEnumerator GetEnumerator() { return inner.GetEnumerator(); }
        public override Type GetFieldType(int i) { return inner.GetFieldType(i); }
        public override float GetFloat(int i) { return inner.GetFloat(i); }
        public override Guid GetGuid(int i) { return inner.GetGuid(i); }
        public override short GetInt16(int i) { return inner.GetInt16(i); }
        public override int GetInt32(int i) { return inner.GetInt32(i); }
        public override long GetInt64(int i) { return inner.GetInt64(i); }
        public override string GetName(int i) { return inner.GetName(i); }
        public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
        public override string GetString(int i) { return inner.GetString(i); }
        public override object GetValue(int i) { return inner.GetValue(i); }
        public override int GetValues(object[] values) { return inner.GetValues(values); }
        public override bool IsDBNull(int i) { return inner.IsDBNull(i); }
    }
}
