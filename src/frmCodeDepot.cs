/*
 * Keeps a library of named code snippets, each with a description and RTF code, in either a local
 * Jet database file or a SQL Server table. The choice of store and its connection details live in
 * registry values under HKEY_CURRENT_USER\Software\CodeDepot, which the settings properties read
 * and write on every access. Each load and write path branches on UseSQL to ReadMDB/WriteMDB or
 * ReadSQL/WriteSQL. The list view holds one item per snippet with the Snipet object in its Tag,
 * and Save, New and Delete change both that list and the store. Most failures are collected in
 * Errors; on Dispose the add-in's command bar combo box is refilled if ChangesMade is set, then
 * the user may save the collected errors to a file.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.Office.Core;
using System.IO;
using System.Reflection;
using System.Text;
using EnvDTE;
using System.ComponentModel;
using System.Drawing;

using System.Collections;
using System.Data;
using System.Drawing.Imaging;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Data.OleDb;


namespace CodeDepotAddin
{
	public partial class frmCodeDepot : System.Windows.Forms.Form
	{
		int LimitWidth = 0;
		/// <summary>
		/// Messages from caught exceptions, appended by most handlers and offered for saving to a
		/// file by CheckErrors when the form is disposed.
		/// </summary>
		ArrayList Errors = new ArrayList();

		/// <summary>
		/// Set by Save, New, Delete and the storage radio buttons; when true, Dispose refreshes the
		/// add-in's command bar list from the store.
		/// </summary>
		private bool ChangesMade = false;

		#region UnManaged Code



		#endregion
		/// <summary>
		/// Reads every snippet from the store UseSQL selects and returns them as an array. ReadSQL
		/// and ReadMDB log their errors instead of throwing, so a failed read yields the entries
		/// gathered before the failure, possibly none.
		/// </summary>
		public Snipet[] GetCodeSnipets() 
		{
			ArrayList tmSnipets = null;

			if (UseSQL)
				tmSnipets = ReadSQL();
			else
				tmSnipets = ReadMDB();

			Snipet[] Snipets = new Snipet[tmSnipets.Count];
			tmSnipets.CopyTo(Snipets);
			return Snipets;
		}
		/// <summary>
		/// Stored as a registry string: WriteReg turns the bool into "True" or "False", which
		/// Convert.ToBoolean parses back. With no CodeDepot key ReadReg returns null,
		/// Convert.ToBoolean gives false, and local mode is the default.
		/// </summary>
		private bool UseSQL
		{
			get 
			{
				return Convert.ToBoolean(ReadReg("UseSQL","false"));
			}
			set 
			{
				WriteReg("UseSQL", value);
			}
		}
		private string SQLIP
		{
			get 
			{
				return ReadReg("SqlIp","");
			}
			set 
			{
				WriteReg("SqlIp", value);
			}
		}
		private string MDBPath
		{
			get 
			{
				return ReadReg("DATPath", Path.Combine(Application.StartupPath,"CodeDepot.dat"));
			}
			set 
			{
				WriteReg("DATPath", value);
			}
		}
		private string SQLUN
		{
			get 
			{
				return ReadReg("SqlUN","");
			}
			set 
			{
				WriteReg("SqlUN", value);
			}
		}
		/// <summary>
		/// Held in the registry in BasicEncrypt form and decoded on every read.
		/// </summary>
		private string SQLPW
		{
			get 
			{
				return BasicDecrypt(ReadReg("SqlPW",""));
			}
			set 
			{
				WriteReg("SqlPW", BasicEncrypt(value));
			}
		}
		private string SQLDatabase
		{
			get 
			{
				return ReadReg("SqlDataBase","");
			}
			set 
			{
				WriteReg("SqlDataBase", value);
			}
		}
		/// <summary>
		/// Visual Studio automation object used by UpdateAddIn to reach the CodeDepot command bar;
		/// it stays null when the form is started through Main.
		/// </summary>
		private EnvDTE._DTE ApplicationObject = null;

		public frmCodeDepot(EnvDTE._DTE AppObj)
		{
			InitializeComponent();
			if (AppObj != null)
				ApplicationObject = AppObj;

			// In local mode a first run, with no stored path yet, stores CodeDepot.dat beside the
			// executable. The embedded copy is written out only when the stored file is absent, so
			// an existing file is never overwritten.
			if (!UseSQL) 
			{
				// ReadReg returns null rather than its default when the registry key is missing,
				// which is how a first run shows up here.
				if (MDBPath == null)
					MDBPath = Path.Combine(Application.StartupPath,"CodeDepot.dat");
				if (!File.Exists(MDBPath))
					WriteMDBFile(MDBPath);
			}
		}

		/// <summary>
		/// UpdateAddIn runs before CheckErrors so that any failure it logs is among the errors
		/// offered for saving.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (ChangesMade) 
			{
				UpdateAddIn();			
			}

			CheckErrors();

			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		[STAThread]
		private static void Main()
		{

			// Standalone entry: with no DTE object, UpdateAddIn cannot reach a command bar on
			// close and only logs an error.
			frmCodeDepot Form = new frmCodeDepot(null);

			Application.Run(Form);	

		}

		#region Load Functions
		private void frmCodeDepot_Load(object sender, System.EventArgs e)
		{
			try 
			{
				LimitWidth = gbCodeView.Left + 8;

				LoadSettings();

				LoadSnipets();
				btSave.Enabled = false;
				if (lvNickNames.Items.Count == 0) 
				{
					btDelete.Enabled = false;
					btEdit.Enabled = false;
				}
			} 
			catch (Exception ex) 
			{
				Errors.Add("Form Load Error: "+ex.Message);
				Application.Exit();
			}
		}

		private void LoadSettings() 
		{
			// The text boxes are filled first. Their TextChanged handlers enable btConnect and
			// disable btSQLSave, and the assignments below then set the final button states.
			tbLocalPath.Text = MDBPath;
			cbSQL.Text = SQLIP;
			tbSQLUN.Text = SQLUN;
			tbSQLPW.Text = SQLPW;
			tbConfirmSQLPW.Text = SQLPW;
			tbSQLDatabase.Text = SQLDatabase;
			gbSQL.Enabled = false;
			tbLocalPath.Enabled = false;
			btLocalBrowse.Enabled = false;
			btSQLSave.Enabled = false;

			if (UseSQL)
			{
				// If this changes the radio state, rbSQL_CheckedChanged runs, writing UseSQL back
				// and setting ChangesMade.
				rbSQL.Checked = true;
				btLocalBrowse.Enabled  = tbLocalPath.Enabled = false;
				gbSQL.Enabled = true;
				// The test button starts disabled only when the stored user name, database and
				// password are all non-empty.
				if ((SQLUN != "") && (SQLDatabase != "")  && (SQLUN != "") && (SQLPW != "")) 
				{
					btConnect.Enabled = false;
				}
				else 
				{
					btConnect.Enabled = true;
				}
			}
			else
			{
				tbLocalPath.Enabled = true;
				btLocalBrowse.Enabled = true;
				btLocalBrowse.Enabled  = tbLocalPath.Enabled = true;
				rbLocal.Checked = true;
			}

		}

		/// <summary>
		/// Rebuilds the list from the current store, replacing every Tag object with a freshly read
		/// Snipet.
		/// </summary>
		private void LoadSnipets() 
		{
			ArrayList AL = null;

			if (UseSQL)
				AL = ReadSQL();
			else
				AL = ReadMDB();

			rtCodeView.Rtf = "";
			rtDescription.Rtf = "";
			lvNickNames.Items.Clear();
			foreach (Object O in AL) 
			{
				Snipet snip = (Snipet)O;
				// Image 0 of ilNickNames is the list icon. The Tag carries the whole Snipet so the
				// selection handler and Save can reach its description and code.
				ListViewItem LVI = new ListViewItem(snip.NickName, 0);
				LVI.Tag = O;
				lvNickNames.Items.Add(LVI);
			}
			if (AL.Count > 0) 
			{
				// Selecting the first item lets lvNickNames_SelectedIndexChanged show its
				// description and code.
				lvNickNames.Items[0].Selected = true;
			}

		}
		#endregion

		#region Database Functions
		/// <summary>
		/// Copies the CodeDepotAddin.CodeDepot.dat manifest resource byte for byte to Path, and
		/// FileMode.Create replaces any file already there. A failure is logged and the write stops
		/// where it was.
		/// </summary>
		private void WriteMDBFile(string Path) 
		{
			try 
			{
				FileStream fs = new FileStream(Path, FileMode.Create);
				BinaryWriter bw = new BinaryWriter(fs);

				//Get Code Depot's  exe assembly type
				Type assembly = this.GetType();			

				//Create a resource stream based on the file in .dll
				Stream s = assembly.Assembly.GetManifestResourceStream("CodeDepotAddin.CodeDepot.dat");

				//Allocate the buffer for reading
				byte[] resourceBuffer = new byte[s.Length];

				// Read buffer from the assembly
				s.Read(resourceBuffer, 0, (int)s.Length) ;

				//Write buffer to output file
				bw.Write(resourceBuffer, 0, (int)s.Length);
				bw.Close();
				s.Close();
				fs.Close();
			} 
			catch(Exception ex) 
			{
				Errors.Add("Write MDB File Error: "+ex.Message);
			}
		}
		
		/// <summary>
		/// Loads names and descriptions in one ordered query, then fetches each snippet's code
		/// through a separate BLOB query keyed by NickName. The bytes are decoded as ASCII into the
		/// RTF text the code view shows.
		/// </summary>
		private ArrayList ReadMDB() 
		{
			
			ArrayList AL = new ArrayList();
			try 
			{

				DataTable SnipetTable = DataBase.MDBQuery(MDBPath, "SELECT NickName,Description FROM Snipets ORDER BY NickName", "Snipets");
				foreach (DataRow DR in SnipetTable.Rows) 
				{
					Snipet snip = new Snipet();
					snip.NickName = DR["NickName"].ToString();
					snip.Description = DR["Description"].ToString();
					try 
					{
						// Single quotes are doubled for the SQL literal, so a name like it's is
						// matched as 'it''s'.
						byte [] bytes = DataBase.GetMDBBLOB(MDBPath, String.Format("SELECT Code FROM Snipets WHERE (NickName='{0}')", DR["NickName"].ToString().Replace("'","''")));
						if (bytes != null) 
						{
							snip.SnipetData = Encoding.ASCII.GetString(bytes);
						}
					} 
					catch(Exception ex)
					{
						// A snippet whose code can't be read is still listed, with empty code.
						Errors.Add("ReadMDB Error: "+ex.Message);
						snip.SnipetData = "";
					}
					AL.Add(snip);
				}
			} 
			catch (Exception ex) 
			{
				// A failure in the outer query returns whatever snippets were added before it.
				Errors.Add("ReadMDB Error: "+ex.Message);
			}

			return AL;
		}
		/// <summary>
		/// Same flow as ReadMDB against SQL Server. The connection is opened once for all queries,
		/// and the Snipets table is created first if the database lacks it.
		/// </summary>
		private ArrayList ReadSQL() 
		{
			ArrayList AL = new ArrayList();
			DataBase DB = null;
			try 
			{
				DB = new DataBase(SQLIP, SQLDatabase, SQLUN, SQLPW);
				DB.Open();

				//Check for Table, Create if Missing
				string CreateTableIfNotExists = "IF NOT EXISTS (SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Snipets') BEGIN ";
				// The table is created inside the configured database through USE, with NickName
				// as primary key so names stay unique.
				CreateTableIfNotExists += String.Format("USE {0} CREATE TABLE Snipets (NickName VARCHAR(255) PRIMARY KEY,[Description] VARCHAR(255), Code IMAGE) END", SQLDatabase);
				DB.ExecuteSQL(CreateTableIfNotExists);

				DataTable SnipetTable = DB.Query("Snippets", "SELECT NickName,Description FROM Snipets ORDER BY NickName");
				foreach (DataRow DR in SnipetTable.Rows) 
				{
					Snipet snip = new Snipet();
					snip.NickName = DR["NickName"].ToString();
					snip.Description = DR["Description"].ToString();
					try 
					{
						byte [] bytes = DB.GetBLOB(String.Format("SELECT Code FROM Snipets WHERE (NickName='{0}')", DR["NickName"].ToString().Replace("'","''")));
						if (bytes != null) 
						{
							snip.SnipetData = Encoding.ASCII.GetString(bytes);
						}
					} 
					catch(Exception ex)
					{
						Errors.Add("ReadSQL Error: "+ex.Message);
						snip.SnipetData = "";
					}
					AL.Add(snip);
				}
			} 
			catch (Exception ex) 
			{
				Errors.Add("ReadSQL Error: "+ex.Message);
			} 
			finally 
			{
				// The null check covers a failure in the DataBase constructor, before DB is
				// assigned.
				if (DB != null)
					DB.Close();
			}
			return AL;
		}

		/// <summary>
		/// Writes only the selected snippet: the description through an UPDATE and the code through
		/// UpdateBLOB on the NickName row. The row must already exist, and btNew and NewEntry
		/// insert it before this runs.
		/// </summary>
		private void WriteSQL()
		{
			//Update in DB
			DataBase DB = null;
			try 
			{
				DB = new DataBase(SQLIP, SQLDatabase, SQLUN, SQLPW);
				DB.Open();

				// An empty list means every snippet was deleted, so the table is emptied. The
				// return still passes through the finally block that closes DB.
				if (lvNickNames.Items.Count == 0) 
				{
					DB.ExecuteSQL("DELETE FROM Snipets");
					return;
				}
				// With no selection this indexing throws, and the outer catch logs it.
				Snipet SnipToUpdate = (Snipet)lvNickNames.SelectedItems[0].Tag;
				string SQL = "";
				try 
				{
					SQL = string.Format("UPDATE Snipets SET Description='{0}' WHERE (NickName='{1}')",SnipToUpdate.Description.Replace("'","''"),SnipToUpdate.NickName.Replace("'","''"));
					DB.ExecuteSQL(SQL);
					byte[] SDataBytes = Encoding.ASCII.GetBytes(SnipToUpdate.SnipetData);
					DB.UpdateBLOB("Snipets", "NickName", SnipToUpdate.NickName, true, "Code", SDataBytes);
				}
				catch(Exception ex) 
				{
					Errors.Add("Write SQL Error ("+SQL+")"+ex.Message);
				}
			} 
			catch(Exception ex) 
			{
				Errors.Add("WriteSQL Error: "+ex.Message);
			} 
			finally 
			{
				DB.Close();
			}
		}

		/// <summary>
		/// Local counterpart of WriteSQL: writes the selected snippet's code and description in a
		/// single UPDATE, or empties the table when the list is empty.
		/// </summary>
		private void WriteMDB() 
		{
			string CS;
			string SQL = "";

			// Jet OLE DB connection string pointing at MDBPath, with empty user and password.
			CS = "Provider=Microsoft.Jet.OLEDB.4.0;";
			CS += "Data Source="+MDBPath+";";
			CS += "User ID=;Password=;";

			System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(CS);

			try 
			{
				Conn.Open();

				if (lvNickNames.Items.Count == 0) 
				{
					DataBase.ExecuteMDB(MDBPath, "DELETE * FROM Snipets");
					return;
				}
				Snipet SnipToUpdate = (Snipet)lvNickNames.SelectedItems[0].Tag;
				
				try 
				{
					// OleDb binds parameters by position, so the single @Code placeholder takes
					// the one parameter added below. The other values are inlined with their
					// quotes doubled.
					SQL = string.Format("UPDATE Snipets SET Code=@Code,Description='{0}' WHERE (NickName='{1}')",SnipToUpdate.Description.Replace("'","''"),SnipToUpdate.NickName.Replace("'","''"));
					OleDbCommand cmd = new OleDbCommand(SQL, Conn);
					byte[] SDataBytes = Encoding.ASCII.GetBytes(SnipToUpdate.SnipetData);
					OleDbParameter param = cmd.Parameters.Add("@Code", OleDbType.Binary, SDataBytes.Length);
					param.Value = SDataBytes;
					cmd.ExecuteNonQuery();

				}
				catch(Exception ex) 
				{
					Errors.Add("Write MDBError ("+SQL+")"+ex.Message);
				}
			} 
			catch(Exception ex) 
			{
				Errors.Add("WriteMDB Error: "+ex.Message);
			} 
			finally 
			{
				Conn.Close();
			}
		}

		/// <summary>
		/// Reloads the list, then finds the first combo box on the CodeDepot command bar. It
		/// refills that box with every nickname in list order, adds three command entries, and
		/// selects the last entry: Office combo box indices count from 1, so ListIndex = ListCount
		/// picks "[Reload Snippets]".
		/// </summary>
		private void UpdateAddIn() 
		{
			try 
			{
				LoadSnipets();
				
				CommandBar cbMenuBar = null;
				CommandBarComboBox cb = null;

				cbMenuBar = ((CommandBars)ApplicationObject.CommandBars)["CodeDepot"];
				foreach (CommandBarControl cbc in cbMenuBar.Controls) 
				{
					if (cbc is CommandBarComboBox) 
					{
						cb = (CommandBarComboBox)cbc;
						break;
					}
				}
				if (cb == null) 
				{
					// Failures, including a missing bar or combo box, end up in Errors rather than
					// propagating into Dispose.
					throw new Exception("UpdateAddIn: ComboBox is null");
				}

				cb.Clear();
				foreach (ListViewItem LVI in lvNickNames.Items) 
				{
					cb.AddItem(LVI.Text,System.Reflection.Missing.Value);
				}

				cb.AddItem("[Collapse MenuBar]",System.Reflection.Missing.Value);
				cb.AddItem("[Open Code Depot Manager]",System.Reflection.Missing.Value);
				cb.AddItem("[Reload Snippets]",System.Reflection.Missing.Value);
				cb.ListIndex = cb.ListCount;


			} 
			catch(Exception ex) 
			{
				Errors.Add(ex.Message);
			}
		}

		#endregion

		#region Error Reporting	
		/// <summary>
		/// Runs only when errors exist and the user answers Yes. The chosen file is opened for
		/// appending, so each session adds a timestamp line followed by its messages. Any write
		/// failure is ignored.
		/// </summary>
		private void CheckErrors() 
		{
			if ((Errors.Count > 0) && MessageBox.Show(this, "Errors occured during Execution do you wish to save these to a file ?","Save Errors ?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) 
			{
				if (SaveFileDlg.ShowDialog(this) == DialogResult.OK)
				{
					try 
					{
						string[] ErrorArray = new string[Errors.Count];
						Errors.CopyTo(ErrorArray);
						StreamWriter SW = new StreamWriter(SaveFileDlg.FileName, true);
						SW.WriteLine(DateTime.Now.ToString("g"));
						foreach (string s in ErrorArray) 
						{
							SW.WriteLine(s);
						}
						SW.Close();
					} 
					catch (Exception) {}
				}
			}
		}
		#endregion

		#region Button Functions

		#endregion

		#region Private Utilities
		/// <summary>
		/// Splits on CR and LF and drops the empty pieces, one of which each CRLF pair yields. It
		/// removes the first "\tab" control word of each line, or failing that its first tab
		/// character, and rejoins the lines with CRLF. Each call strips one tab level, so a line
		/// "\tab\tab x" becomes "\tab x".
		/// </summary>
		private string FormatRTF(string RTF) 
		{
			string tmp = "";
			string[] SplitArray = RTF.Split('\r','\n');
			int i = -1;
			foreach (string s in SplitArray) 
			{
				if (s.Length != 0)  
				{
					if ((i=s.IndexOf("\\tab")) != -1) 
					{
						tmp+=s.Remove(i,4);
					} 
					else if ((i=s.IndexOf('\t')) != -1) 
					{
						// Mono's RichTextBox writes a tab as the tab character, not as "\tab".
						tmp+=s.Remove(i,1);
					} 
					else 
					{
						tmp+=s;				
					}
					tmp+="\r\n";
				}
			}
			return tmp;
		}		

		/// <summary>
		/// Saves the clipboard's RTF as a snippet under a name asked of the user. If the name
		/// exists and the user declines to replace it, nothing is written. Otherwise a row holding
		/// only NickName is inserted when needed, the code is written to it, and the description is
		/// left untouched.
		/// </summary>
		public void NewEntry() 
		{
			UserText UT = new UserText();
			UT.UserPrompt = "Enter the Nickname you want to store this code snippet under";
			UT.Text = "New Snippet Name";
			if(UT.ShowDialog(this) == DialogResult.Cancel) 
				return;

			string SQL = "";
			try 
			{
				IDataObject idata = Clipboard.GetDataObject();
				// The stored bytes come from rtCodeView.Rtf after this assignment, so they are the
				// control's own RTF output rather than the raw clipboard text.
				rtCodeView.Rtf = (string)idata.GetData(DataFormats.Rtf);
				if (UseSQL) 
				{
					DataBase DB = new DataBase(SQLIP, SQLDatabase, SQLUN, SQLPW);
					DB.Open();
					DataTable NNTable = DB.Query("Snipets",String.Format("SELECT * FROM Snipets WHERE NickName='{0}'", UT.UserData.Replace("'","''")));
					if (NNTable.Rows.Count > 0) 
					{
						if (MessageBox.Show(this, "This NickName is currently in use, do you want to replace this entry ?","Overwrite existing entry ?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) 
						{
							// A declined overwrite closes the connection here because the finally
							// below is not reached.
							DB.Close();
							return;
						}
					} 
					else
					{
						DB.ExecuteSQL(String.Format("INSERT INTO Snipets (NickName) VALUES ('{0}')",UT.UserData.Replace("'","''")));
					}

					try 
					{
						try 
						{
							byte[] SDataBytes = Encoding.ASCII.GetBytes(rtCodeView.Rtf);
							DB.UpdateBLOB("Snipets", "NickName", UT.UserData, true, "Code", SDataBytes);
						}
						catch(Exception ex) 
						{
							Errors.Add("Write SQL Error ("+SQL+")"+ex.Message);
						}
					} 
					finally 
					{
						DB.Close();
					}
				} 
				else 
				{
					DataTable NNTable = DataBase.MDBQuery(MDBPath, string.Format("SELECT * FROM Snipets WHERE NickName='{0}'", UT.UserData.Replace("'","''")), "NickNames");
					if (NNTable.Rows.Count > 0) 
					{
						if (MessageBox.Show(this, "This NickName is currently in use, do you want to replace this entry ?","Overwrite existing entry ?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) 
						{
							return;
						}
					} 
					else
					{
						DataBase.ExecuteMDB(MDBPath, String.Format("INSERT INTO Snipets (NickName) VALUES ('{0}')",UT.UserData.Replace("'","''")));
					}
					// A separate OleDb connection is opened for the parameterised binary update,
					// as in WriteMDB.
					string CS;
					string SQL2= "";
					CS = "Provider=Microsoft.Jet.OLEDB.4.0;";
					CS += "Data Source="+MDBPath+";";
					CS += "User ID=;Password=;";

					System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(CS);
					try 
					{
						Conn.Open();
						try
						{
							SQL2 = string.Format("UPDATE Snipets SET Code=@Code WHERE (NickName='{0}')",UT.UserData.Replace("'","''"));
							OleDbCommand cmd = new OleDbCommand(SQL2, Conn);
							byte[] SDataBytes = Encoding.ASCII.GetBytes(rtCodeView.Rtf);
							OleDbParameter param = cmd.Parameters.Add("@Code", OleDbType.Binary, SDataBytes.Length);
							param.Value = SDataBytes;
							cmd.ExecuteNonQuery();

						}
						catch(Exception ex) 
						{
							Errors.Add("Write MDBError ("+SQL2+")"+ex.Message);
						}
					} 
					catch(Exception ex) 
					{
						Errors.Add("WriteMDB Error: "+ex.Message);
					} 
					finally 
					{
						Conn.Close();
					}

				}
			}
			catch (Exception ex) 
			{
				Errors.Add("NewEntry Error: "+ex.Message);
			}
		}
		/// <summary>
		/// Creates Software\CodeDepot under HKEY_CURRENT_USER if missing; a non-string value is
		/// stored as its string form.
		/// </summary>
		private void WriteReg(string Name, object Value) 
		{
			RegistryKey BaseKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\CodeDepot");
			if (BaseKey == null) throw new Exception("Error Writing to Registry");
			BaseKey.SetValue(Name, Value);
			BaseKey.Close();
		}

		/// <summary>
		/// Returns null, not Default, when the CodeDepot key does not exist at all. Default applies
		/// only when the key exists but lacks the value, and the cast expects a string value.
		/// </summary>
		private string ReadReg(string Name, string Default) 
		{
			RegistryKey BaseKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\CodeDepot");
			if (BaseKey == null) return null;
			string Return = (string)BaseKey.GetValue(Name, Default);
			BaseKey.Close();
			return Return;
		}

		/// <summary>
		/// Shifts each character code up by the text length. "ab" has length 2, so 'a' becomes 'c'
		/// and 'b' becomes 'd', giving "cd".
		/// </summary>
		public static string BasicEncrypt(string Text) 
		{
			// An empty password is stored as "BLANK", which passes through unchanged, and
			// BasicDecrypt maps it back to an empty string.
			if (Text == "BLANK" || Text.Length == 0) return "BLANK";
			char cypherChar;
			string CryptString = null;
			for(int i = 0; i < Text.Length; i++)
			{
				cypherChar = Convert.ToChar(Text[i]+Text.Length);
				CryptString = CryptString+cypherChar;
			}
			return CryptString;
		}

		/// <summary>
		/// Inverts BasicEncrypt by shifting down by the same length, which the shift leaves
		/// unchanged, so "cd" gives back "ab".
		/// </summary>
		public static string BasicDecrypt(string Text) 
		{
			if (Text == "BLANK") return "";
			char cypherChar;
			string CryptString = null;
			for(int i = 0; i < Text.Length; i++)
			{
				cypherChar = Convert.ToChar(Text[i]-Text.Length);
				CryptString = CryptString+cypherChar;
			}
			return CryptString;
		}

		#endregion

		#region Menu Functions
		/// <summary>
		/// Copies the code view's plain text, not its RTF.
		/// </summary>
		private void miCopyToPaste_Click(object sender, System.EventArgs e)
		{
			try 
			{
				Clipboard.SetDataObject(this.rtCodeView.Text);
			} 
			catch (Exception ex) 
			{
				Errors.Add("CoptToPaste Error: "+ex.Message);
			}
		}
		#endregion

		#region Transparent Controls
		/// <summary>
		/// Restores the previously highlighted item's colour through SelectedItem, marks the new
		/// item red, and shows its description and RTF code. Items without a Tag are ignored.
		/// </summary>
		private void lvNickNames_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try 
			{
				if ((lvNickNames.SelectedItems.Count == 0) || (lvNickNames.SelectedItems[0].Tag == null)) return;
				if (SelectedItem != null) 
				{
					SelectedItem.ForeColor = lvNickNames.ForeColor;
				}
				SelectedItem = lvNickNames.SelectedItems[0];
				SelectedItem.ForeColor = Color.Red;
				Snipet snipet = (Snipet)lvNickNames.SelectedItems[0].Tag;
				rtDescription.Text = snipet.Description;
				rtCodeView.Rtf = snipet.SnipetData;
				// The copy button is enabled only when the rendered text is non-empty.
				btCopyToClipboard.Enabled = false;
				if (rtCodeView.Text.Length > 0) 
				{
					btCopyToClipboard.Enabled = true;
				}
			} 
			catch(Exception ex) 
			{
				Errors.Add("NickName Selection Change Error: "+ex.Message);
			}
		}

		/// <summary>
		/// Right clicks are ignored so opening the context menu leaves the selection alone. A left
		/// click on an item selects it and calls the selection handler directly, which does not use
		/// its arguments. Clicks do nothing while the list is disabled during editing.
		/// </summary>
		private void lvNickNames_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try 
			{
				//Don't select on right click
				if (e.Button == MouseButtons.Right) return;

				//Search for an index
				ListViewItem LVI = lvNickNames.GetItemAt(e.X, e.Y);

				//If we got one then select it
				if ((LVI != null)  && lvNickNames.Enabled) 
				{
					lvNickNames.Items[LVI.Index].Selected = true;
					lvNickNames_SelectedIndexChanged(null, null);			
				}
			} 
			catch (Exception ex) 
			{
				Errors.Add("Mouse Down Error: "+ex.Message);
			}
		}
		#endregion

		#region CodeView and Code Buttons
		
		/// <summary>
		/// Paste is offered only when the clipboard holds string data, and Cut and Copy only when
		/// text is selected in the code view.
		/// </summary>
		private void cmCodeView_Popup(object sender, System.EventArgs e)
		{
			try 
			{				
				IDataObject idata = Clipboard.GetDataObject();

					
				miCodeViewPaste.Enabled = false;
				miCodeViewCut.Enabled = false;
				miCodeViewCopy.Enabled = false;

				if(idata != null && idata.GetDataPresent(DataFormats.StringFormat)) 
				{
					miCodeViewPaste.Enabled = true;
				}
				if (rtCodeView.SelectionLength > 0) 
				{
					miCodeViewCut.Enabled = true;
					miCodeViewCopy.Enabled = true;
				}			
			} 
			catch (Exception ex) 
			{
				Errors.Add("cmCodeView Popup Error: "+ex.Message);
			}
		}

		private void miCodeViewCut_Click(object sender, System.EventArgs e)
		{
			try 
			{
				if (rtCodeView.Rtf.Length != 0)
				{
					rtCodeView.Copy();
					// The cut removes the selected text from the code view.
					rtCodeView.SelectedText = "";
				}
			} 
			catch (Exception ex) 
			{
				Errors.Add("miCodeView_Cut Error: "+ex.Message);
			}
		}

		private void miCodeViewCopy_Click(object sender, System.EventArgs e)
		{
			try 
			{
				if (rtCodeView.Rtf.Length != 0) 
				{
					rtCodeView.Copy();

				}
			} 
			catch (Exception ex) 
			{
				Errors.Add("miCodeViewCopy Error: "+ex.Message);
			}
		}

		private void miCodeViewPaste_Click(object sender, System.EventArgs e)
		{
			try 
			{
				rtCodeView.Paste();
			} 
			catch (Exception ex) 
			{
				Errors.Add("miCodeViewPaste Error: "+ex.Message);
			}
		}

		/// <summary>
		/// Leaves edit mode without writing anything. The Tag snippet is unchanged, so reselecting
		/// the item shows the stored version.
		/// </summary>
		private void miCancelEdit_Click(object sender, System.EventArgs e)
		{
			try
			{
				rtCodeView.ReadOnly = true;
				btSave.Enabled = false;
				btEdit.Enabled = true;
				btNew.Enabled = true;
				btDelete.Enabled = true;
				btCodeViewAutoCorrect.Enabled = false;
				lvNickNames.Enabled = true;
				rtDescription.BorderStyle = BorderStyle.None;
				rtDescription.ReadOnly = true;
			} 
			catch (Exception ex) 
			{
				Errors.Add("Save Click Error: "+ex.Message);
			}

		}

		/// <summary>
		/// Acts only in edit mode; each click removes one tab level per line through FormatRTF.
		/// </summary>
		private void btCodeViewAutoCorrect_Click(object sender, System.EventArgs e)
		{
			try 
			{
				if (rtCodeView.ReadOnly) return;
				if (rtCodeView.Rtf.Length != 0) 
				{
					rtCodeView.Rtf = FormatRTF(rtCodeView.Rtf);
				}
			} 
			catch (Exception ex) 
			{
				Errors.Add("AutoCorrect Error: "+ex.Message);
			}
		}
		#endregion

		#region Manager Buttons
		private void btCopyToClipboard_Click(object sender, System.EventArgs e)
		{
			try 
			{
				Clipboard.SetDataObject(this.rtCodeView.Text);
			} 
			catch (Exception ex) 
			{
				Errors.Add("CopyToClipboard Error: "+ex.Message);
			}
		}

		/// <summary>
		/// Keeps the copy button in step with whether the code view has any text.
		/// </summary>
		private void rtCodeView_TextChanged(object sender, System.EventArgs e)
		{
			try 
			{
				btCopyToClipboard.Enabled = false;
				if (rtCodeView.Text.Length > 0) 
				{
					btCopyToClipboard.Enabled = true;
				}
			} 
			catch (Exception ex) 
			{
				Errors.Add("CodeView Text Changed Error: "+ex.Message);
			}
		}

		/// <summary>
		/// Leaves edit mode, copies the description and code into the selected item's Snipet, and
		/// writes that snippet to the current store. The list stays disabled while editing, so the
		/// selected item is still the one being edited. An empty code view keeps the previous code.
		/// </summary>
		private void btSave_Click(object sender, System.EventArgs e)
		{
			try 
			{
				rtCodeView.ReadOnly = true;
				btSave.Enabled = false;
				btEdit.Enabled = true;
				btNew.Enabled = true;
				btDelete.Enabled = true;
				btCodeViewAutoCorrect.Enabled = false;
				lvNickNames.Enabled = true;
				rtDescription.BorderStyle = BorderStyle.None;
				rtDescription.ReadOnly = true;

				Snipet snipet = (Snipet)lvNickNames.SelectedItems[0].Tag;
				snipet.Description = rtDescription.Text;
				if (rtCodeView.Rtf.Length > 0) 
				{
					snipet.SnipetData = rtCodeView.Rtf;
				}
				lvNickNames.SelectedItems[0].Tag = snipet;
				// Makes Dispose refill the add-in's combo box with the current names.
				ChangesMade = true;


				if (UseSQL) 
				{
					WriteSQL();
				} 
				else 
				{
					WriteMDB();
				}


			} 
			catch (Exception ex) 
			{
				Errors.Add("Save Click Error: "+ex.Message);
			}

		}

		/// <summary>
		/// Asks for a name and rejects it if any listed name matches it ignoring case. It then
		/// inserts a row holding only the name and adds a list item with an empty Snipet. Edit mode
		/// follows, so Save can fill in the description and code.
		/// </summary>
		private void btNew_Click(object sender, System.EventArgs e)
		{
			UserText UT = new UserText();
			UT.UserPrompt = "Enter the Nickname you want to store this code snippet under";
			UT.Text = "New Snippet Name";
			if(UT.ShowDialog(this) == DialogResult.Cancel) 
				return;
			try 
			{
				foreach (ListViewItem LVI in lvNickNames.Items) 
				{
					if (String.Compare(LVI.Text,UT.UserData,true) == 0) 
					{
						MessageBox.Show(this,"This name is already being used", "Duplicate entry");
						return;
					}
				}

				if (UseSQL) 
				{
					DataBase DB = new DataBase(SQLIP, SQLDatabase, SQLUN, SQLPW);
					DB.Open();
					try
					{
						DB.ExecuteSQL(String.Format("INSERT INTO Snipets (NickName) VALUES ('{0}')",UT.UserData.Replace("'","''")));
					}
					finally
					{
						DB.Close();
					}
				} 
				else 
				{
					DataBase.ExecuteMDB(MDBPath, String.Format("INSERT INTO Snipets (NickName) VALUES ('{0}')",UT.UserData.Replace("'","''")));
				}



				ListViewItem LVI2 = new ListViewItem(UT.UserData);
				// Marked selected so that Save, which writes SelectedItems[0], targets this item.
				LVI2.Selected = true;
				
				Snipet snip2 = new Snipet();
				snip2.NickName = UT.UserData;
				LVI2.Tag = snip2;
				LVI2.ImageIndex = 0;
				lvNickNames.Items.Add(LVI2);

			
				btEdit.Enabled = false;
				btSave.Enabled = true;
				btDelete.Enabled = false;
				btNew.Enabled = false;
				btCodeViewAutoCorrect.Enabled = true;
				rtCodeView.ReadOnly = false;
				rtDescription.ReadOnly = false;
				rtDescription.BorderStyle = BorderStyle.FixedSingle;
				ChangesMade = true;

			} 
			catch(Exception ex) 
			{
				// Errors here go to a message box rather than to the Errors list.
				MessageBox.Show("Error Adding: "+UT.UserData+"\nError:"+ex.Message);
			}
		}

		/// <summary>
		/// Deletes the selected snippet from the store after confirmation, then from the list. When
		/// the last item goes, the Delete, Edit and Save buttons are disabled.
		/// </summary>
		private void btDelete_Click(object sender, System.EventArgs e)
		{
			try 
			{
				if ((lvNickNames.SelectedIndices.Count == 0) || (lvNickNames.SelectedItems[0].Index == -1)) return;
				if (MessageBox.Show(this,"Are you sure you want to Delete:\r\n"+lvNickNames.SelectedItems[0].Text,"Delete Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
				if (UseSQL) 
				{
					DataBase DB = new DataBase(SQLIP, SQLDatabase, SQLUN, SQLPW);
					DB.Open();
					try
					{
						DB.ExecuteSQL("DELETE FROM Snipets WHERE NickName='"+lvNickNames.SelectedItems[0].Text.Replace("'","''")+"'");
					}
					finally
					{
						DB.Close();
					}
				}
				else 
				{
					// Jet accepts the DELETE * form; the SQL Server branch uses plain DELETE FROM.
					DataBase.ExecuteMDB(MDBPath, "DELETE * FROM Snipets WHERE NickName='"+lvNickNames.SelectedItems[0].Text.Replace("'","''")+"'");
				}


				lvNickNames.Items.Remove(lvNickNames.SelectedItems[0]);
				rtCodeView.Rtf = "";
				rtDescription.Rtf = "";
				if (lvNickNames.Items.Count == 0) 
				{
					btDelete.Enabled = false;
					btEdit.Enabled = false;
					btSave.Enabled = false;
				}
				ChangesMade = true;
				

			} 
			catch (Exception ex) 
			{
				Errors.Add("Delete Click Error: "+ex.Message);
			}
		}

		/// <summary>
		/// Enters edit mode; disabling the list keeps the selection fixed until Save or Cancel
		/// Edit.
		/// </summary>
		private void btEdit_Click(object sender, System.EventArgs e)
		{
			try 
			{
				rtCodeView.ReadOnly = false;
				btEdit.Enabled = false;
				btNew.Enabled = false;
				btDelete.Enabled = false;
				btSave.Enabled = true;
				lvNickNames.Enabled = false;
				rtDescription.ReadOnly = false;
				rtDescription.BorderStyle = BorderStyle.FixedSingle;
				rtCodeView.ReadOnly = false;
				btCodeViewAutoCorrect.Enabled = true;
			} 
			catch (Exception ex) 
			{
				Errors.Add("Edit Click Error: "+ex.Message);
			}
		}
		#endregion



		/// <summary>
		/// The choice is written to the registry at once. ChangesMade is set even when this button
		/// is being unchecked, since both radio handlers run on a switch.
		/// </summary>
		private void rbLocal_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbLocal.Checked)
			{
				UseSQL									= false;
				tbLocalPath.Enabled						= true;
				btLocalBrowse.Enabled					= true;
				btLocalBrowse.Enabled  = tbLocalPath.Enabled = true;
				gbSQL.Enabled							= false;
			} 
			ChangesMade = true;
		}

		private void btLocalBrowse_Click(object sender, System.EventArgs e)
		{
			// Starts the dialog in the folder of the current MDBPath.
			OFDialog.InitialDirectory = Path.GetDirectoryName(MDBPath);
			if (OFDialog.ShowDialog(this) == DialogResult.OK) 
			{
				tbLocalPath.Text = OFDialog.FileName;
				// Stored at once; snippets are read from it the next time the manager tab is
				// shown.
				MDBPath = tbLocalPath.Text;
			}
		}

		/// <summary>
		/// Any edit to the SQL fields requires a new successful test before the save button is
		/// enabled again.
		/// </summary>
		private void cbSQL_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			btConnect.Enabled = true;
			btSQLSave.Enabled  = false;
		}

		private void tbSQLDatabase_TextChanged(object sender, System.EventArgs e)
		{
			btConnect.Enabled = true;
			btSQLSave.Enabled  = false;
		}

		private void tbSQLUN_TextChanged(object sender, System.EventArgs e)
		{
			btConnect.Enabled = true;
			btSQLSave.Enabled  = false;
		}

		private void tbSQLPW_TextChanged(object sender, System.EventArgs e)
		{
			btConnect.Enabled = true;
			btSQLSave.Enabled  = false;
		}

		private void tbConfirmSQLPW_TextChanged(object sender, System.EventArgs e)
		{
			btConnect.Enabled = true;
			btSQLSave.Enabled  = false;
		}

		private void rbSQL_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rbSQL.Checked) 
			{
				UseSQL = true;
				btLocalBrowse.Enabled  = tbLocalPath.Enabled = false;
				gbSQL.Enabled = true;
				btSQLSave.Enabled = false;
				if ((SQLUN != "") && (SQLDatabase != "")  && (SQLUN != "") && (SQLPW != "")) 
				{
					btConnect.Enabled = false;
				} 
				else 
				{
					btConnect.Enabled = true;
				}
			}
			ChangesMade = true;
		}

		/// <summary>
		/// The server list is filled once, on the first drop-down, under a wait cursor.
		/// </summary>
		private void cbSQL_DropDown(object sender, System.EventArgs e)
		{
			if (cbSQL.Items.Count == 0) 
			{
				Cursor.Current = Cursors.WaitCursor;
				// GetSQLServers gives null when no server answers; the list then stays empty.
				string[] Servers = DataBase.GetSQLServers();
				if (Servers != null)
					cbSQL.Items.AddRange(Servers);
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Tests the values typed in the form, not the stored ones. On success the test button is
		/// disabled and the save button enabled.
		/// </summary>
		private void btConnect_Click(object sender, System.EventArgs e)
		{
			DataBase DB = null;
			try 
			{

				Cursor.Current = Cursors.WaitCursor; 
				// Uses the server picked from the list or typed into it.
				DB = new DataBase(cbSQL.Text, tbSQLDatabase.Text, tbSQLUN.Text, tbSQLPW.Text);
				DB.Open();
				MessageBox.Show(this,"SQL Connection Successful", "Success",MessageBoxButtons.OK,MessageBoxIcon.Information);
				btConnect.Enabled = false;
				btSQLSave.Enabled  = true;
			} 
			catch (Exception ex) 
			{
				MessageBox.Show(this,"SQL Connection Error: "+ex.Message, "Failure",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}  
			finally 
			{
				if (DB != null) 
				{
					DB.Close();
				}
				Cursor.Current = Cursors.Default; 
			}
		}

		/// <summary>
		/// Opens the typed connection, creates the Snipets table in the named database if it is
		/// missing, and checks that the table can be queried. Only after that are the settings
		/// stored, SQL mode turned on, the list reloaded and the manager tab shown.
		/// </summary>
		private void btSQLSave_Click(object sender, System.EventArgs e)
		{
			DataBase DB = null;
			string Combined = "";
			try 
			{
				Cursor.Current = Cursors.WaitCursor; 
				DB = new DataBase(cbSQL.Text, tbSQLDatabase.Text, tbSQLUN.Text, tbSQLPW.Text);
				DB.Open();

				//Check for Table, Create if Missing
				Combined = "IF NOT EXISTS (SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'Snipets') BEGIN ";
				Combined += String.Format("USE {0} CREATE TABLE Snipets (NickName VARCHAR(255) PRIMARY KEY,[Description] VARCHAR(255), Code IMAGE) END", tbSQLDatabase.Text);
				DB.ExecuteSQL(Combined);

				DataTable tmp = null;

				tmp = DB.Query("Snippets", "SELECT * FROM Snipets");

				// A null result is taken as a failed table creation, which aborts before any
				// setting is stored.
				if (tmp == null) 
				{
					throw new Exception("Error Createing Snipet Table in database: "+tbSQLDatabase.Text);
				}

				UseSQL = true;

				SQLIP = cbSQL.Text;
				SQLDatabase = tbSQLDatabase.Text;
				SQLUN = tbSQLUN.Text;
				SQLPW = tbSQLPW.Text;
				btSQLSave.Enabled = false;

				LoadSnipets();
				
				tcMain.SelectedIndex = 0;

			} 
			catch (Exception ex) 
			{
				MessageBox.Show(this,"SQL Connection Error: "+ex.Message, "Failure",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}  
			finally 
			{
				if (DB != null) 
				{
					DB.Close();
				}
				Cursor.Current = Cursors.Default; 
			}
		}

		/// <summary>
		/// Tab 0 reloads snippets from the store; the settings tab reloads the stored settings,
		/// replacing any unsaved field edits.
		/// </summary>
		private void tcMain_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (tcMain.SelectedIndex == 0) 
			{
				LoadSnipets();
			} 
			else 
			{
				LoadSettings();
			}
		}

	}
}
