namespace Sage.UI.AppShell
{
	/// <summary>
	/// The shell's menu bar.
	/// </summary>
	public interface IMainMenu : IMenu, IMenuElementFactory
	{
		/// <summary>
		/// Finds an element anywhere in the menu tree by its ID.
		/// </summary>
		IMenuElement GetMenuItem(string ID);
	}
}
