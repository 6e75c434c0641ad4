using System;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The menu entry that lists the toolbars to show or hide.
	/// </summary>
	public interface IMenuToolbarList : IMenuElement, IDisposable
	{
		string Text { get; set; }

		bool Visible { get; set; }
	}
}
