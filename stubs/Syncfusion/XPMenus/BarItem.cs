// Stand-in for Syncfusion's BarItem: a small working replacement on System.Windows.Forms, written from this repo's callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	/// <summary>A command shown in bars and menus. Each bar or menu it sits in gets its own
	/// ToolStripItem view; property changes update every view at once.</summary>
	public class BarItem : Component
	{
		private string _text = "", _tooltip;
		private ImageList _imageList;
		private int _imageIndex = -1;
		private bool _checked, _enabled = true, _visible = true, _mnemonicAlways;

		/// <summary>The live views of this item, one per bar or menu that shows it.</summary>
		internal readonly List<ToolStripItem> Views = new List<ToolStripItem>();
		/// <summary>The manager of the bar this item was last shown in.</summary>
		internal BarManager Manager;

		/// <summary>Creates an item without caption.</summary>
		public BarItem()
		{
		}

		/// <summary>Creates an item; <paramref name="text"/> may mark a mnemonic with &amp;, <paramref name="click"/> goes to Click.</summary>
		public BarItem(string text, EventHandler click)
		{
			_text = text ?? "";
			if (click != null)
				Click += click;
		}

		/// <summary>Raised when the user clicks the item.</summary>
		public event EventHandler Click;

		/// <summary>Caption; &amp; marks the mnemonic.</summary>
		public string Text
		{
			get { return _text; }
			set
			{
				_text = value ?? "";
				Refresh();
			}
		}

		/// <summary>Tool tip text.</summary>
		public string Tooltip
		{
			get { return _tooltip; }
			set
			{
				_tooltip = value;
				Refresh();
			}
		}

		/// <summary>Image list that ImageIndex points into.</summary>
		public ImageList ImageList
		{
			get { return _imageList; }
			set
			{
				_imageList = value;
				Refresh();
			}
		}

		/// <summary>Index of the image in ImageList, -1 for none.</summary>
		public int ImageIndex
		{
			get { return _imageIndex; }
			set
			{
				_imageIndex = value;
				Refresh();
			}
		}

		/// <summary>Check mark in menus, pressed look in bars.</summary>
		public bool Checked
		{
			get { return _checked; }
			set
			{
				_checked = value;
				Refresh();
			}
		}

		/// <summary>Whether the item can be clicked.</summary>
		public bool Enabled
		{
			get { return _enabled; }
			set
			{
				_enabled = value;
				Refresh();
			}
		}

		/// <summary>Whether the item shows in the bars and menus it sits in.</summary>
		public bool Visible
		{
			get { return _visible; }
			set
			{
				_visible = value;
				Refresh();
			}
		}

		/// <summary>Underline the mnemonic even when keyboard cues are off.</summary>
		public bool ShowMnemonicUnderlinesAlways
		{
			get { return _mnemonicAlways; }
			set
			{
				_mnemonicAlways = value;
				Refresh();
			}
		}

		/// <summary>User data.</summary>
		public object Tag { get; set; }

		/// <summary>Raises Click.</summary>
		protected virtual void OnClick(EventArgs e)
		{
			if (Click != null)
				Click(this, e);
		}

		internal Image Image
		{
			get { return _imageList != null && _imageIndex >= 0 && _imageIndex < _imageList.Images.Count ? _imageList.Images[_imageIndex] : null; }
		}

		/// <summary>True for items that show a list of entries (ListBarItem, ToolbarListBarItem).</summary>
		internal virtual bool HasEntries
		{
			get { return false; }
		}

		/// <summary>True if the entries sit inline in a menu rather than in a submenu.</summary>
		internal virtual bool InlineEntries
		{
			get { return false; }
		}

		/// <summary>Builds the entry views; <paramref name="opening"/> is true when a menu is about to show them.</summary>
		internal virtual List<ToolStripItem> Entries(bool opening)
		{
			return new List<ToolStripItem>();
		}

		/// <summary>Adds this item's views for one strip, reusing the view it already has there.</summary>
		internal virtual void AddViews(List<ToolStripItem> into, Dictionary<BarItem, ToolStripItem> reuse, bool inMenu, bool opening)
		{
			if (inMenu && InlineEntries)
			{
				into.AddRange(Entries(opening));
				return;
			}
			ToolStripItem view;
			if (reuse.TryGetValue(this, out view))
				reuse.Remove(this);
			else
			{
				view = CreateView(inMenu);
				view.Tag = this;
				Views.Add(view);
				view.Disposed += delegate(object s, EventArgs e) { Views.Remove((ToolStripItem)s); };
			}
			Apply(view);
			into.Add(view);
		}

		/// <summary>Creates a new view: a menu entry in menus, a button in bars.</summary>
		internal virtual ToolStripItem CreateView(bool inMenu)
		{
			if (HasEntries)
			{
				ToolStripMenuItem sub = new ToolStripMenuItem();
				sub.DropDown.Renderer = BarView.Renderer;
				BarView.Replace(sub.DropDown, new List<ToolStripItem>());
				sub.DropDownOpening += delegate { BarView.Replace(sub.DropDown, Entries(true)); };
				return sub;
			}
			ToolStripItem view = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
			view.Click += delegate { OnClick(EventArgs.Empty); };
			return view;
		}

		/// <summary>Copies the properties onto a view.</summary>
		internal virtual void Apply(ToolStripItem view)
		{
			Image image = Image;
			view.Text = _text;
			view.Image = image;
			view.ToolTipText = _tooltip;
			view.Enabled = _enabled;
			view.Available = _visible;
			ToolStripButton button = view as ToolStripButton;
			if (button != null)
			{
				button.Checked = _checked;
				button.DisplayStyle = image != null ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Text;
			}
			ToolStripMenuItem menuItem = view as ToolStripMenuItem;
			if (menuItem != null && !HasEntries)
				menuItem.Checked = _checked;
		}

		/// <summary>Shows a property change in every view.</summary>
		internal void Refresh()
		{
			foreach (ToolStripItem view in Views.ToArray())
			{
				Apply(view);
				BarView.FixSeparators(view.Owner);
			}
		}

		/// <summary>Removes the views from the bars and menus showing them.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				foreach (ToolStripItem view in Views.ToArray())
				{
					if (view.Owner != null)
						view.Owner.Items.Remove(view);
					BarView.DisposeView(view);
				}
			base.Dispose(disposing);
		}
	}
}
