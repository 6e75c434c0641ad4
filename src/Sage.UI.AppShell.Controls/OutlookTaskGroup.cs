using System.Collections;
using Syncfusion.Windows.Forms.Tools;

namespace Sage.UI.AppShell.Controls
{
	/// <summary>
	/// A group of the Outlook task bar, over its header and the view of its tasks.
	/// </summary>
	internal class OutlookTaskGroup : ITaskGroup
	{
		private readonly OutlookTaskBar _owner;
		private readonly GroupBar _bar;
		private readonly GroupBarItem _barItem;
		private readonly OutlookTaskItems _items;

		public OutlookTaskGroup(OutlookTaskBar owner, GroupBar bar, GroupBarItem barItem)
		{
			_owner = owner;
			_bar = bar;
			_barItem = barItem;
			_items = new OutlookTaskItems(owner, (GroupView)barItem.Client);
		}

		/// <summary>
		/// The group's name: the text of its header.
		/// </summary>
		public string Name
		{
			get { return _barItem.Text; }
			set { _barItem.Text = value; }
		}

		public ITaskItems Items
		{
			get { return _items; }
		}

		/// <summary>
		/// Takes the group and its tasks off the bar.
		/// </summary>
		public void Delete()
		{
			_bar.GroupBarItems.Remove(_barItem);
			_owner.TaskGroups.Remove(this);
			_owner.OnTaskBarModified();
		}

		public void Move(int newIndex)
		{
			_bar.GroupBarItems.Remove(_barItem);
			((IList)_bar.GroupBarItems).Insert(newIndex, _barItem);
			_owner.TaskGroups.Remove(this);
			_owner.TaskGroups.Insert(newIndex, this);
			_owner.OnTaskBarModified();
		}
	}

	/// <summary>
	/// The tasks of an Outlook group, as ITaskItem over the items of its view.
	/// </summary>
	internal class OutlookTaskItems : ITaskItems
	{
		private readonly OutlookTaskBar _owner;
		private readonly GroupView _view;

		public OutlookTaskItems(OutlookTaskBar owner, GroupView view)
		{
			_owner = owner;
			_view = view;
		}

		public int Count
		{
			get { return _view.GroupViewItems.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			ArrayList items = new ArrayList();
			foreach (GroupViewItem item in _view.GroupViewItems)
				items.Add(new OutlookTaskItem(item));
			return items.GetEnumerator();
		}

		public void Add(ITaskItem item)
		{
			Insert(Count, item);
		}

		public void Insert(int index, ITaskItem item)
		{
			((IList)_view.GroupViewItems).Insert(index, item.InternalControl);
			_owner.OnTaskBarModified();
		}

		public void Remove(ITaskItem item)
		{
			((IList)_view.GroupViewItems).Remove(item.InternalControl);
			_owner.OnTaskBarModified();
		}

		public void RemoveAt(int index)
		{
			_view.GroupViewItems.RemoveAt(index);
			_owner.OnTaskBarModified();
		}
	}

	/// <summary>
	/// A task of an Outlook group, over its item; the item's text is the task reference's name.
	/// </summary>
	internal class OutlookTaskItem : ITaskItem
	{
		private readonly GroupViewItem _item;

		public OutlookTaskItem(GroupViewItem item)
		{
			_item = item;
		}

		public string ID
		{
			get { return InternalTask.ID; }
		}

		/// <summary>
		/// The name shown; a new one goes to the task as the bar's own rename does.
		/// </summary>
		public string Name
		{
			get { return _item.Text; }
			set { _item.Text = value; }
		}

		public int IconIndex
		{
			get { return InternalTask.IconIndex; }
		}

		public string TypeDescription
		{
			get { return InternalTask.TypeDescription; }
		}

		public ITask InternalTask
		{
			get { return (ITask)_item.Tag; }
		}

		public object InternalControl
		{
			get { return _item; }
		}
	}
}
