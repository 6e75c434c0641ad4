/*
 * Builds the main window and every shell service in the constructor, in a fixed order: the image
 * lists and built-in icons, the optional theme, the menu bar, the Standard toolbar and docking
 * manager, the File and View menus, the exit handler, then the task pane from the settings. The
 * data store, theme manager and message board are published to other processes last. OnLoad
 * restores which panes are shown and runs the startup tasks. OnClosed writes the task pane layout,
 * its state and pane visibility back under the user configuration path.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Sage.AppShell.Messages;
using Sage.Diagnostics;
using Sage.Messaging;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The shell's main window: the one place where the program is put together.
	/// </summary>
	public class ShellForm : Form, IShellHost
	{
		#region Constants
		/// <summary>
		/// Owner ID on every menu and toolbar element the shell creates itself, and the source name
		/// of its event log entries.
		/// </summary>
		private const string OWNER_ID = "AppShell";
		/// <summary>
		/// A key handed to the task pane's LoadState and SaveState, not a path built here.
		/// </summary>
		private const string TASKBAR_STATE_KEY = "TaskBarState.xml";
		#endregion

		#region Private Members
		/// <summary>
		/// Null when the ShellID setting is absent.
		/// </summary>
		private readonly string _id = ConfigurationManager.AppSettings["ShellID"];
		private readonly ThemeManager _themeManager = new ThemeManager();
		/// <summary>
		/// Stays null when GetTheme throws, and the Theme property then returns null.
		/// </summary>
		private readonly ITheme _theme;
		private readonly GlobalDataStore _globalDataStore = new GlobalDataStore();
		private readonly MessageBoard _localMessageBoard = new MessageBoard();
		private readonly ApplicationInfo _applicationInfo = new ApplicationInfo();
		private readonly ImageList _smallAppImages = new ImageList();
		private readonly ImageList _largeAppImages = new ImageList();
		private readonly ImageManager _imageManager;
		private readonly ShellStatusBar _statusBar = new ShellStatusBar();
		private readonly BarManager _barManager;
		private readonly DockingManager _dockingManager;
		private readonly ShellMenu _mainMenu;
		private readonly ShellToolBar _toolBar;
		/// <summary>
		/// TaskBar and Catalog forward to this manager, and either may be null, so every use below
		/// checks first.
		/// </summary>
		private readonly TaskBarManager _taskBarManager;
		#endregion

		#region Constructor
		public ShellForm()
		{
			Text = ConfigurationManager.AppSettings["ApplicationName"];
			Size = new Size(800, 600);
			Controls.Add(_statusBar);

			// Sizes are set before any icon goes in, so each icon is stored at 16x16 in one list
			// and 32x32 in the other.
			_smallAppImages.ColorDepth = ColorDepth.Depth32Bit;
			_smallAppImages.ImageSize = new Size(16, 16);
			_largeAppImages.ColorDepth = ColorDepth.Depth32Bit;
			_largeAppImages.ImageSize = new Size(32, 32);
			_imageManager = new ImageManager(_smallAppImages, _largeAppImages);
			// AddIconToImageList skips a name already present, so each built-in icon gets the same
			// index in both lists.
			foreach (string name in new string[] { "Folder", "ClosedFolder", "Unavailable", "Explorer" })
			{
				// Each of the four names must exist as an embedded resource, because the icon is
				// built straight from the returned stream.
				Icon icon = new Icon(GetType().Assembly.GetManifestResourceStream("Sage.UI.AppShell.Res." + name + ".ico"));
				_imageManager.AddIconToImageList(name, icon.Handle);
			}

			// With no theme of that name the shell goes on with the defaults; ThemeManager has
			// logged a name it could not load, but not a name left out.
			try
			{
				_theme = _themeManager.GetTheme(ConfigurationManager.AppSettings["ThemeName"]);
			}
			catch (InvalidOperationException)
			{
			}
			catch (ArgumentException e)
			{
				// Construction goes on with _theme left null.
				EventLogger.WriteMessage(OWNER_ID, e.Message, MessageType.Error);
			}

			_barManager = new BarManager(this);
			Bar menuBar = new Bar(_barManager, "MainMenu");
			// The menu bar is flagged as the main menu, visible and spanning its whole row, and is
			// added to the bars before ShellMenu wraps it.
			menuBar.BarStyle = BarStyle.IsMainMenu | BarStyle.Visible | BarStyle.UseWholeRow;
			_barManager.Bars.Add(menuBar);
			_mainMenu = new ShellMenu(menuBar, this);
			// Created empty here; CreateToolBar fills it only when a task pane exists.
			_toolBar = new ShellToolBar("Standard", "STANDARD_TOOLBAR", OWNER_ID, _barManager, this);
			_dockingManager = new DockingManager(this);
			// Docked panes take their icons from the small list.
			_dockingManager.ImageList = _smallAppImages;
			CreateMenus();
			// File > Exit sends EXIT_SHELL on the local board, and this handler closes the form,
			// which runs OnClosed.
			RegisterMessageHandler("EXIT_SHELL", delegate { Close(); });
			_localMessageBoard.TargetCache.AddRunningTarget(Sage.Desktop.ProviderKeyResolver.MessageId, new Sage.Desktop.ProviderKeyResolver());

			// The task pane, its Tasks menu and their handlers.
			_taskBarManager = new TaskBarManager(this);
			// A missing ShowCatalog becomes false. Enum.Parse is case-sensitive and throws on a
			// missing or unknown TaskBarStyle, so "XP" works where "Xp" fails.
			_taskBarManager.CatalogName = (string)_applicationInfo.GetPropertyValue("CatalogName");
			_taskBarManager.ShowCatalog = Convert.ToBoolean(ConfigurationManager.AppSettings["ShowCatalog"]);
			_taskBarManager.Style = (TaskBarStyle)Enum.Parse(typeof(TaskBarStyle), ConfigurationManager.AppSettings["TaskBarStyle"]);
			_taskBarManager.InitializeCatalog();
			// Both run after the task pane manager exists, and each returns early when TaskBar is
			// null.
			CreateToolBar();
			LoadTaskBar();
			// Runs last, after the window is built. It also ties unpublishing to this form's
			// Disposed event.
			ShellServer.Publish(this, _globalDataStore, _themeManager, _localMessageBoard);
		}
		#endregion

		#region IAppShell
		public string ID
		{
			get { return _id; }
		}

		public IApplicationInfo ApplicationInfo
		{
			get { return _applicationInfo; }
		}

		/// <summary>
		/// The theme named in the settings, or null.
		/// </summary>
		public ITheme Theme
		{
			get { return _theme; }
		}

		public IImageManager ImageManager
		{
			get { return _imageManager; }
		}

		public IStatusBar StatusBar
		{
			get { return _statusBar; }
		}

		public IGlobalDataStore GlobalDataStore
		{
			get { return _globalDataStore; }
		}

		public IMessageBoard LocalMessageBoard
		{
			get { return _localMessageBoard; }
		}

		public ITaskBar TaskBar
		{
			// Null when the manager made no task pane.
			get { return _taskBarManager.TaskBar; }
		}

		public ICatalog Catalog
		{
			get { return _taskBarManager.Catalog; }
		}
		#endregion

		#region IShellHost
		public ImageList SmallAppImages
		{
			get { return _smallAppImages; }
		}

		public ImageList LargeAppImages
		{
			get { return _largeAppImages; }
		}

		public DockingManager DockingManager
		{
			get { return _dockingManager; }
		}

		public Control.ControlCollection WindowControls
		{
			// The form's own collection, so a control added here goes onto the main window.
			get { return Controls; }
		}

		public BarManager BarManager
		{
			get { return _barManager; }
		}

		public IMainMenu MainMenu
		{
			get { return _mainMenu; }
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// The File and View menus; the task pane's parts add theirs around View.
		/// </summary>
		private void CreateMenus()
		{
			// Fixed IDs let other code find these through GetMenuItem. VIEW_MENU_POPUP is sent
			// before every opening of View.
			IParentMenuItem fileMenu = _mainMenu.CreateParentMenuItem("&File", OWNER_ID, "FILE_MENU");
			_mainMenu.Append(fileMenu);
			fileMenu.Append(_mainMenu.CreateMenuItem("E&xit", "EXIT_SHELL", OWNER_ID, "EXIT_SHELL_MENU"));

			IParentMenuItem viewMenu = _mainMenu.CreateParentMenuItem("&View", OWNER_ID, "VIEW_MENU");
			viewMenu.PopupMessageId = "VIEW_MENU_POPUP";
			_mainMenu.Append(viewMenu);
			// Sends the same TOGGLE_FAVORITES_MENU message as the toolbar's My Tasks button.
			viewMenu.Append(_mainMenu.CreateMenuItem("&My Tasks", "TOGGLE_FAVORITES_MENU", OWNER_ID, "MY_TASKS_MENU"));
			IMenuItem catalogItem = _mainMenu.CreateMenuItem("&Catalog", "TOGGLE_CATALOG_MENU", OWNER_ID, "VIEW_CATALOG_MENU");
			// Starts hidden; nothing in this class shows it.
			catalogItem.Visible = false;
			viewMenu.Append(catalogItem);
			viewMenu.Append(_mainMenu.CreateSeparator(OWNER_ID));
			viewMenu.Append(_mainMenu.CreateToolbarListItem(OWNER_ID, "TOOLBARS_MENU"));
		}

		/// <summary>
		/// The toolbar with the shell's own task commands; none without a task pane.
		/// </summary>
		private void CreateToolBar()
		{
			// Without a task pane the Standard toolbar stays empty and is never activated or
			// shown.
			if (TaskBar == null)
				return;
			// The constructor adds none of AddTask, OrganizeTasks or TaskBar, so each index is
			// whatever IndexOfKey finds now, or -1 when the name is still absent.
			_toolBar.Append(_toolBar.CreateButton(_imageManager.IndexOfIcon("AddTask"), "Add To...", "ADD_TO_TASKS", OWNER_ID, "ADD_TO_TASKS_BUTTON"));
			_toolBar.Append(_toolBar.CreateButton(_imageManager.IndexOfIcon("OrganizeTasks"), "Organize...", "ORGANIZE_TASKS", OWNER_ID, "ORGANIZE_TASKS_BUTTON"));
			_toolBar.Append(_toolBar.CreateSeparator(OWNER_ID));
			_toolBar.Append(_toolBar.CreateButton(_imageManager.IndexOfIcon("TaskBar"), "My Tasks", "TOGGLE_FAVORITES_MENU", OWNER_ID, "MY_TASKS_BUTTON"));
			_toolBar.Activate();
			_toolBar.Visible = true;
		}

		/// <summary>
		/// The user's layout of the task pane, then the shipped defaults, and which groups were
		/// expanded.
		/// </summary>
		private void LoadTaskBar()
		{
			if (TaskBar == null)
				return;
			// The user's saved layout is optional and is read only when TaskBar.xml exists.
			if (File.Exists(TaskBarFile))
				TaskBar.LoadFromXml(File.ReadAllText(TaskBarFile));
			// DefaultTasks.xml in the shared path must exist, or ReadAllText throws and the window
			// is never built.
			TaskBar.DefaultTasks = File.ReadAllText(Path.Combine((string)_applicationInfo.GetPropertyValue("BaseSharedConfigPath"), "DefaultTasks.xml"));
			// Expanded groups are restored last, after the groups themselves are loaded.
			TaskBar.LoadState(TASKBAR_STATE_KEY);
		}

		/// <summary>
		/// The panes as they were left, or shown on the first run; then the catalog and the
		/// startup tasks.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The file holds one child per pane, named as OnClosed writes it, with a Visible
			// attribute.
			if (File.Exists(DockStateFile))
			{
				XmlDocument dockState = new XmlDocument();
				dockState.Load(DockStateFile);
				foreach (XmlElement pane in dockState.DocumentElement.ChildNodes)
				{
					// Any element not named TaskBar is taken as the catalog.
					Control control = pane.Name == "TaskBar" ? (Control)TaskBar : (Control)Catalog;
					if (control != null)
						_dockingManager.SetDockVisibility(control, Convert.ToBoolean(pane.GetAttribute("Visible")));
				}
			}
			else
				SendMessage(tsAppShellMessages.NO_PERSISTED_SHELL_DOCK_STATE_FOUND);
			// Sent on every start, after pane visibility is settled.
			SendMessage(tsAppShellMessages.LOAD_CATALOG);
			if (TaskBar != null)
			{
				// The startup task runs before the secondary one, both after the window has
				// loaded.
				TaskBar.ExecuteStartupTask();
				TaskBar.ExecuteSecondaryStartupTask();
			}
		}

		/// <summary>
		/// Keeps the task pane's layout, its expanded groups and which panes are shown.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			if (TaskBar != null)
			{
				// Creates the user config folder on the first save.
				Directory.CreateDirectory(Path.GetDirectoryName(TaskBarFile));
				File.WriteAllText(TaskBarFile, TaskBar.ToXml());
				TaskBar.SaveState(TASKBAR_STATE_KEY);
			}
			XmlDocument dockState = new XmlDocument();
			dockState.AppendChild(dockState.CreateElement("DockState"));
			// Panes go in the order OnLoad reads them, TaskBar then Catalog; a null pane writes no
			// element.
			foreach (Control control in new Control[] { (Control)TaskBar, (Control)Catalog })
			{
				if (control != null)
				{
					// With both panes present this writes <DockState><TaskBar
					// Visible="True"/><Catalog Visible="False"/></DockState>, and
					// Convert.ToBoolean reads these values back.
					XmlElement pane = dockState.CreateElement(control == TaskBar ? "TaskBar" : "Catalog");
					pane.SetAttribute("Visible", _dockingManager.GetDockVisibility(control).ToString());
					dockState.DocumentElement.AppendChild(pane);
				}
			}
			Directory.CreateDirectory(Path.GetDirectoryName(DockStateFile));
			dockState.Save(DockStateFile);
			// Runs last, after both files are written.
			base.OnClosed(e);
		}

		private string TaskBarFile
		{
			// Both per-user paths are rebuilt from application info on each access.
			get { return Path.Combine((string)_applicationInfo.GetPropertyValue("BaseUserConfigPath"), "TaskBar.xml"); }
		}

		private string DockStateFile
		{
			get { return Path.Combine((string)_applicationInfo.GetPropertyValue("BaseUserConfigPath"), "DockState.xml"); }
		}

		private void SendMessage(string messageID)
		{
			// Sends the descriptor's XML with no payload.
			_localMessageBoard.SendMessage(new MessageTypeDescriptor(messageID).Xml, null);
		}

		/// <summary>
		/// Calls the handler for every message of that ID on the local message board.
		/// </summary>
		private void RegisterMessageHandler(string messageID, MessageHandler handler)
		{
			// One delegator per message ID, registered as a running target under that ID.
			MessageTargetDelegator target = new MessageTargetDelegator(messageID);
			target.MessageRecieved += handler;
			_localMessageBoard.TargetCache.AddRunningTarget(messageID, target);
		}
		#endregion
	}
}
