using System.Linq;
using System.Windows.Forms;
using CodeDepotAddin;
using Microsoft.Office.Core;
using VisualStudioStandIn;
using Xunit;

namespace CodeDepot.Tests
{
	public class AddInTests
	{
		[Fact]
		public void ClosingAfterChangesRefillsTheToolbar()
		{
			Dte Host = new Dte();
			frmCodeDepot Form = Helpers.Open(true, Host);
			Helpers.New(Form, "Beta");
			Helpers.Get<Button>(Form, "btSave").PerformClick();
			Helpers.New(Form, "Alpha");
			Helpers.Get<Button>(Form, "btSave").PerformClick();
			Form.Close();
			CommandBarComboBox Combo = Host.ComboBox;
			string[] Entries = Enumerable.Range(1, Combo.ListCount).Select(i => Combo.get_List(i)).ToArray();
			Assert.Equal(new[] { "Alpha", "Beta", "[Collapse MenuBar]", "[Open Code Depot Manager]", "[Reload Snippets]" }, Entries);
			// The list is 1-based, so ListIndex equal to ListCount (5 of 5 here) selects the last
			// entry.
			Assert.Equal(Combo.ListCount, Combo.ListIndex);
		}

		static string Code(frmCodeDepot Form, string Name)
		{
			Snipet Found = Form.GetCodeSnipets().Single(Snip => Snip.NickName == Name);
			RichTextBox View = new RichTextBox();
			View.Rtf = Found.SnipetData;
			// Reading the RTF back through a RichTextBox gives plain text. Trim drops the
			// paragraph break that NewEntry's RTF ends with.
			return View.Text.Trim();
		}

		static void NewEntry(frmCodeDepot Form, string Text, params System.Action<Form>[] Then)
		{
			DataObject Copied = new DataObject();
			Copied.SetData(DataFormats.Rtf, @"{\rtf1\ansi " + Text + @"\par}");
			Clipboard.SetDataObject(Copied, true);
			// The first action types the name "Entry". The actions in Then follow it, such as the
			// Yes or No answer.
			Helpers.Answer(new[] { Helpers.Type("Entry") }.Concat(Then).ToArray());
			Form.NewEntry();
		}

		[Fact]
		public void NewEntryReplacesAnExistingNameOnlyAfterYes()
		{
			frmCodeDepot Form = Helpers.Open(true, new Dte());
			NewEntry(Form, "first");
			NewEntry(Form, "second", Helpers.Press(DialogResult.No));
			Assert.Equal("first", Code(Form, "Entry"));
			NewEntry(Form, "third", Helpers.Press(DialogResult.Yes));
			Assert.Equal("third", Code(Form, "Entry"));
			// Replacing keeps a single snippet named "Entry", not two.
			Assert.Single(Form.GetCodeSnipets());
			// Plain text carries no RTF, so NewEntry is expected to log an error in the form's
			// Errors list rather than add an entry.
			Clipboard.SetText("plain");
			Helpers.Answer(Helpers.Type("Plain"));
			Form.NewEntry();
			Assert.Contains("NewEntry Error", (string)Helpers.Get<System.Collections.ArrayList>(Form, "Errors")[0]);
			Helpers.Close(Form);
		}
	}
}
