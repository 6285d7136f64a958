using System.Windows.Forms;
using CodeDepotAddin;
using Xunit;

namespace CodeDepot.Tests
{
	[Collection("Form")]
	public class FormTests
	{
		[Fact]
		public void WindowOpensWithBothTabs()
		{
			frmCodeDepot Form = Helpers.Open();
			TabControl Tabs = Helpers.Get<TabControl>(Form, "tcMain");
			Assert.Equal(new[] { "CodeDepot Manager", "CodeDepot Settings" }, new[] { Tabs.TabPages[0].Text, Tabs.TabPages[1].Text });
			Tabs.SelectedIndex = 1;
			Assert.True(Helpers.Get<RadioButton>(Form, "rbLocal").Checked);
			Form.Close();
		}
	}
}
