using System;
using System.Collections;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// A task or a folder of tasks.
	/// </summary>
	public interface ITaskElement
	{
		/// <summary>
		/// Initializes the element from its XML: a TaskInfo element, or an element that holds one.
		/// </summary>
		void InitializeFromXml(IAppShell appshell, string xml);

		/// <summary>
		/// The element as a &lt;Task&gt; that TaskReferenceFactory.CreateTask reads back.
		/// </summary>
		string Xml { get; }
	}

	/// <summary>
	/// The elements of a folder.
	/// </summary>
	public interface ITaskElements : IEnumerable
	{
	}

	/// <summary>
	/// What a task is run as.
	/// </summary>
	public enum TaskType
	{
		Normal,
		StartupTask,
		SecondaryStartupTask
	}

	/// <summary>
	/// Something the user runs.
	/// </summary>
	public interface ITask : ITaskElement
	{
		string ID { get; }

		string ShortName { get; set; }

		int IconIndex { get; }

		bool Enabled { get; }

		bool Visible { get; }

		/// <summary>
		/// Why the task is disabled or hidden, as strings.
		/// </summary>
		IList DisabledReasons { get; }

		string TypeDescription { get; }

		TaskType TaskType { set; }

		event EventHandler EnabledChanged;

		void Execute();
	}

	/// <summary>
	/// A folder of tasks.
	/// </summary>
	public interface ITaskFolder : ITaskElement
	{
		string Name { get; }

		/// <summary>
		/// True when it holds something visible.
		/// </summary>
		bool Visible { get; }

		bool Enabled { get; }

		ITaskElements SubElements { get; }

		event EventHandler FolderContentsChanged;
	}

	/// <summary>
	/// A task shown under its own name and ID.
	/// </summary>
	public interface ITaskReference : ITask
	{
		ITask ReferencedTask { get; }

		new string ID { get; set; }

		string Name { get; set; }

		event EventHandler ReferenceModified;

		void Initialize(IAppShell appshell);
	}

	/// <summary>
	/// A task whose work is to open a document.
	/// </summary>
	public interface IDocumentBasedTask
	{
	}
}
