/*
 * Lets the user pick a file or application in an open-file dialog and turns the chosen path into a
 * task through a file-extension task factory. The dialog opens in the folder set through
 * DefaultFolder if there is one, otherwise in the folder saved in the hosted app settings. Each
 * confirmed pick saves the chosen file's folder back to those settings.
 */
using System.IO;
using System.Windows.Forms;
using Sage.UI.WindowsAPI;

namespace Sage.UI.AppShell
{
    public class ExternalFileTaskCreator : TaskCreatorBase
    {
        private string _defaultFolder = null;

        public ExternalFileTaskCreator() : base()
        {
        }

        public override string TaskTypeDescription
        {
            get
            {
                return Strings.FileOrApplication;
            }
        }

        public override bool FileBasedTask
        {
            get
            {
                return true;
            }
        }

        public override string DefaultFolder
        {
            set
            {
                this._defaultFolder = value;
            }
        }

        public override bool IsFactoryTypeofTask(ITask task)
        {
            bool returnValue = false;

            // Only an exact ExternalTask type matches, so a subclass of ExternalTask returns
            // false.
            if (task.GetType() == typeof(ExternalTask))
                returnValue = true;
            
            return returnValue;
        }

        public override ITask SelectTask(System.IntPtr parentWindowHandle)
        {
            ITask returnValue = null;

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = Strings.SelectFileOrApplication;
            // Shortcut files are returned as the shortcut's own path, not resolved to their
            // targets.
            dlg.DereferenceLinks = false;
            dlg.Filter = Strings.AllFilesApplicationsFilter;

            HostedAppSettings settings = new HostedAppSettings(_appshell);

            // A null or empty default folder both fall back to the saved location.
            dlg.InitialDirectory = (_defaultFolder != null && _defaultFolder != string.Empty)
                ? _defaultFolder
                : settings.LastExternalFileLocation;

            Win32Window parent = new Win32Window(parentWindowHandle);

            if (dlg.ShowDialog(parent) == DialogResult.OK)
            {

                // Save the last selected location
                settings.LastExternalFileLocation = Path.GetDirectoryName(dlg.FileName);

                // OK, lets create a task reference
                ITaskFactory factory = new FileExtensionTaskFactory();
                // The factory is initialized with the shell before it creates the task reference.
                factory.Initialize(_appshell);

                returnValue = factory.CreateTaskReference(dlg.FileName);
            }
            dlg.Dispose();

            // Stays null when the dialog is cancelled.
            return returnValue;
        }
    }
}
