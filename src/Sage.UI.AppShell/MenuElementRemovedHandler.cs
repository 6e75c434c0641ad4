namespace Sage.UI.AppShell
{
	#region MenuElementRemovedHandler

	/// <summary>
	/// Defines the signature of a method that handles the MenuElementRemoved event. 
	/// The MenuElementRemoved event is fired whenever a menu element is removed from a Menu.
	/// </summary>
	/// <param name="ID">Id of the menu element that was removed.</param>
	public delegate void MenuElementRemovedHandler(string ID);

	#endregion
}
