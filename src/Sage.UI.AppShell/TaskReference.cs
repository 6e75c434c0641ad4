using System;
using System.Collections;
using System.Xml;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Shows a task under its own name and ID, so that one task can stand in several places.
	/// </summary>
	public class TaskReference : ITaskReference
	{
		#region private members
		private readonly ITask _task;
		private string _id;
		private string _name;
		#endregion

		public event EventHandler ReferenceModified;

		public event EventHandler EnabledChanged
		{
			add { _task.EnabledChanged += value; }
			remove { _task.EnabledChanged -= value; }
		}

		public TaskReference(ITask task)
		{
			_task = task;
		}

		#region ITaskReference
		public ITask ReferencedTask
		{
			get { return _task; }
		}

		/// <summary>
		/// The reference's own ID; the task's until one is set.
		/// </summary>
		public string ID
		{
			get { return _id != null ? _id : _task.ID; }
			set { _id = value; }
		}

		/// <summary>
		/// The reference's own name; the task's short name until one is set.
		/// </summary>
		public string Name
		{
			get { return _name != null ? _name : _task.ShortName; }
			set
			{
				_name = value;
				if (ReferenceModified != null)
					ReferenceModified(this, EventArgs.Empty);
			}
		}

		public void Initialize(IAppShell appshell)
		{
			((BaseTask)_task).Initialize(appshell);
		}

		public void InitializeFromXml(IAppShell appshell, string xml)
		{
			_task.InitializeFromXml(appshell, xml);
			LoadAttributesFromXml(xml);
		}

		/// <summary>
		/// Reads the reference's own name and ID from the TaskInfo of a task definition.
		/// </summary>
		public void LoadAttributesFromXml(string wholeTaskXml)
		{
			XmlElement taskInfo = BaseTask.FindTaskInfo(wholeTaskXml);
			if (taskInfo != null && taskInfo.HasAttribute("ReferenceID"))
				_id = taskInfo.GetAttribute("ReferenceID");
			if (taskInfo != null && taskInfo.HasAttribute("ReferenceName"))
				_name = taskInfo.GetAttribute("ReferenceName");
		}
		#endregion

		#region ITask
		public string ShortName
		{
			get { return _task.ShortName; }
			set { _task.ShortName = value; }
		}

		public int IconIndex
		{
			get { return _task.IconIndex; }
		}

		public bool Enabled
		{
			get { return _task.Enabled; }
		}

		public bool Visible
		{
			get { return _task.Visible; }
		}

		public IList DisabledReasons
		{
			get { return _task.DisabledReasons; }
		}

		public string TypeDescription
		{
			get { return _task.TypeDescription; }
		}

		public TaskType TaskType
		{
			set { _task.TaskType = value; }
		}

		/// <summary>
		/// The task's XML with the reference's own name and ID in its TaskInfo.
		/// </summary>
		public string Xml
		{
			get
			{
				XmlDocument document = new XmlDocument();
				document.LoadXml(_task.Xml);
				XmlElement taskInfo = (XmlElement)document.DocumentElement.SelectSingleNode("TaskInfo");
				if (_id != null)
					taskInfo.SetAttribute("ReferenceID", _id);
				if (_name != null)
					taskInfo.SetAttribute("ReferenceName", _name);
				return document.DocumentElement.OuterXml;
			}
		}

		public void Execute()
		{
			_task.Execute();
		}
		#endregion
	}
}
