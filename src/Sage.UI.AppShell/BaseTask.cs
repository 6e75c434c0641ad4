using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Xml;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Base of the shell's tasks: its names, icon and state, and its XML.
	/// </summary>
	public abstract class BaseTask : ITask
	{
		#region protected members
		protected IAppShell _appshell;
		protected int _iconIndex = -1;
		protected string _iconFile;
		#endregion

		#region private members
		private string _id;
		private string _shortName;
		private string _longName;
		private TaskType _taskType = TaskType.Normal;
		private readonly TaskStateManager _state = new TaskStateManager();
		#endregion

		public event EventHandler EnabledChanged;

		#region properties
		public string ID
		{
			get { return _id; }
			set { _id = value; }
		}

		public string ShortName
		{
			get { return _shortName; }
			set { _shortName = value; }
		}

		public string LongName
		{
			get { return _longName; }
			set { _longName = value; }
		}

		public int IconIndex
		{
			get { return _iconIndex; }
		}

		public TaskType TaskType
		{
			get { return _taskType; }
			set { _taskType = value; }
		}

		public bool Enabled
		{
			get { return _state.Enabled; }
		}

		public bool Visible
		{
			get { return _state.Visible; }
		}

		public IList DisabledReasons
		{
			get { return _state.DisabledReasons; }
		}

		public string TypeDescription
		{
			get { return GetTypeDescription(); }
		}

		/// <summary>
		/// &lt;Task Assembly=".." Type=".."&gt;&lt;TaskInfo ID=".." ShortName=".." LongName=".." .../&gt;&lt;/Task&gt;
		/// </summary>
		public string Xml
		{
			get
			{
				XmlDocument document = new XmlDocument();
				XmlElement task = document.CreateElement("Task");
				task.SetAttribute("Assembly", GetType().Assembly.GetName().Name);
				task.SetAttribute("Type", GetType().FullName);
				XmlElement taskInfo = document.CreateElement("TaskInfo");
				taskInfo.SetAttribute("ID", _id);
				SetAttribute(taskInfo, "ShortName", _shortName);
				SetAttribute(taskInfo, "LongName", _longName);
				SetAttribute(taskInfo, "IconFile", _iconFile);
				WriteTaskInfo(taskInfo);
				task.AppendChild(taskInfo);
				return task.OuterXml;
			}
		}
		#endregion

		#region public methods
		/// <summary>
		/// Initializes the task; one without an ID gets a new one, one without a name its default
		/// names, and an icon file given to it replaces its default icon.
		/// </summary>
		public virtual void Initialize(IAppShell appshell)
		{
			_appshell = appshell;
			if (_id == null || _id.Length == 0)
				_id = Guid.NewGuid().ToString();
			if (_shortName == null)
				InitializeTask();
			SetDefaultIcon();
			if (_iconFile != null && File.Exists(_iconFile))
				_iconIndex = _appshell.ImageManager.AddIconToImageList(_id, new Icon(_iconFile).Handle);
		}

		/// <summary>
		/// Initializes the task from its TaskInfo, or from an element that holds one.
		/// </summary>
		public void InitializeFromXml(IAppShell appshell, string xml)
		{
			XmlElement taskInfo = FindTaskInfo(xml);
			_id = GetAttribute(taskInfo, "ID", _id);
			_shortName = GetAttribute(taskInfo, "ShortName", _shortName);
			_longName = GetAttribute(taskInfo, "LongName", _longName);
			_iconFile = GetAttribute(taskInfo, "IconFile", _iconFile);
			ReadTaskInfo(taskInfo);
			Initialize(appshell);
		}

		/// <summary>
		/// Votes for (or against) the task being enabled; reason is shown while it is disabled.
		/// </summary>
		public void SetEnabled(object changer, bool enabled, string reason)
		{
			bool wasEnabled = _state.Enabled;
			_state.SetEnabled(changer, enabled, reason);
			if (wasEnabled != _state.Enabled && EnabledChanged != null)
				EnabledChanged(this, EventArgs.Empty);
		}

		public abstract void Execute();
		#endregion

		#region protected methods
		protected abstract string GetTypeDescription();

		/// <summary>
		/// Sets the default names of the task.
		/// </summary>
		protected virtual void InitializeTask()
		{
		}

		/// <summary>
		/// Sets the default icon of the task.
		/// </summary>
		protected virtual void SetDefaultIcon()
		{
		}

		/// <summary>
		/// Reads the attributes of a task kind from its TaskInfo.
		/// </summary>
		protected virtual void ReadTaskInfo(XmlElement taskInfo)
		{
		}

		/// <summary>
		/// Writes the attributes of a task kind into its TaskInfo.
		/// </summary>
		protected virtual void WriteTaskInfo(XmlElement taskInfo)
		{
		}

		/// <summary>
		/// The attribute's value, or the default when it is missing.
		/// </summary>
		protected static string GetAttribute(XmlElement element, string name, string defaultValue)
		{
			return element != null && element.HasAttribute(name) ? element.GetAttribute(name) : defaultValue;
		}

		/// <summary>
		/// Sets the attribute when there is a value.
		/// </summary>
		protected static void SetAttribute(XmlElement element, string name, string value)
		{
			if (value != null)
				element.SetAttribute(name, value);
		}

		/// <summary>
		/// The TaskInfo element of the XML: the root itself, or the first one within it.
		/// </summary>
		internal static XmlElement FindTaskInfo(string xml)
		{
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			document.LoadXml(xml);
			if (document.DocumentElement.Name == "TaskInfo")
				return document.DocumentElement;
			return (XmlElement)document.DocumentElement.SelectSingleNode("descendant::TaskInfo");
		}
		#endregion
	}
}
