// Stand-in for the OLE DB provider (Mono's System.Data.OleDb only throws): OleDbConnection,
// OleDbCommand with its parameters and OleDbDataReader, the members DatabaseNotifier calls, handed on
// to SqlClient.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;

namespace System.Data.OleDb
{
	public class OleDbConnection : IDisposable
	{
		internal SqlConnection Sql;

		// The connection string less its Provider key, which SqlClient does not take.
		public OleDbConnection(string connectionString)
		{
			DbConnectionStringBuilder b = new DbConnectionStringBuilder();
			b.ConnectionString = connectionString;
			b.Remove("Provider");
			Sql = new SqlConnection(b.ConnectionString);
		}

		public void Open() { Sql.Open(); }
		public void Close() { Sql.Close(); }
		public void Dispose() { Sql.Dispose(); }
	}

	public class OleDbCommand : IDisposable
	{
		public OleDbConnection Connection { get; set; }
		public string CommandText { get; set; }
		public CommandType CommandType { get; set; }
		public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

		public OleDbDataReader ExecuteReader()
		{
			SqlCommand c = new SqlCommand(CommandText, Connection.Sql) { CommandType = CommandType };
			c.Parameters.AddRange(Parameters.ToArray());
			return new OleDbDataReader(c.ExecuteReader());
		}

		/// <summary>
		/// Dispose does nothing in this stub, unlike the real OleDbCommand, which releases its own
		/// resources here; the SqlCommand that ExecuteReader builds is not kept.
		/// </summary>
		public void Dispose() { }
	}

	public class OleDbParameterCollection : List<SqlParameter>
	{
		/// <summary>
		/// Parameters become SqlParameter objects that bind by name, whereas the real OLE DB
		/// provider binds command parameters by position and ignores their names.
		/// </summary>
		public void AddWithValue(string name, object value) { Add(new SqlParameter(name, value)); }
	}

	public class OleDbDataReader : DbDataReader
	{
		readonly SqlDataReader r;

		internal OleDbDataReader(SqlDataReader reader) { r = reader; }

		public override int Depth => r.Depth;
		public override int FieldCount => r.FieldCount;
		public override bool HasRows => r.HasRows;
		public override bool IsClosed => r.IsClosed;
		public override int RecordsAffected => r.RecordsAffected;
		public override object this[int i] => r[i];
		public override object this[string name] => r[name];
		public override void Close() => r.Close();
		public override DataTable GetSchemaTable() => r.GetSchemaTable();
		public override bool NextResult() => r.NextResult();
		public override bool Read() => r.Read();
		public override IEnumerator GetEnumerator() => r.GetEnumerator();
		public override string GetName(int i) => r.GetName(i);
		public override int GetOrdinal(string name) => r.GetOrdinal(name);
		public override string GetDataTypeName(int i) => r.GetDataTypeName(i);
		public override Type GetFieldType(int i) => r.GetFieldType(i);
		public override object GetValue(int i) => r.GetValue(i);
		public override int GetValues(object[] values) => r.GetValues(values);
		public override bool IsDBNull(int i) => r.IsDBNull(i);
		public override bool GetBoolean(int i) => r.GetBoolean(i);
		public override byte GetByte(int i) => r.GetByte(i);
		public override long GetBytes(int i, long o, byte[] b, int bo, int n) => r.GetBytes(i, o, b, bo, n);
		public override char GetChar(int i) => r.GetChar(i);
		public override long GetChars(int i, long o, char[] b, int bo, int n) => r.GetChars(i, o, b, bo, n);
		public override DateTime GetDateTime(int i) => r.GetDateTime(i);
		public override decimal GetDecimal(int i) => r.GetDecimal(i);
		public override double GetDouble(int i) => r.GetDouble(i);
		public override float GetFloat(int i) => r.GetFloat(i);
		public override Guid GetGuid(int i) => r.GetGuid(i);
		public override short GetInt16(int i) => r.GetInt16(i);
		public override int GetInt32(int i) => r.GetInt32(i);
		public override long GetInt64(int i) => r.GetInt64(i);
		public override string GetString(int i) => r.GetString(i);
	}
}
