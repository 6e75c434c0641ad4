// Stand-in for Syncfusion's CommandBar: a small working replacement on System.Windows.Forms, written from this repo's callers.
using System;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace Syncfusion.Windows.Forms.Tools
{
	/// <summary>The control showing one Bar of a BarManager: a strip docked at the top of the form.
	/// It is rebuilt from the bar's Items whenever they change.</summary>
	public class CommandBar : MenuStrip
	{
		private readonly Bar _bar;

		internal CommandBar(Bar bar)
		{
			_bar = bar;
			Dock = DockStyle.Top;
			ShowItemToolTips = true;
			Renderer = BarView.Renderer;
			Rebuild();
		}

		/// <summary>Tall enough for the tallest item (e.g. a ComboBoxBarItem's text box).</summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			Size size = base.GetPreferredSize(proposedSize);
			int height = Font.Height + 4;
			foreach (ToolStripItem item in Items)
				if (item.Available)
					height = Math.Max(height, item.GetPreferredSize(Size.Empty).Height + item.Margin.Vertical);
			return new Size(size.Width, height + Padding.Vertical);
		}

		internal void Rebuild()
		{
			BarView.Fill(this, _bar.Items, _bar.Groups, _bar.Manager, false, false);
			Height = GetPreferredSize(Size.Empty).Height;
		}
	}
}
