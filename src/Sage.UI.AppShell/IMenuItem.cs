namespace Sage.UI.AppShell
{
	/// <summary>
	/// A menu item that sends its message when clicked.
	/// </summary>
	public interface IMenuItem : IMenuElement
	{
		string Text { get; set; }

		string ToolTip { get; set; }

		int ImageIndex { get; set; }

		bool Checked { get; set; }

		bool Enabled { get; set; }

		bool Visible { get; set; }

		string MessageID { get; }

		object Attachment { get; set; }
	}
}
