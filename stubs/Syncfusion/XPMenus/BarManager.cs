// Stand-in for Syncfusion's BarManager (and its bar collection): a small working replacement on System.Windows.Forms, written from this repo's callers.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	/// <summary>Shows the bars in Bars docked at the top of a form, one row each, in the order added.</summary>
	public class BarManager : Component
	{
		private readonly Form _form;
		private readonly BarItems _items;
		private readonly BarCollection _bars;
		internal Bar MainMenuBar;

		/// <summary>Creates the manager of <paramref name="form"/>'s bars.</summary>
		public BarManager(Form form)
		{
			_form = form;
			_items = new BarItems(null);
			_bars = new BarCollection(this);
			_form.ControlAdded += delegate { Arrange(); };
		}

		/// <summary>Registry of all items used with this manager (does not change what is shown).</summary>
		public BarItems Items
		{
			get { return _items; }
		}

		/// <summary>The bars of this manager; adding shows a bar, removing takes it away.</summary>
		public BarCollection Bars
		{
			get { return _bars; }
		}

		/// <summary>The control showing <paramref name="bar"/>, or null if the bar is not in Bars.</summary>
		public CommandBar GetBarControl(Bar bar)
		{
			return bar != null && Bars.Contains(bar) ? bar.Control : null;
		}

		internal void SetMainMenu(Bar bar)
		{
			MainMenuBar = bar;
			if (bar.Control != null)
				_form.MainMenuStrip = bar.Control;
		}

		internal void Attach(Bar bar)
		{
			if (bar.Control != null)
				return;
			bar.Control = new CommandBar(bar);
			bar.Control.Visible = (bar.BarStyle & BarStyle.Visible) != 0;
			if (bar == MainMenuBar)
				_form.MainMenuStrip = bar.Control;
			_form.Controls.Add(bar.Control);
			Arrange();
		}

		internal void Detach(Bar bar)
		{
			CommandBar control = bar.Control;
			if (control == null)
				return;
			bar.Control = null;
			if (_form.MainMenuStrip == control)
				_form.MainMenuStrip = null;
			_form.Controls.Remove(control);
			while (control.Items.Count > 0)
			{
				ToolStripItem view = control.Items[0];
				control.Items.RemoveAt(0);
				BarView.DisposeView(view);
			}
			control.Dispose();
		}

		/// <summary>Keeps the bars last in the form's z-order (docked first, so they get the whole
		/// width), the first bar of Bars last of all, so it is the top row.</summary>
		void Arrange()
		{
			for (int i = Bars.Count - 1; i >= 0; i--)
			{
				CommandBar control = Bars[i].Control;
				if (control != null && control.Parent == _form)
					_form.Controls.SetChildIndex(control, _form.Controls.Count - 1);
			}
		}
	}

	/// <summary>The bars of a BarManager, in row order.</summary>
	public class BarCollection : CollectionBase
	{
		private readonly BarManager _manager;

		internal BarCollection(BarManager manager)
		{
			_manager = manager;
		}

		/// <summary>The bar at <paramref name="index"/>.</summary>
		public Bar this[int index]
		{
			get { return (Bar)List[index]; }
		}

		/// <summary>Adds and shows a bar (if it has the Visible style).</summary>
		public int Add(Bar bar)
		{
			return List.Add(bar);
		}

		/// <summary>Removes a bar from the form; a bar not in the list is ignored.</summary>
		public void Remove(Bar bar)
		{
			if (List.Contains(bar))
				List.Remove(bar);
		}

		/// <summary>Whether the bar is in the list.</summary>
		public bool Contains(Bar bar)
		{
			return List.Contains(bar);
		}

		/// <summary>Shows the new bar.</summary>
		protected override void OnInsertComplete(int index, object value)
		{
			_manager.Attach((Bar)value);
		}

		/// <summary>Takes the bar away.</summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			_manager.Detach((Bar)value);
		}

		/// <summary>Takes all bars away.</summary>
		protected override void OnClear()
		{
			foreach (Bar bar in InnerList) _manager.Detach(bar);
		}
	}
}
