using System;
using System.Collections;
using Sage.UI.WindowsAPI;

namespace Sage.UI.AppShell.Controls
{
	/// <summary>
	/// A group of the XP task bar, over its box.
	/// </summary>
	public class XPTaskGroup : ITaskGroup
	{
		public delegate void GroupMoveHandler(XPTaskBarBoxEx group, int newIndex);

		public delegate void GroupDeleteHandler(XPTaskGroup group);

		private readonly XPTaskBarBoxEx _box;
		private readonly XPTaskItems _items;

		public event GroupMoveHandler GroupMoved;
		public event GroupDeleteHandler GroupDeleted;
		public event EventHandler GroupRenamed;
		public event EventHandler ItemsModified;

		public XPTaskGroup(XPTaskBarBoxEx box)
		{
			_box = box;
			_items = new XPTaskItems(this);
		}

		public XPTaskBarBoxEx InternalControl
		{
			get { return _box; }
		}

		/// <summary>
		/// The group's name; the box shows it with "&amp;" doubled when the bar draws with XP themes.
		/// </summary>
		public string Name
		{
			get { return _box.GroupName; }
			set
			{
				_box.GroupName = value;
				bool themed = XPThemes.IsThemedOS && XPThemes.IsThemeActive && ((Syncfusion.Windows.Forms.Tools.XPTaskBar)_box.Parent).ThemesEnabled;
				_box.Text = themed ? value.Replace("&", "&&") : value;
				if (GroupRenamed != null)
					GroupRenamed(this, EventArgs.Empty);
			}
		}

		public ITaskItems Items
		{
			get { return _items; }
		}

		public void Delete()
		{
			if (GroupDeleted != null)
				GroupDeleted(this);
		}

		public void Move(int newIndex)
		{
			if (GroupMoved != null)
				GroupMoved(_box, newIndex);
		}

		internal void OnItemsModified()
		{
			if (ItemsModified != null)
				ItemsModified(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// The tasks of an XP group, as ITaskItem over the box's items.
	/// </summary>
	internal class XPTaskItems : ITaskItems
	{
		private readonly XPTaskGroup _group;

		public XPTaskItems(XPTaskGroup group)
		{
			_group = group;
		}

		public int Count
		{
			get { return _group.InternalControl.Items.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			ArrayList items = new ArrayList();
			foreach (XPTaskBarItemEx item in _group.InternalControl.Items)
				items.Add(new XPTaskItem(item));
			return items.GetEnumerator();
		}

		public void Add(ITaskItem item)
		{
			Insert(Count, item);
		}

		/// <summary>
		/// Inserts the item, taking it out of the group that holds it first.
		/// </summary>
		public void Insert(int index, ITaskItem item)
		{
			XPTaskBarItemEx control = (XPTaskBarItemEx)item.InternalControl;
			if (control.Parent != null)
				control.Parent.Items.Remove(control);
			_group.InternalControl.Items.Insert(index, control);
			_group.OnItemsModified();
		}

		public void Remove(ITaskItem item)
		{
			_group.InternalControl.Items.Remove(item.InternalControl);
			_group.OnItemsModified();
		}

		public void RemoveAt(int index)
		{
			_group.InternalControl.Items.Remove(_group.InternalControl.Items[index]);
			_group.OnItemsModified();
		}
	}

	/// <summary>
	/// A task of an XP group, over its item.
	/// </summary>
	internal class XPTaskItem : ITaskItem
	{
		private readonly XPTaskBarItemEx _item;

		public XPTaskItem(XPTaskBarItemEx item)
		{
			_item = item;
		}

		public string ID
		{
			get { return _item.ReferencedTask.ID; }
		}

		public string Name
		{
			get { return _item.ReferencedTask.Name; }
			set
			{
				_item.ReferencedTask.Name = value;
				_item.RefreshTask();
			}
		}

		public int IconIndex
		{
			get { return _item.ReferencedTask.IconIndex; }
		}

		public string TypeDescription
		{
			get { return _item.ReferencedTask.TypeDescription; }
		}

		public ITask InternalTask
		{
			get { return _item.ReferencedTask; }
		}

		public object InternalControl
		{
			get { return _item; }
		}
	}
}
