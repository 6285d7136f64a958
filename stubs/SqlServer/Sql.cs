// Stand-in for Microsoft SQL Server: runs T-SQL on SQLite, translating what SQLite lacks of the
// T-SQL CodeDepot sends, and writes the results as TDS tokens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
	partial class Session
	{
		SqliteConnection Db;
		bool Failed;
		const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

		void Use(string Database)
		{
			if (Db != null)
				Db.Dispose();
			// A database that does not exist is created as a new empty file, where SQL Server
			// refuses to use it.
			Db = new SqliteConnection("Data Source=" + Path.Combine(Program.Folder, Regex.Replace(Database, @"\W", "_") + ".db"));
			Db.Open();
			// The new name is also sent as the old one, where SQL Server sends the previous
			// database's name.
			EnvChange(1, Database, Database);
		}

		/// <summary>
		/// Runs each statement of a batch; the first that fails ends it with an ERROR token.
		/// SqlClient's SET FMTONLY ON asks for metadata alone, SET NO_BROWSETABLE ON for the
		/// table and key columns of the result as well.
		/// </summary>
		void Execute(string Sql, List<SqliteParameter> Parameters, int DoneToken)
		{
			Failed = false;
			bool SchemaOnly = Regex.IsMatch(Sql, @"SET\s+FMTONLY\s+ON", Options);
			bool Browse = Regex.IsMatch(Sql, @"SET\s+NO_BROWSETABLE\s+ON", Options);
			Sql = Regex.Replace(Sql, @"SET\s+(FMTONLY|NO_BROWSETABLE)\s+(ON|OFF)\s*;?", ";", Options);
			try
			{
				foreach (string Statement in Split(Sql))
					Run(Statement.Trim(), Parameters, SchemaOnly, Browse, DoneToken);
			}
			catch (Exception Ex)
			{
				// Every failure is reported as error 50000, class 16, with SQLite's message,
				// rather than with SQL Server's own error numbers and texts.
				Error(50000, 16, Ex.Message.Replace("\r\n", " "));
				Done(DoneToken, 0x03, 0, 0);
				Failed = true;
			}
		}

		/// <summary>
		/// Splits on semicolons outside quotes and brackets.
		/// </summary>
		static List<string> Split(string Sql)
		{
			List<string> Statements = new List<string>();
			int Start = 0;
			char Quote = '\0';
			for (int i = 0; i < Sql.Length; i++)
			{
				char c = Sql[i];
				if (Quote != '\0')
				{
					if (c == Quote)
						Quote = '\0';
				}
				else if (c == '\'' || c == '"')
					Quote = c;
				else if (c == '[')
					Quote = ']';
				else if (c == ';')
				{
					Statements.Add(Sql.Substring(Start, i - Start));
					Start = i + 1;
				}
			}
			Statements.Add(Sql.Substring(Start));
			return Statements;
		}

		void Run(string Statement, List<SqliteParameter> Parameters, bool SchemaOnly, bool Browse, int DoneToken)
		{
			Match M;
			if (Statement == "")
				return;
			if ((M = Regex.Match(Statement, @"^IF\s+(NOT\s+)?EXISTS\s*\((.*?)\)\s*BEGIN\s+(.*)\s+END$", Options)).Success)
			{
				bool Exists;
				using (SqliteCommand Test = new SqliteCommand(Translate(M.Groups[2].Value), Db))
				using (SqliteDataReader Reader = Test.ExecuteReader())
					Exists = Reader.Read();
				if (Exists != M.Groups[1].Success)
					Run(M.Groups[3].Value.Trim(), Parameters, SchemaOnly, Browse, DoneToken);
				return;
			}
			if ((M = Regex.Match(Statement, @"^USE\s+\[?(\w+)\]?\s*(.*)$", Options)).Success)
			{
				Use(M.Groups[1].Value);
				Run(M.Groups[2].Value, Parameters, SchemaOnly, Browse, DoneToken);
				return;
			}
			// Apart from IF EXISTS ... BEGIN ... END and USE, statements reach SQLite with only
			// Translate's rewrites, so T-SQL that SQLite lacks fails here, unlike on SQL Server.
			using (SqliteCommand Command = new SqliteCommand(Translate(Statement), Db))
			{
				foreach (SqliteParameter Parameter in Parameters)
				{
					if (Statement.IndexOf(Parameter.ParameterName, StringComparison.OrdinalIgnoreCase) >= 0)
						Command.Parameters.Add(Parameter.Clone());
				}
				using (SqliteDataReader Reader = Command.ExecuteReader())
				{
					if (Reader.FieldCount == 0)
					{
						Done(DoneToken, 0x11, 0, Reader.RecordsAffected);
						return;
					}
					string Table = Browse ? Regex.Match(Statement, @"\bFROM\s+\[?(\w+)", Options).Groups[1].Value : null;
					Result(Reader, SchemaOnly, Table, DoneToken);
				}
			}
		}

		/// <summary>
		/// INFORMATION_SCHEMA.TABLES becomes SQLite's own list of tables; a table's VARCHAR
		/// columns compare without case, as with SQL Server's default collation.
		/// </summary>
		static string Translate(string Statement)
		{
			Statement = Regex.Replace(Statement, @"INFORMATION_SCHEMA\.TABLES", "(SELECT name AS TABLE_NAME FROM sqlite_master WHERE type = 'table')", Options);
			if (Regex.IsMatch(Statement, @"^CREATE\s+TABLE", Options))
				Statement = Regex.Replace(Statement, @"VARCHAR\s*\(\s*\d+\s*\)", "$0 COLLATE NOCASE", Options);
			return Statement;
		}

		/// <summary>
		/// Column types: INT (4 bytes) and BIGINT as INTN, REAL as FLTN, BLOBs as varbinary(max),
		/// columns declared (N)VARCHAR(n) as nvarchar(n), and everything else as nvarchar(max).
		/// </summary>
		void Result(SqliteDataReader Reader, bool SchemaOnly, string Table, int DoneToken)
		{
			int Count = Reader.FieldCount;
			char[] Kinds = new char[Count];
			List<string> Keys = new List<string>(), Columns = new List<string>();
			if (Table != null)
			{
				using (SqliteCommand Info = new SqliteCommand("PRAGMA table_info([" + Table + "])", Db))
				using (SqliteDataReader Pragma = Info.ExecuteReader())
				{
					while (Pragma.Read())
					{
						Columns.Add(Pragma.GetString(1).ToLower());
						if (Pragma.GetInt64(5) > 0)
							Keys.Add(Pragma.GetString(1).ToLower());
					}
				}
			}
			Bytes(0x81);
			Short(Count);
			for (int i = 0; i < Count; i++)
			{
				Type Field = Reader.GetFieldType(i);
				Kinds[i] = Field == typeof(int) || Field == typeof(short) ? 'i' : Field == typeof(long) || Field == typeof(bool) ? 'l' : Field == typeof(double) || Field == typeof(float) || Field == typeof(decimal) ? 'f' : Field == typeof(byte[]) ? 'b' : 's';
				Match Declared = Regex.Match(Reader.GetDataTypeName(i) ?? "", @"CHAR\s*\(\s*(\d+)", Options);
				if (Kinds[i] == 's' && Declared.Success && int.Parse(Declared.Groups[1].Value) <= 4000)
					Kinds[i] = 'n';
				bool Key = Keys.Contains(Reader.GetName(i).ToLower());
				Int(0);
				Bytes(Key ? 0x08 : 0x09, 0);
				if (Kinds[i] == 'i' || Kinds[i] == 'l')
					Bytes(0x26, Kinds[i] == 'i' ? 4 : 8);
				else if (Kinds[i] == 'f')
					Bytes(0x6D, 8);
				else if (Kinds[i] == 'b')
					Bytes(0xA5, 0xFF, 0xFF);
				else
				{
					Bytes(0xE7);
					Short(Kinds[i] == 'n' ? int.Parse(Declared.Groups[1].Value) * 2 : 0xFFFF);
					Bytes(Collation);
				}
				ByteText(Reader.GetName(i));
			}
			if (Table != null)
			{
				Bytes(0xA4);
				Short(3 + Table.Length * 2);
				Bytes(1);
				ShortText(Table);
				Bytes(0xA5);
				Short(3 * Count);
				for (int i = 0; i < Count; i++)
				{
					string Name = Reader.GetName(i).ToLower();
					Bytes(i + 1, Columns.Contains(Name) ? 1 : 0, Keys.Contains(Name) ? 0x08 : Columns.Contains(Name) ? 0 : 0x04);
				}
			}
			long Rows = 0;
			while (!SchemaOnly && Reader.Read())
			{
				Rows++;
				Bytes(0xD1);
				for (int i = 0; i < Count; i++)
					Value(Kinds[i], Reader.IsDBNull(i) ? null : Reader.GetValue(i));
			}
			Done(DoneToken, 0x11, 0xC1, Rows);
		}

		void Value(char Kind, object Value)
		{
			if (Kind == 'i' || Kind == 'l' || Kind == 'f')
			{
				if (Value == null)
				{
					Bytes(0);
					return;
				}
				byte[] Data = Kind == 'i' ? BitConverter.GetBytes(Convert.ToInt32(Value)) : Kind == 'l' ? BitConverter.GetBytes(Convert.ToInt64(Value)) : BitConverter.GetBytes(Convert.ToDouble(Value));
				Bytes(Data.Length);
				Out.Write(Data, 0, Data.Length);
				return;
			}
			byte[] Content = Value == null ? null : Kind == 'b' ? (byte[])Value : Encoding.Unicode.GetBytes(Value.ToString());
			if (Kind == 'n')
			{
				Short(Value == null ? 0xFFFF : Content.Length);
				if (Value != null)
					Out.Write(Content, 0, Content.Length);
				return;
			}
			if (Value == null)
			{
				Out.Write(BitConverter.GetBytes(-1L), 0, 8);
				return;
			}
			Out.Write(BitConverter.GetBytes((long)Content.Length), 0, 8);
			if (Content.Length > 0)
			{
				Int(Content.Length);
				Out.Write(Content, 0, Content.Length);
			}
			Int(0);
		}
	}
}
