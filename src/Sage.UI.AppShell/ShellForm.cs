using System;
using System.Configuration;
using System.Windows.Forms;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The shell's main window: the one place where the program is put together.
	/// </summary>
	public class ShellForm : Form
	{
		#region Private Members
		private readonly ThemeManager _themeManager = new ThemeManager();
		private readonly ITheme _theme;
		private readonly StatusBar _statusBar = new StatusBar();
		#endregion

		#region Constructor
		public ShellForm()
		{
			Text = ConfigurationManager.AppSettings["ApplicationName"];
			Size = new System.Drawing.Size(800, 600);
			Controls.Add(_statusBar);

			_theme = _themeManager.GetTheme(ConfigurationManager.AppSettings["ThemeName"]);
		}
		#endregion

		#region Properties
		/// <summary>
		/// The theme named in the settings.
		/// </summary>
		public ITheme Theme
		{
			get { return _theme; }
		}
		#endregion
	}
}
