namespace Sage.UI.AppShell
{
	/// <summary>
	/// A submenu.
	/// </summary>
	public interface IParentMenuItem : IMenuElement, IMenu
	{
		/// <summary>
		/// Message sent before every opening of the submenu.
		/// </summary>
		string PopupMessageId { set; }

		string Text { get; set; }

		string ToolTip { get; set; }

		int ImageIndex { get; set; }

		bool Checked { get; set; }

		bool Enabled { get; set; }

		bool Visible { get; set; }

		object Attachment { get; set; }
	}
}
