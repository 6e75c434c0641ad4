using System;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Loads the tasks of a source.
	/// </summary>
	public interface ITaskProvider
	{
		void Iniitialize(IAppShell appshell);

		ITaskElements Tasks { get; }
	}

	/// <summary>
	/// Builds tasks.
	/// </summary>
	public interface ITaskFactory
	{
		void Initialize(IAppShell appshell);

		ITask CreateTask(string xml);

		ITask CreateTaskReference(string source);
	}

	/// <summary>
	/// A kind of task the user can add: it lets the user pick one of its tasks.
	/// </summary>
	public interface IUserSelectTaskFactory
	{
		void Initialize(IAppShell appshell);

		/// <summary>
		/// The kind's icon, as an HICON.
		/// </summary>
		IntPtr TaskIcon { get; }

		string TaskTypeDescription { get; }

		string DefaultFolder { set; }

		bool FileBasedTask { get; }

		bool IsFactoryTypeofTask(ITask task);

		/// <summary>
		/// Lets the user pick a task: an ITaskReference, or null when cancelled.
		/// </summary>
		ITask SelectTask(IntPtr parentWindowHandle);
	}
}
