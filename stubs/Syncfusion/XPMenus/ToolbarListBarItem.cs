// Stand-in for Syncfusion's ToolbarListBarItem: a small working replacement on System.Windows.Forms, written from this repo's callers.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	/// <summary>A submenu listing the manager's toolbars (its Bars except the main menu) with check
	/// marks; clicking one shows or hides it.</summary>
	public class ToolbarListBarItem : BarItem
	{
		/// <summary>Creates the item.</summary>
		public ToolbarListBarItem()
		{
		}

		internal override bool HasEntries
		{
			get { return true; }
		}

		internal override List<ToolStripItem> Entries(bool opening)
		{
			List<ToolStripItem> entries = new List<ToolStripItem>();
			if (Manager == null)
				return entries;
			foreach (Bar bar in Manager.Bars)
			{
				if (bar == Manager.MainMenuBar)
					continue;
				Bar toolbar = bar;
				ToolStripMenuItem entry = new ToolStripMenuItem(toolbar.Name);
				entry.Checked = (toolbar.BarStyle & BarStyle.Visible) != 0;
				entry.Click += delegate { toolbar.BarStyle ^= BarStyle.Visible; };
				entries.Add(entry);
			}
			return entries;
		}
	}
}
