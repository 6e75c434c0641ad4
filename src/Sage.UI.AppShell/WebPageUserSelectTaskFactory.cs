using System;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;

using Sage.UI.WindowsAPI;
using Sage.UI.AppShell;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// WebPageUserSelectTaskFactory is the task creator for general Web Page tasks.
	/// </summary>
	public class WebPageUserSelectTaskFactory : TaskCreatorBase
	{
		#region private members
        private string _defaultFolder = null;
		#endregion

		#region ctor
		/// <summary>
		/// ctor
		/// </summary>
		public WebPageUserSelectTaskFactory()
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
				return Strings.WebPageTypeDescription;
			}
		}

        /// <summary>
        /// Is this a task type that is file based.
        /// </summary>
        public override bool FileBasedTask
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Directory where this task type can be found.
        /// </summary>
        public override string DefaultFolder
        {
            set
            {
                _defaultFolder = value;
            }
        }

        /// <summary>
        /// Tests wether the given task is handled by this factory.
        /// </summary>
        /// <param name="task">Task that needs to be checked.</param>
        /// <returns>Returns true if the given task is handled by this factory.</returns>
        public override bool IsFactoryTypeofTask(ITask task)
        {
            bool answer = false;

            if (task.GetType() == typeof(WebLinkTask))
            {
                if (task is IDocumentBasedTask && !IsWebLink(((WebLinkTask)task).Document))
                {
                    answer = true;
                }
            }

            return answer;
        }

        /// <summary>
        /// Uses an OpenFileDialog instance to allow the user to select a new
        /// web page task.
        /// </summary>
        /// <param name="parentWindowHandle">window to parent the dialog box allowing
        /// the user to create the new WebPageTask.  This can be null.</param>
        /// <remarks> Must not throw an exception when the task cannot be created. </remarks>
        public override ITask SelectTask(IntPtr parentWindowHandle)
		{
			ITask task = null;

			OpenFileDialog webPageDlg = new OpenFileDialog();

			webPageDlg.Title = Strings.SelectWebPage;
			webPageDlg.DereferenceLinks = false;
			webPageDlg.Filter = Strings.WebPageFilter;

            HostedAppSettings settings = new HostedAppSettings(_appshell);

			webPageDlg.InitialDirectory = _defaultFolder != null && _defaultFolder != String.Empty 
										? _defaultFolder : settings.LastExternalFileLocation;

			Win32Window parent = new Win32Window( parentWindowHandle );

			if ( DialogResult.OK == webPageDlg.ShowDialog( parent ) )
			{
				WebLinkTask newTask = new WebLinkTask();
				newTask.Initialize( _appshell, webPageDlg.FileName );
				task = new TaskReference( newTask );
			}
			webPageDlg.Dispose();
			
			return task;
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
	}//WebPageUserSelectTaskFactory
}//namespace Sage.UI.AppShell
