using System.Collections.Specialized;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// An element of a toolbar.
	/// </summary>
	public interface IToolBarItem
	{
		string ID { get; }

		string OwnerID { get; }
	}

	/// <summary>
	/// A toolbar button that sends its message when clicked.
	/// </summary>
	public interface IToolBarButton : IToolBarItem
	{
		string MessageID { get; }

		string Text { get; set; }

		string ToolTip { get; set; }

		int ImageIndex { get; set; }

		bool Enabled { get; set; }

		bool Visible { get; set; }
	}

	/// <summary>
	/// A toolbar combo box that sends its message when the user commits a value.
	/// </summary>
	public interface IToolBarCombo : IToolBarButton
	{
		StringCollection ChoiceList { get; }

		bool Editable { get; set; }

		bool PersistTextBoxValue { get; set; }

		string TextBoxValue { get; set; }

		int Width { get; set; }

		void Clear();

		void Add(string text);

		void SelectItem(int listIndex);
	}
}
