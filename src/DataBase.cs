using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;


namespace CodeDepotAddin
{
    /// <summary>
    /// Static members take an Access file path and build their own connection on each call.
    /// Instance members share the one SqlConnection made in the constructor. ExecuteSQL,
    /// InsertBLOB, UpdateBLOB and both GetBLOB overloads need Open() to be called first.
    /// </summary>
    public class DataBase
    {
		/*****************************************************************************
		 *                     MS ACCESS INSERT/UPDATE FUNCTIONS
		 *****************************************************************************/

		//must not have a password or password must be set before connecting
		public static DataTable MDBPasswordQuery(string MDBPath, string Query, string Table, string Password)
		{
			try
			{
				DataTable Dtable = new DataTable(Table);
				string connString = "Provider=Microsoft.Jet.OLEDB.4.0;";
				connString += "Data Source="+MDBPath+";";
				connString += "Jet OLEDB:Database Password="+Password+";";
				OleDbDataAdapter Daccess = new OleDbDataAdapter (Query, connString);
				Daccess.Fill(Dtable);  
				return Dtable;
			}
			catch (Exception Err)
			{
				// Only the message survives the rewrap; the inner exception's type and stack are
				// dropped.
				throw new Exception("MDBQuery: " + Err.Message);
			}

		}
		/// <summary>
		/// Gets a BLOB field and returns a byte array
		/// </summary>
		/// <param name="MDBPath"></param>
		/// <param name="Query">standard query use the blob field as one of the result sets</param>
		/// <returns>byte []</returns>
		public static byte [] GetMDBBLOB(string MDBPath, string Query)
		{
			MemoryStream MyStream = null; // MemoryStream.
			byte[] Data = null;
			OleDbDataReader Reader = null;

			//connect
			string connString = "Provider=Microsoft.Jet.OLEDB.4.0;";
			connString += "Data Source="+MDBPath+";";
			connString += "User ID=;Password=;";
			OleDbConnection MyConnection = new OleDbConnection(connString);
			try 
			{ 
				MyConnection.Open();
				OleDbCommand MyCommand = new OleDbCommand (Query, MyConnection);

				// Gets the BLOB from the first column and stores it in MyData.
				int ChunkSize = 100;
				byte[] MyData = new byte[ChunkSize];

				long lStartPos =0;

				// With SequentialAccess the row is not buffered, so GetBytes must be called with
				// offsets that only move forward, as the loop below does.
				Reader = MyCommand.ExecuteReader(CommandBehavior.SequentialAccess);
				// Reads all BLOBs in the Reader.
				while (Reader.Read()) 
				{ 
					// Rows with a null column 0 are skipped. With no rows, or only null ones, the
					// method returns null.
					if(!Reader.IsDBNull(0))
					{				
						MyStream = new MemoryStream();
						lStartPos=0;
						// GetBytes returns how many bytes it copied. A full ChunkSize means more
						// may follow, and anything less is the last chunk. For example, a 250-byte
						// field reads as 100, 100, 50.
						long retval = Reader.GetBytes(0, lStartPos, MyData, 0, ChunkSize);
						while ( retval == ChunkSize)
						{				
							MyStream .Write (MyData, 0, MyData.Length);
							MyStream .Flush();
							lStartPos = lStartPos + ChunkSize;
							retval = Reader.GetBytes(0, lStartPos, MyData, 0, ChunkSize);
						}

						// The last buffer size may be less then the MyData.length to fill so only use 
						// the number of bytes read.
						if(retval != 0 )
						{
							MyStream .Write (MyData, 0, (int)retval);
							MyStream .Flush();
						}
 
						// Seeks the beginning of the stream and copies it to the array.
						MyStream .Seek(0, SeekOrigin .Begin);
						// Each row replaces Data, so with several rows only the last non-null BLOB
						// is returned.
						Data = MyStream.ToArray();			
					}				
				}
			}
			catch(Exception e)
			{
				Data = null;
				throw new Exception("Get MDBBLOB Error: " + e.Message);
			}
			finally
			{
				if (MyStream != null)
					MyStream .Close();

				if (Reader != null)
					Reader.Close();	
				MyConnection.Close();
			}
			return Data;
		}

		public static DataTable MDBQuery(string MDBPath, string Query, string Table)
		{
			try
			{
				//connect
				string connString = "Provider=Microsoft.Jet.OLEDB.4.0;";
				connString += "Data Source="+MDBPath+";";
				connString += "User ID=;Password=;";
				DataSet Dset=new DataSet() ;
				OleDbDataAdapter Daccess = new OleDbDataAdapter (Query, connString);
				for (int i = 0; i < Dset.Tables.Count; i++)
				{
					//clear any existing table of that name
					if(Dset.Tables[i].TableName == Table)
					{
						Dset.Tables[i].Clear();
					}
				}
				// Fill creates the table under the name Table, and the returned DataTable stays
				// owned by Dset.
				Daccess.Fill(Dset, Table);
				return Dset.Tables[Table];
			}
			catch (Exception Err)
			{
				throw new Exception("MDBQuery: " + Err.Message);
			}
		}

		//must not have a password or password must be set before connecting
		public static void ExecutePasswordMDB(string MDBPath, string Command, string Password)
		{
			try
			{
				string connString = "Provider=Microsoft.Jet.OLEDB.4.0;";
				connString += "Data Source="+MDBPath+";";
				connString += "Jet OLEDB:Database Password="+Password+";";
				OleDbConnection myConnection = new OleDbConnection(connString);
				OleDbCommand myCommand = new OleDbCommand(Command,myConnection);
				myCommand.Connection.Open();
				try
				{
					myCommand.ExecuteNonQuery();
				}
				finally
				{
					myCommand.Connection.Close();
					myConnection.Close();
				}
			}
			catch (Exception Err)
			{
				throw new Exception("MDBQuery: " + Err.Message);
			}
		}

		//no password at all
		public static void ExecuteMDB(string MDBPath, string Command)
		{
			try
			{
				string connString = "Provider=Microsoft.Jet.OLEDB.4.0;";
				connString += "Data Source="+MDBPath+";";
				connString += "User ID=;Password=;";
				OleDbConnection myConnection = new OleDbConnection(connString);
				OleDbCommand myCommand = new OleDbCommand(Command,myConnection);
				myCommand.Connection.Open();
				try
				{
					myCommand.ExecuteNonQuery();
				}
				finally
				{
					myCommand.Connection.Close();
					myConnection.Close();
				}
			}
			catch (Exception Err)
			{
				throw new Exception("MDBQuery: " + Err.Message);
			}
		}

		/*****************************************************************************
		 *                     MS SQL INSERT/UPDATE FUNCTIONS
		 *****************************************************************************/

		private string ConnString;
		SqlConnection dbConn = null;
		SqlDataAdapter dbData = null;

		/// <summary>
		/// The connection is opened and closed once here, so a bad server name or login fails at
		/// construction rather than at the first query. SqlException is rewrapped as a plain
		/// Exception that keeps only the message.
		/// </summary>
		public DataBase(string Server, string Catalog, string Username, string Password)
		{
			if (Server == null || Username == null | Password == null)
			{
				throw new Exception("All paramterers must be set");
			}

			//default db
			if (Catalog == null)
			{
				// A null catalog falls back to master.
				Catalog = "master";
			}

			ConnString="data source="+Server+";";
			ConnString += "initial catalog="+Catalog+";";
			ConnString += "password="+Password+";";
			// With persist security info off, the password is not returned by ConnectionString
			// once the connection has been opened.
			ConnString += "persist security info=False;";
			ConnString += "user id="+Username+";";

			try
			{
				dbConn = new SqlConnection(ConnString);
				dbConn.Open();
				dbConn.Close();

				dbData = new SqlDataAdapter();
			}
			catch (SqlException err) 
			{
				throw new Exception(err.Message);
			}
		}
		/// <summary>
		/// Open Connection
		/// </summary>
		public void Open()
		{
			dbConn.Open();
		}

		/// <summary>
		/// Close Connection
		/// </summary>
		public void Close()
		{
			dbConn.Close();
		}

		/// <summary>
		/// Query the DB
		/// </summary>
		/// <param name="QueryString">
		/// SQL query
		/// </param>
		/// <returns>
		/// Returns a dataset of the query results in table 0
		/// </returns>
		public DataSet Query(string QueryString)
		{
			// Fill opens a closed connection itself and closes it afterwards, so this works
			// without Open().
			DataSet dSet = new DataSet();
			SqlDataAdapter dA = new SqlDataAdapter(QueryString, dbConn);
			dA.Fill(dSet);
			return dSet;
		}

		/// <summary>
		/// Query the DB
		/// </summary>
		/// <param name="Table">
		/// Name of the structure being filled
		/// </param>
		/// <param name="QueryString">
		/// SQL query
		/// </param>
		/// <returns>
		/// Returns a copy of the first table of the query results
		/// </returns>
		public DataTable Query(string Table, string QueryString)
		{
			try
			{
				DataSet dSet = new DataSet();
				SqlDataAdapter dA = new SqlDataAdapter(QueryString, dbConn);
				dA.Fill(dSet, Table);
				// Copy detaches the result from the local DataSet. Table 0 is the one just filled,
				// because dSet starts empty.
				return dSet.Tables[0].Copy();
			}
			catch(Exception Err)
			{
				throw new Exception(Err.Message);
			}
		}

		/// <summary>
		/// Create the SQL Adapter for filling a table in dSet and return the SQLAdapter
		/// </summary>
		/// <param name="dSet">
		/// DataSet to be filled with the query
		/// </param>
		/// <param name="Table">
		/// Table name in the dataset
		/// </param>
		/// <param name="QueryString">
		/// query to be passed to the sql server
		/// </param>
		/// <returns>
		/// Returns the SQLDataAdapter in case we need to use it in any way
		/// </returns>
		public SqlDataAdapter Query(DataSet dSet, string Table, string QueryString)
		{
			try
			{
				// dbData is replaced on every call. The returned adapter carries the select text
				// that UpdateDb(DataTable, object) builds its commands from.
				dbData = new SqlDataAdapter(QueryString, dbConn);
				for (int i = 0; i < dSet.Tables.Count; i++)
				{
					//clear the rows of any existing table of that name
					if(dSet.Tables[i].TableName == Table)
					{
						// Clearing rows keeps the columns; otherwise Fill would append the new
						// rows after the old ones.
						dSet.Tables[i].Rows.Clear();
					}
				}
				dbData.Fill(dSet, Table);
				return dbData;
			}
			catch(Exception Err)
			{
				throw new Exception(Err.Message);
			}
		}

        /// <summary>
        /// Check if the column has to be quoted because of type string or datetime
        /// </summary>
        /// <param name="Col"></param>
        /// <returns></returns>
        public static bool NeedsQuotes(DataColumn Col)
        {
            // Only String, DateTime and Char count as needing quotes. Numeric, Boolean and all
            // other types return false.
            Type X = Col.DataType;
            if (X == Type.GetType("System.String"))
            {
                return true;
            }
            else if (X == Type.GetType("System.DateTime"))
            {
                return true;
            }
            else if (X == Type.GetType("System.Char"))
            {
                return true;
            }
            return false;
        }

		/// <summary>
		/// Execute Non-Query
		/// </summary>
		/// <param name="Command">SQL Command</param>
		/// <returns>True or Error Exception</returns>
		public bool ExecuteSQL(string Command)
		{
			try
			{
				// This returns true or throws, and never returns false.
				SqlCommand X = new SqlCommand(Command, dbConn);
				X.ExecuteNonQuery();
				return true;
			}
			catch(Exception E)
			{
				throw new Exception(E.Message);
			}
		}

		/// <summary>
		/// Insert a BLOB into a table
		/// </summary>
		/// <param name="Table">Table Name</param>
		/// <param name="LookUpField">Field name used to determine the unique entry in the table the data is to be inserted into</param>
		/// <param name="LookUpData">Data that identifies the row in the table the data is to be inserted into</param>
		/// <param name="IsLookUpString">Specifies if the Look up value is a quoted string</param>
		/// <param name="BLOBField">Name to the BLOB field in the table</param>
		/// <param name="BLOB">Array of Bytes to be inserted into the named BLOB Field</param>
		public void InsertBLOB(string Table, string LookUpField, string LookUpData, bool IsLookUpString, string BLOBField, Byte [] BLOB)
		{
			string SQLInsert ;

			// Table and column names are placed by String.Format and only the values go in as
			// parameters. For example, Table "T", LookUpField "K" and BLOBField "B" give INSERT
			// INTO T (K,B) VALUES (@LookUpData,@B).
			SQLInsert = String.Format("INSERT INTO {0} ({1},{2}) VALUES (@LookUpData,@{3})", Table, LookUpField, BLOBField, BLOBField);

			SqlCommand Cmd = new SqlCommand(SQLInsert, this.dbConn );
			// A null LookUpData is sent as DBNull.
			Cmd.Parameters.Add(new SqlParameter("@LookUpData", (object)LookUpData ?? DBNull.Value));
			// BLOB must not be null, since its Length sizes the Image parameter.
			SqlParameter p = Cmd.Parameters.Add("@"+BLOBField, SqlDbType.Image, BLOB.Length );
			p.Value = BLOB;
			Cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Update a BLOB in a table
		/// </summary>
		/// <param name="Table">Table Name</param>
		/// <param name="LookUpField">Field name used to determine the unique entry in the table the data is to be updated</param>
		/// <param name="LookUpData">Data that identifies the row in the table to  be updated</param>
		/// <param name="IsLookUpString">Specifies if the Look up value is a quoted string</param>
		/// <param name="BLOBField">Name to the BLOB field in the table</param>
		/// <param name="BLOB">Array of Bytes to be updated into the named BLOB Field</param>
		public void UpdateBLOB(string Table, string LookUpField, string LookUpData, bool IsLookUpString, string BLOBField, Byte [] BLOB)
		{
			string SQLUpdate ;

			// With Table "T", BLOBField "B" and LookUpField "K" this gives UPDATE T SET B=@B WHERE
			// (K=@LookUpData). Every matching row receives the bytes.
			SQLUpdate = String.Format("UPDATE {0} SET {1}=@{1} WHERE ({2}=@LookUpData)", Table, BLOBField, LookUpField);

			SqlCommand Cmd = new SqlCommand(SQLUpdate, this.dbConn );
			Cmd.Parameters.Add(new SqlParameter("@LookUpData", (object)LookUpData ?? DBNull.Value));
			SqlParameter p = Cmd.Parameters.Add("@"+BLOBField, SqlDbType.Image, BLOB.Length );
			p.Value = BLOB;
			Cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// retrieve BLOB data from database and write it to a file
		/// </summary>
		/// <param name="Query">SQL query that is to return a BLOB</param>
		/// <param name="FileName">Path to output file</param>
		public void GetBLOB(string Query, string FileName)
		{							
			FileStream  MyFileStream  = null;
			BinaryWriter MyBinaryWriter = null;

			SqlDataReader MyReader = null;
			try
			{
				SqlCommand MyCommand  = new SqlCommand (Query, dbConn);
				// ChunkSize - arbitrary forces multiple chunks on large files
				int ChunkSize = 100;  
				byte[] MyData = new byte[ChunkSize];
				long lStartPos = 0;
				long retval;
 
				// this CommandBehavior is important - cannot be buffered 
				MyReader = MyCommand.ExecuteReader(CommandBehavior.SequentialAccess);
				// delete file (if it exists) 
				if (System.IO.File.Exists(FileName))
					System.IO.File.Delete(FileName);
 				while (MyReader.Read())
				{					
					// create the new file
					MyFileStream = new FileStream(FileName, FileMode.Create, FileAccess.Write); 
					MyBinaryWriter = new BinaryWriter(MyFileStream);
					lStartPos = 0;
					// read first chunk from database 
					retval = MyReader.GetBytes(0, lStartPos, MyData, 0, ChunkSize);
					while ( retval == ChunkSize)
					{
						// This writes the whole buffer, which is only full while retval equals
						// ChunkSize.
						MyBinaryWriter.Write(MyData);
						MyBinaryWriter.Flush();
						lStartPos+=ChunkSize;
						// read next chunk from the database
						retval = MyReader.GetBytes(0, lStartPos, MyData, 0, ChunkSize);
					}
					MyBinaryWriter.Write(MyData,0,(int)retval); 
					MyBinaryWriter.Flush();
					 
					MyBinaryWriter.Close();
					MyBinaryWriter=null;
					MyFileStream.Close();
					MyFileStream = null;
				}
			}
			catch(Exception Err)
			{
				throw new Exception(Err.Message);
			}
			finally
			{
				if (MyReader != null)
					MyReader.Close();
				if (MyBinaryWriter != null)
					MyBinaryWriter.Close();
				if (MyFileStream != null)
					MyFileStream.Close();
			}
		}

		/// <summary>
		/// retrieve BLOB data from database and write to byte array
		/// </summary>
		/// <param name="Query">Query to fetch the blob</param>
		/// <returns>byte [] of BLOB field</returns>
		public byte[] GetBLOB(string Query)
		{													
			MemoryStream MyStream = null;
			byte[] ReturnedArray = null;
			SqlDataReader MyReader = null;
			try
			{
				SqlCommand MyCommand = new SqlCommand(Query, this.dbConn);
				// ChunkSize - arbitrary forces multiple chunks on large files
				int ChunkSize = 100;
				byte[] MyData = new byte[ChunkSize];			
				long lStartPos=0;
 
				// this CommandBehavior is important - cannot be buffered 
				MyReader = MyCommand.ExecuteReader(CommandBehavior.SequentialAccess);
				// Column 0 is read without a null check.
				while (MyReader.Read())
				{
					MyStream = new MemoryStream();
					lStartPos=0;
					// read first chunk from database 
					long retval=MyReader.GetBytes(0, lStartPos, MyData, 0, ChunkSize);
					while ( retval == ChunkSize)
					{				
						MyStream .Write (MyData, 0, MyData.Length);
						MyStream .Flush();
						lStartPos+=ChunkSize;
						// read next chunk from the database
						retval = MyReader.GetBytes(0, lStartPos, MyData, 0, ChunkSize);
					}
					MyStream .Write (MyData, 0, (int)retval);
					MyStream .Flush();
 
					// Seeks the beginning of the stream and copies it to the array.
					MyStream .Seek(0, SeekOrigin .Begin);
					ReturnedArray = MyStream.ToArray();
				}
			}
			catch(Exception )
			{
				// Any exception here ends in a null return rather than a throw.
				ReturnedArray = null;
			}
			finally
			{
				if (MyStream != null)
					MyStream .Close();
				if (MyReader != null)
					MyReader.Close();
			}
			return ReturnedArray;
		}

		/// <summary>
		/// Replace the current connection string with another
		/// </summary>
		/// <param name="Server">SQL Server Name</param>
		/// <param name="Catalog">Default Database on Server</param>
		/// <param name="Username">Username to connect as user</param>
		/// <param name="Password">password for Username</param>
		public void SetConnString(string Server, string Catalog, string Username, string Password)
		{
			if (Server == null || Username == null | Password == null)
			{
				throw new Exception("All paramterers must be set");
			}

			//default db
			if (Catalog == null)
			{
				Catalog = "master";
			}

			ConnString="data source="+Server+";";
			ConnString += "initial catalog="+Catalog+";";
			ConnString += "password="+Password+";";
			ConnString += "persist security info=False;";
			ConnString += "user id="+Username+";";
			dbConn.ConnectionString = ConnString;
		}

		#region Update/Insert String functions
		/// <summary>
		/// dbDA must be a SqlDataAdapter with a select command, such as the one returned by
		/// Query(DataSet, ...). SqlCommandBuilder derives the other commands from that select, and
		/// the update and delete commands need a key column in it. Update then applies the added,
		/// modified and deleted rows of dTable.
		/// </summary>
		public void UpdateDb(DataTable dTable, object dbDA)
		{
			try
			{
				//Tell the adapter to use the insert command
				SqlDataAdapter da = (SqlDataAdapter)dbDA;
				SqlCommandBuilder cb = new SqlCommandBuilder(da);
				da.InsertCommand = cb.GetInsertCommand();
				da.DeleteCommand = cb.GetDeleteCommand();
				da.UpdateCommand = cb.GetUpdateCommand();
				da.Update(dTable);
			}
			catch(Exception Err) 
			{
				throw new Exception("UpdateDb: " + Err.Message);
			}
		}

		/// <summary>
		/// Same as the overload above, but the adapter is built from the given select text on this
		/// connection.
		/// </summary>
		public void UpdateDb(DataTable dTable, string Select)
		{
			try
			{
				SqlDataAdapter da = new SqlDataAdapter(Select, this.dbConn);
				SqlCommandBuilder cb = new SqlCommandBuilder(da);
				da.InsertCommand = cb.GetInsertCommand();
				da.DeleteCommand = cb.GetDeleteCommand();
				da.UpdateCommand = cb.GetUpdateCommand();
				da.Update(dTable);
			}
			catch(Exception Err) 
			{
				throw new Exception("UpdateDb: " + Err.Message);
			}
		}

		#endregion 

		#region ODBC Win32 API functions

		/// <summary>
		/// These are raw ODBC entry points, used only to browse for SQL Servers.
		/// </summary>
		[DllImport("odbc32.dll")]
		private static extern short SQLAllocHandle(short hType,IntPtr inputHandle,out IntPtr outputHandle);
		[DllImport("odbc32.dll")]
		private static extern short SQLSetEnvAttr(IntPtr henv, int attribute, IntPtr valuePtr, int strLength); 
		[DllImport("odbc32.dll")]
		private static extern short SQLFreeHandle(short hType, IntPtr handle);
		[DllImport("odbc32.dll")]
		private static extern short SQLBrowseConnect(IntPtr hconn, 
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder inString,
			short inStringLength, 
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder outString,
			short outStringLength, 
			out short outLengthNeeded);

		const short SQL_HANDLE_ENV = 1;
		const short SQL_HANDLE_DBC = 2;
		/// <summary>
		/// ODBC requires the version attribute on the environment before a connection handle is
		/// allocated from it, which is why the calls below run in this order.
		/// </summary>
		const int SQL_ATTR_ODBC_VERSION = 200;
		const int SQL_OV_ODBC3 = 3;
		const short SQL_SUCCESS = 0;
		const short SQL_NEED_DATA = 99;
		/// <summary>
		/// This is the initial result buffer size in characters, and it is grown if the driver
		/// reports more.
		/// </summary>
		const short DEFAULT_RESULT_SIZE = 1024;
		const string SQL_DRIVER_STR = "DRIVER=SQL SERVER";


		/// <summary>
		/// Retreves a list of available SQL servers on the network using ODBC.
		/// </summary>
		/// <returns>
		/// String array of available servers, or null if there are no servers or an error occurs.
		/// </returns>
		public static string[] GetSQLServers()
		{
			// The method returns null, not an empty array, when no servers are found or any step
			// fails.
			string[] servers = null;
			string serverList = string.Empty;

			IntPtr henv = System.IntPtr.Zero;
			IntPtr hconn = System.IntPtr.Zero;

			// "DRIVER=SQL SERVER" is the first browse level; the driver answers with the
			// attributes still needed, including the server list.
			StringBuilder inString = new StringBuilder(SQL_DRIVER_STR);
			StringBuilder outString = new StringBuilder(DEFAULT_RESULT_SIZE);

			short inLen = (short)inString.Length;
			short bytesNeeded = 0;

			try
			{
				// Allocate the ODBC environment and save handle.
				if (SQLAllocHandle(
					SQL_HANDLE_ENV, 
					henv, 
					out henv) == SQL_SUCCESS)
				{

					// Notify ODBC that this is an ODBC 3.0 app.
					if (SQLSetEnvAttr(
						henv, 
						SQL_ATTR_ODBC_VERSION,
						(IntPtr)SQL_OV_ODBC3, 
						0) == SQL_SUCCESS)
					{

						// Allocate ODBC connection and save handle.
						if (SQLAllocHandle(
						SQL_HANDLE_DBC, 
						henv, 
						out hconn) == SQL_SUCCESS)
						{                       

							// If SQL_NEED_DATA is returned, we are at the first level and
							// will add more attribute pairs.  Any other value returned here
							// is an error.
							if (SQL_NEED_DATA == SQLBrowseConnect(
								hconn,
								inString,
								inLen,
								outString,
								DEFAULT_RESULT_SIZE,
								out bytesNeeded))	
							{
								// If our result buffer was too small, reallocate memory...
								if (DEFAULT_RESULT_SIZE < bytesNeeded)
								{
									// The buffer grows to the reported size and the same request
									// is repeated. Any reply other than SQL_NEED_DATA counts as
									// failure.
									outString.Capacity = bytesNeeded;   
									if (SQL_NEED_DATA != SQLBrowseConnect(
										hconn,
										inString,
										inLen,
										outString,
										bytesNeeded,
										out bytesNeeded))
									{
										throw new ApplicationException(
											"Unabled to aquire SQL Servers from ODBC driver.");
									}
								}
    
								serverList = outString.ToString();

								//server names are enclosed in brackets and delimited
								//by commas.
								int start = serverList.IndexOf("{") + 1;
								// For example, "X={A,B}" has "{" at 2 and "}" at 6, so start is 3,
								// end is 3 and the list is "A,B". Only the first brace pair is
								// read. With no "{", IndexOf gives -1, start becomes 0, and the
								// start > 0 test rejects it.
								int end = serverList.IndexOf("}") - start;
								if (start > 0 && end > 0)
								{
									serverList = serverList.Substring(start, end); 
								}
								else
								{
									serverList = string.Empty;
								}
							}
						}
					}
				}
			}
			catch (Exception)
			{
				// Any failure leaves the list empty, so null is returned.
				serverList = string.Empty;
			}
			finally
			{
				// Free the connection handle if it was allocated.
				if (hconn != System.IntPtr.Zero)
				{
					// The connection handle is freed before the environment it was allocated from.
					SQLFreeHandle(SQL_HANDLE_DBC, hconn); 
				}

				//free the env handle if it was allocated
				if (henv != System.IntPtr.Zero)
				{
					SQLFreeHandle(SQL_HANDLE_ENV, henv); 
				}
			}

			//parse the server names into an array
			if (serverList.Length > 0)
			{
				// The list is split on commas only, so any spaces around names are kept.
				servers = serverList.Split(",".ToCharArray()); 
			}

			return servers;
		}

		#endregion
	}
}
