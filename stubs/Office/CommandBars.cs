// Stand-in for office.dll's command bars (Microsoft.Office.Core): only the members that CodeDepot
// and the Visual Studio stand-in call. A combo box really holds its list.
using System;
using System.Collections;

namespace Microsoft.Office.Core
{
	public class CommandBars
	{
		ArrayList Bars = new ArrayList();

		public CommandBar this[object Index]
		{
			get
			{
				foreach (CommandBar Bar in Bars)
				{
					if (Bar.Name.Equals(Index))
						return Bar;
				}
				throw new ArgumentException("No command bar named " + Index);
			}
		}

		public CommandBar Add(string Name)
		{
			CommandBar Bar = new CommandBar();
			Bar.Name = Name;
			Bars.Add(Bar);
			return Bar;
		}
	}

	public class CommandBar
	{
		public string Name;
		public ArrayList Controls = new ArrayList();
	}

	public class CommandBarControl
	{
	}

	public class CommandBarComboBox : CommandBarControl
	{
		ArrayList Items = new ArrayList();

		/// <summary>
		/// The list is 1-based, as in Office; 0 selects nothing.
		/// </summary>
		public int ListIndex;

		public int ListCount
		{
			get { return Items.Count; }
		}

		public void Clear()
		{
			Items.Clear();
			ListIndex = 0;
		}

		public void AddItem(string Text, object Index)
		{
			Items.Add(Text);
		}

		public string get_List(int Index)
		{
			return (string)Items[Index - 1];
		}
	}
}
