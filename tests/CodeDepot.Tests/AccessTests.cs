/*
 * Checks the DataBase helpers against a store file. Each test starts from a fresh copy of the
 * empty store embedded in the add-in assembly, under a new temporary name, so no test sees
 * another's rows. The tests check that blobs of several lengths come back whole, that rows whose
 * Code is NULL are passed over, and that failures are rethrown with a message prefix naming the
 * helper.
 */
using System;
using System.IO;
using CodeDepotAddin;
using Xunit;

namespace CodeDepot.Tests
{
	public class AccessTests
	{
		static string NewStore()
		{
			string Store = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dat");
			using (Stream Empty = typeof(frmCodeDepot).Assembly.GetManifestResourceStream("CodeDepotAddin.CodeDepot.dat"))
			using (FileStream Copy = File.Create(Store))
			{
				Empty.CopyTo(Copy);
			}
			return Store;
		}

		[Fact]
		public void BlobsComeBackWholeAcrossTheChunkBoundary()
		{
			string Store = NewStore();
			foreach (int Length in new[] { 99, 100, 250 })
			{
				// DELETE * FROM is the Jet form. Emptying the table on each pass leaves only the
				// row just inserted for GetMDBBLOB to read.
				DataBase.ExecuteMDB(Store, "DELETE * FROM Snipets");
				// The hex literal holds Length * 2 digits of '4', which is Length bytes of 0x44.
				// For example, 99 gives 198 digits and a 99-byte blob.
				DataBase.ExecutePasswordMDB(Store, "INSERT INTO Snipets (NickName, Code) VALUES ('a', X'" + new string('4', Length * 2) + "')", "any");
				byte[] Blob = DataBase.GetMDBBLOB(Store, "SELECT Code FROM Snipets");
				Assert.Equal(Length, Blob.Length);
				Assert.All(Blob, b => Assert.Equal(0x44, b));
			}
		}

		[Fact]
		public void RowsWithoutCodeAreSkipped()
		{
			string Store = NewStore();
			DataBase.ExecuteMDB(Store, "INSERT INTO Snipets (NickName) VALUES ('empty')");
			Assert.Null(DataBase.GetMDBBLOB(Store, "SELECT Code FROM Snipets"));
			DataBase.ExecuteMDB(Store, "INSERT INTO Snipets (NickName, Code) VALUES ('code', X'01')");
			// DESC puts 'empty' before 'code', so the NULL row is read first and must be passed
			// over to return { 1 }.
			Assert.Equal(new byte[] { 1 }, DataBase.GetMDBBLOB(Store, "SELECT Code FROM Snipets ORDER BY NickName DESC"));
			Assert.Equal(2, DataBase.MDBQuery(Store, "SELECT * FROM Snipets", "Snipets").Rows.Count);
			Assert.Equal("empty", DataBase.MDBPasswordQuery(Store, "SELECT NickName FROM Snipets WHERE Code IS NULL", "T", "any").Rows[0][0]);
		}

		[Fact]
		public void FailuresAreRewrapped()
		{
			string Missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dat");
			Assert.StartsWith("MDBQuery: ", Assert.Throws<Exception>(() => DataBase.MDBQuery(Missing, "SELECT * FROM Snipets", "T")).Message);
			// Opening a missing store must fail without creating the file.
			Assert.False(File.Exists(Missing));
			Assert.StartsWith("MDBQuery: ", Assert.Throws<Exception>(() => DataBase.ExecuteMDB(NewStore(), "DELETE * FROM Nothing")).Message);
			Assert.StartsWith("Get MDBBLOB Error: ", Assert.Throws<Exception>(() => DataBase.GetMDBBLOB(NewStore(), "SELECT Nothing FROM Snipets")).Message);
		}
	}
}
