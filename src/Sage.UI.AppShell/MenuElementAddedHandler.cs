namespace Sage.UI.AppShell
{
	#region MenuElementAddedHandler

	/// <summary>
	/// Defines the signature of a method that handles the MenuElementAdded event. 
	/// The MenuElementAdded event is fired whenever a new menu element is added to a Menu.
	/// </summary>
	/// <param name="newElement">New menu element that was added.</param>
	public delegate void MenuElementAddedHandler(IMenuElement newElement);

	#endregion
}
