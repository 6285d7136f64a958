using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CodeDepotAddin;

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
				File.Delete(Path.Combine(Application.StartupPath, "CodeDepot.dat"));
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

		public static T Get<T>(object Owner, string Name)
		{
			return (T)Owner.GetType().GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Owner);
		}
	}
}
