/*
 * Declares a toolbar as an ordered list of items, addressed by index or ID, that is itself a
 * toolbar item, plus the factory for its buttons, separators and combos. ShellForm fills its
 * Standard toolbar through both, then activates it and makes it visible.
 */
namespace Sage.UI.AppShell
{
	/// <summary>
	/// A toolbar of the shell.
	/// </summary>
	public interface IToolBar : IToolBarItem
	{
		string Name { get; }

		int Count { get; }

		bool Visible { get; set; }

		void Activate();

		void DeActivate();

		IToolBarItem Item(int index);

		int Append(IToolBarItem item);

		void insertAt(IToolBarItem item, int index);

		void Remove(string ID);

		void RemoveAt(int index);

		int IndexOf(string ID);

		void SetVisibleByOwner(string ownerId, bool visible);
	}

	/// <summary>
	/// Creates toolbar elements.
	/// </summary>
	public interface IToolBarItemFactory
	{
		IToolBarButton CreateButton(int imageIndex, string text, string messageID, string ownerID, string ID);

		IToolBarItem CreateSeparator(string ownerID);

		IToolBarCombo CreateCombo(int imageIndex, string text, string messageID, string ownerID, string ID);
	}
}
