using System;
using System.Collections;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Syncfusion.Windows.Forms.Tools;
using Sage.Diagnostics;
using Sage.Xml;
using Sage.UI.Themes;
using Sage.Activation;

namespace Sage.UI.AppShell.Controls
{
	using MenuItem = System.Windows.Forms.MenuItem;


	#region Global Constants and Enums

	#endregion

	/// <summary>
	/// Task bar that shows the tasks in named groups, in an Outlook-like style.
	/// </summary>
	[ComVisible(false)]
	public class OutlookTaskBar : System.Windows.Forms.UserControl, ITaskBar
	{

        #region Constants

		/// <summary>
		/// This is the caption length limit, counted in characters.
		/// </summary>
		public const int MAX_CAPTION_SIZE = 25;
        private readonly string BASE_DEFAULT_GROUP_NAME = Strings.NewGroup;

		#endregion

		#region Private Class Variables

        private string _caption = Strings.MyTasks;

        private Sage.UI.Themes.OutlookTaskBarTheme _theme = new OutlookTaskBarTheme();
		private bool _allowCutomization = true;
		/// <summary>
		/// Active tasks are keyed by task ID and looked up by ExecuteTask, GetTask and
		/// ContainsTask.
		/// </summary>
		private readonly SortedList _tasks = new SortedList();
		private readonly ArrayList _taskGroups = new ArrayList();

		#endregion

		#region Private Instance Variables

		private System.ComponentModel.Container components;
		private IAppShell _appShell;
		private string _defaultTasks;
		private bool _tasksLoaded;
		private ImageList _largeTaskImages;
		private ImageList _smallTaskImages;
		private TaskBarIconSize _defaultIconSize;
        private GroupBar _taskBar;
		private string _startupTaskID;
        private ITask _SecondaryStartupTask;
		private ContextMenu _groupBarMenu;
		private ContextMenu _taskItemMenu;
		private MenuItem AddNewGroupMnu;
		private MenuItem RemoveGroupMnu;
		private MenuItem RenameGroupMnu;
		private MenuItem SmallIconsMnu;
		private MenuItem LargeIconsMnu;
		private MenuItem RenameTaskMenu;
		private MenuItem OpenTaskMnu;
		private MenuItem RemoveTaskMenu;
		private MenuItem SetStartupTaskMnu;
		private MenuItem Seperator1Mnu;
		private MenuItem Seperator2Mnu;
		private MenuItem Seperator3Mnu;
		private MenuItem DefaultsSeperator;
		private MenuItem ResetDefaultsMnu;
	
		#endregion

		#region Public Class Properties

		#endregion

		#region Public Instance Properties

        public bool LaunchSecondaryStartupTask
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
		

		/// <summary>
		/// Gets the list of groups active on the taskbar.
		/// </summary>
		public ArrayList TaskGroups
		{
			get
			{
				return _taskGroups;
			}
		}


		/// <summary>
		/// Gets or sets the task that should be executed on Startup: the bar's task with the
		/// startup ID, which the menu, this setter and a loaded layout set.
		/// </summary>
		public ITask StartupTask
		{
			get
			{
				return _startupTaskID != null && _tasks.Contains(_startupTaskID) ? (ITask)_tasks[_startupTaskID] : null;
			}
			set
			{
				_startupTaskID = value != null ? value.ID : null;
			}
		}


        /// <summary>
        /// Secondary startup tasks are not supported by this taskbar; always returns null.
        /// </summary>
        public ITask SecondaryStartupTask
        {
            get
            {
                return null;
            }
            set
            {
            }
        }


		/// <summary>
		/// Determines whether the specified group is on the task bar.
		/// </summary>
		/// <param name="groupName">Name of the group.</param>
		public bool ContainsGroup(string groupName)
		{
			bool found = false;
			foreach (ITaskGroup group in _taskGroups)
			{
				if (group.Name == groupName)
				{
					found = true;
					break;
				}
			}
			return found;
		}


		/// <summary>
		/// Returns a default group name that is not yet used on the task bar.
		/// </summary>
		public string DefaultGroupName() 
		{
			// The candidates run "<base>", "<base> 2", "<base> 3" and so on. A "<base> 1" is never
			// produced.
			string result = BASE_DEFAULT_GROUP_NAME;
			int count = 1;
			while (ContainsGroup(result)) 
			{
				count++;
				result = string.Format("{0} {1}", BASE_DEFAULT_GROUP_NAME, count);
			}
			return result;
		}


		/// <summary>
		/// Determines whether the the task is on the taskbar.
		/// </summary>
		/// <param name="taskId">Unique ID of the task.</param>
		public bool ContainsTask(string taskId)
		{
			return _tasks.Contains(taskId);
		}


		/// <summary>
		/// Gets the specified task from the list of currently active tasks.
		/// </summary>
		/// <param name="taskId">Unique ID of the task.</param>
		public ITask GetTask(string taskId)
		{
			if (!_tasks.Contains(taskId))
			{
				throw new ArgumentException(Strings.InvalidTaskID, taskId);
			}
			return (ITask)_tasks[taskId];
		}


		/// <summary>
		/// Applies the application's task customization setting to the taskbar and its menus.
		/// </summary>
		private void ApplyApplicationSettings() 
		{
			// The application property must hold a boxed bool, otherwise the cast throws. Its
			// value decides whether drops and the editing menu items are available.
			bool userDefinable = (bool)_appShell.ApplicationInfo.GetPropertyValue("AllowTaskCustomization");
			_taskBar.AllowDrop = userDefinable;
			RemoveTaskMenu.Visible = userDefinable;
			RenameTaskMenu.Visible = userDefinable;
			Seperator2Mnu.Visible = userDefinable;
			SetStartupTaskMnu.Visible = userDefinable;
			Seperator3Mnu.Visible = userDefinable;
		}


        /// <summary>
		/// Gets or sets a collection of large icons associated with the tasks on the taskbar.
		/// </summary>
		public ImageList LargeTaskIcons 
		{
			get
			{
				return _largeTaskImages;
			}
			set
			{
				_largeTaskImages = value;
			}
		}


		/// <summary>
		/// Gets or sets a collection of small icons associated with the tasks on the taskbar.
		/// </summary>
		public ImageList SmallTaskIcons
		{
			get
			{
				return _smallTaskImages;
			}
			set
			{
				_smallTaskImages = value;
			}
		}


		/// <summary>
		/// Gets or sets the initial task bar icon size to use.
		/// </summary>
		public TaskBarIconSize IconSize 
		{
			get
			{
				return _defaultIconSize;
			}
			set
			{
				_defaultIconSize = value;
			}
		}


		/// <summary>
		/// Initializes the components in the User Control.
		/// </summary>
		/// <param name="appshell">Reference to the application shell.</param>
		public void Initialize(IAppShell appshell) 
		{
			// Call this before setting DefaultTasks or calling LoadFromXml. Loading hands
			// _appShell to every task it creates, and ApplyTheme reads its theme.
			ArgumentValidator.ValidateNonNullReference(appshell, "appshell", "ShellTaskBar-O");

			_appShell = appshell;
			// The items' icons come from the shell's image lists, as on the XP task bar.
			_smallTaskImages = ((IShellHost)_appShell).SmallAppImages;
			_largeTaskImages = ((IShellHost)_appShell).LargeAppImages;
			ApplyApplicationSettings();

			ApplyTheme();
		}


        /// <summary>
		/// Gets or sets the string containing the defaults taskbar XML.
		/// </summary>
        public string DefaultTasks 
		{
			get
			{
				return _defaultTasks;
			}
			set
			{
				// Defaults can be set only once. Clear() resets them to null, which allows one
				// more assignment.
				if (_defaultTasks != null) 
				{
					throw new InvalidOperationException(Strings.DefaultTasksAlreadySet);
				}
				_defaultTasks = value;
				// If no layout has been loaded yet, the defaults become the current layout.
				// Otherwise the loaded layout is kept and the defaults are only offered through
				// Reset Defaults.
				if (!_tasksLoaded) 
				{
					LoadFromXml(_defaultTasks);
				}
				else 
				{
					// If executed after the XML has been loaded, enable the menus
					//	so the users will be able to restore the defaults.
					if (_allowCutomization) 
					{
						EnableTaskReset(true);
					}
				}
			}
		}


		/// <summary>
		/// Gets or sets the caption on the TaskBar.
		/// </summary>
		public string Caption
		{
			get
			{
				return _caption;
			}
			set
			{
				// A caption must be 1 to MAX_CAPTION_SIZE characters long. Null and empty strings
				// are both rejected.
				if (value == null || value.Length == 0)
				{
					throw new ArgumentNullException("value", Strings.CannotHaveEmptyTaskBarCaption);
				}
				if (value.Length > MAX_CAPTION_SIZE)
				{
					throw new ArgumentOutOfRangeException("value", MAX_CAPTION_SIZE, string.Format(Strings.MaximumSizeForTaskbarCaptionIsFormat, MAX_CAPTION_SIZE));
				}
				_caption = value;
			}
		}


		#endregion

        #region Events

		/// <summary>
		/// Raised when something has been done to change the values that should be persisted.
		/// </summary>
		public event EventHandler TaskBarModified;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Constructor
		/// </summary>
		public OutlookTaskBar()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#endregion

		#region Protected Instance Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Designer generated code
		/// <summary>
		/// This method is called by the Forms Editor to initialize the component.
		/// </summary>
		private void InitializeComponent()
		{
			this._taskBar = new Syncfusion.Windows.Forms.Tools.GroupBar();
			this._groupBarMenu = new System.Windows.Forms.ContextMenu();
			this.AddNewGroupMnu = new MenuItem();
			this.RemoveGroupMnu = new MenuItem();
			this.RenameGroupMnu = new MenuItem();
			this._taskItemMenu = new System.Windows.Forms.ContextMenu();
			this.OpenTaskMnu = new MenuItem();
			this.Seperator1Mnu = new MenuItem();
			this.RemoveTaskMenu = new MenuItem();
			this.RenameTaskMenu = new MenuItem();
			this.Seperator2Mnu = new MenuItem();
			this.SetStartupTaskMnu = new MenuItem();
			this.Seperator3Mnu = new MenuItem();
			this.SmallIconsMnu = new MenuItem();
			this.LargeIconsMnu = new MenuItem();
			this.DefaultsSeperator = new MenuItem();
			this.ResetDefaultsMnu = new MenuItem();
			this.SuspendLayout();
	
			// GroupBar
			this._taskBar.AllowDrop = true;
			this._taskBar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(140)), ((System.Byte)(170)), ((System.Byte)(230)));
			this._taskBar.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._taskBar.Dock = System.Windows.Forms.DockStyle.Fill;
			this._taskBar.Name = "_taskBar";
			this._taskBar.SelectedItem = 0;
			this._taskBar.Size = new System.Drawing.Size(150, 276);
			this._taskBar.TabIndex = 0;
			this._taskBar.Text = "groupBar1";
			this._taskBar.ThemesEnabled = true;
			this._taskBar.ShowContextMenu += new System.EventHandler(this._taskBar_ShowContextMenu);
	
			// _groupBarMenu
			this._groupBarMenu.MenuItems.AddRange(new MenuItem[] { this.AddNewGroupMnu, this.RemoveGroupMnu, this.RenameGroupMnu, this.DefaultsSeperator, this.ResetDefaultsMnu });
	
			// AddNewGroupMnu
			this.AddNewGroupMnu.Index = 0;
			this.AddNewGroupMnu.Text = "Add New Group";
			this.AddNewGroupMnu.Click += new EventHandler(this.AddNewGroupMnu_Click);
	
			// RemoveGroupMnu
			this.RemoveGroupMnu.Index = 1;
			this.RemoveGroupMnu.Text = "Remove Group";
			this.RemoveGroupMnu.Click += new EventHandler(this.RemoveGroupMnu_Click);
	
			// RenameGroupMnu
			this.RenameGroupMnu.Index = 2;
			this.RenameGroupMnu.Text = "Rename Group";
			this.RenameGroupMnu.Click += new EventHandler(this.RenameGroupMnu_Click);
	
			// _taskItemMenu
			this._taskItemMenu.MenuItems.AddRange(new MenuItem[] { this.OpenTaskMnu, this.Seperator1Mnu, this.RemoveTaskMenu, this.RenameTaskMenu, this.Seperator2Mnu, this.SetStartupTaskMnu, this.Seperator3Mnu, this.SmallIconsMnu, this.LargeIconsMnu });
	
			// OpenTaskMnu
			this.OpenTaskMnu.Index = 0;
			this.OpenTaskMnu.Text = "Open";
			this.OpenTaskMnu.Click += new EventHandler(this.OpenTaskMnu_Click);
	
			// Seperator1Mnu
			this.Seperator1Mnu.Index = 1;
			this.Seperator1Mnu.Text = "-";
	
			// RemoveTaskMenu
			this.RemoveTaskMenu.Index = 2;
			this.RemoveTaskMenu.Text = "Remove From Task List";
			this.RemoveTaskMenu.Click += new EventHandler(this.RemoveTaskMenu_Click);
	
			// RenameTaskMenu
			this.RenameTaskMenu.Index = 3;
			this.RenameTaskMenu.Text = "Rename";
			this.RenameTaskMenu.Click += new EventHandler(this.RenameTaskMenu_Click);
	
			// Seperator2Mnu
			this.Seperator2Mnu.Index = 4;
			this.Seperator2Mnu.Text = "-";
	
			// SetStartupTaskMnu
			this.SetStartupTaskMnu.Index = 5;
			this.SetStartupTaskMnu.Text = "Set as Startup Task";
			this.SetStartupTaskMnu.Click += new EventHandler(this.SetStartupTaskMnu_Click);
	
			// Seperator3Mnu
			this.Seperator3Mnu.Index = 6;
			this.Seperator3Mnu.Text = "-";
	
			// SmallIconsMnu
			this.SmallIconsMnu.Index = 7;
			this.SmallIconsMnu.Text = "Small Icons";
			this.SmallIconsMnu.Click += new EventHandler(this.SmallIconsMnu_Click);
	
			// LargeIconsMnu
			this.LargeIconsMnu.Index = 8;
			this.LargeIconsMnu.Text = "Large Icons";
			this.LargeIconsMnu.Click += new EventHandler(this.LargeIconsMnu_Click);
	
			// DefaultsSeperator
			this.DefaultsSeperator.Index = 3;
			this.DefaultsSeperator.Text = "-";
			this.DefaultsSeperator.Visible = false;
	
			// ResetDefaultsMnu
			this.ResetDefaultsMnu.Index = 4;
			this.ResetDefaultsMnu.Text = "Reset Defaults";
			this.ResetDefaultsMnu.Visible = false;
			this.ResetDefaultsMnu.Click += new EventHandler(this.ResetDefaultsMnu_Click);
	
			// OutlookTaskBar
			this.Controls.AddRange(new Control[] { this._taskBar });
			this.Name = "OutlookTaskBar";
			this.Size = new System.Drawing.Size(150, 276);
			this.ResumeLayout(false);
		}
		#endregion
		
		#region Public Instance Methods

		/// <summary>
		/// Populates this TaskBar based on the contents of the specified XML text.
		/// </summary>
		/// <param name="xmlTaskList">XML TaskList definition text.</param>
		public void LoadFromXml(string xmlTaskList) 
		{
			// Clear out anything before loading up.
			ClearCurrentTasks();
			_startupTaskID = null;

			XmlDocument xml = new XmlDocument();
			// External DTDs and entities are never resolved, so loading layout XML never reaches
			// out to files or the network.
			xml.XmlResolver = null;
			xml.LoadXml(xmlTaskList);
			// The Tasks element may sit anywhere in the document. Without one, _tasksLoaded stays
			// false and no groups are added.
			XmlNode tasksNode = xml.SelectSingleNode("//Tasks");
			if (tasksNode != null) 
			{
				_tasksLoaded = true;
				if (tasksNode.Attributes.GetNamedItem("StartupTask") != null)
				{
					_startupTaskID = tasksNode.Attributes.GetNamedItem("StartupTask").Value;
				}
				// The XP task bar writes its startup task as a StartupTask element holding the task.
				XmlNode startupTaskID = tasksNode.SelectSingleNode("StartupTask/Task/TaskInfo/@ID");
				if (startupTaskID != null)
				{
					_startupTaskID = startupTaskID.Value;
				}
			}
			foreach (XmlNode group in xml.SelectNodes("//Tasks/Group"))
			{
				// Every Group element must carry a Name attribute.
				string groupName = group.Attributes.GetNamedItem("Name").Value;
				AddGroup(groupName);
				foreach (XmlNode child in group.SelectNodes("child::Task"))
				{
					// Each task is new and held by a task reference, as the dialogs take them.
					ITask newTask = new TaskReference((ITask)TypeFactory.CreateObject(child));
					newTask.InitializeFromXml(_appShell, child.InnerXml);
					// The task is placed by group name. With duplicate group names, AddTask fills
					// the first matching group.
					AddTask(groupName, newTask);
				}
			}
		}


		/// <summary>
		/// Returns an XML string representation of the TaskBar custom tasks.
		/// </summary>
		public string ToXml()
		{
            XmlDocument document = new XmlDocument();
            ToXml(document, null);
            return document.OuterXml;
		}

		
		/// <summary>
		/// Writes an XML representation of the TaskBar custom tasks into the specified document.
		/// </summary>
		public void ToXml(XmlDocument document, XmlNode root)
		{
			XmlDocumentBuilder builder = new XmlDocumentBuilder(document);
			XmlNode tasksNode = builder.CreateElement(root, "Tasks");
			// The StartupTask attribute is written only when an ID has been chosen or loaded.
			if (_startupTaskID != null && _startupTaskID.Length > 0)
			{
				builder.AddAttribute(tasksNode, "StartupTask", _startupTaskID);
			}
			// Groups are written in the bar's display order, under their current text. In-place
			// renames are therefore saved without any extra bookkeeping.
			foreach (GroupBarItem barItem in this._taskBar.GroupBarItems)
			{
				XmlNode groupNode = builder.CreateElement(tasksNode, "Group");
				builder.AddAttribute(groupNode, "Name", barItem.Text);
				foreach (GroupViewItem groupItem in ((GroupView)barItem.Client).GroupViewItems)
				{
					ITask task = (ITask)groupItem.Tag;
                    builder.AddElementsFromXml(groupNode, task.Xml);
				}
			}
		}


		/// <summary>
		/// Resets the taskbar.
		/// </summary>
		public void Clear()
		{
			ClearCurrentTasks();
			_defaultTasks = null;
		}


		#endregion

		#region Private Instance Methods


		/// <summary>
		/// Cleanup what was being used.
		/// </summary>
		private void ClearCurrentTasks()
		{
			// _startupTaskID is not reset here; LoadFromXml resets it before reading the layout's.
			this._taskBar.GroupBarItems.Clear();
			_taskGroups.Clear();
			_tasks.Clear();
			_tasksLoaded = false;
		}


		/// <summary>
		/// Initializes the theme for this user control.
		/// </summary>
		private void ApplyTheme() 
		{
			_theme.LoadThemeData(_appShell.Theme);

			_taskBar.BackColor = _theme.BackColor;
			_taskBar.ThemesEnabled = _theme.UseXPThemes;
		}


		/// <summary>
		/// Adds a new group to the taskbar.
		/// </summary>
		public void AddGroup(string groupName)
		{
			GroupView taskGroupView = new GroupView();
			taskGroupView.Name = groupName + "View";
			// Each view receives the image lists and icon size current at the time the group is
			// created. Set LargeTaskIcons, SmallTaskIcons and IconSize before adding groups, because
			// later changes do not reach existing views.
			taskGroupView.LargeImageList = this._largeTaskImages;
			taskGroupView.SmallImageList = this._smallTaskImages;
			taskGroupView.SmallImageView = _defaultIconSize == TaskBarIconSize.Small;
			taskGroupView.ThemesEnabled = _theme.UseXPThemes;
			taskGroupView.BackColor = _theme.BackColor;
			taskGroupView.FlatLook = _theme.UseFlatStyle;
			
			// Setup the events that we need to listen to.
			taskGroupView.GroupViewItemSelected += new System.EventHandler(TaskItemClicked);
			taskGroupView.ShowContextMenu += new EventHandler(OnGroupShowContextMenu);
			taskGroupView.AllowDragDrop = true;
			taskGroupView.ClipSelectionBounds = true;
			taskGroupView.HighlightText = false;
			taskGroupView.BorderStyle = BorderStyle.None;
			taskGroupView.DragOver +=new DragEventHandler(OnGroupDragOver);
			taskGroupView.DragDrop += new DragEventHandler(OnGroupDragDrop);

			GroupBarItem barItem = new GroupBarItem();
			barItem.Client = taskGroupView;
			barItem.Text = groupName;
			barItem.BackColor = _theme.GroupBackColor;
			this._taskBar.GroupBarItems.Add(barItem);
			_taskGroups.Add(new OutlookTaskGroup(this, _taskBar, barItem));
		}


		/// <summary>
		/// Adds a new task to the specified group.
		/// </summary>
		/// <param name="groupName">Name of the group to add the task to.</param>
		/// <param name="newTask">The new task to add to the specified group.</param>
		public void AddTask(string groupName, ITask newTask)
		{
			foreach (GroupBarItem barItem in this._taskBar.GroupBarItems)
			{
				if (barItem.Text == groupName)
				{
					GroupViewItem newTaskItem = new GroupViewItem();
					// The item shows the task reference's own name, as on the XP task bar.
					newTaskItem.Text = ((ITaskReference)newTask).Name;
					// This index is resolved against the group view's image lists, small or large
					// depending on the view mode.
					newTaskItem.ImageIndex = newTask.IconIndex;
					newTaskItem.Tag = newTask;
					newTaskItem.PropertyChanged+=new System.ComponentModel.PropertyChangedEventHandler(TaskItemChangedHandler);
					((GroupView)barItem.Client).GroupViewItems.Add(newTaskItem);
					// Task IDs must be unique across the whole bar, so a task the bar already
					// holds gets a new key. SortedList.Add throws on a null key, and by then the
					// item is already in the group view.
					if (_tasks.Contains(newTask.ID))
						((ITaskReference)newTask).ID = Guid.NewGuid().ToString();
					_tasks.Add(newTask.ID, newTask);
					// This runs for every task added, including those loaded from XML. Each one
					// shows the reset menu items and raises TaskBarModified.
					OnTaskAdded(newTask);
					break;
				}
			}
		}


		/// <summary>
		/// Removes the first task with this ID from its group.
		/// </summary>
		public void RemoveTask(string taskId)
		{
			foreach (ITaskGroup group in _taskGroups)
			{
				foreach (ITaskItem item in group.Items)
				{
					if (item.ID == taskId)
					{
						group.Items.Remove(item);
						return;
					}
				}
			}
		}


		/// <summary>
		/// Executes the specified Task.
		/// </summary>
		/// <param name="taskID">Unique ID of the task to execute.</param>
		public void ExecuteTask(string taskID) 
		{
			if (!_tasks.Contains(taskID)) 
			{
				throw new ArgumentException(Strings.TaskIDNotFoundInActiveTasks, "taskID");
			}

			((ITask)_tasks[taskID]).Execute();
		}


		/// <summary>
		/// Executes the startup task if one has been specified.
		/// </summary>
		public void ExecuteStartupTask() 
		{
			if (StartupTask != null) 
			{
				StartupTask.Execute();
			}
		}


        /// <summary>
        /// Secondary startup tasks are not supported by this taskbar; does nothing.
        /// </summary>
        public void ExecuteSecondaryStartupTask() 
        {
        }


		/// <summary>
		/// Changes to the task item on the taskbar.
		/// </summary>
		private void TaskItemChangedHandler(object sender, System.ComponentModel.PropertyChangedEventArgs arguments)
		{
			// Only Text changes, such as in-place renames, are copied back to the task
			// reference's own name, which the XP task bar shows too.
			if (arguments.PropertyName == "Text")
			{
				GroupViewItem item = sender as GroupViewItem;
				ITask task = (ITask)item.Tag;
				((ITaskReference)task).Name = item.Text;
				OnTaskUpdated(task);
			}
		}


		/// <summary>
		/// Handles launching the specified task when clicked.
		/// </summary>
		private void TaskItemClicked(object sender, System.EventArgs arguments)
		{
			GroupView taskGroup = (GroupView)sender;
			// SelectedItem is the index of the item just clicked in this group's view.
			GroupViewItem taskItem = taskGroup.GroupViewItems[taskGroup.SelectedItem];
			OnTaskSelected((ITask)taskItem.Tag);
		}


		/// <summary>
		/// Called when a user has clicked on a specific task to have it launched.
		/// </summary>
		/// <param name="task">The task definition.</param>
		private void OnTaskSelected(ITask task) 
		{
			task.Execute();
		}


		/// <summary>
		/// Shows the task context menu.
		/// </summary>
		private void OnGroupShowContextMenu(object sender, System.EventArgs arguments)
		{
			GroupView taskGroup = sender as GroupView;
			// The menu appears at the cursor, converted to the view's client coordinates.
			_taskItemMenu.Show(taskGroup, taskGroup.PointToClient(Cursor.Position));
		}


		/// <summary>
		/// Shows the menu to allow users to add and remove tasks.
		/// </summary>
		private void _taskBar_ShowContextMenu(object sender, System.EventArgs arguments)
		{
			if (_allowCutomization) 
			{
				GroupBar barControl = sender as GroupBar;
				_groupBarMenu.Show(barControl, barControl.PointToClient(Cursor.Position));
			}
		}


        #region Group Bar Context Menu Event Delegates
		/// <summary>
		/// Adds a new group that can have tasks assigned to it.
		/// </summary>
		private void AddNewGroupMnu_Click(object sender, System.EventArgs arguments)
		{
			// A new group gets the first default name not in use.
			AddGroup(DefaultGroupName());
			// AddGroup appends, so the new group is the last item. It is selected and then opened
			// for in-place rename.
			this._taskBar.SelectedItem = this._taskBar.GroupBarItems.Count - 1;
		    this._taskBar.InplaceRenameItem(this._taskBar.GroupBarItems.Count - 1);
        }


		/// <summary>
		/// Removes a group that has been added to the list.
		/// </summary>
		private void RemoveGroupMnu_Click(object sender, System.EventArgs arguments)
		{
			MenuItem item = (MenuItem)sender;
			ContextMenu menu = (ContextMenu)item.Parent;
			GroupBar barControl = (GroupBar)menu.SourceControl;
			// ContextMenuItem can fall outside the list, for example after a click on empty space,
			// so it is range-checked before use.
			int barSelectedItem = barControl.ContextMenuItem;
			if (barSelectedItem >= 0 && barSelectedItem < barControl.GroupBarItems.Count)
			{
				((ITaskGroup)_taskGroups[barSelectedItem]).Delete();
			}
		}


		/// <summary>
		/// Initiates renaming a group that already exists.
		/// </summary>
		private void RenameGroupMnu_Click(object sender, System.EventArgs arguments)
		{
			MenuItem item = (MenuItem)sender;
			ContextMenu menu = (ContextMenu)item.Parent;
			GroupBar barControl = (GroupBar)menu.SourceControl;
			int barSelectedItem = barControl.ContextMenuItem;
			if (barSelectedItem >= 0 && barSelectedItem < barControl.GroupBarItems.Count)
			{
				barControl.InplaceRenameItem(barSelectedItem);
			}
		}

		#endregion

		#region Task Item Context Menu Event Handlers

		/// <summary>
		/// Displays the tasks using small icons.
		/// </summary>
		private void SmallIconsMnu_Click(object sender, System.EventArgs arguments)
		{
			MenuItem item = sender as MenuItem;
			ContextMenu menu = item.Parent as ContextMenu;
			GroupView groupView = menu.SourceControl as GroupView;
			if (groupView != null)
			{
				groupView.SmallImageView = true;
			}
		}


		/// <summary>
		/// Displays the tasks on the visual layout using big icons.
		/// </summary>
		private void LargeIconsMnu_Click(object sender, System.EventArgs arguments)
		{
			MenuItem item = sender as MenuItem;
			ContextMenu menu = item.Parent as ContextMenu;
			GroupView groupView = menu.SourceControl as GroupView;
			if (groupView != null)
			{
				groupView.SmallImageView = false;
			}
		}


		/// <summary>
		/// Renames the task in the view, but does not execute it.
		/// </summary>
		private void RenameTaskMenu_Click(object sender, System.EventArgs arguments)
		{
			MenuItem item = sender as MenuItem;
			ContextMenu menu = item.Parent as ContextMenu;
			GroupView groupView = menu.SourceControl as GroupView;
			if (groupView != null)
			{
				int itemIndex = groupView.ContextMenuItem;
				if (itemIndex >= 0 && itemIndex < groupView.GroupViewItems.Count)
				{
					groupView.InplaceRenameItem(itemIndex);
				}
			}
		}


		/// <summary>
		/// Executes the task.
		/// </summary>
		private void OpenTaskMnu_Click(object sender, System.EventArgs arguments)
		{
			MenuItem item = sender as MenuItem;
			ContextMenu menu = item.Parent as ContextMenu;
			GroupView groupView = menu.SourceControl as GroupView;
			if (groupView != null)
			{
				int itemIndex = groupView.ContextMenuItem;
				if (itemIndex >= 0 && itemIndex < groupView.GroupViewItems.Count)
				{
					GroupViewItem groupItem = groupView.GroupViewItems[itemIndex];
					OnTaskSelected((ITask)groupItem.Tag);
				}
			}
		}


		/// <summary>
		/// Removes the task from the group.
		/// </summary>
		private void RemoveTaskMenu_Click(object sender, System.EventArgs arguments)
		{
			MenuItem item = sender as MenuItem;
			ContextMenu menu = item.Parent as ContextMenu;
			GroupView groupView = menu.SourceControl as GroupView;
			if (groupView != null)
			{
				int itemIndex = groupView.ContextMenuItem;
				if (itemIndex >= 0 && itemIndex < groupView.GroupViewItems.Count)
				{
					GroupViewItem groupItem = groupView.GroupViewItems[itemIndex];
					groupView.GroupViewItems.RemoveAt(itemIndex);
					// The task list is rebuilt from the views, so the item leaves its view first.
					OnRemovedTask((ITask)groupItem.Tag);
					// The view is repainted so the removed item disappears at once.
					groupView.Invalidate();
				}
			}
		}


		/// <summary>
		/// Sets the selected task as the default task to execute on startup.
		/// </summary>
		private void SetStartupTaskMnu_Click(object sender, System.EventArgs arguments)
		{
			MenuItem item = sender as MenuItem;
			ContextMenu menu = item.Parent as ContextMenu;
			GroupView groupView = menu.SourceControl as GroupView;
			if (groupView != null)
			{
				int itemIndex = groupView.ContextMenuItem;
				if (itemIndex >= 0 && itemIndex < groupView.GroupViewItems.Count)
				{
					GroupViewItem groupItem = groupView.GroupViewItems[itemIndex];
					// Only the ID is recorded; it is persisted by the next ToXml call.
					_startupTaskID = ((ITask)groupItem.Tag).ID;
				}
			}
		}
		#endregion

		#region Task Modified Event Handlers

		/// <summary>
		/// Handles changes when a task is added to the taskbar.
		/// </summary>
		private void OnTaskAdded(ITask task)
		{
			EnableTaskReset(true);
			OnTaskBarModified();
		}


		/// <summary>
		/// Handles changes when a task is removed to the taskbar.
		/// </summary>
		private void OnRemovedTask(ITask task)
		{
			EnableTaskReset(true);
			OnTaskBarModified();
		}


		/// <summary>
		/// Handles changes when a task is renamed on the taskbar.
		/// </summary>
		private void OnTaskUpdated(ITask task)
		{
			EnableTaskReset(true);
			OnTaskBarModified();
		}

		#endregion

		#region Drag and Drop Task Event Handlers

		/// <summary>
		/// Checks the incoming data and toggles the type of drag-drop being done.
		/// </summary>
		private void OnGroupDragOver(object sender, DragEventArgs dea)
		{
			// Data that is neither a task nor a file leaves Effect untouched.
			if (dea.Data.GetData(typeof(TaskDragContainer)) != null ||
				dea.Data.GetDataPresent(DataFormats.FileDrop))
			{
				// Move and Copy both lead to the same effect. Only a drag that allows neither is
				// refused.
				if ((dea.AllowedEffect & DragDropEffects.Move) != 0)
				{
					dea.Effect = DragDropEffects.All;
				}
				else if ((dea.AllowedEffect & DragDropEffects.Copy) != 0)
				{
					dea.Effect = DragDropEffects.All;
				}
				else
				{
					dea.Effect = DragDropEffects.None;
				}
			}
		}


		/// <summary>
		/// Handles the incoming data coming from a drag-drop operation.
		/// </summary>
		private void OnGroupDragDrop(object sender, DragEventArgs dea)
		{
			GroupView groupView = (GroupView)sender;

			if (dea.Data.GetData(typeof(TaskDragContainer)) != null ||
				dea.Data.GetDataPresent(DataFormats.FileDrop))
			{
				GroupBar barControl = (GroupBar)groupView.Parent;
				// The dropped task goes into the group currently selected on the bar.
				string groupName = barControl.GroupBarItems[barControl.SelectedItem].Text;
				// When a drag carries both a task and files, only the task is added.
				if (dea.Data.GetData(typeof(TaskDragContainer)) != null)
				{
					TaskReferenceFactory factory = new TaskReferenceFactory();
					factory.Initialize(_appShell);
					ITask newTask = factory.CreateTask(((TaskDragContainer)dea.Data.GetData(typeof(TaskDragContainer))).TaskXml);
					AddTask(groupName, newTask);
				}
				else if (dea.Data.GetDataPresent(DataFormats.FileDrop))
				{
					// Every dropped file becomes its own task, in the order the files arrive.
					string[] files = (string[])dea.Data.GetData(DataFormats.FileDrop);
					foreach (string file in files)
					{
						ITask newTask = CreateTaskFromFile(file);
						if (newTask != null)
							AddTask(groupName, newTask);
					}
				}
			}
		}


		/// <summary>
		/// Determines what type of task to create based upon the file.
		/// </summary>
		/// <param name="fileName">Path of the dropped file.</param>
		/// <returns>The new Task created.</returns>
		private ITask CreateTaskFromFile(string fileName)
		{
			string extension = Path.GetExtension(fileName);
			// The extension check is case-sensitive. A file ending in ".HTM" or ".XML" therefore
			// becomes an external task.
			if (extension == ".htm" || extension == ".xml")
			{
				SDIDocumentWindowTask documentWindowTask = new SDIDocumentWindowTask();
				documentWindowTask.Initialize(_appShell, fileName);
				documentWindowTask.ShortName = Path.GetFileNameWithoutExtension(fileName);
				return new TaskReference(documentWindowTask);
			}
			else
			{
				ExternalTask extTask = new ExternalTask();
				extTask.Initialize(_appShell, fileName, null);
				// The file name without its extension becomes the caption; for example,
				// "C:\Reports\Sales.xlsx" gives "Sales".
				extTask.ShortName = Path.GetFileNameWithoutExtension(fileName);
				return new TaskReference(extTask);
			}
		}

		#endregion

		#region Managing default tasks

		/// <summary>
		/// Handles managing the Reset default menu items.
		/// </summary>
		private void EnableTaskReset(bool enabled)
		{
			// The separator and the Reset Defaults item are always shown or hidden together.
			DefaultsSeperator.Visible = enabled;
			ResetDefaultsMnu.Visible = enabled;
		}


		/// <summary>
		/// Responds to the event of requesting to reset Task defaults.
		/// </summary>
		private void ResetDefaultsMnu_Click(object sender, System.EventArgs arguments)
		{
			ResetDefaultTasks();
		}


		/// <summary>
		/// Determines whether or not the user should be prompted about deleting a modified
		/// taskbar and restoring it to the predefined defaults.
		/// </summary>
		private void ResetDefaultTasks()
		{
			// The prompt appears only when defaults are known. Cancel leaves the current layout as
			// it is.
			if (_defaultTasks != null &&
				MessageBox.Show(string.Format(Strings.WarningResettingTheDefaultsForFormat, _caption),
				Strings.ResetDefaults, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, 
				MessageBoxDefaultButton.Button1) == DialogResult.OK)
			{
				EnableTaskReset(false);
				// LoadFromXml clears as well; the defaults then replace the current groups and
				// tasks entirely.
				ClearCurrentTasks();
				LoadFromXml(_defaultTasks);
			}
		}

		#endregion

		#region Event Raising Methods
		/// <summary>
		/// Sends a notificaton event indicating that a change has been made to the taskbar.
		/// </summary>
		internal void OnTaskBarModified() 
		{
			// The task list follows the items the groups hold, so removed tasks are forgotten.
			_tasks.Clear();
			foreach (GroupBarItem barItem in _taskBar.GroupBarItems)
			{
				foreach (GroupViewItem item in ((GroupView)barItem.Client).GroupViewItems)
				{
					_tasks[((ITask)item.Tag).ID] = item.Tag;
				}
			}
			if (TaskBarModified != null) 
			{
				// Subscribers should persist the layout here, for example through ToXml.
				TaskBarModified(this, new EventArgs());
			}
		}


		#endregion

        #region ITaskBar Members

        
        public void LoadState(string configurationKey)
        {

        }

        public void SaveState(string configurationKey)
        {

        }

        #endregion

		#endregion
    }
}
