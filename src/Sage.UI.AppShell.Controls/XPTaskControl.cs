using System;
using System.IO;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms;
using Syncfusion.Runtime.Serialization;
using Sage.Xml;
using Sage.UI.AppShell;
using Sage.UI.AppShell.Controls;
using Sage.Diagnostics;
using Sage.Messaging;
using Sage.UI.Themes;
using Sage.UI.WindowsAPI;


namespace Sage.UI.AppShell.Controls
{
	using MenuItem = System.Windows.Forms.MenuItem;

	/// <summary>
	/// Control that hosts a task bar on an app shell interface.
	/// </summary>
	public class XPTaskControl : UserControl, ITaskBar
	{
		#region Class Members

		/// <summary>
		/// Source name given to the validator and the event log for the messages this control
		/// writes.
		/// </summary>
		private readonly string COMPONENT_SOURCE_NAME = "ShellTaskBar-X";
		private readonly string BASE_DEFAULT_GROUP_NAME = Strings.NewGroup;

		IAppShell _appShell;
		string _defaultTasks;
		bool _tasksLoaded;
		bool _loadingTasks;
		
		string _caption=Strings.MyTasks;
		XPTaskBarTheme _theme = new XPTaskBarTheme();
        
		/// <summary>
		/// Keyed by task ID. SortedList.Add throws on a key already present, so every task added
		/// through AddTask needs an ID not yet used in this bar.
		/// </summary>
		private SortedList _tasks = new SortedList();			// contains all of the tasks
		/// <summary>
		/// Holds one XPTaskGroup per box, in the same order as _taskBar.Controls. AddGroup,
		/// InsertGroup and MoveGroup all keep the two in step.
		/// </summary>
		private ArrayList _taskGroups = new ArrayList();		// contains all of the task groups
		private XPTaskBar _taskBar;
		private ImageList _largeTaskImages;						// hosted task image list holding images supplied by the host
		private ImageList _smallTaskImages;						// hosted task image list holding images supplied by the host
		private bool _launchSecondaryStartupTask = true;		// tells if the secondary startup task has been disabled by the user

		private TaskBarIconSize _defaultIconSize;
        
		Point _lastMenuPosition = new Point(0,0);
		private Point _previousDragPoint = new Point(0, 0) ;
		private int _dragHoverCounter = 0 ;

		private bool _allowTaskBarResets = true;
		private bool _allowStartupTaskSelecting = true;

		private object _lastMenuObject;							// stores the last control the right mouse button was clicked on to display a context menu
		private ITask _startupTask;								// refers to the task that is designated as the startup task
		private ITask _secondaryStartupTask;					// refers to the task that is designated as the secondary startup task
		/// <summary>
		/// Used with _lastTaskBarItemExecuted to ignore repeated clicks; see TaskItemClicked.
		/// </summary>
		private DateTime _lastTaskExecutionTime = DateTime.Now;	// keeps track of the last execution time for stopping multiple click events from being spawned
		private int _lastTaskBarItemExecuted = 0;					// keeps track of the last task item executed

		private ContextMenu TaskBarMenu;
		private MenuItem TBAddGroupMenu;

		private ContextMenu GroupBarMenu;
		private ContextMenu TaskItemMenu;
		private MenuItem TIOpenTaskMenu;
		private MenuItem RenameTaskMenu;
		private MenuItem RenameGroupMenu;
		private MenuItem RemoveGroupMenu;
		private MenuItem RemoveTaskMenu;
		private MenuItem SetStartupTaskMenu;
		private MenuItem LargeIconMnu;
		private MenuItem SmallIconsMnu;
		private MenuItem Seperator1Mnu;
		private MenuItem Seperator2Mnu;
		private MenuItem ResetDefaultsMnu;
		private MenuItem DefaultsSeperator;
		private MenuItem _moveTaskDownMnu;
		private MenuItem _moveTaskupMnu;
		private MenuItem _moveGroupDownMnu;
		private MenuItem _moveGroupUpMnu;
		private MenuItem Seperator4Mnu;
		private MenuItem Seperator5Mnu;
		private MenuItem _startupTaskSeperatorMnu;
		private MenuItem _taskAddToTaskbarMnu;
		private MenuItem menuItem2;
		private MenuItem menuItem1;
		private MenuItem _groupAddToTaskMnu;
		private MenuItem menuItem3;
		private MenuItem _addToTaskMnu;
		private MenuItem _moveToGroupMnu;
		/// <summary>
		/// Bar-level drag line for moving whole groups, in _taskBar client coordinates. Drag lines
		/// inside a group are kept in that box's ItemDragInfo.
		/// </summary>
		private bool DrawDragLine = false ;
		private int DragLinePosition = 0 ;
		private MenuItem _noIconsMnu;

		private System.ComponentModel.Container components = null;


		#endregion


		#region Construction

		/// <summary>
		/// Creates a new instance of this class.
		/// </summary>
		public XPTaskControl()
		{
			InitializeComponent();
            ((LayoutManager)this._taskBar.FlowLayout).UseControlCollectionPosition = true;

			// The drag and paint handlers are wired here rather than in InitializeComponent. They
			// need _taskBar, so InitializeComponent must run first.
			_taskBar.DragOver += new DragEventHandler(this.OnTaskBarDragOver);
			_taskBar.DragLeave += new EventHandler(this.OnTaskBarDragLeave);
			_taskBar.DragDrop += new DragEventHandler(this.OnTaskBarDragDrop);
			_taskBar.Paint += new PaintEventHandler(this.OnTaskBarPaint);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this._taskBar = new Syncfusion.Windows.Forms.Tools.XPTaskBar();
			this.TaskBarMenu = new System.Windows.Forms.ContextMenu();
			this.TBAddGroupMenu = new System.Windows.Forms.MenuItem();
			this.Seperator1Mnu = new System.Windows.Forms.MenuItem();
			this.LargeIconMnu = new System.Windows.Forms.MenuItem();
			this.SmallIconsMnu = new System.Windows.Forms.MenuItem();
			this._noIconsMnu = new System.Windows.Forms.MenuItem();
			this.DefaultsSeperator = new System.Windows.Forms.MenuItem();
			this.ResetDefaultsMnu = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this._addToTaskMnu = new System.Windows.Forms.MenuItem();
			this.GroupBarMenu = new System.Windows.Forms.ContextMenu();
			this._moveGroupUpMnu = new System.Windows.Forms.MenuItem();
			this._moveGroupDownMnu = new System.Windows.Forms.MenuItem();
			this.Seperator5Mnu = new System.Windows.Forms.MenuItem();
			this.RemoveGroupMenu = new System.Windows.Forms.MenuItem();
			this.RenameGroupMenu = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this._groupAddToTaskMnu = new System.Windows.Forms.MenuItem();
			this.TaskItemMenu = new System.Windows.Forms.ContextMenu();
			this.TIOpenTaskMenu = new System.Windows.Forms.MenuItem();
			this.Seperator2Mnu = new System.Windows.Forms.MenuItem();
			this._moveTaskupMnu = new System.Windows.Forms.MenuItem();
			this._moveTaskDownMnu = new System.Windows.Forms.MenuItem();
			this._moveToGroupMnu = new System.Windows.Forms.MenuItem();
			this.Seperator4Mnu = new System.Windows.Forms.MenuItem();
			this.RemoveTaskMenu = new System.Windows.Forms.MenuItem();
			this.RenameTaskMenu = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this._taskAddToTaskbarMnu = new System.Windows.Forms.MenuItem();
			this._startupTaskSeperatorMnu = new System.Windows.Forms.MenuItem();
			this.SetStartupTaskMenu = new System.Windows.Forms.MenuItem();
			((System.ComponentModel.ISupportInitialize)(this._taskBar)).BeginInit();
			this.SuspendLayout();
			// 
			// _taskBar
			// 
			this._taskBar.AllowDrop = true;
			this._taskBar.AutoPersistStates = true;
			this._taskBar.AutoScroll = true;
			this._taskBar.BackColor = System.Drawing.Color.Gray;
			this._taskBar.Dock = System.Windows.Forms.DockStyle.Fill;
			this._taskBar.ForeColor = System.Drawing.Color.White;
			this._taskBar.Location = new System.Drawing.Point(0, 0);
			this._taskBar.MinimumSize = new System.Drawing.Size(0, 0);
			this._taskBar.Name = "_taskBar";
			this._taskBar.Padding = new System.Windows.Forms.Padding(10);
			this._taskBar.Size = new System.Drawing.Size(176, 464);
			this._taskBar.TabIndex = 0;
			this._taskBar.VerticalPadding = 10;
			this._taskBar.VisibleChanged += new System.EventHandler(this._taskBar_VisibleChanged);
			this._taskBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TaskBarMouseDownHandler);
			// 
			// TaskBarMenu
			// 
			this.TaskBarMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.TBAddGroupMenu,
				this.Seperator1Mnu,
				this.LargeIconMnu,
				this.SmallIconsMnu,
				this._noIconsMnu,
				this.DefaultsSeperator,
				this.ResetDefaultsMnu,
				this.menuItem3,
				this._addToTaskMnu});
			// 
			// TBAddGroupMenu
			// 
			this.TBAddGroupMenu.Index = 0;
			this.TBAddGroupMenu.Text = "&Add New Group...";
			this.TBAddGroupMenu.Click += new System.EventHandler(this.AddNewGroupMenu_Click);
			// 
			// Seperator1Mnu
			// 
			this.Seperator1Mnu.Index = 1;
			this.Seperator1Mnu.Text = "-";
			// 
			// LargeIconMnu
			// 
			this.LargeIconMnu.Checked = true;
			this.LargeIconMnu.Index = 2;
			this.LargeIconMnu.Text = "Large Icons";
			this.LargeIconMnu.Click += new System.EventHandler(this.LargeIconMnu_Click);
			// 
			// SmallIconsMnu
			// 
			this.SmallIconsMnu.Index = 3;
			this.SmallIconsMnu.Text = "Small Icons";
			this.SmallIconsMnu.Click += new System.EventHandler(this.SmallIconsMnu_Click);
			// 
			// _noIconsMnu
			// 
			this._noIconsMnu.Index = 4;
			this._noIconsMnu.Text = "No Icons";
			this._noIconsMnu.Click += new System.EventHandler(this._noIconsMnu_Click);
			// 
			// DefaultsSeperator
			// 
			this.DefaultsSeperator.Index = 5;
			this.DefaultsSeperator.Text = "-";
			this.DefaultsSeperator.Visible = false;
			// 
			// ResetDefaultsMnu
			// 
			this.ResetDefaultsMnu.Index = 6;
			this.ResetDefaultsMnu.Text = "Reset Defaults";
			this.ResetDefaultsMnu.Visible = false;
			this.ResetDefaultsMnu.Click += new System.EventHandler(this.ResetDefaultsMnu_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 7;
			this.menuItem3.Text = "-";
			// 
			// _addToTaskMnu
			// 
			this._addToTaskMnu.Index = 8;
			this._addToTaskMnu.Text = "Add to Task List...";
			this._addToTaskMnu.Click += new System.EventHandler(this._addToTaskMnu_Click);
			// 
			// GroupBarMenu
			// 
			this.GroupBarMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this._moveGroupUpMnu,
				this._moveGroupDownMnu,
				this.Seperator5Mnu,
				this.RemoveGroupMenu,
				this.RenameGroupMenu,
				this.menuItem1,
				this._groupAddToTaskMnu});
			// 
			// _moveGroupUpMnu
			// 
			this._moveGroupUpMnu.Index = 0;
			this._moveGroupUpMnu.Text = "Move Up";
			this._moveGroupUpMnu.Click += new System.EventHandler(this._moveGroupUpMnu_Click);
			// 
			// _moveGroupDownMnu
			// 
			this._moveGroupDownMnu.Index = 1;
			this._moveGroupDownMnu.Text = "Move Down";
			this._moveGroupDownMnu.Click += new System.EventHandler(this._moveGroupDownMnu_Click);
			// 
			// Seperator5Mnu
			// 
			this.Seperator5Mnu.Index = 2;
			this.Seperator5Mnu.Text = "-";
			// 
			// RemoveGroupMenu
			// 
			this.RemoveGroupMenu.Index = 3;
			this.RemoveGroupMenu.Text = "R&emove Group";
			this.RemoveGroupMenu.Click += new System.EventHandler(this.RemoveGroupMenu_Click);
			// 
			// RenameGroupMenu
			// 
			this.RenameGroupMenu.Index = 4;
			this.RenameGroupMenu.Text = "&Rename Group...";
			this.RenameGroupMenu.Click += new System.EventHandler(this.RenameGroupMenu_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 5;
			this.menuItem1.Text = "-";
			// 
			// _groupAddToTaskMnu
			// 
			this._groupAddToTaskMnu.Index = 6;
			this._groupAddToTaskMnu.Text = "Add to Task List...";
			this._groupAddToTaskMnu.Click += new System.EventHandler(this._addToTaskMnu_Click);
			// 
			// TaskItemMenu
			// 
			this.TaskItemMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.TIOpenTaskMenu,
				this.Seperator2Mnu,
				this._moveTaskupMnu,
				this._moveTaskDownMnu,
				this._moveToGroupMnu,
				this.Seperator4Mnu,
				this.RemoveTaskMenu,
				this.RenameTaskMenu,
				this.menuItem2,
				this._taskAddToTaskbarMnu,
				this._startupTaskSeperatorMnu,
				this.SetStartupTaskMenu});
			// 
			// TIOpenTaskMenu
			// 
			this.TIOpenTaskMenu.Index = 0;
			this.TIOpenTaskMenu.Text = "Open";
			this.TIOpenTaskMenu.Click += new System.EventHandler(this.OpenTaskMenu_Click);
			// 
			// Seperator2Mnu
			// 
			this.Seperator2Mnu.Index = 1;
			this.Seperator2Mnu.Text = "-";
			// 
			// _moveTaskupMnu
			// 
			this._moveTaskupMnu.Index = 2;
			this._moveTaskupMnu.Text = "Move Up";
			this._moveTaskupMnu.Click += new System.EventHandler(this._moveTaskupMnu_Click);
			// 
			// _moveTaskDownMnu
			// 
			this._moveTaskDownMnu.Index = 3;
			this._moveTaskDownMnu.Text = "Move Down";
			this._moveTaskDownMnu.Click += new System.EventHandler(this._moveTaskDownMnu_Click);
			// 
			// _moveToGroupMnu
			// 
			this._moveToGroupMnu.Index = 4;
			this._moveToGroupMnu.Text = "Move to Group...";
			this._moveToGroupMnu.Click += new System.EventHandler(this._moveToGroupMnu_Click);
			// 
			// Seperator4Mnu
			// 
			this.Seperator4Mnu.Index = 5;
			this.Seperator4Mnu.Text = "-";
			// 
			// RemoveTaskMenu
			// 
			this.RemoveTaskMenu.Index = 6;
			this.RemoveTaskMenu.Text = "Remove From Task List";
			this.RemoveTaskMenu.Click += new System.EventHandler(this.RemoveTaskMenu_Click);
			// 
			// RenameTaskMenu
			// 
			this.RenameTaskMenu.Index = 7;
			this.RenameTaskMenu.Text = "Rename...";
			this.RenameTaskMenu.Click += new System.EventHandler(this.RenameTaskMenu_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 8;
			this.menuItem2.Text = "-";
			// 
			// _taskAddToTaskbarMnu
			// 
			this._taskAddToTaskbarMnu.Index = 9;
			this._taskAddToTaskbarMnu.Text = "Add to Task List...";
			this._taskAddToTaskbarMnu.Click += new System.EventHandler(this._addToTaskMnu_Click);
			// 
			// _startupTaskSeperatorMnu
			// 
			this._startupTaskSeperatorMnu.Index = 10;
			this._startupTaskSeperatorMnu.Text = "-";
			// 
			// SetStartupTaskMenu
			// 
			this.SetStartupTaskMenu.Index = 11;
			this.SetStartupTaskMenu.Text = "Startup Task";
			this.SetStartupTaskMenu.Click += new System.EventHandler(this.SetStartupTaskMenu_Click);
			// 
			// XPTaskControl
			// 
			this.ContextMenu = this.TaskBarMenu;
			this.Controls.Add(this._taskBar);
			this.Name = "XPTaskControl";
			this.Size = new System.Drawing.Size(176, 464);
			this.Load += new System.EventHandler(this.XPTaskControl_Load);
			((System.ComponentModel.ISupportInitialize)(this._taskBar)).EndInit();
			this.ResumeLayout(false);
		}
        #endregion
        
        #region Properties
        /// <summary>
		/// Gets a reference to the application shell associated with this object.
		/// </summary>
		public IAppShell AppShell
		{
			get
			{
				return _appShell;
			}
		}

		/// <summary>
		/// Initializes this object using the information supplied.
		/// </summary>
		/// <param name="appshell">The app shell object to associate with this object.</param>
		public void Initialize(IAppShell appshell)
		{
			// Make sure that we don't get a null app shell passed to this object
			ArgumentValidator.ValidateNonNullReference(appshell, "appshell", COMPONENT_SOURCE_NAME);
			// Save the argument
			_appShell = appshell;
			// Get the image lists from the shell host
			_smallTaskImages = ((IShellHost) _appShell).SmallAppImages;
			// The shell must implement IShellHost as well as IAppShell. Initialize has to run
			// before any group or task is added, because CreateNewGroup reads _appShell and
			// LoadFromXml uses its status bar.
			_largeTaskImages = ((IShellHost) _appShell).LargeAppImages;
			// Go through and apply any application specific settings required by this object.
			ApplyApplicationSettings();
			// Apply the currently selected theme
			ApplyTheme();
		}

		/// <summary>
		/// Determines if the current task bar contains a group by this name.
		/// </summary>
		/// <param name="groupName">The name to check for.</param>
		/// <returns>True if this group exists, otherwise false.</returns>
		public bool ContainsGroup(string groupName)
		{
			ArgumentValidator.ValidateNonEmptyString(groupName, "groupName", COMPONENT_SOURCE_NAME);
			bool results = false;
			foreach(ITaskGroup tempTaskGroup in _taskGroups)
			{
				// Case is ignored, so "Sales" and "SALES" count as the same group. GetTaskGroup,
				// by contrast, matches the exact name.
				if(string.Compare(tempTaskGroup.Name, groupName, true) == 0)
				{
					results = true;
					break;
				}
			}
			return results;
		}

		/// <summary>
		/// Returns a name to use for a new group that does not conflict with any existing group in this task bar.
		/// </summary>
		public string DefaultGroupName()
		{
			// First the base name, then "base 2", "base 3" and so on. The number starts at 2
			// because it is incremented before use. Matching ignores case.
			string newName = BASE_DEFAULT_GROUP_NAME;
			int indentifierNumber = 1;
			while(ContainsGroup(newName))
			{
				indentifierNumber++;
				newName = string.Format("{0} {1}", BASE_DEFAULT_GROUP_NAME, indentifierNumber);
			}
		
			return newName;
		}

		/// <summary>
		/// Determines if the current task bar contains a task by this id.
		/// </summary>
		/// <param name="taskId">The id of the task to check for.</param>
		/// <returns>True if this task is contained in the object, otherwise false.</returns>
		public bool ContainsTask(string taskId)
		{
			ArgumentValidator.ValidateNonEmptyString(taskId, "TaskId", COMPONENT_SOURCE_NAME);
			return _tasks.Contains(taskId);
		}

		/// <summary>
		/// Returns a task object contained in this object by it's id.
		/// </summary>
		/// <param name="taskId">The id of the task to retrieve.</param>
		/// <returns>The task contained in this object.</returns>
		public ITask GetTask(string taskId)
		{
			ValidateContainedTaskId(taskId);
			return (ITask) _tasks[taskId];
		}

		/// <summary>
		/// Provides access to the collection of task groups.
		/// </summary>
		public ArrayList TaskGroups
		{
			get
			{
				return _taskGroups;
			}
		}

		/// <summary>
		/// Gets the startup task stored in this task bar.
		/// </summary>
		public ITask StartupTask
		{
			get
			{
				return _startupTask;
			}
			set
			{
				// IDs are compared rather than references, and null counts as having no ID. So
				// assigning another object with the same ID neither replaces the stored task nor
				// raises TaskBarModified.
				string currentStartUpTaskId = String.Empty ;
				string newStartUpTaskId = String.Empty ;
				if(_startupTask != null) 
				{
					currentStartUpTaskId = _startupTask.ID ;
				}
				if(value != null)
				{
					newStartUpTaskId = value.ID ;
				}
				if(currentStartUpTaskId != newStartUpTaskId)
				{
					_startupTask = value;
					OnTaskBarModified();
				}
			}
		}

		/// <summary>
		/// Gets the secondary startup task stored in this task bar.
		/// </summary>
		public ITask SecondaryStartupTask
		{
			get
			{
				return _secondaryStartupTask;
			}
			set
			{
				// Same ID comparison as in StartupTask.
				string currentSecondaryStartUpTaskId = String.Empty ;
				string newSecondaryStartUpTaskId = String.Empty ;
				if(_secondaryStartupTask != null) 
				{
					currentSecondaryStartUpTaskId = _secondaryStartupTask.ID ;
				}
				if(value != null)
				{
					newSecondaryStartUpTaskId = value.ID ;
				}
				if(currentSecondaryStartUpTaskId != newSecondaryStartUpTaskId)
				{
					_secondaryStartupTask = value;
					OnTaskBarModified();
				}
			}
		}

		/// <summary>
		/// Gets or sets enabling value of the secondary startup task.
		/// </summary>
		public bool LaunchSecondaryStartupTask
		{
			get
			{
				return _launchSecondaryStartupTask;
			}
			set
			{
				// Raises TaskBarModified on every assignment, even when the value is unchanged.
				_launchSecondaryStartupTask = value;
				OnTaskBarModified();
			}
		}
		
		/// <summary>
		/// Gets the size of the icons
		/// </summary>
		public TaskBarIconSize IconSize
		{
			get
			{
				return _defaultIconSize;
			}
			set
			{
				if(_defaultIconSize != value)
				{
					_defaultIconSize = value;
					if(_defaultIconSize == TaskBarIconSize.Large)
					{
						SetLargeIcons();
					}
					else if(_defaultIconSize == TaskBarIconSize.Small)
					{
						SetSmallIcons();
					}
					else
					{
						SetNoIcons();
					}
					// The change goes through the Set*Icons helpers so the menu check marks follow
					// the new size too.
					RefreshTaskNames();
				}
			}
		}

		/// <summary>
		/// Gets or sets the default tasks for the task bar.
		/// </summary>
		[Browsable(false)]
		public string DefaultTasks
		{
			get
			{
				return _defaultTasks;
			}
			set
			{
				// Don't allow the default tasks to change once they are set.
				// Once tasks are set they persist everything else, so we don't need the setting anymore.
				if(_defaultTasks != null)
				{
					string message = Strings.AttemptingToSetDefaultTasksWhenAlreadySet;
					EventLogger.WriteMessage(COMPONENT_SOURCE_NAME, message, MessageType.Error);
					throw new InvalidOperationException(message);
				}
				// Save the argument
				_defaultTasks = value;
				// Check to make sure that we haven't already loaded this
				if(!_tasksLoaded)
				{
					// Load the task from the xml string.
					LoadFromXml(_defaultTasks);
				}
				else
				{
                    // Tasks are already present, for example from a saved layout. The defaults are
                    // only kept for ResetDefaultTasks, and the reset menu is shown.
                    if (_allowTaskBarResets)
					{
						EnableTaskReset(true);
					}
				}
			}
		}
		#endregion
        
        #region Event Handlers
		/// <summary>
		/// Handles the load event for this form.
		/// </summary>
		/// <param name="sender">The object that raised this event.</param>
		/// <param name="e">The arguments containing information about this event.</param>
		private void XPTaskControl_Load(object sender, EventArgs e)
		{
			
		}

		/// <summary>
		/// Handle mouse clicks on this control.
		/// </summary>
		/// <param name="sender">The object raising this event, should be the task bar.</param>
		/// <param name="e">Arguments about this event.</param>
		private void TaskBarMouseDownHandler(object sender, MouseEventArgs e)
		{
			// Check for the right mouse button click
			if(e.Button == MouseButtons.Right)
			{
				// Puts the bar menu back, since a right click on a group replaces
				// _taskBar.ContextMenu with the group menu, the item menu or null.
				_lastMenuObject = sender;
				// Loads the task bar context menu.
				_taskBar.ContextMenu = TaskBarMenu;
			}
			
		}
		#endregion


		#region Loading and Creating Task Lists

		/// <summary>
		/// This method loads the contents of the task bar from an xml string.
		/// </summary>
		/// <param name="xmlTaskList">
		/// The xml string containing the task bar contents.
		/// </param>
		public void LoadFromXml(string xmlTaskList)
		{
			// Set the flag for let any invalidate calls know whats up
			_loadingTasks = true;
			// get rid of any existing contents
			ClearCurrentTasks();

			// Create a new document to contain the task list xml
			XmlDocument taskDocument = new XmlDocument();
			// Malformed XML throws XmlException here, after the existing groups and tasks have
			// already been cleared.
			taskDocument.LoadXml(xmlTaskList);


			// get the task list and verify it
			XmlNode taskList = taskDocument.SelectSingleNode("//Tasks");
			// simple verify
			if(taskList != null)
			{
				// we have atleast some valid value for this task bar
				_tasksLoaded = true;
			}

			// create a task factory for loading the task 
			TaskReferenceFactory taskFactory = new TaskReferenceFactory();
			taskFactory.Initialize(_appShell);

			// Get the status bar to use for displaying progress.
            IStatusBar statusBar = this._appShell.StatusBar;
			// Save off the previous string for later
			string previousBarText = statusBar.Text;

			// select all of the tasks in the xml string
			XmlNodeList groupList = taskDocument.SelectNodes("//Tasks/Group");
			// Use progress bar?
			bool useProgress = false;
			// Check to see if we should be showing progress on this operation
			if(groupList.Count > 2)
			{
				// Progress is shown only for three or more groups, with one step per group.
				useProgress = true;
				// Format up the localized string
				string loadingTasks = string.Format(Strings.LoadingFormat, _caption);
				// Set both the message box and the label
				statusBar.ShowProgress(loadingTasks, 0, groupList.Count, 0, 1);
			}
			// loop through the task list adding the tasks to the list
			foreach(XmlNode groupNode in groupList)
			{
				// Get the group name
				string groupName = groupNode.Attributes.GetNamedItem("Name").Value;
				// Attempt to create a new task bar group
				try
				{
					// If the group cannot be added, the task loop below still runs under the same
					// name. A repeated Group element with exactly the same name therefore adds its
					// tasks to the first group. One that differs only in letter case is refused by
					// ContainsGroup but not found by the exact-match GetTaskGroup, so each of its
					// tasks is logged as an error.
					AddGroup(groupName);
				}
				catch(Exception groupexc)
				{
					// there was some error creating the task 
					string errorAddingGroup = string.Format(Strings.ErrorAddingGroupFromXmlFormat, groupexc.Message);
					EventLogger.WriteMessage(COMPONENT_SOURCE_NAME, errorAddingGroup, MessageType.Error);
				}
				
				// go through the task nodes in this group
				foreach(XmlNode node in groupNode.SelectNodes("child::Task"))
				{					
					// Try to create a task from the contents of the node
					try
					{
						// try to create the task
						ITask newTask = taskFactory.CreateTask(node.OuterXml);
						// add the task to the bar
						AddTask(groupName, newTask);
					}
					catch(Exception exc)
					{
						// there was some error creating the task 
						string errorAddingTask = string.Format(Strings.ErrorAddingTaskFromXmlFormat, exc.Message);
						// AddTask throws when the group lookup fails. Each such error is logged
						// here and loading goes on with the next task.
						EventLogger.WriteMessage(COMPONENT_SOURCE_NAME, errorAddingTask, MessageType.Error);
						// moving on
					}
					// DoEvents lets the window repaint during a long load. It also dispatches any
					// queued clicks or menu commands, which then run against a half-loaded bar.
					Application.DoEvents();
				}
				// Check to see if we should be showing progress on this operation
				if(useProgress)
				{
					statusBar.IncrementProgress();
					Application.DoEvents();
				}
			}
			// Check to see if we should be showing progress on this operation
			if(useProgress)
			{
				statusBar.IncrementProgress();
				// Restore the last message box text
				statusBar.Text = previousBarText;
				Application.DoEvents();
			}

			// Load the startup task from the xml string.
			LoadStartupTask(taskDocument, taskFactory);
			// Load the secondary startup task from the xml string.
			LoadSecondaryStartupTask(taskDocument, taskFactory);

			// Reset the flag for let any invalidate calls know whats up
			_loadingTasks = false;
		}

		/// <summary>
		/// Loads the startup task that should exist in the XML document.
		/// </summary>
		/// <param name="taskDocument">The document to load the startup task from.</param>
		/// <param name="factory">The factory to use for creating the task objects.</param>
		public void LoadStartupTask(XmlDocument taskDocument, ITaskFactory factory)
		{
			// set the startup task to null to reset it.
			_startupTask = null;
			// check for a startup task element
			XmlNode startupNode = taskDocument.SelectSingleNode("//Tasks/StartupTask/Task");
			// see if we have a task to create
			if(startupNode != null)
			{
				// This object is separate from any task shown in a group, even one with the same
				// ID. Code that matches the startup task against items therefore compares IDs,
				// never references.
				_startupTask = factory.CreateTask(startupNode.OuterXml);
			}
			else
			{
				// Old design, try finding a default name
				// get the tasklist for startup tasks
				startupNode = taskDocument.SelectSingleNode("//Tasks");
				// The older format names the startup task by ID in a StartupTask attribute on
				// Tasks. That ID is resolved against tasks already loaded from the groups, so this
				// has to run after the group loop.
				if(startupNode != null)
				{
					string startupTaskId = null;
					if(startupNode.Attributes.GetNamedItem("StartupTask") != null)
					{
						startupTaskId = startupNode.Attributes.GetNamedItem("StartupTask").Value;
					}
					// see if we actually found a startup task
					if(startupTaskId != null)
					{
						// check in the list of tasks for a control matching this one
						if(_tasks.Contains(startupTaskId))
						{
							// we found the control set this on as the startup task
							_startupTask = (ITask) _tasks[startupTaskId];
						}
					}
				}
			}
			// set the task type to startup if needed.
			if(_startupTask != null)
			{
				// In the older format this is the same object that is shown in its group, so its
				// TaskType changes there too.
				_startupTask.TaskType = TaskType.StartupTask;
			}
		}
		
		/// <summary>
		/// Loads the secondary startup task that should exist in the XML document.
		/// </summary>
		/// <param name="factory"></param>
		/// <param name="taskDocument"></param>
		public void LoadSecondaryStartupTask(XmlDocument taskDocument, ITaskFactory factory)
		{
			// set the secondary startup task to null to reset it.
			_secondaryStartupTask = null;
			// check for a startup task element
			XmlNode secondaryStartupNode = taskDocument.SelectSingleNode("//Tasks/SecondaryStartupTask/Task");
			// see if we have a task to create
			if(secondaryStartupNode != null)
			{
				_secondaryStartupTask = factory.CreateTask(secondaryStartupNode.OuterXml);
			}
			else
			{
				// Old design, try finding a default name
				// get the tasklist for startup tasks
				secondaryStartupNode = taskDocument.SelectSingleNode("//Tasks");
				if(secondaryStartupNode != null)
				{
					string secondaryStartupTaskId = null;
					if(secondaryStartupNode.Attributes.GetNamedItem("SecondaryStartupTask") != null)
					{
						secondaryStartupTaskId = secondaryStartupNode.Attributes.GetNamedItem("SecondaryStartupTask").Value;
					}
					// see if we actually found a startup task
					if(secondaryStartupTaskId != null)
					{
						// check in the list of tasks for a control matching this one
						if(_tasks.Contains(secondaryStartupTaskId))
						{
							// we found the control set this on as the startup task
							_secondaryStartupTask = (ITask) _tasks[secondaryStartupTaskId];
						}
					}
				}
			}
			// set the task type to secondary startup if needed.
			if(_secondaryStartupTask != null)
			{
				_secondaryStartupTask.TaskType = TaskType.SecondaryStartupTask;
			}


			// Newer designs include the ViewSecondaryStartupTask
			if(taskDocument.SelectNodes("//Tasks/Options").Count > 0)
			{
				XmlNodeList nodes = taskDocument.SelectNodes("//Tasks/Options");
				foreach(XmlNode node in nodes)
				{
					foreach(XmlNode child in node.SelectNodes("child::Option"))
					{
						// Every Option element needs an ID attribute. The indexer returns null for
						// a missing one, and reading Value then throws.
						if(child.Attributes["ID"].Value == "ViewSecondaryStartupTask")
						{
							// Convert.ToBoolean accepts "True" and "False" in any case, which
							// matches what bool.ToString writes in ToXml. If several options carry
							// this ID, the last one wins.
							_launchSecondaryStartupTask = Convert.ToBoolean(XmlHelper.GetRequiredAttribute(child, "Value"));
						}
					}
				}
			}
		}


		/// <summary>
		/// Convert the contents of this task bar to an XML document.
		/// </summary>
		/// <returns>An XML document.</returns>
		public string ToXml()
		{
			// Create a document
			XmlDocument newDoc = new XmlDocument();
			// Just reuse another call and return the outer xml of the document, which contains the full document.
			ToXml(newDoc, null);
			// Return the xml.
			return newDoc.OuterXml;
		}

		/// <summary>
		/// Convert the contents of this task bar to an XML document
		/// </summary>
		/// <param name="document">The document to use and/or write the data to.</param>
		/// <param name="root">The root element to write the element into.</param>
		public void ToXml(XmlDocument document, XmlNode root)
		{
			ArgumentValidator.ValidateNonNullReference(document, "document", COMPONENT_SOURCE_NAME);
			XmlDocumentBuilder builder = new XmlDocumentBuilder(document);
			// create our root document element
			XmlNode masterNode = builder.CreateElement(root, "Tasks");
			
			// See if we have a startup task
			if(_startupTask != null)
			{
				XmlNode startupNode = builder.CreateElement(masterNode, "StartupTask");
				builder.AddElementsFromXml(startupNode, _startupTask.Xml);
			}

			// See if we have a secondary startup task
			if(_secondaryStartupTask != null)
			{
				XmlNode startupNode = builder.CreateElement(masterNode, "SecondaryStartupTask");
				builder.AddElementsFromXml(startupNode, _secondaryStartupTask.Xml);
			}

			// Save all groups
			foreach(XPTaskBarBoxEx box in _taskBar.Controls)
			{
				// build up a group element
				XmlNode groupElement = builder.CreateElement(masterNode, "Group");
				builder.AddAttribute(groupElement, "Name", box.GroupName);
				// save the items in this group
				foreach(Syncfusion.Windows.Forms.Tools.XPTaskBarItem item in box.Items)
				{
					// try to get an ITaskBarItem object
					ITask reference = (ITask) item.Tag;
					// add the contents of that reference into the xml document
					builder.AddElementsFromXml(groupElement, reference.Xml);
				}
			}


			// see if we have a secondary startup task
			if(_secondaryStartupTask != null)
			{
				// The launch flag is written only alongside a secondary startup task. Loading a
				// document with no Options element leaves _launchSecondaryStartupTask at its
				// current value.
				XmlNode nodes = builder.CreateElement(masterNode, "Options");
				XmlNode node = builder.CreateElement(nodes, "Option");
				builder.AddAttribute(node, "ID", "ViewSecondaryStartupTask");
				builder.AddAttribute(node, "Value", _launchSecondaryStartupTask.ToString());
			}
		}

		/// <summary>
		/// Clears the contents of the task bar including any default tasks
		/// </summary>
		public void Clear()
		{
			// clear the control hierarchy
			ClearCurrentTasks();
			// clear the defaults
			_defaultTasks = null;
		}

		/// <summary>
		/// Clears the task bar.
		/// </summary>
		private void ClearCurrentTasks()
		{
			// clear the tasks
			_taskBar.Controls.Clear();
			// remove the task references
			_tasks.Clear();
			// clear the task group
			_taskGroups.Clear();
			// reset the flag
			_tasksLoaded = false;
		}


		/// <summary>
		/// Add a group to this task bar.
		/// </summary>
		/// <param name="groupName">The name of the group to add.</param>
		public void AddGroup(string groupName)
		{
			CreateNewGroup(groupName);
			// _taskGroups and _taskBar.Controls are kept in the same order, so the wrapper at
			// position i belongs to the box at position i. MoveGroup looks up _taskGroups by the
			// control's index and relies on this. CreateNewGroup always appends its wrapper, which
			// is why the last entry is the new one.
			_taskBar.Controls.Add(((XPTaskGroup) _taskGroups[_taskGroups.Count-1]).InternalControl);
			OnTaskBarModified();
		}

		/// <summary>
		/// Adds a group at the specified index
		/// </summary>
		/// <param name="groupName">The groups name.</param>
		/// <param name="index">The index to place the group at.</param>
		private void AddGroupAt(string groupName, int index)
		{
			CreateNewGroup(groupName);
			InsertGroup(((XPTaskGroup) _taskGroups[_taskGroups.Count-1]).InternalControl, index);
			OnTaskBarModified();
		}


		/// <summary>
		/// Does the work of creating a new group
		/// </summary>
		/// <param name="groupName">The groups name.</param>
		private void CreateNewGroup(string groupName)
		{
			ArgumentValidator.ValidateNonEmptyString(groupName, "groupName", COMPONENT_SOURCE_NAME);
			// check to see if this group exists
			if(ContainsGroup(groupName))
			{
				string errorMessage = Strings.AttemptingToAddExistingGroupName;
				EventLogger.WriteMessage(COMPONENT_SOURCE_NAME, errorMessage, MessageType.Error);
				throw new ArgumentException(errorMessage);
			}

			//create a task group class and set it's various values
			XPTaskBarBoxEx newBox = new XPTaskBarBoxEx(this);
			newBox.AnimationDelay = 1;
			newBox.AnimationPositionsCount = 1;
			newBox.HeaderBackColor = _theme.GroupBackColor;

			if (_defaultIconSize == Sage.UI.AppShell.TaskBarIconSize.Large) 
			{
				newBox.ImageList = _largeTaskImages;
			}
			else if (_defaultIconSize == Sage.UI.AppShell.TaskBarIconSize.Small)
			{
				newBox.ImageList = _smallTaskImages;
			}
			else
			{
				newBox.ImageList = null;
			}
			// Windows Forms treats a single "&" in text as a mnemonic marker, and doubling it
			// shows it literally. It is doubled only when themes are in use. GroupName keeps the
			// raw name, which is what lookups and ToXml use.
			newBox.Text = UsingThemes() ? groupName.Replace("&", "&&") : groupName;
			newBox.ForeColor = _theme.GroupForeColor;
			newBox.GroupName = groupName;
			newBox.ItemBackColor = _theme.ItemBackColor;
			newBox.ItemClick += new XPTaskBarItemClickHandler(this.TaskItemClicked);
			newBox.MouseDown += new MouseEventHandler(this.GroupBarMouseDownHandler);
			// Dropping onto a box follows the same AllowTaskCustomization value that
			// ApplyApplicationSettings applies to the bar itself. The property must hold a bool.
			newBox.AllowDrop = (bool) _appShell.ApplicationInfo.GetPropertyValue("AllowTaskCustomization");
			newBox.DragDrop += new DragEventHandler(OnGroupDragDrop);
			newBox.DragLeave += new EventHandler(OnGroupDragLeave);
			// Groups start collapsed. AddTask expands a group only outside LoadFromXml, so loaded
			// groups stay collapsed until LoadState applies the saved expanded states or the user
			// opens them.
			newBox.CollapseContent(true);
			newBox.ProvideHeaderBackgroundBrush += new ProvideBrushEventHandler(this.ProvideGroupBackgroundBrush);
			newBox.ProvideItemsBackgroundBrush += new ProvideBrushEventHandler(this.ProvideItemsBackgroundBrush);
			// Tag holds this box's ItemDragInfo. The mouse, drag, drop and paint handlers all cast
			// Tag to it, so the box's Tag must not be used for anything else.
			newBox.Tag = new ItemDragInfo();
			newBox.Paint += new PaintEventHandler(this.OnPaintGroup);
			newBox.TextChanged += new System.EventHandler(OnReferenceModified);

			//Save off a reference to the group object for later use.
			XPTaskGroup group = new XPTaskGroup(newBox);
			group.GroupMoved += new XPTaskGroup.GroupMoveHandler(MoveGroup);
			group.GroupDeleted += new XPTaskGroup.GroupDeleteHandler(RemoveGroup);
			group.GroupRenamed += new EventHandler(OnReferenceModified);
			group.ItemsModified += new EventHandler(OnReferenceModified);
			newBox.AfterAnimation += new EventHandler(AfterExpandOrCollapse);
			_taskGroups.Add(group);
		}

		/// <summary>
		/// Add a task to this task bar.
		/// </summary>
		/// <param name="groupName">The name of the group to add this item to.</param>
		/// <param name="newTask">The new task reference to add.</param>
		public void AddTask(string groupName, ITask newTask)
		{
			ArgumentValidator.ValidateNonEmptyString(groupName, "groupName", COMPONENT_SOURCE_NAME);
			ArgumentValidator.ValidateNonNullReference(newTask, "newTask", COMPONENT_SOURCE_NAME);

			// get the task group
			XPTaskBarBoxEx box = GetTaskGroup(groupName);

			// add the new item
			box.Items.Add(NewBarItem((ITaskReference) newTask));
			
			// Only check for this is we are not loading from xml
			if(!_loadingTasks)
			{
				// Make sure the task is available by expanding content
				box.ExpandContent();
			}

			ScrambleHeldKey(newTask);
			// add the control to the sorted list
			_tasks.Add(newTask.ID, newTask);
			// set the modified flag
			OnTaskBarModified();
		}

		/// <summary>
		/// Adds a task at the specified index
		/// </summary>
		/// <param name="group">The group to use.</param>
		/// <param name="newTask">The new task reference to add.</param>
		/// <param name="index">The index where the task should be placed.</param>
		public void AddTask(XPTaskBarBoxEx group, ITask newTask, int index)
		{
			ArgumentValidator.ValidateNonNullReference(group, "group", COMPONENT_SOURCE_NAME);
			ArgumentValidator.ValidateNonNullReference(newTask, "newTask", COMPONENT_SOURCE_NAME);

			// add the new item
			group.Items.Insert(index, NewBarItem((ITaskReference) newTask));
			ScrambleHeldKey(newTask);
			// add the control to the sorted list
			_tasks.Add(newTask.ID, newTask);
			// set the modified flag
			OnTaskBarModified();
		}

		/// <summary>
		/// Scrambles the key of a task this bar already holds so that copies can be made.
		/// </summary>
		/// <param name="newTask">The task reference about to be added.</param>
		private void ScrambleHeldKey(ITask newTask)
		{
			if(_tasks.Contains(newTask.ID))
			{
				((ITaskReference) newTask).ID = Guid.NewGuid().ToString();
			}
		}

		/// <summary>
		/// Inserts an existing task (no verify check against id or validation check) at the specified index
		/// </summary>
		/// <param name="group">The group to use.</param>
		/// <param name="newTask">The new task reference to insert.</param>
		/// <param name="index">The index where the task should be placed.</param>
		public void InsertExistingTask(XPTaskBarBoxEx group, ITask newTask, int index)
		{
			ArgumentValidator.ValidateNonNullReference(group, "group", COMPONENT_SOURCE_NAME);
			ArgumentValidator.ValidateNonNullReference(newTask, "newTask", COMPONENT_SOURCE_NAME);

			// add the new item
			group.Items.Insert(index, NewBarItem((ITaskReference) newTask));
			// set the modified flag
			OnTaskBarModified();
		}

		/// <summary>
		/// Removes the task from the taskbar.
		/// </summary>
		/// <param name="taskId">The id of the task that should be removed.</param>
		public void RemoveTask(string taskId)
		{
			// iterate through all groups
			foreach(ITaskGroup group in this.TaskGroups)
			{
				// iterate through all items in the group
				foreach(ITaskItem item in group.Items)
				{
					// check for a match based on id
					if(item.ID == taskId)
					{
						// we have a match, lets remove it
						group.Items.Remove(item);
						// Returning at once stops the foreach from going on over a collection it
						// has just changed. Only the first item with this ID is taken out.
						return;	// we're done
					}
				}
			}

		}

		/// <summary>
		/// Executes the task with the specified id
		/// </summary>
		/// <param name="taskID">task id</param>
		public void ExecuteTask(string taskID)
		{
			ValidateContainedTaskId(taskID);
			ITask task = (ITask) _tasks[taskID];
			// Unlike a click, this runs the task without checking Enabled or Visible.
			task.Execute();
		}

		/// <summary>
		/// Executes the startup task if one is defined and available to run.
		/// </summary>
		public void ExecuteStartupTask()
		{
			// see if the button is null or not
			if(_startupTask != null)
			{
				// see if we are enabled
				if(_startupTask.Visible && _startupTask.Enabled)
				{
					// run the task
					_startupTask.Execute();
				}
			}
		}

		/// <summary>
		/// Executes the secondary startup task if one is defined and available to run.
		/// </summary>
		public void ExecuteSecondaryStartupTask()
		{
			// see if the button is null or not
			if(_secondaryStartupTask != null && _launchSecondaryStartupTask == true)
			{
				// see if we are enabled
				if(_secondaryStartupTask.Visible && _secondaryStartupTask.Enabled)
				{
					// run the task
					_secondaryStartupTask.Execute();
				}
			}
		}


		/// <summary>
		/// Helper routine to create a default type of task item.
		/// </summary>
		/// <param name="task">The task that is used.</param>
		/// <returns>The ITaskItem to place into the list.</returns>
		private XPTaskBarItem NewBarItem(ITaskReference task)
		{
			// The colour is fixed when the item is built. The disabled colour is used if the task
			// is either disabled or hidden.
			Color itemForeColor = (task.Enabled && task.Visible) ? _theme.ItemForeColor : _theme.DisabledItemForeColor;
			string displayName =  TaskDisplayName(task);
			int iconIndex = task.IconIndex;
			XPTaskBarItem item = new XPTaskBarItemEx(_appShell, displayName, itemForeColor, iconIndex, task);
			task.ReferenceModified += new EventHandler(OnReferenceModified);
			return item;
		}
        #endregion

		#region Utility Functions
		/// <summary>
		/// Applies the application specific settings to this task bar.
		/// </summary>
		private void ApplyApplicationSettings()
		{
			// Each property value is cast directly, so ApplicationInfo must return exactly these
			// types.
			_defaultIconSize = (TaskBarIconSize) _appShell.ApplicationInfo.GetPropertyValue("DefaultTaskBarIconSize");
			_caption = (string) _appShell.ApplicationInfo.GetPropertyValue("TaskBarName");
			_allowTaskBarResets = (bool) _appShell.ApplicationInfo.GetPropertyValue("AllowTaskBarResets");
			// EnableTaskReset also checks _allowTaskBarResets, so that field has to be set on the
			// line above first. When resets are allowed, the reset menu is shown from the start.
			EnableTaskReset(_allowTaskBarResets);
			_allowStartupTaskSelecting = (bool) _appShell.ApplicationInfo.GetPropertyValue("AllowStartupTaskSelecting");

			// Show or hide the customization features
			bool allowCustomization = (bool) _appShell.ApplicationInfo.GetPropertyValue("AllowTaskCustomization");
			_taskBar.AllowDrop = allowCustomization;
			TBAddGroupMenu.Visible = allowCustomization;
			Seperator1Mnu.Visible = allowCustomization;
			RemoveGroupMenu.Visible = allowCustomization;
			RenameGroupMenu.Visible = allowCustomization;
			Seperator2Mnu.Visible = allowCustomization;
			RemoveTaskMenu.Visible = allowCustomization;
			RenameTaskMenu.Visible = allowCustomization;
			_moveToGroupMnu.Visible = allowCustomization;
			// Picking a startup task needs both task customization and AllowStartupTaskSelecting.
			EnableStartupTaskSelection(allowCustomization && _allowStartupTaskSelecting);

			// Format the add menus with the task bar caption
			_taskAddToTaskbarMnu.Text = string.Format(Strings.AddToEllipsisFormat, _caption);
			_groupAddToTaskMnu.Text = _taskAddToTaskbarMnu.Text;
			_addToTaskMnu.Text = _taskAddToTaskbarMnu.Text;

			// Check the menu of the default icon size
			switch(_defaultIconSize)
			{
				case TaskBarIconSize.Large:
					LargeIconMnu.Checked = true;
					SmallIconsMnu.Checked = false;
					_noIconsMnu.Checked = false;
					break;
				case TaskBarIconSize.Small:
					LargeIconMnu.Checked = false;
					SmallIconsMnu.Checked = true;
					_noIconsMnu.Checked = false;
					break;
				default:
					LargeIconMnu.Checked = false;
					SmallIconsMnu.Checked = false;
					_noIconsMnu.Checked = true;
					break;
			}
		}

		/// <summary>
		/// Shows or hides the menus for selecting the startup task.
		/// </summary>
		/// <param name="enabled">True to show the menus.</param>
		private void EnableStartupTaskSelection(bool enabled)
		{
			_startupTaskSeperatorMnu.Visible = enabled;
			SetStartupTaskMenu.Visible = enabled;
		}

		/// <summary>
		/// Apply themes
		/// </summary>
		private void ApplyTheme()
		{
			// Load the theme
			_theme.LoadThemeData(_appShell.Theme);
			// Setup some settings for Syncfusion UI
			_taskBar.ThemesEnabled = !Gdi32.LowColorDesktop() && _theme.UseXPThemes;

			// Set the background...
			if(XPThemes.IsThemedOS && XPThemes.IsThemeActive && _taskBar.ThemesEnabled)
			{
				_taskBar.BackColor = Color.White;
			}
			else
			{
				_taskBar.BackColor = _theme.BackColor;
			}

			// Set theme on the groups
			foreach(Control temp in _taskBar.Controls)
			{
				if(temp is XPTaskBarBoxEx)
				{
					((XPTaskBarBoxEx) temp).BackColor = _theme.GroupBackColor;
					((XPTaskBarBoxEx) temp).ItemBackColor = _theme.GroupBackColor;
					foreach(XPTaskBarItem item in ((XPTaskBarBoxEx) temp).Items)
					{
						item.ForeColor = _theme.ItemForeColor;
					}
				}
			}

		}

		private void EnableTaskReset(bool enabled)
		{
			// Callers pass whether a reset makes sense now, and _allowTaskBarResets can still veto
			// it. OnTaskBarModified passes true, so any change shows the reset menu when resets
			// are allowed.
			DefaultsSeperator.Visible = enabled && _allowTaskBarResets;
			ResetDefaultsMnu.Visible = enabled && _allowTaskBarResets;
		}

		/// <summary>
		/// Gets the xml for the specified group as a string.
		/// </summary>
		/// <param name="group">The group to retrieve.</param>
		/// <returns>Xml string containing the group and its contents.</returns>
		private string GetGroupXml(XPTaskBarBoxEx group)
		{
			ArgumentValidator.ValidateNonNullReference(group, "group", COMPONENT_SOURCE_NAME);

			// create a string writer to use
			StringWriter writer = new StringWriter();
			XmlTextWriter xmlWriter = new XmlTextWriter(writer);

			// add the element start
			xmlWriter.WriteStartElement("Group");
			// add the attributes
			xmlWriter.WriteAttributeString("Name", group.Text);
			// add each of the tasks
			foreach(XPTaskBarItem item in group.Items)
			{
				// WriteRaw copies each task's XML unchanged, so it must already be a well-formed
				// fragment.
				xmlWriter.WriteRaw(((ITask) item.Tag).Xml);
			}
			// write the end tag
			xmlWriter.WriteEndElement();

			// return the string
			return writer.ToString();
		}

		/// <summary>
		/// Uses a factory to attempt to create a task from the specified text file.
		/// </summary>
		/// <param name="fileName">The file name to create for.</param>
		/// <returns>An ITask object or null reference.</returns>
		private ITask CreateTaskFromFile(string fileName)
		{
			ArgumentValidator.ValidateNonEmptyString(fileName, "fileName", COMPONENT_SOURCE_NAME);
			// make a task factory
			ITaskFactory factory = new FileExtensionTaskFactory();
			factory.Initialize(_appShell);
			// create the task
			return factory.CreateTaskReference(fileName);
		}

		/// <summary>
		/// Gets the task group object that represents the group with this name.
		/// </summary>
		/// <param name="name">The name of the group to retrieve.</param>
		/// <returns>The XPTaskBarBoxEx object for the specified group name.</returns>
		private XPTaskBarBoxEx GetTaskGroup(string name)
		{
			ArgumentValidator.ValidateNonEmptyString(name, "name", COMPONENT_SOURCE_NAME);
			// Check through the existing boxes on the task bar control
			foreach(Control control in _taskBar.Controls)
			{
                // Exact, case-sensitive match, unlike ContainsGroup. When nothing matches this
                // throws, so callers never get null back.
                if(control is XPTaskBarBoxEx && ((XPTaskBarBoxEx) control).GroupName == name)
				{
					return (XPTaskBarBoxEx) control;
				}
			}

			string message = string.Format(Strings.FailedToLocateGroupWithNameFormat, name);
			throw new ArgumentException(message, "name");
		}

		/// <summary>
		/// Tasks that an item in a task bar group gets clicked.
		/// </summary>
		/// <param name="sender">The object that raised the event.  Should be the XPTaskBarBoxEx class contained in this object.</param>
		/// <param name="arguments">The arguments about this event.</param>
		private void TaskItemClicked(object sender, XPTaskBarItemClickArgs arguments)
		{
			// A second click on the same item within 200 ms is ignored, so a double click runs the
			// task once. The time is stamped after every click, whether the task ran or not. So
			// clicks at 0, 150 and 300 ms on one item run it only once, since each gap is under
			// 200 ms. A click on a different item always runs. Items are told apart by their hash
			// code.
			if(((DateTime.Now - _lastTaskExecutionTime).TotalMilliseconds > 200) || (_lastTaskBarItemExecuted != arguments.XPTaskBarItem.GetHashCode()))
			{
				_lastTaskBarItemExecuted = arguments.XPTaskBarItem.GetHashCode();
				ITask task = (ITask) arguments.XPTaskBarItem.Tag;
				if(task != null)
				{
					// Run the task
					if(TaskCanExecute(task))
					{
						task.Execute();
					}
					// If task can't run anymore, the we might need to prompt to remove yadda yadda
					if(!TaskCanExecute(task))
					{
						// The check is repeated after Execute, so this dialog appears both for a
						// task that was unavailable when clicked and for one that became
						// unavailable while running.
						TaskDisabledDlg dialog = new TaskDisabledDlg(_appShell, task.DisabledReasons);
						if(dialog.ShowDialog(this._appShell) == DialogResult.OK)
						{
							if(dialog.RemoveTask)
							{
								((XPTaskBarBoxEx)sender).Items.Remove(arguments.XPTaskBarItem);
								((XPTaskBarItemEx)arguments.XPTaskBarItem).Dispose();
								OnTaskBarModified();
							}
						}
					}
				}
				else
				{
					string message = Strings.NoTaskContainedInTaskItem;
					EventLogger.WriteMessage("ShellTaskBar", message, MessageType.Error);
				}
			}
			// set the last execution time to now
			_lastTaskExecutionTime = DateTime.Now;
		}

		/// <summary>
		/// Determines if this task can be executed.
		/// </summary>
		/// <param name="task">Task to execute.</param>
		/// <returns>True if you can execute, false otherwise.</returns>
		private bool TaskCanExecute(ITask task)
		{
			return (task.Enabled && task.Visible);
		}

		/// <summary>
		/// Handle mouse clicks on this control.
		/// </summary>
		/// <param name="sender">The object raising this event, should be a task bar group.</param>
		/// <param name="e">Arguments about this event.</param>
		private void GroupBarMouseDownHandler(object sender, MouseEventArgs e)
		{
			XPTaskBarItem lastHit;
			XPTaskBarBoxEx parentBox;
			int menuIndex;
			
			// Check for the right mouse button click
			if(e.Button == MouseButtons.Right)
			{
				// Save the menu object
				_lastMenuPosition.X = e.X;
				_lastMenuPosition.Y = e.Y;
				// Hit test for a task item
				lastHit = ((XPTaskBarBoxEx)sender).HitTest(_lastMenuPosition);
				if(lastHit != null)
				{
					// We have a task
					_lastMenuObject = lastHit;
					// Load the task item context menu		
					_taskBar.ContextMenu = TaskItemMenu;

					// Check to see if the move task menus should be enabled.
					parentBox = (XPTaskBarBoxEx) ((XPTaskBarItem)_lastMenuObject).Parent;
					// Move Up is enabled only above index 0, and Move Down only before the last
					// item. This keeps the handlers' index - 1 and index + 1 in range.
					menuIndex = parentBox.Items.IndexOf(_lastMenuObject);
					// up
					_moveTaskupMnu.Enabled = menuIndex > 0;
					// Down
					_moveTaskDownMnu.Enabled = menuIndex < parentBox.Items.Count -1;
					// Move to Group
					_moveToGroupMnu.Enabled = _taskGroups.Count > 1;
					// Check to see if we should be checked or not
					SetStartupTaskMenu.Checked = (StartupTask != null) ? StartupTask.ID == ((ITask) lastHit.Tag).ID : false;
					// Adjust formatting
					RemoveTaskMenu.Text = string.Format(Strings.RemoveFromFormat, this._caption);
				}
				else
				{
					// Check if a header is hit
					Rectangle headerRect = ((XPTaskBarBoxEx)sender).GetHeaderRect();
					if(headerRect.Contains(new Point(e.X, e.Y)))
					{
						// Save the menu object
						_lastMenuObject = sender;
						// Load the context menu
						_taskBar.ContextMenu = GroupBarMenu;

						// Check to see if the move group menus should be enabled.
						menuIndex = _taskBar.Controls.IndexOf((Control)_lastMenuObject);
						// up
						_moveGroupUpMnu.Enabled = menuIndex > 0;
						// Down
						_moveGroupDownMnu.Enabled = menuIndex < _taskBar.Controls.Count -1;
					}
					else
					{
						// A right click inside a group that hits neither an item nor the header
						// shows no menu.
						_taskBar.ContextMenu = null;
						this.ContextMenu = null;
					}
				}
			}
			else if(e.Button == MouseButtons.Left)
			{
				// The press point is the origin for the drag threshold in OnGroupMouseMove and the
				// starting drag line for GetDropIndex.
				XPTaskBarBoxEx box = (XPTaskBarBoxEx) sender;
				((ItemDragInfo)box.Tag).Origin = new Point(e.X, e.Y);
				((ItemDragInfo)box.Tag).DragLinePosition = new Point(e.X, e.Y);
			}
		}

		/// <summary>
		/// Handler for adding a new group to the task bar.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">Arguments for this event.</param>
		private void AddNewGroupMenu_Click(object sender, EventArgs e)
		{
			EditNameForm renameForm = new EditNameForm(Strings.CreateNewGroup, DefaultGroupName(), Sage.UI.AppShell.TaskBarConstants.MaxGroupNameSize,_appShell);
			renameForm.ValidateName += new ValidateNameHandler(OnValidateGroupName);
			// see if the results are positive
			if(renameForm.ShowDialog(_appShell) == DialogResult.OK)
			{
				// verify not a duplicate
				if(!ContainsGroup(renameForm.NewName))
				{
					// create a new group
					AddGroup(renameForm.NewName);
				}
			}
		}


		/// <summary>
		/// Event for checking if the new group name entered by the user is valid.  If it
		/// isn't cancel the append form.
		/// </summary>
		/// <param name="sender">The object raising the event.  Should be the AppendForm type.</param>
		/// <param name="arguments">The event arguments.</param>
		private void OnValidateGroupName(object sender, CancelEventArgs arguments)
		{
			EditNameForm form = sender as EditNameForm;
			if(form != null)
			{
				// See if this is an update name
				if(string.Compare(form.DefaultName, form.NewName, true) != 0)
				{
					if(ContainsGroup(form.NewName))
					{
						MessageBox.Show(form, Strings.GroupWithNameAlreadyExists, Strings.InvalidGroupName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						// Cancel
						arguments.Cancel = true;
					}
				}
			}
		}

		/// <summary>
		/// Handler for opening a a task from the task bar.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">Arguments for this event.</param>
		private void OpenTaskMenu_Click(object sender, EventArgs e)
		{
			if(_lastMenuObject is XPTaskBarItem)
			{
				ITask task = ((XPTaskBarItem)_lastMenuObject).Tag as ITask;
				if(task != null)
				{
					// Open the task
					if(TaskCanExecute(task))
					{
						// Now run the task
						task.Execute();
					}
					if(!TaskCanExecute(task))
					{
						TaskDisabledDlg dialog = new TaskDisabledDlg(_appShell, task.DisabledReasons);
						if(dialog.ShowDialog(this._appShell) == DialogResult.OK)
						{
							if(dialog.RemoveTask)
							{
								((XPTaskBarBoxEx)((XPTaskBarItem)_lastMenuObject).Parent).Items.Remove((XPTaskBarItem)_lastMenuObject);
								((XPTaskBarItemEx)_lastMenuObject).Dispose();
								OnTaskBarModified();
								return;
							}
						}
					}
				}
				else
				{
					string message = Strings.NoTaskAssignedToXPTaskBarItem;
					EventLogger.WriteMessage(COMPONENT_SOURCE_NAME, message, MessageType.Error);
				}
			}
		}
		
		/// <summary>
		/// Handles when the user wants to rename a task.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">Arguments for this event.</param>
		private void RenameTaskMenu_Click(object sender, EventArgs e)
		{
			if(_lastMenuObject is XPTaskBarItem)
			{
				XPTaskBarItem item = (XPTaskBarItem) _lastMenuObject;
				string prompt = string.Format(Strings.RenameFormat, _appShell.ApplicationInfo.GetPropertyValue("TaskTypeName"));
				// build up an edit name form
				EditNameForm renameForm = new EditNameForm(prompt, ((ITaskReference) item.Tag).Name, Sage.UI.AppShell.TaskBarConstants.MaxTaskNameSize, _appShell);
				// see if the outcome is positive
				if(renameForm.ShowDialog(_appShell) == DialogResult.OK)
				{
					// set the name
					((ITaskReference)item.Tag).Name = renameForm.NewName;
					// update the display text of this item
					item.Text = TaskDisplayName((ITaskReference)item.Tag);
				}
			}
		}

		/// <summary>
		/// Returns the task display name
		/// </summary>
		/// <param name="task">The task to get the name off.</param>
		/// <returns>The display name for the task.</returns>
		private string TaskDisplayName(ITaskReference task)
		{
			string name = null;
			// The unavailable format is applied only when the task is disabled and icons are off.
			// Visible plays no part here.
			if(task.Enabled || _defaultIconSize != TaskBarIconSize.None)
			{
				name = task.Name;
			}
			else
			{
				// without icons, mark the task as unavailable in its name
				name = string.Format(Strings.UnavailableFormat, task.Name);
			}
			return name;
		}

		/// <summary>
		/// Handles when the user wants to rename a group.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">Arguments for this event.</param>
		private void RenameGroupMenu_Click(object sender, EventArgs e)
		{
			if(_lastMenuObject is XPTaskBarBoxEx)
			{
				XPTaskBarBoxEx group = (XPTaskBarBoxEx) _lastMenuObject;
				// build up a rename group form 
				EditNameForm renameForm = new EditNameForm(Strings.RenameGroup, group.GroupName, Sage.UI.AppShell.TaskBarConstants.MaxGroupNameSize, _appShell);
				renameForm.ValidateName += new ValidateNameHandler(OnValidateGroupName);
				// see if the outcome is positive
				if(renameForm.ShowDialog(_appShell) == DialogResult.OK)
				{
					// This next scope is for recognizing the default name and not doing a contains because it already contains the item
					{
						// check if name exists or if we found the default name
						if((string.Compare(renameForm.DefaultName, renameForm.NewName, true) == 0) || !ContainsGroup(renameForm.NewName))
						{
							// set the name
							group.GroupName = renameForm.NewName;
							// Same rule as in CreateNewGroup: GroupName keeps the raw name, and
							// Text has "&" doubled under themes.
							group.Text = UsingThemes() ? renameForm.NewName.Replace("&", "&&") : renameForm.NewName;
							// set the modified flag
							OnTaskBarModified();
						}
					}
				}
			}
		}

		/// <summary>
		/// Handler for the menu item to remove a group.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">Arguments for this event.</param>
		private void RemoveGroupMenu_Click(object sender, EventArgs e)
		{
			if(_lastMenuObject is XPTaskBarBoxEx)
			{
				DialogResult result = MessageBox.Show(this, string.Format(Strings.ConfirmRemoveGroupFormat, ((XPTaskBarBoxEx)_lastMenuObject).Text), Strings.ConfirmRemoval, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if(result == DialogResult.Yes)
				{
					_taskBar.Controls.Remove((Control)_lastMenuObject);
					foreach(XPTaskGroup group in _taskGroups)
					{
						if(group.InternalControl == _lastMenuObject)
						{
							// remove the group from the group list
							_taskGroups.Remove(group);
							// Leaving the loop right after Remove avoids going on enumerating an
							// ArrayList that has just been modified, which would throw.
							break;
						}
					}
					OnTaskBarModified();
				}
			}
		}

		/// <summary>
		/// Removes the specified group from the task bar.
		/// </summary>
		/// <param name="group">The group to remove.</param>
		private void RemoveGroup(XPTaskGroup group)
		{
			ArgumentValidator.ValidateNonNullReference(group, "group", COMPONENT_SOURCE_NAME);
			// remove the box
			_taskBar.Controls.Remove((Control)group.InternalControl);
			// remove the group from the group list
			_taskGroups.Remove(group);
			OnTaskBarModified();
		}

		/// <summary>
		/// Handler for the menu item to remove a task.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">Arguments for this event.</param>
		private void RemoveTaskMenu_Click(object sender, EventArgs e)
		{
			// check to see if this is a valid target
			if(_lastMenuObject is XPTaskBarItem)
			{
				DialogResult result = MessageBox.Show(this, string.Format(Strings.ConfirmRemoveFormat, ((XPTaskBarItem) _lastMenuObject).Text), Strings.ConfirmRemoval, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if(result == DialogResult.Yes)
				{
					((XPTaskBarBoxEx)((XPTaskBarItem)_lastMenuObject).Parent).Items.Remove(_lastMenuObject);
					// Now just dispose the item
					((XPTaskBarItemEx)_lastMenuObject).Dispose();
					OnTaskBarModified();
				}
			}
		}

		/// <summary>
		/// Handles the menu to set the startup task.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">Arguments for this event.</param>
		private void SetStartupTaskMenu_Click(object sender, EventArgs e)
		{
			// check to see if this is a valid target
			if(_lastMenuObject is XPTaskBarItem)
			{
				// try to get the task to use as a startup task
				XPTaskBarItem item = (XPTaskBarItem) _lastMenuObject;

				// see if the startup task has already been set
				if(this.StartupTask != null)
				{
					if(this.StartupTask.ID == ((ITask) item.Tag).ID)
					{
						this.StartupTask = null;
						return;
					}
				}

				// default behavior occurs if this is set to null or the first use
				this.StartupTask = (ITask) item.Tag;
			}
		}

		/// <summary>
		/// Handles changing the large icon menu on the task bar.
		/// </summary>
		/// <param name="sender">The object raising this event.</param>
		/// <param name="arguments">The arguments used in this event.</param>
		private void LargeIconMnu_Click(object sender, EventArgs arguments)
		{
			SetLargeIcons();
		}

		/// <summary>
		/// Sets the image lists of the boxes to large icons and changes the menu state
		/// </summary>
		private void SetLargeIcons()
		{
			LargeIconMnu.Checked = true;
			SmallIconsMnu.Checked = false;
			_noIconsMnu.Checked = false;
			_defaultIconSize = Sage.UI.AppShell.TaskBarIconSize.Large;
			foreach(Control con in _taskBar.Controls)
			{
				((XPTaskBarBoxEx)con).ImageList = _largeTaskImages;
			}
			RefreshTaskNames();
		}

		/// <summary>
		/// Handles changing the small icon menu on the task bar.
		/// </summary>
		/// <param name="sender">The object raising this event.</param>
		/// <param name="arguments">The arguments used in this event.</param>
		private void SmallIconsMnu_Click(object sender, EventArgs arguments)
		{
			SetSmallIcons();
		}

		/// <summary>
		/// Sets the image lists of the boxes to small icons and changes the menu state
		/// </summary>
		private void SetSmallIcons()
		{
			LargeIconMnu.Checked = false;
			SmallIconsMnu.Checked = true;
			_noIconsMnu.Checked = false;
			_defaultIconSize = Sage.UI.AppShell.TaskBarIconSize.Small;
			foreach(Control con in _taskBar.Controls)
			{
				((XPTaskBarBoxEx)con).ImageList = _smallTaskImages;
			}
			RefreshTaskNames();
		}

		private void _noIconsMnu_Click(object sender, System.EventArgs e)
		{
			this.SetNoIcons();
		}
		private void SetNoIcons()
		{
			LargeIconMnu.Checked = false;
			SmallIconsMnu.Checked = false;
			_noIconsMnu.Checked = true;
			_defaultIconSize = Sage.UI.AppShell.TaskBarIconSize.None;
			foreach(Control con in _taskBar.Controls)
			{
				((XPTaskBarBoxEx)con).ImageList = null;
			}
			RefreshTaskNames();
		}

		/// <summary>
		/// Handles mouse events on the group.
		/// </summary>
		/// <param name="sender">The object that raised this event.</param>
		/// <param name="arguments">The arguments for this event.</param>
		public void OnGroupMouseMove(object sender, MouseEventArgs arguments)
		{
			if(arguments.Button == MouseButtons.Left)
			{
				XPTaskBarBoxEx group = (XPTaskBarBoxEx) sender;
				Point originalPoint = ((ItemDragInfo)group.Tag).Origin;
				// These are absolute distances from the press point. A drag starts once either one
				// exceeds 5 pixels. Example: from (10, 10), a move to (13, 16) starts a drag
				// because the vertical distance is 6.
				int xOffset = originalPoint.X > arguments.X ? originalPoint.X - arguments.X : arguments.X - originalPoint.X;
				int yOffset = originalPoint.Y > arguments.Y ? originalPoint.Y - arguments.Y : arguments.Y - originalPoint.Y;

				// Check to see if this is the group header being clicked on.
				if(group.HeaderHit)
				{
					if(yOffset > 5 || xOffset > 5)
					{
						// Dragging a header passes the box itself, which is the data
						// OnTaskBarDragOver and OnTaskBarDragDrop look for.
						group.DoDragDrop(group, DragDropEffects.Move);
						return;
					}
				}
				else
				{
					// The hit test uses the press point, so the item dragged is the one pressed,
					// not the one under the pointer now.
					XPTaskBarItemEx item = (XPTaskBarItemEx) group.HitTest(new Point(originalPoint.X, originalPoint.Y));
					if(item != null)
					{
						if(yOffset > 5 || xOffset > 5)
						{
                            ItemDragContainer container = new ItemDragContainer(group, item);
							// DoDragDrop does not return until the drop completes or is cancelled.
							group.DoDragDrop(container, DragDropEffects.Move);
						}
					}
				}
			}
		}

		/// <summary>
		/// Handles drag over operations from the group object.
		/// </summary>
		/// <param name="sender">The object that raised this event.</param>
		/// <param name="dea">Event arguments</param>
		public void OnGroupDragOver(object sender, DragEventArgs dea)
		{

			// only drag and drop this kind of object
			if(dea.Data.GetData(typeof(TaskDragContainer)) != null || dea.Data.GetDataPresent(DataFormats.FileDrop) || dea.Data.GetDataPresent(typeof(ItemDragContainer)) || dea.Data.GetDataPresent(typeof(XPTaskBarItemEx)))
			{
				// Get the group.
				XPTaskBarBoxEx group = (XPTaskBarBoxEx)sender;
				// Check to see if we are are auto switching
				Point clientMove = group.PointToClient(new Point(dea.X, dea.Y));
				
				// check to see if we should start the expansion process
				if(_previousDragPoint == clientMove)
				{
					// DragOver keeps firing while the pointer rests, so this counts events at one
					// unchanged point. From 2 onward the bar scrolls 3 pixels when the pointer is
					// within 5 pixels of its top or bottom edge, and the reset then means one more
					// step after every two more events. At 12 a collapsed group expands; a pointer
					// resting near an edge never gets there because of those resets.
					_dragHoverCounter++;

					// expand on third position
					if(_dragHoverCounter >= 12)
					{
						OnMouseHoverOverGroup(group);
					}
					// scroll if at the end
					else if(_dragHoverCounter >= 2)
					{
						// Get if we should scroll up or down.
						Point pos = _taskBar.PointToClient(new Point(dea.X, dea.Y));

						// See if we should scroll up or down
						if(pos.Y > _taskBar.ClientRectangle.Height - 5)
						{
							Point location = _taskBar.AutoScrollPosition;
							// AutoScrollPosition reads back negative offsets but is set with
							// positive ones, hence the sign flip. Example: when scrolled down 40
							// pixels it reads Y = -40, and writing 43 scrolls 3 pixels further.
							location.Y *= -1;
							location.Y += 3;
							ScrollTaskBarToPoint(location);
							_dragHoverCounter = 0;
						}
						else if(pos.Y < 5)
						{
							Point location = _taskBar.AutoScrollPosition;
							location.Y *= -1;
							location.Y -= 3;
							ScrollTaskBarToPoint(location);
							_dragHoverCounter = 0;
						}
					}
				}
				else
				{
					// Any movement restarts the count, so only a still pointer scrolls or expands.
					_previousDragPoint = clientMove;
					// Reset the hover time
					_dragHoverCounter = 0;
				}

				// determine where to draw the drag line indicating where the item will be dropped
				// check to see if we are over an item
				if(group.HitTest(clientMove) == null)
				{
					// we are not over an item
					// we have some expanded content
					if(!group.Collapsed)
					{
						// we have some items on this group
						if(group.Items.Count > 0)
						{
							// check above/below the current point to see if we hit any items then
							if(group.HitTest(new Point(clientMove.X, clientMove.Y + 3)) != null
								|| group.HitTest(new Point(clientMove.X, clientMove.Y - 3)) != null)
							{
								// save the position
								((ItemDragInfo) group.Tag).DragLinePosition = clientMove;
							}
						}
						// the group has no items, so put this at the bottom of the client rect
						else if(group.Items.Count == 0)
						{
							((ItemDragInfo) group.Tag).DragLinePosition = new Point(clientMove.X, group.ClientRectangle.Size.Height-3);
						}

						// draw the drag line
						((ItemDragInfo) group.Tag).DrawDragLine = true;
						// refresh the control
						group.Invalidate();
					}
					else
					{
						// set it out like nothing
						((ItemDragInfo) group.Tag).DragLinePosition = new Point(0, 0);
						((ItemDragInfo) group.Tag).DrawDragLine = false;
					}
				}
			}

			// try to to the allowed effect
			if((dea.AllowedEffect & DragDropEffects.Move) != 0)
			{
				dea.Effect = DragDropEffects.All;
			}
			else if((dea.AllowedEffect & DragDropEffects.Copy) != 0)
			{
				dea.Effect = DragDropEffects.All;
			}
			else
			{
				dea.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Handles when the mouse drag operation leaves the group
		/// </summary>
		/// <param name="sender">The object raising the event.</param>
		/// <param name="args">Event arguments.</param>
		private void OnGroupDragLeave(object sender, EventArgs args)
		{
			// draw the drag line
			XPTaskBarBoxEx group = (XPTaskBarBoxEx) sender;
			((ItemDragInfo) group.Tag).DrawDragLine = false;
			// refresh the control
			group.Invalidate();
		}


		/// <summary>
		/// Handles the drag and drop operation for a task bar object.
		/// </summary>
		/// <param name="sender">The group that initiated this event.</param>
		/// <param name="dea">Event arguments</param>
		private void OnGroupDragDrop(object sender, DragEventArgs dea)
		{
			XPTaskBarBoxEx box = (XPTaskBarBoxEx) sender;
			// only drag and drop this kind of object
			if(dea.Data.GetData(typeof(TaskDragContainer)) != null || dea.Data.GetDataPresent(DataFormats.FileDrop) || dea.Data.GetData(typeof(ItemDragContainer)) != null || dea.Data.GetData(typeof(XPTaskBarItemEx)) != null)
			{
				// A TaskDragContainer carries task XML. The factory builds a new task from it and
				// AddTask registers its ID, or a new one if the ID is already in this bar.
				if(dea.Data.GetData(typeof(TaskDragContainer)) != null)
				{
					TaskDragContainer container = (TaskDragContainer) dea.Data.GetData(typeof(TaskDragContainer));
					// make a factory to create the task
					TaskReferenceFactory factory = new TaskReferenceFactory();
					factory.Initialize(_appShell);
					ITask task = factory.CreateTask(container.TaskXml);
					// Add the task
					AddTask(box, task, GetDropIndex(box));
				}
				else
				{
					if(dea.Data.GetDataPresent(DataFormats.FileDrop))
					{
						// Each dropped file becomes a task only if the factory returns one for it;
						// the rest are skipped.
						string[] items = (string[]) (dea.Data.GetData(DataFormats.FileDrop));

						// cycle through the contents of the file drop string
						foreach(string fileName in items)
						{
							// check to see if this is a valid kind of extension
							ITask task = this.CreateTaskFromFile(fileName);
							// do the add task drop
							if(task != null)
							{
								AddTask(box, task, GetDropIndex(box));
							}
						}				
					}
					else
					{
						// get the actual drag item
						XPTaskBarItemEx theItem = (XPTaskBarItemEx) dea.Data.GetData(typeof(XPTaskBarItemEx));
						// Check to see if the same process
						if(((XPTaskControl)box.Parent.Parent).AppShell.ID == this._appShell.ID)
						{
							// do the drag and drop operation
							InsertExistingTask((XPTaskBarBoxEx)sender, (ITask) theItem.Tag, GetDropIndex((XPTaskBarBoxEx)sender));
							((XPTaskBarBoxEx)theItem.Parent).Items.Remove(theItem);
							theItem.Dispose();
						}
						else
						{
							// Transfer between processes
							TaskReferenceFactory factory = new TaskReferenceFactory();
							factory.Initialize(_appShell);
							// make use of the name, version and hash check features of the factory to
							// auto handle downloads
							ITask newTask = factory.CreateTask(((ITask) theItem.Tag).Xml);
							// Do the drag and drop operation
							InsertExistingTask((XPTaskBarBoxEx)sender, newTask, GetDropIndex((XPTaskBarBoxEx)sender));
						}
					}
				}

				// expand the task bar box
				box.ExpandContent();
			}

			// Clear the drag line
			((ItemDragInfo) box.Tag).DrawDragLine = false;
			// refresh the control
			box.Invalidate();
		}


		/// <summary>
		/// Sets the individual group display to a specific point on the task bar
		/// </summary>
		/// <param name="location"></param>
		private void ScrollTaskBarToPoint(Point location)
		{
			_taskBar.AutoScrollPosition = location; 
		}

		/// <summary>
		/// Handles when a group has a mouse to hover over it while dragging
		/// </summary>
		/// <param name="group">The group object being hovered over.</param>
		private void OnMouseHoverOverGroup(XPTaskBarBoxEx group)
		{
			ArgumentValidator.ValidateNonNullReference(group, "group", COMPONENT_SOURCE_NAME);
			// only do this if collapsed
			if(group.Collapsed)
			{
				group.ExpandContent(true);
			}
		}

		/// <summary>
		/// Gets the drop index to use for a drop on a group
		/// </summary>
		/// <param name="group">The group being used.</param>
		/// <returns>An index based on the position of the drop.</returns>
		private int GetDropIndex(XPTaskBarBoxEx group)
		{
			ArgumentValidator.ValidateNonNullReference(group, "group", COMPONENT_SOURCE_NAME);
			// An empty group takes the new item first. Otherwise the item found 5 pixels below the
			// drag line is the one the new item goes in front of, and finding no item there means
			// the end. The drag line only moves while the pointer is within 3 pixels of an item,
			// that is in a gap, so it stays in the last gap the pointer crossed. A left press also
			// sets it to the press point.
			int index = 0;
			if(group.Items.Count != 0)
			{
				// get the info off the tag
				ItemDragInfo dragInfo = (ItemDragInfo) group.Tag;
				// check to see if this is empty
				if(group.HitTest(new Point(dragInfo.DragLinePosition.X, dragInfo.DragLinePosition.Y+5)) == null)
				{
					// it is empty put it at the end
					index = group.Items.Count;
				}
				else
				{
					// get the exact index
					XPTaskBarItem item = group.HitTest(new Point(dragInfo.DragLinePosition.X, dragInfo.DragLinePosition.Y+5));
					// Example: a line at Y 40, in the gap above an item starting at Y 42, tests Y
					// 45. If that item is at index 2, the new item takes index 2 and pushes it
					// down.
					index = group.Items.IndexOf(item);
				}
			}
			return index;
		}


		/// <summary>
		/// Handles taskbar drag over operations.
		/// </summary>
		/// <param name="sender">The source object raising this event.</param>
		/// <param name="dea">Event arguments</param>
		private void OnTaskBarDragOver(object sender, DragEventArgs dea)
		{
			// Check to see if we are are auto switching
			Point currentMove = _taskBar.PointToClient(new Point(dea.X, dea.Y));
			
			if(_previousDragPoint == currentMove)
			{
				// Same rest counting as in the group handler, but with no expansion step; only
				// edge scrolling applies here.
				_dragHoverCounter++;
				// scroll if at the end
				if(_dragHoverCounter >= 2)
				{
					Point pos = _taskBar.PointToClient(new Point(dea.X, dea.Y));
					// See if we should scroll up or down
					if(pos.Y > _taskBar.ClientRectangle.Height - 5)
					{
						Point location = _taskBar.AutoScrollPosition;
						location.Y *= -1;
						location.Y += 3;
						ScrollTaskBarToPoint(location);
						_dragHoverCounter = 0;
					}
					else if(pos.Y < 5)
					{
						Point location = _taskBar.AutoScrollPosition;
						location.Y *= -1;
						location.Y -= 3;
						ScrollTaskBarToPoint(location);
						_dragHoverCounter = 0;
					}
				}
			}
			else
			{
				_previousDragPoint = currentMove;
				// Reset the hover time
				_dragHoverCounter = 0;
			}		

			// only drag and drop this kind of object
			if(dea.Data.GetData(typeof(XPTaskBarBoxEx)) != null)
			{
				// set the position to the correct position
				DragLinePosition = _taskBar.PointToClient(new Point(dea.X, dea.Y)).Y;

				// iterate through all of the controls in the parent container looking for other
				// task group controls
				for(int i = 0; i < _taskBar.Controls.Count; i++)
				{
					// get the control
					Control control1 = _taskBar.Controls[i];
					// check if it is a task group
					if(control1 is XPTaskBarBoxEx)
					{
						// check to see if this drag came before any other control
						if(DragLinePosition < control1.Location.Y)
						{
							// we have a match, set the drag line position
							DragLinePosition = control1.Location.Y - 5;
							DrawDragLine = true;
							// The line sits 5 pixels above the first group below the pointer, or 5
							// pixels below the last group.
							_taskBar.Invalidate();
							break;
						}
						// we are at the last control, so that means set the linne after it
						else if(i + 1 >= _taskBar.Controls.Count)
						{
							// we have a match, set the drag line position
							// set at the bottom of this item
							DragLinePosition = control1.Location.Y + control1.Size.Height + 5;
							DrawDragLine = true;
							// repaint the control
							_taskBar.Invalidate();
							break;
						}
						// check to see if this drag occurred after this control
						else
						{
							// see if the next control is our next pivot
							Control control2 = _taskBar.Controls[i+1];
							// check to see if the drag occurred after the first control
							if(DragLinePosition > control1.Location.Y)
							{
								// check to see if the drag occurred before the second control
								if(DragLinePosition < control2.Location.Y)
								{
									// we have a match, set the drag line position
									// set at the bottom of the first control
									DragLinePosition = control2.Location.Y - 5;
									DrawDragLine = true;
									// refresh the control
									_taskBar.Invalidate();
									break;
								}
							}
						}
					}
				}

				// try to do the drag effect
				if((dea.AllowedEffect & DragDropEffects.Move) != 0)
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
		/// Handles when the drag operation has left the control
		/// </summary>
		/// <param name="sender">The source object raising this event.</param>
		/// <param name="args">Event Arguments</param>
		private void OnTaskBarDragLeave(object sender, EventArgs args)
		{
			if(DrawDragLine)
			{
				DrawDragLine = false;
				_taskBar.Invalidate();
			}
		}


		/// <summary>
		/// Handles dropping a task into the control.
		/// </summary>
		/// <param name="sender">The source object raising this event.</param>
		/// <param name="dea">Event arguments</param>
		private void OnTaskBarDragDrop(object sender, DragEventArgs dea)
		{
			// only drag and drop this kind of object
			if(dea.Data.GetData(typeof(XPTaskBarBoxEx)) != null)
			{
				DrawDragLine = false;
				// Set the position to the correct position
				DragLinePosition = _taskBar.PointToClient(new Point(dea.X, dea.Y)).Y;

				// retrieve the control being dropped
				Control dragControl = (Control) dea.Data.GetData(typeof(XPTaskBarBoxEx));

				// iterate through all of the controls in the parent container looking for other
				// task group controls
				// the index value will be where we want to move the control to
				int index = 0;
				// The index counts positions in the list as it will be once MoveGroup has taken
				// the dragged group out. So it is only moved past control1 when the dragged group
				// is not at or above control1. Example with groups A, B, C: dropping C between A
				// and B breaks at index 0 and bumps it to 1, and MoveGroup turns A, B into A, C,
				// B. Dropping A between B and C breaks at index 1 with no bump, and B, C becomes
				// B, A, C. A group from another bar is not in this list (IndexOf gives -1), so it
				// is always bumped and lands after control1.
				for(index = 0; index < _taskBar.Controls.Count; index++)
				{
					// get the control
					Control control1 = _taskBar.Controls[index];
					// check if it is a task group
					if(control1 is XPTaskBarBoxEx)
					{
						// Check to see if this item was dragged at the first position it occurs
						if(DragLinePosition < control1.Location.Y)
						{
							// Dropped above the first group the loop meets: the index stays at
							// that group's position, so the dropped group goes in front of it.
							break;
						}
						// We are at the last control, so that means place this at the end
						else if(index + 1 >= _taskBar.Controls.Count)
						{
							// Check to see if the control being moved is located already above this position
							if(_taskBar.Controls.IndexOf(dragControl) != -1)
							{
								break;
							}
							// Past the last group. A group already in this bar breaks with the
							// last index, which equals the length of the list after its removal,
							// so MoveGroup appends it. A group from elsewhere needs this extra
							// step to reach Count.
							index++;
							break;
						}
						// check to see if this drag occurred after this control
						else
						{
							// see if the next control is our next pivot
							Control control2 = _taskBar.Controls[index+1];
							// check to see if the drag occurred after the first control
							if(DragLinePosition > control1.Location.Y)
							{
								// check to see if the drag occurred before the second control
								if(DragLinePosition < control2.Location.Y)
								{
									// we have found a control that is below this one.  Check to 
									// see if it is below or above the control being dragged
									if(_taskBar.Controls.IndexOf(dragControl) <= index && _taskBar.Controls.IndexOf(dragControl) != -1)
									{
										break;
									}
									index++; 
									break;
								}
							}
						}
					}
				}

				// check to see if it was in the old parent
				if(_taskBar.Controls.Contains(dragControl))
				{
					// move the object
					MoveGroup((XPTaskBarBoxEx)dragControl, index);
				}
				else
				{
					// we have an import from a different desktop. clone the control
					AddGroupFromAnotherDesktop((XPTaskBarBoxEx) dragControl, index);
				}
			}
		}


		/// <summary>
		/// This copies a task group from one desktop to another
		/// </summary>
		/// <param name="source">The group to import</param>
		/// <param name="index">The index to import it at</param>
		private void AddGroupFromAnotherDesktop(XPTaskBarBoxEx source, int index)
		{
			// Any failure is shown to the user as a message. By then the group may already have
			// been added with only some of its tasks.
			try
			{
				// load the group name
				string groupName = this.TransferedGroupName(source.Text);
				// add it to this desktop
				AddGroupAt(groupName, index);
				// make a reference factory to load the reference information for the group
				TaskReferenceFactory factory = new TaskReferenceFactory();
				factory.Initialize(_appShell);
				// go through the tasks in the reference box
				foreach(string taskXml in source.Tasks)
				{
					ITaskReference taskReference = (ITaskReference)factory.CreateTask(taskXml);
					// Scramble the key so that copies can be made on the same desktop
					taskReference.ID = Guid.NewGuid().ToString();
					// A fresh GUID keeps the copy's ID apart from the source's, so the SortedList
					// key in AddTask does not clash even on a bar that already holds the same
					// task.
					AddTask(groupName, taskReference);
				}
			}
			catch(Exception exc)
			{
				// show the user was happened
				MessageBox.Show(exc.Message);
			}
		}


		/// <summary>
		/// Returns a name to use for group that does not conflict with any existing group in this task bar.
		/// </summary>
		/// <param name="name">The name to use to construct a new group name.</param>
		public string TransferedGroupName(string name)
		{
			// The name is kept unless a group already has it, ignoring case. Otherwise " (2)", "
			// (3)" and so on are appended to the original name until one is free.
			string newName = name;
			int indentifierNumber = 1;
			while(ContainsGroup(newName))
			{
				indentifierNumber++;
				newName = string.Format("{0} ({1})", name, indentifierNumber);
			}
		
			return newName;
		}


		/// <summary>
		/// This function inserts a group at the specified index in both the
		/// taskbar layout and the internal box list
		/// </summary>
		/// <param name="group">The new box already added to the task bar layout..</param>
		/// <param name="insertAt">The index to place it.</param>
		private void InsertGroup(XPTaskBarBoxEx group, int insertAt)
		{
			// temporarily suspend layout
			_taskBar.SuspendLayout();

			// verify the argument
			ArgumentValidator.ValidateNonNullReference(group, "group", COMPONENT_SOURCE_NAME);
			// create another pass through array
			Control[] controls = new Control[_taskBar.Controls.Count];
			// The flow layout is set to follow the order of the control collection, so placing the
			// box means rebuilding the collection. Example: controls A, B, C with insertAt 1 give
			// A, G, B, C. With insertAt 3, which equals the length, the loop adds A, B, C and the
			// box goes on afterwards. insertAt must lie between 0 and the current count.
			_taskBar.Controls.CopyTo(controls, 0);
			// clear the set
			_taskBar.Controls.Clear();
			// move the existing object into the correct position
			int ptr = 0;
			for(ptr = 0; ptr < controls.Length; ptr++)
			{
				if(ptr == insertAt)
				{
					_taskBar.Controls.Add(group);
				}
				_taskBar.Controls.Add(controls[ptr]);
			}
			// check to see if this is the last group in the list
			if(insertAt == controls.Length)
			{
				_taskBar.Controls.Add(group);
			}

			// now move the relative task group on the list
			ITaskGroup newGroup = (ITaskGroup) _taskGroups[_taskGroups.Count-1];
			// CreateNewGroup appended the new wrapper last; moving it to insertAt keeps
			// _taskGroups in the same order as the controls.
			_taskGroups.RemoveAt(_taskGroups.Count-1);
			_taskGroups.Insert(insertAt, newGroup);

			// resume layout on the control
			_taskBar.ResumeLayout();
			// redraw the control
			_taskBar.Invalidate();
			OnTaskBarModified();
		}


		/// <summary>
		/// This function moves a group on the taskbar to the specified index both
		/// in the internal box list and in the flow layout.
		/// </summary>
		/// <param name="group">The box already added to the task bar layout..</param>
		/// <param name="newindex">The new index.</param>
		private void MoveGroup(XPTaskBarBoxEx group, int newindex)
		{
			// temporarily suspend layout
			_taskBar.SuspendLayout();

			// verify the argument
			ArgumentValidator.ValidateNonNullReference(group, "group", COMPONENT_SOURCE_NAME);
			// get the existing index of the control
			int oldindex = _taskBar.Controls.IndexOf(group);
			// remove the control from its existing position
			_taskBar.Controls.Remove(group);
			// create another pass through array
			Control[] controls = new Control[_taskBar.Controls.Count];
			_taskBar.Controls.CopyTo(controls, 0);
			// clear the set
			_taskBar.Controls.Clear();
			// move the existing object into the correct position
			int ptr = 0;
			for(ptr = 0; ptr < controls.Length; ptr++)
			{
				if(ptr == newindex)
				{
					_taskBar.Controls.Add(group);
				}
				_taskBar.Controls.Add(controls[ptr]);
			}
			// check to see if this is the last group in the list
			if(newindex == controls.Length)
			{
				_taskBar.Controls.Add(group);
			}

			// set the tab index of the group in accordance with the order it shows in the group
			group.TabIndex = newindex;

			// now move the relative task group on the list
			ITaskGroup newGroup = (ITaskGroup) _taskGroups[oldindex];
			_taskGroups.RemoveAt(oldindex);
			_taskGroups.Insert(newindex, newGroup);

			// resume layout on the control
			_taskBar.ResumeLayout();
			// redraw the control
			_taskBar.Invalidate();
			OnTaskBarModified();
		}

		/// <summary>
		/// Handle the paint group event to draw the drag line when draging over a group
		/// </summary>
		/// <param name="sender">The group that raised this event.</param>
		/// <param name="arguments">Arguments about this event.</param>
		private void OnPaintGroup(object sender, PaintEventArgs arguments)
		{
			// Is the header hit?
			XPTaskBarBoxEx box = (XPTaskBarBoxEx) sender;
			if(!box.HeaderHit)
			{
				if(((ItemDragInfo) box.Tag).DrawDragLine)
				{
					// see if we are over a item
					if(box.HitTest(((ItemDragInfo) box.Tag).DragLinePosition) == null)
					{
						// get the position of the line
						Point myLocation = ((ItemDragInfo) box.Tag).DragLinePosition;
						// draw a directed line
						using (Pen pen = new Pen(_theme.DraglineColor, 2))
						{
							// draw the line
							arguments.Graphics.DrawLine(pen, 0, myLocation.Y, box.ClientRectangle.Width, myLocation.Y);
						}
					}
				}
			}
		}

		/// <summary>
		/// This event handler draws the drag line on the entire parent task group panel if needed
		/// </summary>
		/// <param name="sender">The object that raised this event.</param>
		/// <param name="arguments">The arguments used in this event.</param>
		private void OnTaskBarPaint(object sender, PaintEventArgs arguments)
		{
			Graphics g;
			if(XPThemes.IsThemedOS && XPThemes.IsThemeActive && _taskBar.ThemesEnabled)
			{
				IntPtr hTheme = VisualStyles.OpenThemeData(_taskBar.Handle, "EXPLORERBAR");
				g = arguments.Graphics;
				// GetHdc locks the Graphics, so ReleaseHdc must come before any further drawing
				// with it. The theme handle is opened and closed on every paint.
				IntPtr hdc = g.GetHdc();
				Rect bounds = new Rect(this.ClientRectangle);
				VisualStyles.DrawThemeBackground(hTheme, hdc, 1,  1, ref bounds, ref bounds);
				g.ReleaseHdc(hdc);
				VisualStyles.CloseThemeData(hTheme);
			}

			if(DrawDragLine)
			{
				using (Pen pen = new Pen(_theme.DraglineColor, 2))
				{
					// draw the line
					arguments.Graphics.DrawLine(pen, 0, DragLinePosition, _taskBar.ClientRectangle.Width, DragLinePosition);
				}
			}

		}

		/// <summary>
		/// Returns if we are using themes.
		/// </summary>
		/// <returns>True if we are using themes.</returns>
		private bool UsingThemes()
		{
			bool useTheme = true;
			
			if(!XPThemes.IsThemedOS || !XPThemes.IsThemeActive || !_taskBar.ThemesEnabled)
			{
				useTheme = false;
			}
			return useTheme;
		}

		/// <summary>
		/// Provides the background brush for a group in the taskbar.
		/// </summary>
		/// <param name="sender">The group raising the event.</param>
		/// <param name="args">Brush arguments</param>
		private void ProvideGroupBackgroundBrush(object sender, ProvideBrushEventArgs args)
		{
			// See if System colors are enabled
            if (Gdi32.LowColorDesktop())
			{
				// Low-colour displays get a flat colour instead of a gradient.
				args.Brush = new SolidBrush(_theme.GroupBackColor);
			}
			else if (!XPThemes.IsThemedOS || !XPThemes.IsThemeActive || !_taskBar.ThemesEnabled)
			{
				// LinearGradientBrush throws for a rectangle with zero width or height, so empty
				// bounds get no brush. With factors 0, 0, 1 at positions 0, 0.5, 1, the first half
				// stays in the first colour and the second half blends to the second.
				if(args.Bounds.Height > 0 && args.Bounds.Width > 0)
				{
				float[] factorsA = new float[]{0.0f, 0.0f, 1.0f};
				float[] positionsA = new float[]{0.0f, 0.5f, 1.0f};

				Blend blendA = new Blend();
				blendA.Factors = factorsA;
				blendA.Positions = positionsA;

				LinearGradientBrush brush = new LinearGradientBrush(args.Bounds, _theme.GroupBackGradientColor1, _theme.GroupBackGradientColor2, 0, true);
				brush.Blend = blendA;

				args.Brush = brush;
				}
			}
		}

		/// <summary>
		/// This function handles the getting the brush used to paint the background of the item panel portion.
		/// </summary>
		/// <param name="sender">The group raising the event.</param>
		/// <param name="args">Brush arguments</param>
		private void ProvideItemsBackgroundBrush(object sender, ProvideBrushEventArgs args)
		{
			// Check for system colors.
			if(Gdi32.LowColorDesktop())
			{
				args.Brush = new SolidBrush(_theme.ItemBackGradientColor1);
			}
			else if(!XPThemes.IsThemedOS || !XPThemes.IsThemeActive || !_taskBar.ThemesEnabled)
			{
				// Same guard and blend as the header brush, drawn at 91 degrees instead of 0.
				if(args.Bounds.Height > 0 && args.Bounds.Width > 0)
				{
				// set the blend
				float[] factorsA = new float[]{0.0f, 0.0f, 1.0f};
				float[] positionsA = new float[]{0.0f, 0.5f, 1.0f};

				Blend blendA = new Blend();
				blendA.Factors = factorsA;
				blendA.Positions = positionsA;

				LinearGradientBrush brush = new LinearGradientBrush(args.Bounds, _theme.ItemBackGradientColor1, _theme.ItemBackGradientColor2, 91, false);
				brush.Blend = blendA;
				args.Brush = brush;
				}
			}
		}

		/// <summary>
		/// Resets all of the defaults
		/// </summary>
		/// <param name="sender">The object raising this event.</param>
		/// <param name="arguments">Arguments for the event.</param>
		private void ResetDefaultsMnu_Click(object sender, EventArgs arguments)
		{
			ResetDefaultTasks();
		}

		/// <summary>
		/// Resets the default tasks to the original setting.
		/// </summary>
		private void ResetDefaultTasks()
		{
			// Reset does nothing unless defaults were supplied through DefaultTasks.
			if(_defaultTasks != null)
			{
				// See if we can clear this one
				if(MessageBox.Show(string.Format(Strings.WarningResettingTheDefaultsForFormat, _caption), Strings.ResetDefaults, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.OK)
				{
					// Disable the ability to reset the tasks
					EnableTaskReset(false);
					// Clear out curret controls
					ClearCurrentTasks();
					// LoadFromXml rebuilds the bar from the stored defaults and raises
					// TaskBarModified again.
					this.LoadFromXml(_defaultTasks);
					OnTaskBarModified();
				}
			}
		}

		private void _moveGroupUpMnu_Click(object sender, System.EventArgs e)
		{
			// This menu item is enabled only when the group is not first, so index - 1 is never
			// below 0.
			if(_lastMenuObject is XPTaskBarBoxEx)
				this.MoveGroup((XPTaskBarBoxEx)_lastMenuObject, _taskBar.Controls.IndexOf((Control)_lastMenuObject) - 1);
		}

		private void _moveGroupDownMnu_Click(object sender, System.EventArgs e)
		{
			// Enabled only when the group is not last. MoveGroup counts positions without the
			// group, so index + 1 puts it just after the group that used to follow it.
			if(_lastMenuObject is XPTaskBarBoxEx)
				this.MoveGroup((XPTaskBarBoxEx)_lastMenuObject, _taskBar.Controls.IndexOf((Control)_lastMenuObject) + 1);
		}

		private void _moveTaskupMnu_Click(object sender, System.EventArgs e)
		{
			if(_lastMenuObject is XPTaskBarItem)
			{
				XPTaskBarBoxEx parentBox = (XPTaskBarBoxEx) ((XPTaskBarItem)_lastMenuObject).Parent;
				// The index is taken before removal, and re-inserting at index - 1 puts the item
				// one place earlier. Example: in a, b, c, moving c gives index 2, then a, b, then
				// a, c, b.
				int menuIndex = parentBox.Items.IndexOf(_lastMenuObject);
				parentBox.Items.Remove(_lastMenuObject);
				parentBox.Items.Insert(menuIndex - 1, _lastMenuObject);
				// set the modified flag
				OnTaskBarModified();
			}
		}

		private void _moveTaskDownMnu_Click(object sender, System.EventArgs e)
		{
			if(_lastMenuObject is XPTaskBarItem)
			{
				XPTaskBarBoxEx parentBox = (XPTaskBarBoxEx) ((XPTaskBarItem)_lastMenuObject).Parent;
				// Example: in a, b, c, moving a gives index 0, then b, c, then b, a, c.
				int menuIndex = parentBox.Items.IndexOf(_lastMenuObject);
				parentBox.Items.Remove(_lastMenuObject);
				parentBox.Items.Insert(menuIndex + 1, _lastMenuObject);
				// set the modified flag
				OnTaskBarModified();
			}
		}
		#endregion
		
		/// <summary>
		/// This checks to see if a task is contained in this taskbar's task collection.
		/// </summary>
		/// <param name="taskId"></param>
		private void ValidateContainedTaskId(string taskId)
		{
			ArgumentValidator.ValidateNonEmptyString(taskId, "taskId", COMPONENT_SOURCE_NAME);
			
			// verify 
			if(!_tasks.Contains(taskId))
			{
				string errorMessage = string.Format(Strings.TaskIDIsNotValidForCollectionFormat, taskId);
				// log error
				EventLogger.WriteMessage(COMPONENT_SOURCE_NAME, errorMessage, MessageType.Error);
				// throw exception
				throw new ArgumentException(errorMessage, taskId);
			}
		}

		/// <summary>
		/// This is a generic event triggered by any object displayed on the task bar being modified in any way.
		/// </summary>
		/// <param name="sender">The object raising this event.</param>
		/// <param name="arguments">Information about this event.</param>
		private void OnReferenceModified(object sender, EventArgs arguments)
		{
			OnTaskBarModified();
		}

		/// <summary>
		/// This is called when an item has been modified in the task bar.
		/// </summary>
		private void OnTaskBarModified()
		{
			// The task list follows the items the groups hold, so removed tasks are forgotten.
			_tasks.Clear();
			foreach(XPTaskBarBoxEx box in _taskBar.Controls)
			{
				foreach(XPTaskBarItem item in box.Items)
				{
					_tasks[((ITask) item.Tag).ID] = item.Tag;
				}
			}
			// This is also raised during LoadFromXml, once for each group and each task added;
			// _loadingTasks does not hold it back.
			EnableTaskReset(true);
			if(TaskBarModified != null)
			{
				TaskBarModified(this, new EventArgs());
			}
		}

		/// <summary>
		/// Raised when the contents of the task bar have been modified.
		/// </summary>
		public event EventHandler TaskBarModified;

		/// <summary>
		/// This creates a window which prompts users to choose new tasks from predefined tasks in Select My Tasks module.
		/// </summary>
		/// <param name="sender">The object raising this event.</param>
		/// <param name="e">Information about this event.</param>
		private void _addToTaskMnu_Click(object sender, System.EventArgs e)
		{
			//open the Select My Task Module in a form.
			AddTaskForm addTaskForm=new AddTaskForm((IShellHost)this._appShell);
			addTaskForm.ShowDialog(this._appShell);
		}

		/// <summary>
		/// This eventhandler scrolls an expanded group into view.
		/// </summary>
		/// <param name="sender">The object raising this event.</param>
		/// <param name="e">Information about the event.</param>
		private void AfterExpandOrCollapse(Object sender, System.EventArgs e)
		{
			// only scroll when the group has been expanded
			XPTaskBarBoxEx group = sender as XPTaskBarBoxEx;
			if(group != null)
			{
				if(!group.Collapsed)
				{
					// Runs only after expanding: the opened group is scrolled into view so its
					// items can be seen.
					_taskBar.ScrollControlIntoView(group);
				}
			}
		}
		private void _taskBar_VisibleChanged(object sender, System.EventArgs e)
		{
			// work around for syncfusion xp focus set bug when showing task bars
			// activate the layout manager and set the scroll height / width
			// to get rid of the scroll bar issue.
			System.Reflection.MethodInfo method = _taskBar.GetType().GetMethod("SetNeedLayout", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			// SetNeedLayout is non-public and is found by reflection. If the library has no such
			// method, nothing happens.
			if(method != null)
			{
				method.Invoke(_taskBar, new object[]{true});
			}
		}

		/// <summary>
		/// Handler for moving items to different group.
		/// </summary>
		/// <param name="sender">The object raising this event.</param>
		/// <param name="args">Additional Information about this event.</param>
		private void _moveToGroupMnu_Click(object sender, EventArgs args)
		{
			// make sure we are working with an XP item
			if(_lastMenuObject is XPTaskBarItem)
			{
				// get the box use to construct the group list
				XPTaskBarBoxEx startBox = (XPTaskBarBoxEx)((XPTaskBarItem) _lastMenuObject).Parent;
				// construct a list of groups to send
				ArrayList groupList = new ArrayList();
				for(int i=0; i<_taskGroups.Count; i++)
				{
					// Groups are matched by exact name, and the item's own group is left out of
					// the list.
					if( ((ITaskGroup)_taskGroups[i]).Name != startBox.GroupName)
					{
						// build up a tree node
						TreeNode node = new TreeNode(((ITaskGroup)_taskGroups[i]).Name);
						groupList.Add(node);
					}
				}

				// try to create the task group browser
				TaskGroupBrowser browser = new TaskGroupBrowser(_appShell, groupList);
				// pop open the browser
				if(browser.ShowDialog(_appShell) == DialogResult.OK)
				{
					// attempt to find the box in this group
					XPTaskBarBoxEx newBox = GetTaskGroup(browser.SelectedNode.Text);
					if(newBox != null)
					{
						// remove the task from this box
						startBox.Items.Remove(_lastMenuObject);
						// add it to the other group
						newBox.Items.Add(_lastMenuObject);
						// tell everyone else we are modified
						OnTaskBarModified();
					}
				}
				// release the browser's window and controls
				browser.Dispose();
			}
		}

		/// <summary>
		/// Refreshes the names of the tasks for this taskbar
		/// </summary>
		private void RefreshTaskNames()
		{
			foreach(ITaskGroup group in _taskGroups)
			{
				foreach(ITaskItem item in group.Items)
				{
					((XPTaskBarItemEx)item.InternalControl).RefreshTask();
				}
			}
		}


		/// <summary>
		/// Loads the saved state of this control.
		/// </summary>
		/// <param name="configurationKey">The key to use to load the configuration from.</param>
		public void LoadState(string configurationKey)
		{
			try
			{
				// Build up a serializer
				string fileName = GetPersistenceFile(configurationKey);
				AppStateSerializer serializer = new AppStateSerializer(SerializeMode.XMLFile, fileName);
				// tell the XPBar to load the expanded states
				_taskBar.LoadBoxExpandedStates(serializer);
			}
			catch(Exception exc)
			{
				// Failures are logged, not thrown, so a missing or unreadable state file leaves
				// the groups as they are.
				string message = String.Format(Strings.ErrorLoadingTaskbarStateFormat, exc.Message);
				EventLogger.WriteMessage(this.GetType().Name, message, MessageType.Error);
			}
		}

		/// <summary>
		/// Saves the state of the taskbar, which controls which groups were displayed.
		/// </summary>
		/// <param name="configurationKey">The key to use to save the configuration.</param>
		public void SaveState(string configurationKey)
		{
			try
			{
				// Save the taskbar expanded states
				string fileName = GetPersistenceFile(configurationKey);
				AppStateSerializer serializer = new AppStateSerializer(SerializeMode.XMLFile, fileName);
				_taskBar.SaveBoxExpandedStates(serializer);
				serializer.PersistNow();
			}
			catch(Exception exc)
			{
				// A failed save is only logged; the caller never sees an exception.
				string message = String.Format(Strings.ErrorSavingTaskbarStateFormat, exc.Message);
				EventLogger.WriteMessage(this.GetType().Name, message, MessageType.Error);
			}
		}

		/// <summary>
		/// Returns the persistence file to use
		/// </summary>
		/// <param name="configKey">The configuration key to use.</param>
		/// <returns>A file name for the configuration file.</returns>
		private string GetPersistenceFile(string configKey)
		{
			// The file lives at BaseUserConfigPath\Settings\<configKey>, for example
			// Base\Settings\TaskBar.xml. The folder is created on first use, including any
			// subfolder named in the key.
			string path = string.Format(@"{0}\Settings\{1}", _appShell.ApplicationInfo.GetPropertyValue("BaseUserConfigPath"), configKey);
			// Check for existing directory
			if(!Directory.Exists(Path.GetDirectoryName(path)))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(path));
			}
			return path;
		}
	}
}
