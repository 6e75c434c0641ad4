// Stand-in for Syncfusion's XPTaskBarItem, XPTaskBarItemClickHandler and XPTaskBarItemClickArgs: a small working replacement on System.Windows.Forms, written from this repo's callers.
using System;
using System.ComponentModel;
using System.Drawing;

namespace Syncfusion.Windows.Forms.Tools
{
	/// <summary>Handler of XPTaskBarBox.ItemClick.</summary>
	public delegate void XPTaskBarItemClickHandler(object sender, XPTaskBarItemClickArgs e);

	/// <summary>Arguments of XPTaskBarBox.ItemClick.</summary>
	public class XPTaskBarItemClickArgs : EventArgs
	{
		private readonly XPTaskBarItem _item;

		/// <summary>Creates the arguments.</summary>
		public XPTaskBarItemClickArgs(XPTaskBarItem item)
		{
			_item = item;
		}

		/// <summary>The clicked item.</summary>
		public XPTaskBarItem XPTaskBarItem
		{
			get { return _item; }
		}
	}

	/// <summary>One entry (icon and text) of an XPTaskBarBox; changes repaint the box.</summary>
	public class XPTaskBarItem : Component
	{
		private string _text = "";
		private Color _foreColor = Color.Empty;
		private bool _enabled = true;
		private int _imageIndex = -1;

		/// <summary>Creates an empty item.</summary>
		public XPTaskBarItem()
		{
		}

		/// <summary>The text shown.</summary>
		public string Text
		{
			get { return _text; }
			set
			{
				_text = value ?? "";
				Changed();
			}
		}

		/// <summary>Text colour; empty uses the box's ForeColor.</summary>
		public Color ForeColor
		{
			get { return _foreColor; }
			set
			{
				_foreColor = value;
				Changed();
			}
		}

		/// <summary>Whether the item is enabled (disabled items are greyed).</summary>
		public bool Enabled
		{
			get { return _enabled; }
			set
			{
				_enabled = value;
				Changed();
			}
		}

		/// <summary>Index into the box's ImageList, -1 for none.</summary>
		public int ImageIndex
		{
			get { return _imageIndex; }
			set
			{
				_imageIndex = value;
				Changed();
			}
		}

		/// <summary>User data.</summary>
		public object Tag { get; set; }
		/// <summary>The box holding the item (set when it is added to the box's Items).</summary>
		public XPTaskBarBox Parent { get; internal set; }

		void Changed()
		{
			if (Parent != null)
				Parent.OnItemsChanged();
		}
	}
}
