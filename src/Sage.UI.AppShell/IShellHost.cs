using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The shell's main window as its own parts see it.
	/// </summary>
	public interface IShellHost : IAppShell
	{
		/// <summary>
		/// The 16x16 icons; the image manager keeps each at the same index here and in LargeAppImages.
		/// </summary>
		ImageList SmallAppImages { get; }

		ImageList LargeAppImages { get; }

		BarManager BarManager { get; }

		/// <summary>
		/// Docks the panes at the window's sides.
		/// </summary>
		DockingManager DockingManager { get; }

		/// <summary>
		/// The window's controls.
		/// </summary>
		Control.ControlCollection WindowControls { get; }

		/// <summary>
		/// The menu bar, or null.
		/// </summary>
		IMainMenu MainMenu { get; }
	}
}
