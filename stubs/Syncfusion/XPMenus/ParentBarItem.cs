// Stand-in for Syncfusion's ParentBarItem: a small working replacement on System.Windows.Forms, written from this repo's callers.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	/// <summary>A submenu. Popup is raised before every opening, so a handler can rebuild Items and the
	/// menu then shows the new content.</summary>
	public class ParentBarItem : BarItem
	{
		internal readonly HashSet<BarItem> Groups = new HashSet<BarItem>();
		private readonly BarItems _items;

		/// <summary>Creates a submenu with the caption <paramref name="text"/>.</summary>
		public ParentBarItem(string text) : base(text, null)
		{
			_items = new BarItems(RefreshMenus);
		}

		/// <summary>Raised before the submenu opens; sender is this item.</summary>
		public event EventHandler Popup;

		/// <summary>The items of the submenu, in order.</summary>
		public BarItems Items
		{
			get { return _items; }
		}

		/// <summary>Shows a separator before <paramref name="item"/>; null is ignored.</summary>
		public void BeginGroupAt(BarItem item)
		{
			if (item != null && Groups.Add(item))
				RefreshMenus();
		}

		/// <summary>Removes the separator before <paramref name="item"/>; null is ignored.</summary>
		public void RemoveGroupAt(BarItem item)
		{
			if (item != null && Groups.Remove(item))
				RefreshMenus();
		}

		/// <summary>Raises Popup.</summary>
		protected virtual void OnPopup(EventArgs e)
		{
			if (Popup != null)
				Popup(this, e);
		}

		internal override ToolStripItem CreateView(bool inMenu)
		{
			ToolStripMenuItem view = new ToolStripMenuItem();
			view.DropDown.Renderer = BarView.Renderer;
			view.DropDownOpening += delegate
			{
				OnPopup(EventArgs.Empty);
				Fill(view, true);
			};
			Fill(view, false);
			return view;
		}

		void Fill(ToolStripMenuItem view, bool opening)
		{
			BarView.Fill(view.DropDown, Items, Groups, Manager, true, opening);
		}

		void RefreshMenus()
		{
			foreach (ToolStripItem view in Views.ToArray()) Fill((ToolStripMenuItem)view, false);
		}
	}
}
