using System.Drawing;
using System.Windows.Forms;

namespace CodeDepotAddin
{
	/// <summary>
	/// A TabControl that draws each tab in the colour of its page.
	/// </summary>
	public class ColorTabControl : TabControl
	{
		public ColorTabControl()
		{
			DrawMode = TabDrawMode.OwnerDrawFixed;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			TabPage Page = TabPages[e.Index];
			using (SolidBrush Back = new SolidBrush(Page.BackColor))
			{
				e.Graphics.FillRectangle(Back, e.Bounds);
			}
			TextRenderer.DrawText(e.Graphics, Page.Text, Font, e.Bounds, Page.ForeColor);
			base.OnDrawItem(e);
		}
	}
}
