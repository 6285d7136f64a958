/*
 * Checks the SQL server list that the settings tab offers. It runs once with no server answering
 * and once, in the Sql collection, with the local server running, and each time compares the
 * drop-down's items with what DataBase.GetSQLServers returns.
 */
using System.Linq;
using System.Windows.Forms;
using CodeDepotAddin;
using Xunit;

namespace CodeDepot.Tests
{
	public class BrowseTests
	{
		/// <summary>
		/// Switches to the SQL option, then opens and closes the list as a user would. It closes
		/// the form before returning the box, so callers inspect whatever items it collected.
		/// </summary>
		public static ComboBox DropDown()
		{
			Helpers.UseOdbcStandIn();
			frmCodeDepot Form = Helpers.Open(true);
			Helpers.Get<TabControl>(Form, "tcMain").SelectedIndex = 1;
			Helpers.Get<RadioButton>(Form, "rbSQL").Checked = true;
			ComboBox Servers = Helpers.Get<ComboBox>(Form, "cbSQL");
			Servers.DroppedDown = true;
			Servers.DroppedDown = false;
			Helpers.Close(Form);
			return Servers;
		}

		[Fact]
		public void NoServerAnswering()
		{
			Assert.Empty(DropDown().Items);
			Assert.Null(DataBase.GetSQLServers());
		}
	}

	[Collection("Sql")]
	public class SqlBrowseTests
	{
		[Fact]
		public void TheRunningServerIsListed()
		{
			Assert.Equal(new object[] { "127.0.0.1" }, BrowseTests.DropDown().Items.Cast<object>());
			Assert.Equal(new[] { "127.0.0.1" }, DataBase.GetSQLServers());
		}
	}
}
