/*
 * Drives the CodeDepot window through Helpers as a user would: it opens the form fresh or over the
 * store the last run left, clicks its buttons and menu items, and answers its modal dialogs. Each
 * answer is queued before the click that raises the dialog. Controls are reached by their field
 * names. Several tests close and reopen the form to check that snippets, selection and the chosen
 * store persist in the file. The last test checks that errors collected during a run are appended
 * to a file picked when the form closes.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CodeDepotAddin;
using Xunit;

namespace CodeDepot.Tests
{
	public class FormTests
	{
		[Fact]
		public void WindowOpensWithBothTabs()
		{
			frmCodeDepot Form = Helpers.Open(true);
			TabControl Tabs = Helpers.Get<TabControl>(Form, "tcMain");
			// The two tab captions are compared in order, and the settings tab must start with the
			// local store chosen.
			Assert.Equal(new[] { "CodeDepot Manager", "CodeDepot Settings" }, new[] { Tabs.TabPages[0].Text, Tabs.TabPages[1].Text });
			Tabs.SelectedIndex = 1;
			Assert.True(Helpers.Get<RadioButton>(Form, "rbLocal").Checked);
			Helpers.Close(Form);
		}

		[Fact]
		public void FirstRunWritesAnEmptyStore()
		{
			frmCodeDepot Form = Helpers.Open(true);
			// A fresh open deletes the store and the settings key first, so the file can only
			// exist here if the form wrote it.
			Assert.True(File.Exists(Helpers.StorePath));
			Assert.Empty(Helpers.Get<ListView>(Form, "lvNickNames").Items);
			Assert.False(Helpers.Get<Button>(Form, "btDelete").Enabled);
			Assert.False(Helpers.Get<Button>(Form, "btEdit").Enabled);
			Helpers.Close(Form);
		}

		[Fact]
		public void NewEditSaveAndSelectSurviveARestart()
		{
			frmCodeDepot Form = Helpers.Open(true);
			Helpers.New(Form, "Beta");
			Helpers.Get<RichTextBox>(Form, "rtDescription").Text = "second";
			Helpers.Get<RichTextBox>(Form, "rtCodeView").Text = "int b;";
			Helpers.Get<Button>(Form, "btSave").PerformClick();
			// A name with an apostrophe checks that names are quoted properly wherever the store
			// is written.
			Helpers.New(Form, "O'Alpha");
			Helpers.Get<RichTextBox>(Form, "rtCodeView").Text = "int a;";
			Helpers.Get<Button>(Form, "btSave").PerformClick();
			string Refused = null;
			// This name differs from the first one only in letter case, so names are compared
			// without regard to case. The queued answer captures the refusal text from the message
			// box and then dismisses it.
			Helpers.New(Form, "BETA", Dialog => { Refused = Helpers.Get<string>(Dialog, "msgbox_text"); Dialog.DialogResult = DialogResult.OK; });
			Assert.Contains("This name is already being used", Refused);
			Helpers.Close(Form);

			// Reopened without Fresh, so the list must come from the file written before the
			// close. The first item's description and code show without any selection.
			Form = Helpers.Open();
			ListView List = Helpers.Get<ListView>(Form, "lvNickNames");
			Assert.Equal(new[] { "Beta", "O'Alpha" }, new[] { List.Items[0].Text, List.Items[1].Text });
			Assert.Equal("second", Helpers.Get<RichTextBox>(Form, "rtDescription").Text);
			Assert.Equal("int b;", Helpers.Get<RichTextBox>(Form, "rtCodeView").Text.Trim());
			List.Items[1].Selected = true;
			Assert.Equal("int a;", Helpers.Get<RichTextBox>(Form, "rtCodeView").Text.Trim());
			// After the second item is selected it is drawn in red, while the first returns to the
			// list's own colour.
			Assert.Equal(System.Drawing.Color.Red, List.Items[1].ForeColor);
			Assert.Equal(List.ForeColor, List.Items[0].ForeColor);
			Helpers.Get<Button>(Form, "btEdit").PerformClick();
			Helpers.Get<RichTextBox>(Form, "rtDescription").Text = "edited";
			Helpers.Get<Button>(Form, "btSave").PerformClick();
			// Reads the saved description straight from the file. The apostrophe is doubled, as
			// SQL text literals require.
			Assert.Equal("edited", DataBase.MDBQuery(Helpers.StorePath, "SELECT Description FROM Snipets WHERE NickName = 'O''Alpha'", "T").Rows[0][0]);
			Helpers.Close(Form);
		}

		[Fact]
		public void DeleteAfterConfirmationEmptiesTheList()
		{
			frmCodeDepot Form = Helpers.Open(true);
			Helpers.New(Form, "Gone");
			Helpers.Get<Button>(Form, "btSave").PerformClick();
			// Answering No to the confirmation keeps the snippet; only the Yes below removes it.
			Helpers.Answer(Helpers.Press(DialogResult.No));
			Helpers.Get<Button>(Form, "btDelete").PerformClick();
			Assert.Single(Helpers.Get<ListView>(Form, "lvNickNames").Items);
			Helpers.Answer(Helpers.Press(DialogResult.Yes));
			Helpers.Get<Button>(Form, "btDelete").PerformClick();
			Assert.Empty(Helpers.Get<ListView>(Form, "lvNickNames").Items);
			// With nothing left to select, delete, edit and save must all be disabled.
			Assert.False(Helpers.Get<Button>(Form, "btDelete").Enabled || Helpers.Get<Button>(Form, "btEdit").Enabled || Helpers.Get<Button>(Form, "btSave").Enabled);
			Helpers.Close(Form);
			// Reopening proves the deletion reached the file and not just the list.
			Form = Helpers.Open();
			Assert.Empty(Helpers.Get<ListView>(Form, "lvNickNames").Items);
			Helpers.Close(Form);
		}

		[Fact]
		public void CopyCutPasteAndCancelEdit()
		{
			frmCodeDepot Form = Helpers.Open(true);
			Helpers.New(Form, "Clip");
			RichTextBox Code = Helpers.Get<RichTextBox>(Form, "rtCodeView");
			Code.Text = "one two";
			Helpers.Get<Button>(Form, "btCopyToClipboard").PerformClick();
			Assert.Equal("one two", Clipboard.GetText());
			// The button and the menu item each copy the whole code, so the clipboard is cleared
			// in between to tell their results apart.
			Clipboard.Clear();
			Helpers.Get<MenuItem>(Form, "miCopyToPaste").PerformClick();
			Assert.Equal("one two", Clipboard.GetText());
			// Select(0, 3) covers "one", and the context menu's copy takes only the selection.
			Code.Select(0, 3);
			Helpers.Get<MenuItem>(Form, "miCodeViewCopy").PerformClick();
			Assert.Equal("one", Clipboard.GetText());
			Clipboard.Clear();
			Code.Select(4, 3);
			ContextMenu Menu = Helpers.Get<ContextMenu>(Form, "cmCodeView");
			// OnPopup is protected, so it is invoked through reflection. The menu items' enabled
			// states are checked only after it runs.
			Action Popup = () => typeof(ContextMenu).GetMethod("OnPopup", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Menu, new object[] { EventArgs.Empty });
			Popup();
			// With "two" selected and the clipboard just cleared, cut and copy are enabled and
			// paste is not.
			Assert.Equal(new[] { true, true, false }, new[] { Helpers.Get<MenuItem>(Form, "miCodeViewCut").Enabled, Helpers.Get<MenuItem>(Form, "miCodeViewCopy").Enabled, Helpers.Get<MenuItem>(Form, "miCodeViewPaste").Enabled });
			Helpers.Get<MenuItem>(Form, "miCodeViewCut").PerformClick();
			Assert.Equal("two", Clipboard.GetText());
			// Cutting characters 4 to 6 of "one two" leaves "one ". Trailing newlines the box adds
			// are trimmed before comparing.
			Assert.Equal("one ", Code.Text.TrimEnd('\n'));
			Clipboard.SetText("three");
			Popup();
			Assert.True(Helpers.Get<MenuItem>(Form, "miCodeViewPaste").Enabled);
			// Moves the caret to the end so the paste adds to the text instead of replacing a
			// selection.
			Code.Select(Code.TextLength, 0);
			Helpers.Get<MenuItem>(Form, "miCodeViewPaste").PerformClick();
			Assert.Contains("three", Code.Text);
			// Cancelling the edit must make the box read-only again and re-enable the edit button.
			Helpers.Get<MenuItem>(Form, "miCancelEdit").PerformClick();
			Assert.True(Code.ReadOnly && Helpers.Get<Button>(Form, "btEdit").Enabled);
			Helpers.Close(Form);
		}

		[Fact]
		public void RemoveMultipleTabsStripsOneLevel()
		{
			frmCodeDepot Form = Helpers.Open(true);
			Helpers.New(Form, "Tabs");
			RichTextBox Code = Helpers.Get<RichTextBox>(Form, "rtCodeView");
			// The RTF puts two tabs before the code, and one press of the auto-correct button must
			// leave exactly one.
			Code.Rtf = @"{\rtf1\ansi \tab\tab x;\par}";
			Helpers.Get<Button>(Form, "btCodeViewAutoCorrect").PerformClick();
			Assert.Equal("\tx;", Code.Text.TrimEnd());
			Helpers.Close(Form);
		}

		[Fact]
		public void SettingsBrowsePicksAnotherStore()
		{
			// A new name in the temp folder. It is filled with a copy of the fresh store so it
			// starts out as an empty store.
			string Other = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dat");
			frmCodeDepot Form = Helpers.Open(true);
			File.Copy(Helpers.StorePath, Other);
			Helpers.Get<TabControl>(Form, "tcMain").SelectedIndex = 1;
			// The queued answer types the path into the open dialog and presses its Open button.
			Helpers.Answer(Helpers.Pick(Helpers.Get<OpenFileDialog>(Form, "OFDialog"), Other));
			Helpers.Get<Button>(Form, "btLocalBrowse").PerformClick();
			Assert.Equal(Other, Helpers.Get<TextBox>(Form, "tbLocalPath").Text);
			Helpers.Get<TabControl>(Form, "tcMain").SelectedIndex = 0;
			Helpers.New(Form, "Elsewhere");
			// The new snippet's name must appear in the other file, showing that writes follow the
			// chosen path.
			Assert.Contains("Elsewhere", File.ReadAllText(Other));
			Helpers.Close(Form);
			Form = Helpers.Open();
			Assert.Equal("Elsewhere", Helpers.Get<ListView>(Form, "lvNickNames").Items[0].Text);
			Helpers.Close(Form);
		}

		[Fact]
		public void ErrorsAreAppendedToTheChosenFile()
		{
			string Log = Path.GetTempFileName();
			File.WriteAllText(Log, "earlier\n");
			frmCodeDepot Form = Helpers.Open(true);
			// Fills the form's Errors list directly, so closing has errors to offer to save.
			Helpers.Get<System.Collections.ArrayList>(Form, "Errors").Add("Something failed");
			// Answers Yes to the offer, then picks the log file in the save dialog.
			Helpers.Answer(Helpers.Press(DialogResult.Yes), Helpers.Pick(Helpers.Get<SaveFileDialog>(Form, "SaveFileDlg"), Log));
			Form.Close();
			string[] Lines = File.ReadAllLines(Log);
			Assert.Equal("earlier", Lines[0]);
			// DateTime.Parse throws if the line after the earlier content is not a timestamp, so
			// this call serves as the assertion.
			DateTime.Parse(Lines[1]);
			Assert.Equal("Something failed", Lines[2]);
		}
	}
}
