using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using Sage.Messaging;
using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The shell's main window: the one place where the program is put together.
	/// </summary>
	public class ShellForm : Form, IShellHost
	{
		#region Constants
		private const string OWNER_ID = "AppShell";
		#endregion

		#region Private Members
		private readonly string _id = ConfigurationManager.AppSettings["ShellID"];
		private readonly ThemeManager _themeManager = new ThemeManager();
		private readonly ITheme _theme;
		private readonly GlobalDataStore _globalDataStore = new GlobalDataStore();
		private readonly MessageBoard _localMessageBoard = new MessageBoard();
		private readonly ApplicationInfo _applicationInfo = new ApplicationInfo();
		private readonly ImageList _smallAppImages = new ImageList();
		private readonly ImageList _largeAppImages = new ImageList();
		private readonly ImageManager _imageManager;
		private readonly ShellStatusBar _statusBar = new ShellStatusBar();
		private readonly BarManager _barManager;
		private readonly ShellMenu _mainMenu;
		private readonly ShellToolBar _toolBar;
		#endregion

		#region Constructor
		public ShellForm()
		{
			Text = ConfigurationManager.AppSettings["ApplicationName"];
			Size = new Size(800, 600);
			Controls.Add(_statusBar);

			_smallAppImages.ColorDepth = ColorDepth.Depth32Bit;
			_smallAppImages.ImageSize = new Size(16, 16);
			_largeAppImages.ColorDepth = ColorDepth.Depth32Bit;
			_largeAppImages.ImageSize = new Size(32, 32);
			_imageManager = new ImageManager(_smallAppImages, _largeAppImages);
			foreach (string name in new string[] { "Folder", "ClosedFolder", "Unavailable", "Explorer" })
			{
				Icon icon = new Icon(GetType().Assembly.GetManifestResourceStream("Sage.UI.AppShell.Res." + name + ".ico"));
				_imageManager.AddIconToImageList(name, icon.Handle);
			}

			_theme = _themeManager.GetTheme(ConfigurationManager.AppSettings["ThemeName"]);

			_barManager = new BarManager(this);
			Bar menuBar = new Bar(_barManager, "MainMenu");
			menuBar.BarStyle = BarStyle.IsMainMenu | BarStyle.Visible | BarStyle.UseWholeRow;
			_barManager.Bars.Add(menuBar);
			_mainMenu = new ShellMenu(menuBar, this);
			_toolBar = new ShellToolBar("Standard", "STANDARD_TOOLBAR", OWNER_ID, _barManager, this);
			CreateMenus();
			CreateToolBar();
			RegisterMessageHandler("EXIT_SHELL", delegate { Close(); });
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
		/// The theme named in the settings.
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
			get { return null; }
		}

		public ICatalog Catalog
		{
			get { return null; }
		}
		#endregion

		#region IShellHost
		public ImageList SmallAppImages
		{
			get { return _smallAppImages; }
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
			IParentMenuItem fileMenu = _mainMenu.CreateParentMenuItem("&File", OWNER_ID, "FILE_MENU");
			_mainMenu.Append(fileMenu);
			fileMenu.Append(_mainMenu.CreateMenuItem("E&xit", "EXIT_SHELL", OWNER_ID, "EXIT_SHELL_MENU"));

			IParentMenuItem viewMenu = _mainMenu.CreateParentMenuItem("&View", OWNER_ID, "VIEW_MENU");
			viewMenu.PopupMessageId = "VIEW_MENU_POPUP";
			_mainMenu.Append(viewMenu);
			viewMenu.Append(_mainMenu.CreateMenuItem("&My Tasks", "TOGGLE_FAVORITES_MENU", OWNER_ID, "MY_TASKS_MENU"));
			IMenuItem catalogItem = _mainMenu.CreateMenuItem("&Catalog", "TOGGLE_CATALOG_MENU", OWNER_ID, "VIEW_CATALOG_MENU");
			catalogItem.Visible = false;
			viewMenu.Append(catalogItem);
			viewMenu.Append(_mainMenu.CreateSeparator(OWNER_ID));
			viewMenu.Append(_mainMenu.CreateToolbarListItem(OWNER_ID, "TOOLBARS_MENU"));
		}

		/// <summary>
		/// The toolbar with the shell's own task commands.
		/// </summary>
		private void CreateToolBar()
		{
			_toolBar.Append(_toolBar.CreateButton(-1, "Add To...", "ADD_TO_TASKS", OWNER_ID, "ADD_TO_TASKS_BUTTON"));
			_toolBar.Append(_toolBar.CreateButton(-1, "Organize...", "ORGANIZE_TASKS", OWNER_ID, "ORGANIZE_TASKS_BUTTON"));
			_toolBar.Append(_toolBar.CreateSeparator(OWNER_ID));
			_toolBar.Append(_toolBar.CreateButton(-1, "My Tasks", "TOGGLE_FAVORITES_MENU", OWNER_ID, "MY_TASKS_BUTTON"));
			_toolBar.Activate();
			_toolBar.Visible = true;
		}

		/// <summary>
		/// Calls the handler for every message of that ID on the local message board.
		/// </summary>
		private void RegisterMessageHandler(string messageID, MessageHandler handler)
		{
			MessageTargetDelegator target = new MessageTargetDelegator(messageID);
			target.MessageRecieved += handler;
			_localMessageBoard.TargetCache.AddRunningTarget(messageID, target);
		}
		#endregion
	}
}
