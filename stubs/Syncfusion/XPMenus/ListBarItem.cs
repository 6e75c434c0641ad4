// Stand-in for Syncfusion's ListBarItem and ListBarItemClickedEventArgs: a small working replacement on System.Windows.Forms, written from this repo's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools.XPMenus
{
	/// <summary>A run of captions shown as consecutive entries where the item sits in a menu (in a bar:
	/// a drop-down). Click is raised with ListBarItemClickedEventArgs.</summary>
	public class ListBarItem : BarItem
	{
		private readonly StringCollection _childCaptions = new StringCollection();
		private readonly ArrayList _tags = new ArrayList();
		private readonly List<int> _checkedIndices = new List<int>();

		/// <summary>Creates an empty list.</summary>
		public ListBarItem()
		{
		}

		/// <summary>Raised before the captions are shown.</summary>
		public event EventHandler BeforeExpand;

		/// <summary>The captions, in order.</summary>
		public StringCollection ChildCaptions
		{
			get { return _childCaptions; }
		}

		/// <summary>One user object per caption.</summary>
		public ArrayList Tags
		{
			get { return _tags; }
		}

		/// <summary>Indexes of the captions shown checked.</summary>
		public List<int> CheckedIndices
		{
			get { return _checkedIndices; }
		}

		/// <summary>Prefix the captions with 1, 2, 3...</summary>
		public bool UseNumberedList { get; set; }

		internal override bool HasEntries
		{
			get { return true; }
		}

		internal override bool InlineEntries
		{
			get { return true; }
		}

		internal override List<ToolStripItem> Entries(bool opening)
		{
			if (opening && BeforeExpand != null)
				BeforeExpand(this, EventArgs.Empty);
			List<ToolStripItem> entries = new List<ToolStripItem>();
			for (int i = 0; i < ChildCaptions.Count; i++)
			{
				int index = i;
				string caption = ChildCaptions[i];
				if (UseNumberedList)
					caption = (i < 9 ? "&" + (i + 1) : (i + 1).ToString()) + " " + caption;
				ToolStripMenuItem entry = new ToolStripMenuItem(caption);
				entry.Checked = CheckedIndices.Contains(i);
				entry.Enabled = Enabled;
				entry.Available = Visible;
				entry.Tag = this;
				entry.Click += delegate { OnClick(new ListBarItemClickedEventArgs(index)); };
				entries.Add(entry);
			}
			return entries;
		}
	}

	/// <summary>Click arguments of a ListBarItem.</summary>
	public class ListBarItemClickedEventArgs : EventArgs
	{
		private readonly int _indexClicked;

		/// <summary>Creates the arguments for caption <paramref name="indexClicked"/>.</summary>
		public ListBarItemClickedEventArgs(int indexClicked)
		{
			_indexClicked = indexClicked;
		}

		/// <summary>Index of the clicked caption in ChildCaptions and Tags.</summary>
		public int IndexClicked
		{
			get { return _indexClicked; }
		}
	}
}
