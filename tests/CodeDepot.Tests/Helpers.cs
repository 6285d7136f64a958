using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CodeDepotAddin;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CodeDepot.Tests
{
	/// <summary>
	/// Runs the form as Main does, in a registry of its own, and answers its modal dialogs.
	/// </summary>
	public static class Helpers
	{
		static Helpers()
		{
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "CodeDepotTests" + Guid.NewGuid().ToString("N")));
		}

		/// <summary>
		/// The form as Main makes it; Fresh starts from the empty store the first run writes.
		/// </summary>
		public static frmCodeDepot Open(bool Fresh = false)
		{
			if (Fresh)
				File.Delete(StorePath);
			frmCodeDepot Form = new frmCodeDepot(null);
			Form.Show();
			Application.DoEvents();
			return Form;
		}

		/// <summary>
		/// Answers the next modal dialogs, in order, as a user would.
		/// </summary>
		public static void Answer(params Action<Form>[] Answers)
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
}
