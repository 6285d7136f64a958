using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using CodeDepotAddin;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CodeDepot.Tests
{
	/// <summary>
	/// Runs the form as Main does, in a registry of its own, and answers its modal dialogs.
	/// </summary>
	public static class Helpers
	{
		/// <summary>
		/// The form as Main makes it; Fresh starts from the empty store the first run writes.
		/// </summary>
		public static frmCodeDepot Open(bool Fresh = false, EnvDTE._DTE Host = null)
		{
			if (Fresh)
			{
				File.Delete(StorePath);
				Registry.CurrentUser.DeleteSubKeyTree("Software\\CodeDepot", false);
			}
			frmCodeDepot Form = new frmCodeDepot(Host);
			Form.Show();
			Application.DoEvents();
			return Form;
		}

		/// <summary>
		/// Answers the next modal dialogs, in order, as a user would.
		/// </summary>
		public static Timer Answer(params Action<Form>[] Answers)
		{
			Queue<Action<Form>> Pending = new Queue<Action<Form>>(Answers);
			Timer Tick = new Timer();
			Tick.Interval = 50;
			Tick.Tick += delegate
			{
				foreach (Form Dialog in Application.OpenForms)
				{
					if (Dialog.Modal && Dialog.Visible)
					{
						Tick.Stop();
						Pending.Dequeue()(Dialog);
						if (Pending.Count > 0)
							Tick.Start();
						return;
					}
				}
			};
			Tick.Start();
			return Tick;
		}

		/// <summary>
		/// Closes the form, declining to save the errors of the run if it offers to.
		/// </summary>
		public static void Close(Form Form)
		{
			Timer Tick = Answer(Press(DialogResult.No));
			Form.Close();
			Tick.Dispose();
		}

		public static Action<Form> Press(DialogResult Result)
		{
			return Dialog => Dialog.DialogResult = Result;
		}

		public static Action<Form> Type(string Text)
		{
			return Dialog =>
			{
				Get<TextBox>(Dialog, "tbUserText").Text = Text;
				Get<Button>(Dialog, "btOK").PerformClick();
			};
		}

		/// <summary>
		/// Points unixODBC at the odbcinst.ini that registers the "SQL SERVER" stand-in driver.
		/// </summary>
		public static void UseOdbcStandIn()
		{
			Environment.SetEnvironmentVariable("ODBCSYSINI", Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(typeof(Helpers).Assembly.CodeBase).LocalPath), "../../../../../stubs/odbc")));
		}

		public static string StorePath
		{
			get { return Path.Combine(Application.StartupPath, "CodeDepot.dat"); }
		}

		/// <summary>
		/// New through the form's button and its name dialog.
		/// </summary>
		public static void New(frmCodeDepot Form, string Name, params Action<Form>[] Then)
		{
			Action<Form>[] Answers = new Action<Form>[Then.Length + 1];
			Answers[0] = Type(Name);
			Then.CopyTo(Answers, 1);
			Answer(Answers);
			Get<Button>(Form, "btNew").PerformClick();
		}

		/// <summary>
		/// Types the file's name into a file dialog and presses its Open or Save button.
		/// </summary>
		public static Action<Form> Pick(FileDialog Files, string Name)
		{
			return Dialog =>
			{
				Get<ComboBox>(Files, "fileNameComboBox").Text = Name;
				Get<Button>(Files, "openSaveButton").PerformClick();
			};
		}

		public static T Get<T>(object Owner, string Name)
		{
			for (Type Class = Owner.GetType(); ; Class = Class.BaseType)
			{
				FieldInfo Field = Class.GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (Field != null)
					return (T)Field.GetValue(Owner);
			}
		}
	}

	/// <summary>
	/// The SQL Server stand-in (login sa, password secret) on 127.0.0.1, for the tests of the
	/// "Sql" collection.
	/// </summary>
	public class SqlServerFixture : IDisposable
	{
		Process SqlServer;

		public SqlServerFixture()
		{
			string Folder = Path.Combine(Path.GetTempPath(), "CodeDepotSql" + Guid.NewGuid().ToString("N"));
			SqlServer = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(SqlServerStandIn.Program).Assembly.Location + "\" 127.0.0.1 sa secret " + Folder) { UseShellExecute = false, RedirectStandardOutput = true });
			if (SqlServer.StandardOutput.ReadLine() == null)
				throw new InvalidOperationException("The SQL Server stand-in did not start: is 127.0.0.1:1433 or 1434 taken?");
		}

		public void Dispose()
		{
			SqlServer.Kill();
		}
	}

	[Xunit.CollectionDefinition("Sql")]
	public class SqlCollection : Xunit.ICollectionFixture<SqlServerFixture>
	{
	}
}
