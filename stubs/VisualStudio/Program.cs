// Stand-in for Visual Studio: a host program that does Visual Studio's part for the add-in's
// manager window, and no more.
//   VisualStudio.exe            opens the manager as "[Open Code Depot Manager]" does and, when it
//                               closes, prints the toolbar combo box's entries (* the selected one)
//   VisualStudio.exe list       prints GetCodeSnipets(): the name and description of each
//   VisualStudio.exe add FILE   puts FILE's RTF on the clipboard as the editor's Copy would, then
//                               calls NewEntry()
using System;
using System.IO;
using System.Windows.Forms;
using CodeDepotAddin;

namespace VisualStudioStandIn
{
	class Program
	{
		[STAThread]
		static void Main(string[] Args)
		{
			Dte Host = new Dte();
			frmCodeDepot Manager = new frmCodeDepot(Host);
			if (Args.Length == 0)
			{
				Application.Run(Manager);
				for (int i = 1; i <= Host.ComboBox.ListCount; i++)
					Console.WriteLine((i == Host.ComboBox.ListIndex ? "* " : "  ") + Host.ComboBox.get_List(i));
				return;
			}
			if (Args[0] == "list")
			{
				foreach (Snipet Snip in Manager.GetCodeSnipets())
					Console.WriteLine(Snip.NickName + ": " + Snip.Description);
			}
			else if (Args[0] == "add")
			{
				DataObject Copied = new DataObject();
				Copied.SetData(DataFormats.Rtf, File.ReadAllText(Args[1]));
				Clipboard.SetDataObject(Copied, true);
				Manager.NewEntry();
			}
			Manager.Dispose();
		}
	}
}
