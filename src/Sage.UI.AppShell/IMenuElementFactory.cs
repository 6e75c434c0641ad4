/*
 * Declares the factory that callers use to build separators, command items, list items, the
 * toolbar list and submenus, each stamped with an owner ID. The result is then appended to an
 * IMenu; ShellForm passes explicit IDs throughout.
 */
namespace Sage.UI.AppShell
{
	/// <summary>
	/// Creates menu elements.
	/// </summary>
	public interface IMenuElementFactory
	{
		IMenuElement CreateSeparator(string ownerID);

		IMenuItem CreateMenuItem(string text, string messageID, string ownerID);

		IMenuItem CreateMenuItem(string text, string messageID, string ownerID, string ID);

		IMenuListItem CreateMenuListItem(string text, string beforeExpandMessageID, string messageID, string ownerID);

		IMenuListItem CreateMenuListItem(string text, string beforeExpandMessageID, string messageID, string ownerID, string ID);

		IMenuToolbarList CreateToolbarListItem(string ownerID, string ID);

		IParentMenuItem CreateParentMenuItem(string text, string ownerID);

		IParentMenuItem CreateParentMenuItem(string text, string ownerID, string ID);
	}
}
