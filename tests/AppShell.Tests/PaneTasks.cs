using System.IO;
using System.Threading;
using Sage.UI.AppShell;

namespace AppShell.Tests
{
	/// <summary>
	/// Task XML the task panes load, and what the tests read back from them.
	/// </summary>
	public static class PaneTasks
	{
		public static string TaskXml(string id, string name, string process, string arguments)
		{
			return string.Format("<Task Assembly=\"AppShell\" Type=\"Sage.UI.AppShell.ExternalTask\"><TaskInfo ID=\"{0}\" ShortName=\"{1}\" Process=\"{2}\" Arguments=\"{3}\"/></Task>",
				id, name, process, arguments);
		}

		/// <summary>
		/// The group's item at the index, or null.
		/// </summary>
		public static ITaskItem Item(ITaskGroup group, int index)
		{
			foreach (ITaskItem item in group.Items)
			{
				if (index-- == 0)
					return item;
			}
			return null;
		}

		/// <summary>
		/// What a task wrote to the file, waiting up to five seconds for it; the file is removed.
		/// </summary>
		public static string Ran(string file)
		{
			for (int i = 0; i < 50 && !File.Exists(file); i++)
				Thread.Sleep(100);
			string text = File.Exists(file) ? File.ReadAllText(file).Trim() : null;
			File.Delete(file);
			return text;
		}
	}
}
