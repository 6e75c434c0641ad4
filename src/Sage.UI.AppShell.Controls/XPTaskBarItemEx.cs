using System.Drawing;
using Sage.UI.Themes;
using Syncfusion.Windows.Forms.Tools;

namespace Sage.UI.AppShell.Controls
{
	/// <summary>
	/// An item of an XP task group: shows a task reference, which its Tag holds.
	/// </summary>
	public class XPTaskBarItemEx : XPTaskBarItem
	{
		private readonly IAppShell _appshell;

		public XPTaskBarItemEx(IAppShell appshell, string text, Color foreColor, int imageIndex, ITaskReference task)
		{
			_appshell = appshell;
			Text = text;
			ForeColor = foreColor;
			ImageIndex = imageIndex;
			Tag = task;
		}

		/// <summary>
		/// The task reference the item shows.
		/// </summary>
		public ITaskReference ReferencedTask
		{
			get { return (ITaskReference)Tag; }
		}

		/// <summary>
		/// Shows the task's current name, state and icon: the disabled colour while it cannot run,
		/// and, in a group without icons, "Unavailable" before the name of a disabled task.
		/// </summary>
		public void RefreshTask()
		{
			ITaskReference task = ReferencedTask;
			XPTaskBarTheme theme = new XPTaskBarTheme();
			theme.LoadThemeData(_appshell.Theme);
			bool showsIcons = Parent == null || Parent.ImageList != null;
			Text = task.Enabled || showsIcons ? task.Name : string.Format(Strings.UnavailableFormat, task.Name);
			ForeColor = task.Enabled && task.Visible ? theme.ItemForeColor : theme.DisabledItemForeColor;
			ImageIndex = task.IconIndex;
		}
	}
}
