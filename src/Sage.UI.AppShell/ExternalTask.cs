using System;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// A task that runs a file or program.
	/// </summary>
	public class ExternalTask : BaseTask
	{
		private string _process;
		private string _arguments;
		private string _workingDirectory;

		public ExternalTask()
		{
		}

		/// <summary>
		/// The file or program to run.
		/// </summary>
		public string Process
		{
			get { return _process; }
			set { _process = value; }
		}

		public string Arguments
		{
			get { return _arguments; }
			set { _arguments = value; }
		}

		public string WorkingDirectory
		{
			get { return _workingDirectory; }
			set { _workingDirectory = value; }
		}

		/// <summary>
		/// Initializes the task to run the file with the arguments.
		/// </summary>
		public void Initialize(IAppShell appshell, string file, string args)
		{
			_process = file;
			_arguments = args;
			Initialize(appshell);
		}

		/// <summary>
		/// Starts the file or program as the desktop opens it. One that cannot be started makes
		/// the task unavailable, with the reason.
		/// </summary>
		public override void Execute()
		{
			ProcessStartInfo startInfo = new ProcessStartInfo(_process, _arguments);
			startInfo.UseShellExecute = true;
			if (_workingDirectory != null)
				startInfo.WorkingDirectory = _workingDirectory;
			try
			{
				System.Diagnostics.Process.Start(startInfo);
			}
			catch (Exception e)
			{
				SetEnabled(this, false, string.Format("{0}: {1}", _process, e.Message));
			}
		}

		protected override string GetTypeDescription()
		{
			return Strings.FileOrApplication;
		}

		protected override void InitializeTask()
		{
			ShortName = Path.GetFileNameWithoutExtension(_process);
			LongName = Path.GetFileName(_process);
		}

		protected override void ReadTaskInfo(XmlElement taskInfo)
		{
			_process = GetAttribute(taskInfo, "Process", _process);
			_arguments = GetAttribute(taskInfo, "Arguments", _arguments);
			_workingDirectory = GetAttribute(taskInfo, "WorkingDirectory", _workingDirectory);
		}

		protected override void WriteTaskInfo(XmlElement taskInfo)
		{
			SetAttribute(taskInfo, "Process", _process);
			SetAttribute(taskInfo, "Arguments", _arguments);
			SetAttribute(taskInfo, "WorkingDirectory", _workingDirectory);
		}
	}
}
