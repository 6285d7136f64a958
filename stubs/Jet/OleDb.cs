// Stand-in for the Jet OLE DB provider behind System.Data.OleDb, which exists only on Windows:
// the members CodeDepot calls, handing the SQL to SQLite (Mono.Data.Sqlite). It is compiled into
// CodeDepot.exe off Windows, where its types win over Mono's unimplemented ones.
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public enum OleDbType
	{
		Binary = 128
	}

	public class OleDbConnection : IDisposable
	{
		internal SqliteConnection Sqlite;

		/// <summary>
		/// Opens the file that "Data Source=" names. As with Jet, a missing file is an error, and
		/// the database password is not asked for, since the file has none.
		/// </summary>
		public OleDbConnection(string ConnectionString)
		{
			string File = Regex.Match(ConnectionString, "Data Source=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value;
			Sqlite = new SqliteConnection("Data Source=" + File + ";FailIfMissing=True");
		}

		public void Open()
		{
			Sqlite.Open();
		}

		public void Close()
		{
			Sqlite.Close();
		}

		public void Dispose()
		{
			Sqlite.Dispose();
		}
	}

	public class OleDbCommand
	{
		internal SqliteCommand Sqlite;
		public OleDbConnection Connection;
		public OleDbParameterCollection Parameters;

		public OleDbCommand(string CommandText, OleDbConnection Connection)
		{
			this.Connection = Connection;
			// Jet takes "DELETE * FROM", SQLite only "DELETE FROM".
			CommandText = Regex.Replace(CommandText, @"^\s*DELETE\s+\*\s+FROM", "DELETE FROM", RegexOptions.IgnoreCase);
			Sqlite = new SqliteCommand(CommandText, Connection.Sqlite);
			Parameters = new OleDbParameterCollection(Sqlite);
		}

		public int ExecuteNonQuery()
		{
			return Sqlite.ExecuteNonQuery();
		}

		public OleDbDataReader ExecuteReader(CommandBehavior Behavior)
		{
			return new OleDbDataReader(Sqlite.ExecuteReader(Behavior));
		}
	}

	public class OleDbParameterCollection
	{
		SqliteCommand Command;

		internal OleDbParameterCollection(SqliteCommand Command)
		{
			this.Command = Command;
		}

		/// <summary>
		/// Parameters bind by their @names.
		/// </summary>
		public OleDbParameter Add(string Name, OleDbType Type, int Size)
		{
			return new OleDbParameter(Command.Parameters.Add(Name, DbType.Binary, Size));
		}
	}

	public class OleDbParameter
	{
		SqliteParameter Sqlite;

		internal OleDbParameter(SqliteParameter Sqlite)
		{
			this.Sqlite = Sqlite;
		}

		public object Value
		{
			get { return Sqlite.Value; }
			set { Sqlite.Value = value; }
		}
	}

	public class OleDbDataReader
	{
		DbDataReader Reader;

		internal OleDbDataReader(DbDataReader Reader)
		{
			this.Reader = Reader;
		}

		public bool Read()
		{
			return Reader.Read();
		}

		public bool IsDBNull(int Ordinal)
		{
			return Reader.IsDBNull(Ordinal);
		}

		public long GetBytes(int Ordinal, long FieldOffset, byte[] Buffer, int BufferOffset, int Length)
		{
			return Reader.GetBytes(Ordinal, FieldOffset, Buffer, BufferOffset, Length);
		}

		public void Close()
		{
			Reader.Close();
		}
	}

	public class OleDbDataAdapter : DbDataAdapter
	{
		public OleDbDataAdapter(string SelectCommandText, string ConnectionString)
		{
			SelectCommand = new OleDbCommand(SelectCommandText, new OleDbConnection(ConnectionString)).Sqlite;
		}
	}
}
