/*
 * Runs the settings tab against the Sql collection's server. It tests a failed and a successful
 * connection, saves the settings, then creates, refuses and deletes snippets in a newly named
 * database. A reopen must restore both the settings and the snippet that remains.
 */
using System;
using System.Windows.Forms;
using CodeDepotAddin;
using Xunit;

namespace CodeDepot.Tests
{
	[Collection("Sql")]
	public class SqlFormTests
	{
		/// <summary>
		/// Clicks the button with one answer queued, which records the message box text and presses
		/// OK, and returns that text. The result is null if no dialog appeared.
		/// </summary>
		static string Connect(frmCodeDepot Form, string Button)
		{
			string Said = null;
			Helpers.Answer(Dialog => { Said = Helpers.Get<string>(Dialog, "msgbox_text"); Dialog.DialogResult = DialogResult.OK; });
			Helpers.Get<Button>(Form, Button).PerformClick();
			return Said;
		}

		[Fact]
		public void SqlSettingsStoreAndRestart()
		{
			frmCodeDepot Form = Helpers.Open(true);
			TabControl Tabs = Helpers.Get<TabControl>(Form, "tcMain");
			Tabs.SelectedIndex = 1;
			Helpers.Get<RadioButton>(Form, "rbSQL").Checked = true;
			Helpers.Get<ComboBox>(Form, "cbSQL").Text = "127.0.0.1";
			// A new database name on every run keeps snippets from earlier runs out of the list.
			Helpers.Get<TextBox>(Form, "tbSQLDatabase").Text = "Snippets" + Guid.NewGuid().ToString("N");
			Helpers.Get<TextBox>(Form, "tbSQLUN").Text = "sa";
			Helpers.Get<TextBox>(Form, "tbSQLPW").Text = "wrong";
			Assert.Contains("Login failed for user 'sa'", Connect(Form, "btConnect"));
			Helpers.Get<TextBox>(Form, "tbSQLPW").Text = "secret";
			Assert.Equal("SQL Connection Successful", Connect(Form, "btConnect"));
			Helpers.Get<Button>(Form, "btSQLSave").PerformClick();
			// Saving the SQL settings switches the form back to the manager tab.
			Assert.Equal(0, Tabs.SelectedIndex);

			Helpers.New(Form, "O'Neil");
			Helpers.Get<RichTextBox>(Form, "rtDescription").Text = "quoted";
			Helpers.Get<RichTextBox>(Form, "rtCodeView").Text = "int q;";
			Helpers.Get<Button>(Form, "btSave").PerformClick();
			Helpers.New(Form, "Zed");
			Helpers.Get<Button>(Form, "btSave").PerformClick();
			// The lower-case duplicate is refused, and the extra queued answer dismisses the
			// refusal message.
			Helpers.New(Form, "o'neil", Helpers.Press(DialogResult.OK));
			// Only the first snippet remains after the reopen, so this delete removes the snippet
			// saved last.
			Helpers.Answer(Helpers.Press(DialogResult.Yes));
			Helpers.Get<Button>(Form, "btDelete").PerformClick();
			Helpers.Close(Form);

			Form = Helpers.Open();
			Assert.True(Helpers.Get<RadioButton>(Form, "rbSQL").Checked);
			Assert.Equal("127.0.0.1", Helpers.Get<ComboBox>(Form, "cbSQL").Text);
			// The password comes back exactly as typed, so whatever form the settings keep it in
			// is reversed on load.
			Assert.Equal("secret", Helpers.Get<TextBox>(Form, "tbSQLPW").Text);
			Assert.Equal("", frmCodeDepot.BasicDecrypt(frmCodeDepot.BasicEncrypt("")));
			ListView List = Helpers.Get<ListView>(Form, "lvNickNames");
			Assert.Single(List.Items);
			Assert.Equal("O'Neil", List.Items[0].Text);
			Assert.Equal("quoted", Helpers.Get<RichTextBox>(Form, "rtDescription").Text);
			Assert.Equal("int q;", Helpers.Get<RichTextBox>(Form, "rtCodeView").Text.Trim());
			Helpers.Close(Form);
		}
	}
}
