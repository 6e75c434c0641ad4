using System;
using System.Drawing;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Base of the task kinds the Add Task dialog offers.
	/// </summary>
	public abstract class TaskCreatorBase : IUserSelectTaskFactory
	{
		protected IAppShell _appshell;
		protected Icon _creatorIcon;

		protected TaskCreatorBase()
		{
		}

		public void Initialize(IAppShell appshell)
		{
			_appshell = appshell;
			LoadIcon();
		}

		public IntPtr TaskIcon
		{
			get { return _creatorIcon.Handle; }
		}

		public abstract string TaskTypeDescription { get; }

		public abstract bool FileBasedTask { get; }

		public abstract string DefaultFolder { set; }

		public abstract bool IsFactoryTypeofTask(ITask task);

		public abstract ITask SelectTask(IntPtr parentWindowHandle);

		/// <summary>
		/// Loads the kind's icon; by default the system's application icon.
		/// </summary>
		protected virtual void LoadIcon()
		{
			_creatorIcon = SystemIcons.Application;
		}
	}
}
