// Internal glue for the XPMenus stand-ins (not a Syncfusion type): fills a bar or a drop-down menu with
// the ToolStripItem views of a BarItems list, with separators where groups begin.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	internal static class BarView
	{
		/// <summary>Renderer of bars and their drop-downs; honours ShowMnemonicUnderlinesAlways.</summary>
		internal static readonly ToolStripRenderer Renderer = new MnemonicRenderer();

		/// <summary>Rebuilds the items of <paramref name="strip"/> from <paramref name="items"/> in their order,
		/// reusing the views already there; a separator goes before each item in <paramref name="groups"/>.</summary>
		internal static void Fill(ToolStrip strip, IList items, ICollection<BarItem> groups, BarManager manager, bool inMenu, bool opening)
		{
			Dictionary<BarItem, ToolStripItem> reuse = new Dictionary<BarItem, ToolStripItem>();
			foreach (ToolStripItem view in strip.Items)
			{
				BarItem owner = view.Tag as BarItem;
				if (owner != null && owner.Views.Contains(view))
					reuse[owner] = view;
			}
			List<ToolStripItem> views = new List<ToolStripItem>();
			foreach (object o in items)
			{
				BarItem item = o as BarItem;
				if (item == null)
					continue;
				if (manager != null)
					item.Manager = manager;
				int before = views.Count;
				item.AddViews(views, reuse, inMenu, opening);
				if (before > 0 && views.Count > before && groups.Contains(item))
					views.Insert(before, new ToolStripSeparator());
			}
			if (inMenu)
				Replace(strip, views);
			else
				Set(strip, views);
		}

		/// <summary>Replaces the entries of a drop-down; an empty menu gets a disabled placeholder.</summary>
		internal static void Replace(ToolStrip strip, List<ToolStripItem> views)
		{
			if (views.Count == 0)
				views.Add(new ToolStripMenuItem("(empty)") { Enabled = false });
			Set(strip, views);
		}

		static void Set(ToolStrip strip, List<ToolStripItem> views)
		{
			List<ToolStripItem> old = new List<ToolStripItem>();
			foreach (ToolStripItem view in strip.Items) old.Add(view);
			strip.SuspendLayout();
			strip.Items.Clear();
			strip.Items.AddRange(views.ToArray());
			foreach (ToolStripItem view in old)
				if (!views.Contains(view))
					DisposeView(view);
			FixSeparators(views);
			strip.ResumeLayout(true);
		}

		/// <summary>Shows a separator only between two groups that each have a shown item.</summary>
		internal static void FixSeparators(ToolStrip strip)
		{
			if (strip == null)
				return;
			List<ToolStripItem> views = new List<ToolStripItem>();
			foreach (ToolStripItem view in strip.Items) views.Add(view);
			FixSeparators(views);
		}

		static void FixSeparators(List<ToolStripItem> views)
		{
			bool seen = false;
			ToolStripItem pending = null;
			foreach (ToolStripItem view in views)
			{
				if (view is ToolStripSeparator)
				{
					view.Available = false;
					if (seen)
						pending = view;
				}
				else if (view.Available)
				{
					if (pending != null)
						pending.Available = true;
					pending = null;
					seen = true;
				}
			}
		}

		/// <summary>Disposes a view and, first, the views in its drop-down.</summary>
		internal static void DisposeView(ToolStripItem view)
		{
			ToolStripDropDownItem dropDownItem = view as ToolStripDropDownItem;
			if (dropDownItem != null && dropDownItem.HasDropDownItems)
			{
				List<ToolStripItem> children = new List<ToolStripItem>();
				foreach (ToolStripItem child in dropDownItem.DropDownItems) children.Add(child);
				dropDownItem.DropDownItems.Clear();
				foreach (ToolStripItem child in children) DisposeView(child);
			}
			view.Dispose();
		}

		sealed class MnemonicRenderer : ToolStripProfessionalRenderer
		{
			protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
			{
				BarItem item = e.Item.Tag as BarItem;
				if (item != null && item.ShowMnemonicUnderlinesAlways)
					e.TextFormat &= ~TextFormatFlags.HidePrefix;
				base.OnRenderItemText(e);
			}
		}
	}
}
