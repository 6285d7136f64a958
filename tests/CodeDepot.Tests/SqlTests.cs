/*
 * Calls DataBase directly against the Sql collection's server. Each test uses a newly named
 * catalog holding a table T with a text key, an integer column and an image column. The tests
 * cover image data written and read back both as bytes and to a file, errors from a missing table,
 * applying a changed table through an adapter or through select text, moving the connection to
 * another database, and which column types NeedsQuotes reports.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using CodeDepotAddin;
using Xunit;

namespace CodeDepot.Tests
{
	[Collection("Sql")]
	public class SqlTests
	{
		/// <summary>
		/// Opens the connection and creates T. The caller owns the returned object and must close
		/// it.
		/// </summary>
		static DataBase Connect(string Catalog)
		{
			DataBase DB = new DataBase("127.0.0.1", Catalog, "sa", "secret");
			DB.Open();
			DB.ExecuteSQL("CREATE TABLE T (K VARCHAR(20) PRIMARY KEY, N INT, B IMAGE)");
			return DB;
		}

		[Fact]
		public void BlobsRoundTripExactly()
		{
			DataBase DB = Connect("Blobs" + Guid.NewGuid().ToString("N"));
			string File = Path.GetTempFileName();
			// Each blob is a byte sequence counting up from zero. Its row is first inserted with a
			// single byte and then overwritten, so the update alone has to carry the full length.
			foreach (int Length in new[] { 100, 250 })
			{
				byte[] Blob = Enumerable.Range(0, Length).Select(i => (byte)i).ToArray();
				DB.InsertBLOB("T", "K", "a" + Length, true, "B", new byte[1]);
				DB.UpdateBLOB("T", "K", "a" + Length, true, "B", Blob);
				Assert.Equal(Blob, DB.GetBLOB("SELECT B FROM T WHERE K='a" + Length + "'"));
				DB.GetBLOB("SELECT B FROM T WHERE K='a" + Length + "'", File);
				Assert.Equal(Blob, System.IO.File.ReadAllBytes(File));
			}
			// A query on a missing table returns null, while ExecuteSQL raises an Exception whose
			// message names the table.
			Assert.Null(DB.GetBLOB("SELECT B FROM Missing"));
			Exception Error = Assert.Throws<Exception>(() => DB.ExecuteSQL("INSERT INTO Missing VALUES (1)"));
			Assert.Contains("Missing", Error.Message);
			DB.Close();
		}

		[Fact]
		public void UpdateDbAppliesAddedChangedAndDeletedRows()
		{
			DataBase DB = Connect("Rows" + Guid.NewGuid().ToString("N"));
			DB.ExecuteSQL("INSERT INTO T (K, N) VALUES ('keep', 1)");
			DB.ExecuteSQL("INSERT INTO T (K, N) VALUES ('gone', 2)");
			DataSet Set = new DataSet();
			SqlDataAdapter Adapter = DB.Query(Set, "T", "SELECT K, N FROM T");
			DataTable Table = Set.Tables["T"];
			// One row is changed, one deleted and one added, so this single UpdateDb call has to
			// apply all three kinds of change.
			Table.Select("K = 'keep'")[0]["N"] = 10;
			Table.Select("K = 'gone'")[0].Delete();
			Table.Rows.Add("new", 3);
			DB.UpdateDb(Table, Adapter);
			Table = DB.Query("Copy", "SELECT K, N FROM T ORDER BY K");
			Assert.Equal(new[] { "keep:10", "new:3" }, Table.Rows.Cast<DataRow>().Select(Row => Row["K"] + ":" + Row["N"]).ToArray());
			Table.Select("K = 'new'")[0].Delete();
			// This call passes select text instead of an adapter, and afterwards exactly one row
			// may remain.
			DB.UpdateDb(Table, "SELECT K, N FROM T");
			Assert.Single(DB.Query("SELECT K FROM T").Tables[0].Rows);
			DB.Close();
		}

		[Fact]
		public void SetConnStringMovesToAnotherDatabase()
		{
			DataBase DB = Connect("First" + Guid.NewGuid().ToString("N"));
			DB.Close();
			DB.SetConnString("127.0.0.1", "Second" + Guid.NewGuid().ToString("N"), "sa", "secret");
			DB.Open();
			Assert.True(DB.ExecuteSQL("CREATE TABLE T (K INT)"));
			DB.Close();
		}

		[Fact]
		public void NeedsQuotesForTextAndDates()
		{
			Type[] Quoted = { typeof(string), typeof(DateTime), typeof(char) };
			Type[] Plain = { typeof(int), typeof(decimal), typeof(bool) };
			// Text, date and char columns need quotes; number and bool columns do not.
			Assert.All(Quoted, Type => Assert.True(DataBase.NeedsQuotes(new DataColumn("C", Type))));
			Assert.All(Plain, Type => Assert.False(DataBase.NeedsQuotes(new DataColumn("C", Type))));
		}
	}
}
