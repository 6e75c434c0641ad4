using System;
using System.Collections;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The style of the task pane.
	/// </summary>
	public enum TaskBarStyle
	{
		NONE,
		XP,
		OUTLOOK
	}

	/// <summary>
	/// The size of the task pane's icons.
	/// </summary>
	public enum TaskBarIconSize
	{
		Large,
		Small,
		None
	}

	/// <summary>
	/// The task pane: groups of tasks the user runs.
	/// </summary>
	public interface ITaskBar
	{
		void Initialize(IAppShell appshell);

		/// <summary>
		/// The groups and tasks as XML, read back by LoadFromXml.
		/// </summary>
		string ToXml();

		void LoadFromXml(string xml);

		/// <summary>
		/// The layout that Reset Defaults goes back to; it can be set once.
		/// </summary>
		string DefaultTasks { get; set; }

		ITask GetTask(string taskId);

		void RemoveTask(string taskId);

		/// <summary>
		/// The groups, as ITaskGroup.
		/// </summary>
		ArrayList TaskGroups { get; }

		void AddTask(string groupName, ITask task);

		/// <summary>
		/// A group name not in use yet.
		/// </summary>
		string DefaultGroupName();

		bool ContainsGroup(string groupName);

		void AddGroup(string groupName);

		/// <summary>
		/// The task run at start, or null.
		/// </summary>
		ITask StartupTask { get; set; }

		void ExecuteStartupTask();

		void ExecuteSecondaryStartupTask();

		/// <summary>
		/// Raised when the user changes the groups or tasks.
		/// </summary>
		event EventHandler TaskBarModified;

		/// <summary>
		/// Restores the state kept under the key, such as which groups are expanded.
		/// </summary>
		void LoadState(string configurationKey);

		void SaveState(string configurationKey);
	}

	/// <summary>
	/// A group of the task pane.
	/// </summary>
	public interface ITaskGroup
	{
		string Name { get; set; }

		ITaskItems Items { get; }

		void Delete();

		/// <summary>
		/// Moves the group to the index it gets once taken out of the list.
		/// </summary>
		void Move(int newIndex);
	}

	/// <summary>
	/// The tasks of a group.
	/// </summary>
	public interface ITaskItems : IEnumerable
	{
		int Count { get; }

		void Add(ITaskItem item);

		void Insert(int index, ITaskItem item);

		void Remove(ITaskItem item);

		void RemoveAt(int index);
	}

	/// <summary>
	/// A task of a group.
	/// </summary>
	public interface ITaskItem
	{
		string ID { get; }

		string Name { get; set; }

		int IconIndex { get; }

		string TypeDescription { get; }

		/// <summary>
		/// The task reference the item shows.
		/// </summary>
		ITask InternalTask { get; }

		/// <summary>
		/// The control that shows the item.
		/// </summary>
		object InternalControl { get; }
	}
}
