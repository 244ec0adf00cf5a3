/*
 * Gives Windows Forms menus and tool strips a dark grey theme by overriding the professional
 * renderer's colours.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ModelViewer
{
	public class ColorTable : ProfessionalColorTable
	{
		public override Color MenuStripGradientBegin { get { return Color.FromArgb(174, 174, 174); } }
		public override Color MenuStripGradientEnd { get { return Color.FromArgb(85, 85, 85); } }
		public override Color MenuItemSelected { get { return Color.FromArgb(56, 56, 56); } }
		public override Color CheckBackground { get { return Color.FromArgb(220, 220, 220); } }
		public override Color ButtonSelectedBorder { get { return Color.Red; } }
		public override Color MenuBorder { get { return base.MenuBorder; } }
		public override Color MenuItemBorder { get { return Color.FromArgb( bg , bg, bg); } }
		public override Color ToolStripDropDownBackground { get { return Color.FromArgb(bg ,bg, bg); } }
		/// <summary>
		/// Field initializers run in the constructor, before any getter is read, so the two getters
		/// above always see 50.
		/// </summary>
		private int bg = 50;
	}

}
