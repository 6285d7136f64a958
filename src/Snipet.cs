using EnvDTE;
using System.Windows.Forms;
using System.Data.OleDb;


namespace CodeDepotAddin
{
	/// <summary>
	/// Structure that holds all the saved snipets as data.
	/// </summary>
	public class Snipet
	{
		public string NickName;
		public string Description;
		public string SnipetData;

		/// <summary>
		/// All fields start as empty strings, never null.
		/// </summary>
		public Snipet()
		{
			NickName = "";
			Description = "";
			SnipetData = "";
		}
	}

}
