namespace Sage.UI.AppShell
{
	/// <summary>
	/// A run of captions shown in a menu where the item sits.
	/// </summary>
	public interface IMenuListItem : IMenuElement
	{
		string Text { get; set; }

		string ToolTip { get; set; }

		int ImageIndex { get; set; }

		bool Enabled { get; set; }

		bool Visible { get; set; }

		string MessageID { get; }

		string BeforeExpandMessageID { get; }

		bool ShowNumbersInList { get; set; }

		void Clear();

		void AddListItem(string text, bool isChecked, string extendedData);
	}
}
