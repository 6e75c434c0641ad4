using System;
using System.IO;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Makes a task from a file: a document task for an .htm or .xml file, else a task that runs
	/// the file.
	/// </summary>
	public class FileExtensionTaskFactory : ITaskFactory
	{
		private IAppShell _appshell;

		public void Initialize(IAppShell appshell)
		{
			_appshell = appshell;
		}

		/// <summary>
		/// The task of the file, or null for what is no file.
		/// </summary>
		public ITask CreateTask(string filePath)
		{
			if (!File.Exists(filePath))
				return null;

			BaseTask task;
			string extension = Path.GetExtension(filePath);
			if (extension == ".htm" || extension == ".xml")
			{
				SDIDocumentWindowTask documentTask = new SDIDocumentWindowTask();
				documentTask.Initialize(_appshell, filePath);
				task = documentTask;
			}
			else
			{
				ExternalTask externalTask = new ExternalTask();
				externalTask.Initialize(_appshell, filePath, null);
				task = externalTask;
			}
			task.ShortName = Path.GetFileNameWithoutExtension(filePath);
			return task;
		}

		/// <summary>
		/// A reference to the task of the file, or null.
		/// </summary>
		public ITask CreateTaskReference(string filePath)
		{
			ITask task = CreateTask(filePath);
			return task == null ? null : new TaskReference(task);
		}
	}
}
