using System;
using System.Xml;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The folder of one task provider's tasks.
	/// </summary>
	public class TaskProviderFolder : ITaskFolder
	{
		private readonly string _name;
		private readonly TaskElements _elements;

		public event EventHandler FolderContentsChanged;

		public TaskProviderFolder(string name, TaskElements elements)
		{
			_name = name;
			_elements = elements;
		}

		/// <summary>
		/// Nothing to set up; the elements come in through the constructor.
		/// </summary>
		public void Initialize(IAppShell appshell)
		{
		}

		/// <summary>
		/// The xml is ignored; the folder's content never comes from it.
		/// </summary>
		public void InitializeFromXml(IAppShell appshell, string xml)
		{
			Initialize(appshell);
		}

		public string Name
		{
			get { return _name; }
		}

		/// <summary>
		/// True when a task or folder in it is visible.
		/// </summary>
		public bool Visible
		{
			get
			{
				foreach (ITaskElement element in _elements)
				{
					// Anything that is not an ITask is cast to ITaskFolder, so any other element
					// kind throws InvalidCastException. An empty folder is not visible.
					if (element is ITask ? ((ITask)element).Visible : ((ITaskFolder)element).Visible)
						return true;
				}
				return false;
			}
		}

		public bool Enabled
		{
			// A provider folder is always enabled.
			get { return true; }
		}

		public ITaskElements SubElements
		{
			get { return _elements; }
		}

		public string Xml
		{
			get
			{
				// Only the name is written, not the tasks inside.
				XmlElement folder = new XmlDocument().CreateElement("Folder");
				folder.SetAttribute("Name", _name);
				return folder.OuterXml;
			}
		}
	}
}
