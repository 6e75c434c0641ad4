using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The shell's main window as its own parts see it.
	/// </summary>
	public interface IShellHost : IAppShell
	{
		ImageList SmallAppImages { get; }

		BarManager BarManager { get; }

		/// <summary>
		/// The menu bar, or null.
		/// </summary>
		IMainMenu MainMenu { get; }
	}
}
