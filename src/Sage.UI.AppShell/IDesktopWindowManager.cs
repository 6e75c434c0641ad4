namespace Sage.UI.AppShell
{
	/// <summary>
	/// The shell's desktop window manager (the window launcher) as other processes reach it.
	/// </summary>
	public interface IDesktopWindowManager
	{
	}
}
