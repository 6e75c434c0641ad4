namespace Sage.UI.AppShell
{
	/// <summary>
	/// An ordered list of menu elements.
	/// </summary>
	public interface IMenu
	{
		int Count { get; }

		IMenuElement Item(int index);

		int Append(IMenuElement element);

		void insertAt(IMenuElement element, int index);

		void Remove(string ID);

		void RemoveAt(int index);

		void Clear();

		bool Contains(string ID);

		int IndexOf(string ID);
	}
}
