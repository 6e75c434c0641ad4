using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.Desktop;
using Sage.UI.Catalog;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The catalog: the tree of all the tasks the installed providers offer, from which the user
	/// runs tasks or adds them to the task pane.
	/// </summary>
	public class Catalog : UserControl, ICatalog
	{
		#region Private Members
		private readonly TreeView _tree = new TreeView();
		private readonly ContextMenu _taskMenu = new ContextMenu();
		private IAppShell _appshell;
		private string _displayName;
		#endregion

		/// <summary>
		/// Raised before a task of the catalog runs; sender is the task, and Cancel stops it.
		/// </summary>
		public event ExecuteTaskHandler ExecuteTask;

		/// <summary>
		/// Raised when another node is selected; a task node's Tag is its task.
		/// </summary>
		public event TreeViewEventHandler SelectionChanged;

		public Catalog()
		{
			_tree.Dock = DockStyle.Fill;
			_tree.HideSelection = false;
			_tree.BeforeExpand += delegate(object sender, TreeViewCancelEventArgs e) { TreeFolderNode.ExpandNode(_appshell, e.Node); };
			_tree.AfterCollapse += delegate(object sender, TreeViewEventArgs e) { ((TreeFolderNode)e.Node).SetCollapsedState(); };
			_tree.AfterSelect += delegate(object sender, TreeViewEventArgs e) { if (SelectionChanged != null) SelectionChanged(this, e); };
			// On press, so that a right-click's menu is for the node under the pointer.
			_tree.MouseDown += delegate(object sender, MouseEventArgs e) { if (_tree.GetNodeAt(e.X, e.Y) != null) _tree.SelectedNode = _tree.GetNodeAt(e.X, e.Y); };
			_tree.DoubleClick += delegate { RunSelectedTask(); };
			_tree.KeyDown += delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) RunSelectedTask(); };
			_tree.ItemDrag += OnItemDrag;
			_taskMenu.Popup += OnTaskMenuPopup;
			UseAddTaskContextMenu = true;
			Controls.Add(_tree);
		}

		#region Properties
		public string DisplayName
		{
			get { return _displayName; }
			set { _displayName = value; }
		}

		public ImageList ImageList
		{
			set { _tree.ImageList = value; }
		}

		/// <summary>
		/// Whether a right-click on a task offers to add it to the task pane.
		/// </summary>
		public bool UseAddTaskContextMenu
		{
			set { _tree.ContextMenu = value ? _taskMenu : null; }
		}

		/// <summary>
		/// The root folders and tasks, as the Catalog menu walks them.
		/// </summary>
		public ICatalogNodes CatalogNodes
		{
			get
			{
				CatalogNodes nodes = new CatalogNodes();
				foreach (TreeNode node in _tree.Nodes)
				{
					if (node is TreeFolderNode)
						nodes.Add(new CatalogFolderNode((TreeFolderNode)node));
					else if (node is TreeTaskNode)
						nodes.Add(new CatalogTaskNode((TreeTaskNode)node));
				}
				return nodes;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Loads the tasks of the providers.
		/// </summary>
		public void Initialize(IAppShell appshell)
		{
			_appshell = appshell;
			Reset();
		}

		/// <summary>
		/// Loads the tasks again.
		/// </summary>
		public void Reset()
		{
			_tree.BeginUpdate();
			_tree.Nodes.Clear();
			foreach (ITaskElement element in LoadTasks())
			{
				if (element is ITaskFolder)
					_tree.Nodes.Add(new TreeFolderNode(_appshell, (ITaskFolder)element));
				else if (((ITask)element).Visible)
					_tree.Nodes.Add(new TreeTaskNode(_appshell, (ITask)element));
			}
			_tree.EndUpdate();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// The tasks of the providers.
		/// </summary>
		private ITaskElements LoadTasks()
		{
			ITaskProvider provider = new DesktopTaskProvider();
			provider.Iniitialize(_appshell);
			return provider.Tasks;
		}

		private ITask SelectedTask
		{
			get { return _tree.SelectedNode == null ? null : _tree.SelectedNode.Tag as ITask; }
		}

		/// <summary>
		/// Runs the selected task unless a handler of ExecuteTask cancels.
		/// </summary>
		private void RunSelectedTask()
		{
			ITask task = SelectedTask;
			if (task != null)
			{
				CancelEventArgs args = new CancelEventArgs();
				if (ExecuteTask != null)
					ExecuteTask(task, args);
				if (!args.Cancel)
					task.Execute();
			}
		}

		/// <summary>
		/// A task dragged out of the catalog carries its XML.
		/// </summary>
		private void OnItemDrag(object sender, ItemDragEventArgs e)
		{
			if (((TreeNode)e.Item).Tag is ITask)
				DoDragDrop(new TaskDragContainer(((ITask)((TreeNode)e.Item).Tag).Xml), DragDropEffects.Copy);
		}

		private void OnTaskMenuPopup(object sender, EventArgs e)
		{
			_taskMenu.MenuItems.Clear();
			ITask task = SelectedTask;
			if (task != null)
			{
				string caption = string.Format(Strings.AddToEllipsisFormat, _appshell.ApplicationInfo.GetPropertyValue("TaskBarName"));
				_taskMenu.MenuItems.Add(caption, delegate
				{
					new AddTaskForm((IShellHost)_appshell, task, _displayName).ShowDialog(_appshell);
				});
			}
		}
		#endregion
	}
}
