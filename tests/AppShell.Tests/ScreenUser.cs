using System.Collections;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;

namespace AppShell.Tests
{
	/// <summary>
	/// Does what a user does on the shell's bars: opens menus and clicks entries by their text.
	/// </summary>
	public static class ScreenUser
	{
		/// <summary>
		/// Opens each menu on the path in turn, then closes them, and returns the last entry.
		/// </summary>
		public static ToolStripItem Find(Form form, params string[] path)
		{
			ToolStripItemCollection items = null;
			ToolStripItem found = null;
			ArrayList opened = new ArrayList();
			for (int i = 0; i < path.Length && (i == 0 || found != null); i++)
			{
				found = null;
				if (items == null)
				{
					foreach (Control control in form.Controls)
					{
						if (control is CommandBar && control.Visible && found == null)
							found = Match(((CommandBar)control).Items, path[i], i < path.Length - 1);
					}
				}
				else
					found = Match(items, path[i], i < path.Length - 1);
				if (found != null && i < path.Length - 1)
				{
					ToolStripMenuItem menu = (ToolStripMenuItem)found;
					menu.ShowDropDown();
					opened.Insert(0, menu);
					items = menu.DropDownItems;
				}
			}
			foreach (ToolStripMenuItem menu in opened)
				menu.HideDropDown();
			return found;
		}

		public static void Click(Form form, params string[] path)
		{
			Find(form, path).PerformClick();
		}

		private static ToolStripItem Match(ToolStripItemCollection items, string text, bool menu)
		{
			foreach (ToolStripItem item in items)
			{
				if (item.Available && item.Text != null && item.Text.Replace("&&", "\0").Replace("&", "").Replace("\0", "&") == text && (!menu || item is ToolStripMenuItem))
					return item;
			}
			return null;
		}
	}
}
