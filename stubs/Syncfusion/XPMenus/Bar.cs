// Stand-in for Syncfusion's Bar and BarStyle: a small working replacement on System.Windows.Forms, written from this repo's callers.
using System;
using System.Collections.Generic;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	/// <summary>Style flags of a bar.</summary>
	[Flags]
	public enum BarStyle
	{
		/// <summary>No flag.</summary>
		None = 0,
		/// <summary>The form's main menu (Alt key; not listed by ToolbarListBarItem).</summary>
		IsMainMenu = 1,
		/// <summary>Rotate captions when docked vertically (bars here always dock at the top).</summary>
		RotateWhenVertical = 2,
		/// <summary>The bar takes a whole row (bars here always do).</summary>
		UseWholeRow = 4,
		/// <summary>The bar is shown while it is in its manager's Bars.</summary>
		Visible = 8
	}

	/// <summary>A named bar (menu bar or toolbar) of a BarManager; it shows while it is in the
	/// manager's Bars and has the Visible style.</summary>
	public class Bar
	{
		private BarStyle _style = BarStyle.Visible;
		internal readonly BarManager Manager;
		internal readonly string Name;
		internal readonly HashSet<BarItem> Groups = new HashSet<BarItem>();
		internal CommandBar Control;
		private readonly BarItems _items;

		/// <summary>Creates a bar of <paramref name="manager"/>; add it to manager.Bars to show it.</summary>
		public Bar(BarManager manager, string name)
		{
			Manager = manager;
			Name = name ?? "";
			_items = new BarItems(Changed);
		}

		/// <summary>Style flags; Visible shows or hides the bar at once.</summary>
		public BarStyle BarStyle
		{
			get { return _style; }
			set
			{
				_style = value;
				if ((value & BarStyle.IsMainMenu) != 0 && Manager != null)
					Manager.SetMainMenu(this);
				if (Control != null)
					Control.Visible = (value & BarStyle.Visible) != 0;
			}
		}

		/// <summary>The items shown on the bar, in order.</summary>
		public BarItems Items
		{
			get { return _items; }
		}

		/// <summary>Shows a separator before <paramref name="item"/>; null is ignored.</summary>
		public void BeginGroupAt(BarItem item)
		{
			if (item != null && Groups.Add(item))
				Changed();
		}

		/// <summary>Removes the separator before <paramref name="item"/>; null is ignored.</summary>
		public void RemoveGroupAt(BarItem item)
		{
			if (item != null && Groups.Remove(item))
				Changed();
		}

		void Changed()
		{
			if (Control != null)
				Control.Rebuild();
		}
	}
}
