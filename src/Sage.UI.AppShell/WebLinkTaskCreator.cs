using System;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;

using Sage.UI.WindowsAPI;
using Sage.UI.AppShell;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// WebLinkTaskCreator is the task creator for WebLinkTask tasks.
	/// </summary>
	public class WebLinkTaskCreator : TaskCreatorBase
	{
		#region private members
		private string _url = String.Empty;
		#endregion

		#region ctor
		/// <summary>
		/// ctor
		/// </summary>
		public WebLinkTaskCreator()
		{
		}
		#endregion

		#region overridden methods and properties
        /// <summary>
        /// Task's type description.
        /// </summary>
		public override string TaskTypeDescription
		{
			get
			{
				return Strings.WebLink;
			}
		}

        /// <summary>
        /// Is this a task type that is file based.
        /// </summary>
		public override bool FileBasedTask
		{
			get
			{
				return false;
			}
		}

        /// <summary>
        /// Default folder where the task can be created.
        /// For web links this is not used.
        /// </summary>
        public override string DefaultFolder
        {
            set { }
        }

        /// <summary>
        /// Tests wether the given task is handled by this factory.
        /// </summary>
        /// <param name="task">Reference to the task that needs to be checked.</param>
        /// <returns>Returns true if the given task is created by this factory.</returns>
        public override bool IsFactoryTypeofTask(ITask task)
        {
            bool answer = false;

            if (task.GetType() == typeof(WebLinkTask))
            {
                if (task is IDocumentBasedTask && IsWebLink(((WebLinkTask)task).Document))
                {
                    answer = true;
                }
            }

            return answer;
        }

		/// <summary>
		/// Uses an AddWebLinkForm instance to allow the user to select and configure 
		/// a new WebLinkTask.
		/// </summary>
		/// <param name="parentWindowHandle">window to parent the dialog box allowing
		/// the user to create the new WebLinkTask.  This can also be null.</param>
        /// <remarks> Must not throw an exception when the task cannot be created. </remarks>
		public override ITask SelectTask( IntPtr parentWindowHandle )
		{
			ITask task = null;

			AddWebLinkForm selectTaskForm = new AddWebLinkForm( _appshell );

			if ( URL.Contains( "InformationCenter.htm" ) )
				selectTaskForm.URL = @"www.infocenter.example"; 
			else
				selectTaskForm.URL = URL;

			Win32Window parent = new Win32Window( parentWindowHandle );

			if ( DialogResult.OK == selectTaskForm.ShowDialog( parent ) )
			{
				WebLinkTask newTask = new WebLinkTask();
				newTask.Initialize( _appshell, selectTaskForm.URL );
				task = new TaskReference( newTask );

				_url = selectTaskForm.URL;
			}
			selectTaskForm.Dispose();
			
			return task;
		}
		#endregion
		

		#region private methods
		private string URL
		{
			get
			{
				if ( _url == String.Empty )
				{
					ITask task = _appshell.TaskBar.StartupTask;
					
					if ( task != null )
					{
						ITask referencedTask = ((ITaskReference)task).ReferencedTask;
						
						if ( referencedTask is WebLinkTask )
						{
							_url = ((WebLinkTask)referencedTask).Document;
						}
					}
				}

				return _url;
			}
		}

		private bool IsWebLink( string url )
		{
			bool answer = false;

			if ( url != null && url != String.Empty)
			{
				string bLink = url.ToLower();

				if (bLink.StartsWith("http") || bLink.StartsWith("https") || bLink.StartsWith("www"))
				{
					answer = true;
				}
			}

			return answer;
		}
		#endregion

		protected override void LoadIcon()
		{
			Assembly resources = System.Reflection.Assembly.GetExecutingAssembly();
			_creatorIcon  = new Icon( resources.GetManifestResourceStream( "Sage.UI.AppShell.Res.WebLink.ico" ) );
		}
	}//WebLinkTaskCreator
}//namespace Sage.UI.AppShell
