/*
 * Builds and maintains the shell's task bar and optional catalog as docked side panels of a host
 * window, along with their Tasks, catalog and View menu entries. Setting Style creates, swaps or
 * removes the task bar control, and the first task bar also builds the Tasks menu and registers
 * the message handlers on the host's local message board. InitializeCatalog must come after a
 * non-NONE Style, with ShowCatalog and CatalogName already set; the catalog's content is filled in
 * later by a LOAD_CATALOG message. Menus for task groups and catalog folders are rebuilt each time
 * they pop up, and their items carry the task ID or catalog node that the selection handlers read
 * back.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Syncfusion.Windows.Forms.Tools;
using Sage.UI.Controls;
using Sage.UI.AppShell.Controls;
using Sage.Messaging;
using Sage.AppShell.Messages;
using Sage.Diagnostics;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Holds at most one task bar and one catalog at a time; every control and menu it creates
	/// lives in the host window it is given.
	/// </summary>
	public class TaskBarManager
	{
		#region Members

		/// <summary>
		/// Generated once per instance and passed to every menu element this class creates.
		/// </summary>
		private readonly string _id = Guid.NewGuid().ToString();
		private ITaskBar _taskbar;
		private Catalog _catalog;
		private readonly IShellHost _hostWindow;
		/// <summary>
		/// Starts at NONE, so the first assignment of XP or OUTLOOK counts as a change and builds
		/// the task bar and the Tasks menu.
		/// </summary>
		private TaskBarStyle _style = TaskBarStyle.NONE;
		private bool _showCatalog;
		/// <summary>
		/// Keeps a reference to each message target made by RegisterMessageHandler.
		/// </summary>
		private readonly ArrayList _registeredMessageTargets = new ArrayList();
		
		private const int DOCKING_WINDOW_BORDER_SIZE = 3;
		
		private const string TASKS_MENU = "TASKS_MENU";
		private string _catalogName = Strings.Catalog;
		private const string CATALOG_MENU_ID = "SHELL_CATALOG_MENU_ID";
		
		private const string ON_BEFORE_EXPAND_SHELL_CATALOG_MENU = "ON_BEFORE_EXPAND_SHELL_CATALOG_MENU";
		private const string ON_BEFORE_EXPAND_SHELL_CATALOG_FOLDER_MENU = "ON_BEFORE_EXPAND_SHELL_CATALOG_FOLDER_MENU";
		private const string ON_SHELL_CATALOG_TASK_MENU_SELECT = "ON_SHELL_CATALOG_TASK_MENU_SELECT";
		/// <summary>
		/// -1 means not yet recorded; BeforeExpandTaskListHandler stores the Tasks menu's item
		/// count on its first popup and trims back to that count on later popups.
		/// </summary>
		private int _taskStaticMenuItemCount = -1;

		#region View Menu Items

		private const string VIEW_TASKBAR_MENU_ITEM = "MY_TASKS_MENU";
		private const string View_CATALOG_MENU_ITEM = "VIEW_CATALOG_MENU";

		#endregion

		#region Task Menu Items

		private const string SET_STARTUP_TASK_MENU_ITEM = "SET_STARTUP_TASK_MENU";

		#endregion

		#endregion

		#region Ctors

		/// <summary>
		/// The host is required and fixed for the instance's lifetime; the icons are registered
		/// here so that IndexOfIcon lookups during later menu and dock setup find them.
		/// </summary>
		public TaskBarManager(IShellHost hostWindow)
		{
			Sage.Diagnostics.ArgumentValidator.ValidateNonNullReference(hostWindow, "hostWindow", GetType().Name);
			_hostWindow = hostWindow;
			AddIconsToShell();
		}

		#endregion

		/// <summary>
		/// The setter creates, swaps or removes the task bar control and its menus to match the new
		/// style.
		/// </summary>
		public TaskBarStyle Style
		{
			get
			{
				return _style;
			}
			set
			{
				// Only a real change swaps controls; the View and Tasks menus below are refreshed
				// on every assignment, even one that repeats the current style.
				if (_style != value)
				{
					_style = value;
					switch (_style)
					{
                        case TaskBarStyle.XP:
							// Switching between XP and OUTLOOK goes through InitializeTaskBar,
							// which moves the old bar's contents and default tasks into the new
							// control.
							InitializeTaskBar(new XPTaskControl());
							break;
						case TaskBarStyle.OUTLOOK:
							InitializeTaskBar(new OutlookTaskBar());
							break;
						default:
							// NONE takes the docked control off the window and removes the whole
							// Tasks menu.
							RemoveTaskBar();
							RemoveTaskMenu();
							break;
					}
				}
				UpdateViewMenu();
				UpdateTaskMenu();
			}
		}

		/// <summary>
		/// Read only by InitializeCatalog and OnNoPersistedDockStateFound, so it must be set before
		/// InitializeCatalog runs to have any effect.
		/// </summary>
		public bool ShowCatalog
		{
			get { return _showCatalog; }
			set { _showCatalog = value; }
		}

		/// <summary>
		/// Copied into the catalog's display name, dock label and menu texts when InitializeCatalog
		/// runs; changing it afterward does not rename any of them.
		/// </summary>
		public string CatalogName
		{
			get { return _catalogName; }
			set { _catalogName = value; }
		}

		/// <summary>
		/// Null until InitializeCatalog has created the catalog.
		/// </summary>
		public ICatalog Catalog
		{
			get { return _catalog; }
		}

		/// <summary>
		/// Null while the style is NONE.
		/// </summary>
		public ITaskBar TaskBar
		{
			get { return _taskbar; }
		}


		/// <summary>
		/// The task bar, command and catalog icons are registered with the host's image manager
		/// under names that are later looked up through IndexOfIcon; the image lists keep their
		/// own copies, so each icon is disposed once added.
		/// </summary>
		private void AddIconsToShell()
		{
			Icon icon = new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("Sage.UI.AppShell.Res.Mytasks.ico"));
			if (icon != null)
			{
				_hostWindow.ImageManager.AddIconToImageList("TaskBar", icon.Handle);
				icon.Dispose();
			}
			icon = new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("Sage.UI.AppShell.Res.AddTask.ico"));
			if (icon != null)
			{
				_hostWindow.ImageManager.AddIconToImageList("AddTask", icon.Handle);
				icon.Dispose();
			}
			icon = new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("Sage.UI.AppShell.Res.OrgTasks.ico"));
			if (icon != null)
			{
				_hostWindow.ImageManager.AddIconToImageList("OrganizeTasks", icon.Handle);
				icon.Dispose();
			}
			icon = new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("Sage.UI.AppShell.Res.StartupTask.ico"));
			if (icon != null)
			{
				_hostWindow.ImageManager.AddIconToImageList("StartupTask", icon.Handle);
				icon.Dispose();
			}
			icon = new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("Sage.UI.AppShell.Res.Tasks.ico"));
			if (icon != null)
			{
				_hostWindow.ImageManager.AddIconToImageList("Catalog", icon.Handle);
				icon.Dispose();
			}
		}

		private void RemoveTaskBar()
		{
			if (_taskbar != null)
			{
				// Docking is disabled inside a BeginInit/EndInit pair before the control leaves
				// the window. Clearing the field sends a later style change through the first-bar
				// path of InitializeTaskBar, which rebuilds the Tasks menu.
				_hostWindow.DockingManager.BeginInit();
				_hostWindow.DockingManager.SetEnableDocking((Control)_taskbar, false);
				_hostWindow.DockingManager.EndInit();
				_hostWindow.WindowControls.Remove((Control)_taskbar);
				_taskbar = null;
			}
		}

		private void RemoveTaskMenu()
		{
			IMainMenu mainMenu = _hostWindow.MainMenu;
			if (mainMenu != null)
			{
				// Removes the Tasks menu by its ID, together with its fixed items and any task
				// groups that were appended on popup.
				mainMenu.Remove(TASKS_MENU);
			}
		}

		private void AddTaskMenu()
		{
			IMainMenu mainMenu = _hostWindow.MainMenu;
			if (mainMenu != null)
			{
				// The menu title comes from the application's "TaskBarName" property, prefixed
				// with & so its first letter becomes the access key; for example, "My Tasks" gives
				// "&My Tasks".
				string taskbarDefaultName = (string) _hostWindow.ApplicationInfo.GetPropertyValue("TaskBarName");
				IParentMenuItem taskMenu = mainMenu.CreateParentMenuItem(string.Format("&{0}", taskbarDefaultName), _id, TASKS_MENU);
				// Opening this menu raises the message that BeforeExpandTaskListHandler handles,
				// and that handler appends the task groups after the fixed items built below.
				taskMenu.PopupMessageId = "BEFORE_EXPAND_MY_TASKS_MENU";
				
				int viewMenuIndex = mainMenu.IndexOf("VIEW_MENU");
				// Placed directly after the View menu.
				mainMenu.insertAt(taskMenu, viewMenuIndex + 1);
				IMenuItem addTaskItem = mainMenu.CreateMenuItem(string.Format(Strings.AddToItemFormat, taskbarDefaultName), "ADD_TO_TASKS", _id, "ADD_TO_TASKS_MENU");
				addTaskItem.ImageIndex = _hostWindow.ImageManager.IndexOfIcon("AddTask");
				taskMenu.Append(addTaskItem);
				
				IMenuItem organizeTasksItem = mainMenu.CreateMenuItem(string.Format(Strings.OrganizeItemFormat, taskbarDefaultName), "ORGANIZE_TASKS", _id, "ORGANIZE_TASKS_MENU");
				organizeTasksItem.ImageIndex = _hostWindow.ImageManager.IndexOfIcon("OrganizeTasks");
				taskMenu.Append(organizeTasksItem);

				IMenuItem setStartupTaskItem = mainMenu.CreateMenuItem(Strings.StartupItemTask, "SET_STARTUP_TASK", _id, "SET_STARTUP_TASK_MENU"); 
				setStartupTaskItem.ImageIndex = _hostWindow.ImageManager.IndexOfIcon("StartupTask");
				taskMenu.Append(setStartupTaskItem);

				// The separator closes the fixed part of the menu. For a menu built only here, the
				// first popup records a count of 4: three items plus this separator.
				IMenuElement sep = mainMenu.CreateSeparator(_id);
				taskMenu.Append(sep);
				
				// Handlers are registered only when a main menu exists, because this call sits
				// inside the null check.
				InitializeMessageHandlers();
			}	
		}
		private void AddCatalogMenus()
		{
			// For example, a catalog name of "Catalog" becomes "&Catalog" for both the top-level
			// menu and the View entry.
			string catalogMenuName = string.Format("&{0}", _catalogName);
			IMainMenu mainMenu = _hostWindow.MainMenu;
			if(mainMenu != null)
			{
               	IParentMenuItem catalogMainMenuItem = mainMenu.CreateParentMenuItem(catalogMenuName, _id, CATALOG_MENU_ID);
				catalogMainMenuItem.PopupMessageId = ON_BEFORE_EXPAND_SHELL_CATALOG_MENU;
				int taskIndex = mainMenu.IndexOf(TASKS_MENU);
				// Inserting at the Tasks menu's index puts the catalog just before it: with Tasks
				// at index 3, the catalog takes index 3 and Tasks moves to 4.
				mainMenu.insertAt(catalogMainMenuItem,taskIndex);
				// These three catalog messages are registered here rather than in
				// InitializeMessageHandlers, so they exist only once a catalog has been created.
				RegisterMessageHandler(ON_BEFORE_EXPAND_SHELL_CATALOG_MENU, new MessageHandler(this.OnBeforeExpandCatalogMenu));
				RegisterMessageHandler(ON_BEFORE_EXPAND_SHELL_CATALOG_FOLDER_MENU, new MessageHandler(this.OnBeforeExpandCatalogFolderMenu));
				RegisterMessageHandler(ON_SHELL_CATALOG_TASK_MENU_SELECT, new MessageHandler(this.OnCatalogTaskMenuSelect));
			}
			// The catalog's View entry is shown, named like the catalog menu and checked.
			IMenuItem viewCatalogItem = (IMenuItem)MainMenu.GetMenuItem(View_CATALOG_MENU_ITEM);
			viewCatalogItem.Visible = true;
			viewCatalogItem.Text = catalogMenuName;
			viewCatalogItem.Checked = true;
		}
		private void UpdateViewMenu()
		{
			IMainMenu mainMenu = _hostWindow.MainMenu;
			if (mainMenu != null)
			{
				IMenuItem viewFavoritesItem = (IMenuItem)mainMenu.GetMenuItem(VIEW_TASKBAR_MENU_ITEM);
                // With no task bar style, the View entry for the task bar is hidden. Otherwise it
                // is shown, labelled with the application's task bar name and checked.
                if (_style == TaskBarStyle.NONE)
				{
					viewFavoritesItem.Visible = false;
				}
				else
				{
					viewFavoritesItem.Visible = true;
					viewFavoritesItem.Text = string.Format("&{0}", (string) _hostWindow.ApplicationInfo.GetPropertyValue("TaskBarName"));
					viewFavoritesItem.Checked = true;
				}
				
			}
		}

		private void UpdateTaskMenu()
		{
			IMainMenu mainMenu = _hostWindow.MainMenu;
            // The startup-task item is hidden when the application's "AllowStartupTaskSelecting"
            // property is false, and that property must hold a bool because it is unboxed
            // directly. Under NONE the Tasks menu does not exist, so no lookup is made.
            if (Style != TaskBarStyle.NONE && mainMenu != null && !(bool)_hostWindow.ApplicationInfo.GetPropertyValue("AllowStartupTaskSelecting"))
            {
                IMenuItem setStartupTaskItem =  (IMenuItem)mainMenu.GetMenuItem(SET_STARTUP_TASK_MENU_ITEM);
                setStartupTaskItem.Visible = false;
            }
        }
		private void InitializeMessageHandlers()
		{
			// Besides the Tasks menu's own messages, this also hooks the View toggles and popup,
			// catalog load and reload, and the missing-dock-state notice. All of them therefore
			// depend on a task bar having been created at least once.
			RegisterMessageHandler("ADD_TO_TASKS",	new MessageHandler(AddTaskMessageHandler));
			RegisterMessageHandler("ORGANIZE_TASKS", new MessageHandler(OrganizeTasksMessageHandler));
			RegisterMessageHandler("BEFORE_EXPAND_MY_TASKS_MENU", new MessageHandler(BeforeExpandTaskListHandler));
			RegisterMessageHandler("MY_TASK_ITEM_MENU", new MessageHandler(TaskMenuSelectedHandler));
			RegisterMessageHandler("SET_STARTUP_TASK", new MessageHandler(StartupTaskMenuSelectedHandler));
			RegisterMessageHandler("TOGGLE_FAVORITES_MENU", new MessageHandler(ToggleFavoritesHandler));
			RegisterMessageHandler("TOGGLE_CATALOG_MENU", new MessageHandler(ToggleCatalogHandler));
			RegisterMessageHandler(tsAppShellMessages.RELOAD_CATALOG,	new MessageHandler(ResetCatalogHandler));
			RegisterMessageHandler(tsAppShellMessages.LOAD_CATALOG,	new MessageHandler(LoadCatalogHandler));
			RegisterMessageHandler(tsAppShellMessages.NO_PERSISTED_SHELL_DOCK_STATE_FOUND, new MessageHandler(OnNoPersistedDockStateFound));			
			RegisterMessageHandler("VIEW_MENU_POPUP", new MessageHandler(BeforeExpandViewMenu));
            

		}

		private void RegisterMessageHandler(string messageID, MessageHandler handler)
		{
			// Each message ID gets its own delegator that wraps the handler, and the delegator is
			// added as a running target of the host's local message board under its target message
			// ID.
			MessageTargetDelegator messageTarget = new MessageTargetDelegator(messageID);
			messageTarget.MessageRecieved += handler;
			_hostWindow.LocalMessageBoard.TargetCache.AddRunningTarget(messageTarget.TargetMessageID, messageTarget);
			_registeredMessageTargets.Add(messageTarget);
		}

		/// <summary>
		/// Signature used with Control.Invoke to run the toggle and load methods on the host
		/// window's thread.
		/// </summary>
		private delegate void InvokeMethodHandler();

		private void InitializeTaskBar(ITaskBar newTaskbar)
		{
			string taskbarContents = null;
			string defaultTasks = null;
			
			
			// For a first bar, the Tasks menu and its handlers are created. For a replacement, the
			// old bar's XML contents and default tasks are saved before the old bar is removed.
			if (_taskbar == null)
			{
				AddTaskMenu();
			}
			else
			{
				taskbarContents = _taskbar.ToXml();
				defaultTasks = _taskbar.DefaultTasks;
				RemoveTaskBar();
			}
			_taskbar = newTaskbar;
			// The new control is initialized with the host before it is added to the window and
			// docked.
			_taskbar.Initialize(_hostWindow);

			((Form)_hostWindow).SuspendLayout();
			// Layout is suspended while the control is added and configured, and the docking
			// changes are batched between BeginInit and EndInit.
			_hostWindow.WindowControls.Add((Control) _taskbar);
			_hostWindow.DockingManager.BeginInit();
			_hostWindow.DockingManager.SetEnableDocking((Control) _taskbar, true);
			// Docked on the left at a size of 175, labelled with TaskBarName, then hidden; it is
			// shown through the View toggle or by OnNoPersistedDockStateFound.
			_hostWindow.DockingManager.DockControl((Control) _taskbar, (Control) _hostWindow, DockingStyle.Left, 175);
            _hostWindow.DockingManager.SetDockLabel((Control) _taskbar,
                                                    (string) _hostWindow.ApplicationInfo.GetPropertyValue("TaskBarName"));
			_hostWindow.DockingManager.SetDockIcon((Control) _taskbar, _hostWindow.ImageManager.IndexOfIcon("TaskBar"));
			_hostWindow.DockingManager.SetDockVisibility((Control) _taskbar, false);

			_hostWindow.DockingManager.EndInit();
			((Form)_hostWindow).ResumeLayout();
			// Saved contents are restored only when a bar is being replaced, after the new control
			// is initialized and docked. A first bar starts with whatever Initialize gave it.
			if (taskbarContents != null)
			{
				_taskbar.LoadFromXml(taskbarContents);
			}
			
			if (defaultTasks != null)
			{
				_taskbar.DefaultTasks = defaultTasks;
			}
		}
		
		public void InitializeCatalog()
		{
			// The catalog is created once, and only when ShowCatalog has been set beforehand and
			// a task bar style has made the Tasks menu and its handlers, which the catalog needs.
			// Later calls, or calls made while ShowCatalog is false or the style is NONE, do nothing.
			if (_showCatalog && _taskbar != null && _catalog == null)
			{
				_catalog = new Catalog();
				_catalog.DisplayName = _catalogName;
				
				// Uses the host's small application image list.
				_catalog.ImageList = _hostWindow.SmallAppImages;

				((Form)_hostWindow).SuspendLayout();
				// Docked the same way as the task bar, on the left at 175 and hidden at first;
				// AddCatalogMenus then adds its menu and View entry.
				_hostWindow.WindowControls.Add(_catalog);
				_hostWindow.DockingManager.BeginInit();
				_hostWindow.DockingManager.SetEnableDocking(_catalog, true);
				_hostWindow.DockingManager.DockControl(_catalog, (Control) _hostWindow, DockingStyle.Left, 175);
				_hostWindow.DockingManager.SetDockLabel(_catalog, _catalogName);
				_hostWindow.DockingManager.SetDockIcon(_catalog, _hostWindow.ImageManager.IndexOfIcon("Catalog"));
				_hostWindow.DockingManager.SetDockVisibility(_catalog, false);

				_hostWindow.DockingManager.EndInit();
				((Form)_hostWindow).ResumeLayout();
				AddCatalogMenus();  
			}
		}

		private void LoadCatalog()
		{
			if (_catalog != null)
			{
				// The catalog's content is filled in only here, on LOAD_CATALOG. Before
				// InitializeCatalog has created a catalog, the message does nothing.
				_catalog.Initialize(_hostWindow);
			}
		}

		private void ToggleTaskBar()
		{
			// Flips the panel's actual dock visibility and sets the View check mark to the new
			// state.
			bool newDockVisibility = !_hostWindow.DockingManager.GetDockVisibility((Control) _taskbar);
            
			_hostWindow.DockingManager.SetDockVisibility((Control) _taskbar, newDockVisibility);
			((IMenuItem)MainMenu.GetMenuItem(VIEW_TASKBAR_MENU_ITEM)).Checked = newDockVisibility;
        }

        private void ToggleCatalog()
        {
			// Same flip as ToggleTaskBar, applied to the catalog panel and its View entry.
			bool newDockVisibility = !_hostWindow.DockingManager.GetDockVisibility(_catalog);

			_hostWindow.DockingManager.SetDockVisibility(_catalog, newDockVisibility);
			((IMenuItem)MainMenu.GetMenuItem(View_CATALOG_MENU_ITEM)).Checked = newDockVisibility;
        }

		private void ToggleFavoritesHandler(string message, object attachment)
		{
			// Control.Invoke runs ToggleTaskBar synchronously on the thread that owns the host
			// window, whichever thread delivered the message. Any exception, including one from
			// the toggle, is logged rather than passed back to the sender.
			try
			{
				((Control)_hostWindow).Invoke(new InvokeMethodHandler(ToggleTaskBar));
			}
			catch (Exception e)
			{
				string msg = string.Format(Strings.ErrorOccuredTogglingVisibleStateOfTaskbarFormat, e.Message);
				LogError(msg);
			}
		}

		private void ToggleCatalogHandler(string message, object attachment)
		{
			// Runs ToggleCatalog on the host window's thread; failures are logged.
			try
			{
				((Control)_hostWindow).Invoke(new InvokeMethodHandler(this.ToggleCatalog));
			}
			catch (Exception e)
			{
				string msg = string.Format(Strings.ErrorOccuredTogglingVisibleStateOfCatalogFormat, e.Message);
				LogError(msg);
			}
		}

		private void LoadCatalogHandler(string message, object attchment)
		{
			// Runs LoadCatalog on the host window's thread; failures are logged.
			try
			{
				((Control)_hostWindow).Invoke(new InvokeMethodHandler(LoadCatalog));
			}
			catch (Exception e)
			{
				string msg = string.Format(Strings.ErrorOccuredWhileLoadingCatalogFormat, e.Message);
				LogError(msg);
			}
		}
		private void ResetCatalogHandler(string message, object attachment)
		{
			try
			{
                // If there is no catalog, the reload message is ignored.
                if (_catalog != null)
				{
					_catalog.Reset();
				}
			}
			catch (Exception e)
			{
				string msg = string.Format(Strings.ErrorOccuredWhileResettingCatalogFormat, e.Message);
				LogError(msg);
			}
		}

		private void OnNoPersistedDockStateFound(string message, object attachment)
		{
			try
			{
				// Both panels are docked hidden, so when no saved dock layout exists, toggling
				// them here shows them and checks their View entries.
				if (_taskbar != null)
				{
					ToggleTaskBar();
				}
				if (ShowCatalog)
				{
					ToggleCatalog();
				}
			}
			catch (Exception e)
			{
				string msg = string.Format(Strings.ErrorOccuredInitializingDockedWindowsStateFormat, e.Message);
				LogError(msg);
			}
		}
		private void BeforeExpandViewMenu(string message, object attachment)
		{
			try
			{
				// The check marks are read back from the docking manager at popup time, so they
				// match each panel's real visibility however that visibility was changed.
				bool taskBarVisible = _hostWindow.DockingManager.GetDockVisibility((Control) _taskbar);
				((IMenuItem)MainMenu.GetMenuItem(VIEW_TASKBAR_MENU_ITEM)).Checked = taskBarVisible;

				bool catalogCheck = _hostWindow.DockingManager.GetDockVisibility(_catalog);
				((IMenuItem) MainMenu.GetMenuItem(View_CATALOG_MENU_ITEM)).Checked = catalogCheck;
			}
			catch (Exception e)
			{
				string msg = string.Format(Strings.ErrorOccuredUpdatingViewMenuFormat, e.Message);
				LogError(msg);
			}
		}
		private void StartupTaskMenuSelectedHandler(string message, object attachment)
		{
			try
			{
				// Modal dialog owned by the host window and given the current task bar.
				SelectStartupTaskForm frm = new SelectStartupTaskForm(_taskbar, _hostWindow);
				frm.ShowDialog(_hostWindow);
			} 
			catch (Exception e)
			{
				string msg = string.Format(Strings.ErrorSettingStartupTaskFormat, e.Message);
				LogError(msg);
			}
		}
		private void TaskMenuSelectedHandler(string message, object attachment)
		{
			try
			{
				// The attachment is the clicked item, and its ID is the task ID that
				// BeforeExpandTaskListHandler assigned to it.
				if (attachment is IMenuItem)
				{
					ITask task = _taskbar.GetTask(((IMenuItem) attachment).ID);

					if (task != null)
					{
						// Enabled and visible tasks run. The check is repeated after Execute, so a
						// task that cannot run, including one that became disabled while
						// executing, opens TaskDisabledDlg with its reasons. The task is removed
						// only if the user confirms with OK and chooses removal.
						if (TaskCanExecute(task))
						{
							task.Execute();
						}

						if (!TaskCanExecute(task) )
						{
							TaskDisabledDlg dlg = new TaskDisabledDlg(_hostWindow, task.DisabledReasons);
							if ((dlg.ShowDialog(_hostWindow) == DialogResult.OK) && dlg.RemoveTask)
							{
								_taskbar.RemoveTask(task.ID);
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				string msg = string.Format(Strings.ErrorExecutingTaskFromTasksMenuFormat, e.Message);
				LogError(msg);
			}
		}
		private void OrganizeTasksMessageHandler(string message, object attachment)
		{
			try
			{
				OrganazeTasksForm frm = new OrganazeTasksForm(_taskbar, _hostWindow);
				frm.ShowDialog(_hostWindow);
			} 
			catch (Exception e)
			{
				string msg = string.Format(Strings.ErrorOccuredInOrganizeTasksFormat, e.Message);
				LogError(msg);
			}
		}
		private void AddTaskMessageHandler(string message, object attachment)
		{
			try
			{
				// Unlike the organize and startup dialogs, this one is given only the host, not
				// the task bar.
				AddTaskForm frm = new AddTaskForm(_hostWindow);
				frm.ShowDialog(_hostWindow);
			} 
			catch (Exception e)
			{
				string msg = string.Format(Strings.ErrorOccuredInAddTaskFormat, e.Message);
				LogError(msg);
			}
		}
		private void OnBeforeExpandCatalogMenu(string message, object attachment)
		{
			try
			{
				if (attachment is IParentMenuItem)
				{
					IParentMenuItem catalogMenu = (IParentMenuItem) attachment;
					// The menu is cleared and rebuilt on every popup so it reflects the current
					// catalog nodes without duplicates. Only top-level nodes are added here; each
					// folder fills itself on its own popup.
					catalogMenu.Clear();
					foreach (ICatalogNode catalogNode in _catalog.CatalogNodes)
					{
                        // The onBeforePopup message target expects the menu items text to be escaped
                        string itemName = catalogNode.Text.Replace("&", "&&");
                        // If the node is a folder create a drop-down menu.
                        // Otherwise create a simple menu item.
                        if (catalogNode is ICatalogFolder)
                        {
                            IParentMenuItem menuItem = MenuElementFactory.CreateParentMenuItem(itemName, _id);
                            menuItem.PopupMessageId = ON_BEFORE_EXPAND_SHELL_CATALOG_FOLDER_MENU;
                            menuItem.ImageIndex = catalogNode.IconIndex;
                            // The node is stored on the item so that
                            // OnBeforeExpandCatalogFolderMenu can reach the folder's sub-nodes.
                            menuItem.Attachment = catalogNode;
                            catalogMenu.Append(menuItem);
                        }
                        else if (catalogNode is ICatalogTask)
                        {
	                    	// Task nodes become plain items; nodes that are neither folders nor
	                    	// tasks get no item.
	                    	IMenuItem menuItem = MenuElementFactory.CreateMenuItem(itemName, ON_SHELL_CATALOG_TASK_MENU_SELECT, _id);
                            menuItem.ImageIndex = catalogNode.IconIndex;
                            menuItem.Enabled = catalogNode.Enabled;
                            // OnCatalogTaskMenuSelect reads the task node back from this
                            // attachment.
                            menuItem.Attachment = catalogNode;
                            catalogMenu.Append(menuItem);
                        }

					}
				}
			} 
			catch (Exception e)
			{
				string msg = string.Format(Strings.ErrorOccuredUpdatingTasksMenuFormat, e.Message);
				LogError(msg);
			}
		}

        private void OnBeforeExpandCatalogFolderMenu(string message, object attachment)
        {
            try
            {
                if (attachment is IParentMenuItem)
                {
                    IParentMenuItem folderMenu = (IParentMenuItem)attachment;
                    folderMenu.Clear();

                    // The folder comes from the Attachment set when this item was created.
                    // Subfolders reuse the same popup message, so a tree of any depth is filled
                    // one level per popup.
                    ICatalogFolder folder     = (ICatalogFolder) folderMenu.Attachment;
                    foreach (ICatalogNode catalogNode in folder.SubNodes)
                    {
                        // The onBeforePopup message target expects the menu items text to be escaped
                        string itemName = catalogNode.Text.Replace("&", "&&");
                        // If the node is a folder create a drop-down menu. Otherwise create a simple menu item.
                        if (catalogNode is ICatalogFolder)
                        {
                            IParentMenuItem subFolderMenu =
                                MenuElementFactory.CreateParentMenuItem(itemName, _id);
						    subFolderMenu.PopupMessageId = ON_BEFORE_EXPAND_SHELL_CATALOG_FOLDER_MENU;
						    subFolderMenu.ImageIndex = catalogNode.IconIndex;
						    subFolderMenu.Attachment = catalogNode;
                            folderMenu.Append(subFolderMenu);
                        }
                        else if (catalogNode is ICatalogTask)
                        {
							IMenuItem menuItem = MenuElementFactory.CreateMenuItem(itemName, ON_SHELL_CATALOG_TASK_MENU_SELECT, _id);
                            menuItem.ImageIndex = catalogNode.IconIndex;
                            menuItem.Enabled = catalogNode.Enabled;
                            menuItem.Attachment = catalogNode;
                            folderMenu.Append(menuItem);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string msg = string.Format(Strings.ErrorOccuredUpdatingTasksMenuFormat, e.Message);
                LogError(msg);
            }

        }
        private void OnCatalogTaskMenuSelect(string message, object attachment)
        {
            try
            {
                if (attachment is IMenuItem)
                {
                    // Execute the Catalog's task.
                    IMenuItem menuItem = (IMenuItem)attachment;
                    // The attachment was set to an ICatalogTask when the expand handlers built
                    // this item.
                    ICatalogTask task = (ICatalogTask)menuItem.Attachment;
                    task.Task.Execute();
                }
            }
            catch (Exception e)
            {
                string msg = string.Format(Strings.ErrorOccuredUpdatingTasksMenuFormat, e.Message);
                LogError(msg);
            }
        }
        private void BeforeExpandTaskListHandler(string message, object attachment)
		{
			try
			{
				if (attachment is IParentMenuItem)
				{
					IParentMenuItem taskListMenu = (IParentMenuItem) attachment;
					// remove all the unnecessary menu items
					if (_taskStaticMenuItemCount == -1)
					{
						// Recording the count on the first popup marks which items are fixed;
						// later popups strip everything after them before appending the groups
						// again. For example, with 4 fixed items and two groups appended, the
						// count is 6, and the next popup removes two items.
						_taskStaticMenuItemCount = taskListMenu.Count;
					}
					while (taskListMenu.Count > _taskStaticMenuItemCount)
					{
						taskListMenu.RemoveAt(taskListMenu.Count - 1);
					}
					

					// grpIndx counts every group, empty or not, so IDs follow position. For
					// example, groups A (two tasks) and B (empty) become submenu GROUP_TASK_MENU_0
					// holding two items and plain item GROUP_TASK_MENU_1.
					int grpIndx = 0;
					foreach(ITaskGroup group in _taskbar.TaskGroups)
					{
						// & is doubled so that a name like "R&D" shows a literal ampersand instead
						// of an access key.
						string grpName = group.Name.Replace("&", "&&");
						if (group.Items.Count > 0)
						{
							string grpMenuID = string.Format("GROUP_TASK_MENU_{0}", grpIndx);
							IParentMenuItem groupMenu = MenuElementFactory.CreateParentMenuItem(grpName, _id, grpMenuID);
							groupMenu.ImageIndex = _hostWindow.ImageManager.IndexOfIcon("Folder");												
							taskListMenu.Append(groupMenu);
							foreach (ITaskItem task in group.Items)
							{
								string name = task.Name.Replace("&", "&&");
								// Every task item sends MY_TASK_ITEM_MENU and uses the task's ID
								// as its own ID, which TaskMenuSelectedHandler passes to GetTask.
								IMenuItem menuItem = MenuElementFactory.CreateMenuItem(name, "MY_TASK_ITEM_MENU", _id, task.ID);
                                menuItem.ImageIndex = task.IconIndex;																
                                groupMenu.Append(menuItem);
							}
						}
						else
						{
							string grpMenuID = string.Format("GROUP_TASK_MENU_{0}", grpIndx);
							// An empty group becomes a plain item whose message ID is the same as
							// its menu ID.
							IMenuItem groupMenu = MenuElementFactory.CreateMenuItem(grpName, grpMenuID, _id, grpMenuID);
							groupMenu.ImageIndex = _hostWindow.ImageManager.IndexOfIcon("Folder");																			
							taskListMenu.Append(groupMenu);		
						}
						grpIndx++;
					}
				}
			} 
			catch (Exception e)
			{
				string msg = string.Format(Strings.ErrorOccuredUpdatingTasksMenuFormat, e.Message);
				LogError(msg);
			}
		}

		/// <summary>
		/// The main menu itself serves as the factory for menu elements.
		/// </summary>
		private IMenuElementFactory MenuElementFactory
		{
			get
			{
				return MainMenu;
			}
		}

		private IMainMenu MainMenu
		{
			get 
			{
				return _hostWindow.MainMenu;
			}
		}

		private bool TaskCanExecute(ITask task)
		{
			// A task must be both enabled and visible to run from the Tasks menu.
			return task.Enabled && task.Visible;
		}

		private void LogError(string errorMessage)
		{
			// Each message handler here catches its own exceptions and logs them through this
			// method, with the class name as the source, so failures do not propagate out of the
			// handlers.
			EventLogger.WriteMessage(GetType().Name, errorMessage, MessageType.Error);
		}

	}
}
