namespace Sage.UI.AppShell
{
	/// <summary>
	/// An element of a shell menu.
	/// </summary>
	public interface IMenuElement
	{
		/// <summary>
		/// Unique ID of the element across the menu tree.
		/// </summary>
		string ID { get; }

		/// <summary>
		/// ID of the plugin which added the element.
		/// </summary>
		string OwnerID { get; }
	}
}
