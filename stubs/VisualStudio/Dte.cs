// Stand-in for Visual Studio's automation object (EnvDTE._DTE): its CommandBars holds the add-in's
// "CodeDepot" toolbar with one combo box (the stubs/Office types); every other member throws
// NotSupportedException.
using System;
using EnvDTE;
using Microsoft.Office.Core;

namespace VisualStudioStandIn
{
	public class Dte : _DTE
	{
		CommandBars Bars = new CommandBars();

		public Dte()
		{
			// Visual Studio's CommandBars holds the IDE's own bars. Here the add-in's "CodeDepot"
			// bar, with one combo box that starts empty, is the only one.
			Bars.Add("CodeDepot").Controls.Add(new CommandBarComboBox());
		}

		public CommandBarComboBox ComboBox
		{
			get { return (CommandBarComboBox)Bars["CodeDepot"].Controls[0]; }
		}

		public object CommandBars
		{
			get { return Bars; }
		}

		static Exception No()
		{
			return new NotSupportedException("Not offered by the Visual Studio stand-in");
		}

		public Document ActiveDocument { get { throw No(); } }
		public object ActiveSolutionProjects { get { throw No(); } }
		public Window ActiveWindow { get { throw No(); } }
		public AddIns AddIns { get { throw No(); } }
		public DTE Application { get { throw No(); } }
		public string CommandLineArguments { get { throw No(); } }
		public Commands Commands { get { throw No(); } }
		public ContextAttributes ContextAttributes { get { throw No(); } }
		public DTE DTE { get { throw No(); } }
		public Debugger Debugger { get { throw No(); } }
		public vsDisplay DisplayMode { get { throw No(); } set { throw No(); } }
		public Documents Documents { get { throw No(); } }
		public string Edition { get { throw No(); } }
		public Events Events { get { throw No(); } }
		public void ExecuteCommand(string CommandName, string CommandArgs) { throw No(); }
		public string FileName { get { throw No(); } }
		public Find Find { get { throw No(); } }
		public string FullName { get { throw No(); } }
		public object GetObject(string Name) { throw No(); }
		public Globals Globals { get { throw No(); } }
		public bool get_IsOpenFile(string ViewKind, string FileName) { throw No(); }
		public ItemOperations ItemOperations { get { throw No(); } }
		public wizardResult LaunchWizard(string VSZFile, ref object[] ContextParams) { throw No(); }
		public int LocaleID { get { throw No(); } }
		public Macros Macros { get { throw No(); } }
		public DTE MacrosIDE { get { throw No(); } }
		public Window MainWindow { get { throw No(); } }
		public vsIDEMode Mode { get { throw No(); } }
		public string Name { get { throw No(); } }
		public ObjectExtenders ObjectExtenders { get { throw No(); } }
		public Window OpenFile(string ViewKind, string FileName) { throw No(); }
		public Properties get_Properties(string Category, string Page) { throw No(); }
		public void Quit() { throw No(); }
		public string RegistryRoot { get { throw No(); } }
		public string SatelliteDllPath(string Path, string Name) { throw No(); }
		public SelectedItems SelectedItems { get { throw No(); } }
		public Solution Solution { get { throw No(); } }
		public SourceControl SourceControl { get { throw No(); } }
		public StatusBar StatusBar { get { throw No(); } }
		public bool SuppressUI { get { throw No(); } set { throw No(); } }
		public UndoContext UndoContext { get { throw No(); } }
		public bool UserControl { get { throw No(); } set { throw No(); } }
		public string Version { get { throw No(); } }
		public WindowConfigurations WindowConfigurations { get { throw No(); } }
		public Windows Windows { get { throw No(); } }
	}
}
