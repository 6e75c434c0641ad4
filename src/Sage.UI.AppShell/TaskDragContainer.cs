using System;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The data of a task dragged onto the task pane, such as from the catalog: its XML.
	/// </summary>
	[Serializable]
	public class TaskDragContainer
	{
		private readonly string _taskXml;

		public TaskDragContainer(string taskXml)
		{
			_taskXml = taskXml;
		}

		public string TaskXml
		{
			get { return _taskXml; }
		}
	}
}
