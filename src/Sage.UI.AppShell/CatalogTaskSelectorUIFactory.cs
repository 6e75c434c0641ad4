using System;
using Sage.Diagnostics;
using Sage.UI.WindowsAPI;
using System.Drawing;
using System.Reflection;

namespace Sage.UI.AppShell
{
    /// <summary>
    /// Simple IUserSelectTaskFactory based upon the catalog task selection dialog
    /// </summary>
    public class CatalogTaskSelectorUIFactory : IUserSelectTaskFactory
    {
        #region IUserSelectTaskFactory Members
        /// <summary>
        /// Initialize must be called before the other members, which use these fields without
        /// checks.
        /// </summary>
        private IAppShell _appshell;
        private Icon _factoryIcon;

        public void Initialize(IAppShell appshell)
        {
            ArgumentValidator.ValidateNonNullReference(appshell, "appshell", GetType().Name);
            _appshell = appshell;

            LoadIcon();
        }

        public string TaskTypeDescription
        {
            get
            {
                // Falls back to the generic label when the shell has no catalog.
                string retVal = Strings.Catalog;

                // use the catalog's display name when a catalog is present
                if (_appshell.Catalog != null)
                {
                    retVal = _appshell.Catalog.DisplayName;
                }

                return retVal;
            }
        }

        /// <summary>
        /// Returns an icon that is to represent all the tasks that this factory can create.
        /// </summary>
        public IntPtr TaskIcon
        {
            // The handle belongs to the icon this factory keeps; callers should not destroy it.
            get { return _factoryIcon.Handle; }
        }

        /// <summary>
        /// Sets the default folder in which dialogs should initially open
        /// </summary>
        /// <remarks>
        /// Does not apply to this implementation because task
        /// selection is not file-based.
        /// </remarks>
        public string DefaultFolder
        {
            set {}
        }

        /// <summary>
        /// Returns true if the this factory creates tasks stored in file.
        /// </summary>
        public bool FileBasedTask
        {
            get { return false; }
        }

        /// <summary>
        /// Returns true if the this factory can create a particular type of ITask
        /// </summary>
        /// <param name="task">Task to query</param>
        public bool IsFactoryTypeofTask(ITask task)
        {
            // Accepts every task, so this factory claims all task types.
            return true;
        }

        /// <summary>
        /// Implementation of IUserSelectTaskFactory.SelectTask
        /// </summary>
        /// <param name="parentWindowHandle">Window handle of the calling window. </param>
        /// <returns>ITask The instance of the task that we are to use.</returns>
        public ITask SelectTask(IntPtr parentWindowHandle)
        {
            ITask result = null;

            try
            {
                // show form
                SelectTaskForm selectTaskForm = new SelectTaskForm(_appshell);
                // Wraps the raw handle so the dialog is owned by the calling window. The handle is
                // cast to int, which assumes it fits in 32 bits.
                Win32Window win32Window = new Win32Window((int) parentWindowHandle);
                if (selectTaskForm.ShowDialog(win32Window) ==
                    System.Windows.Forms.DialogResult.OK)
                {
                    result = selectTaskForm.SelectedTask;
                    // cycle down the wrapper...
                    while (result is ITaskReference)
                    {
                        result = ((ITaskReference) result).ReferencedTask;
                    }
                    // Cancelling the dialog leaves the result null.
                    result = new TaskReference(result);
                }

                // clean up
                selectTaskForm.Dispose();
            }
            catch (Exception e)
            {
                string error = String.Format(Strings.ErrorRetrievingUserSelectedTaskFormat, e.Message);
                EventLogger.WriteMessage(this.GetType().Name, error, MessageType.Error);
            }

            return result;
        }

        #endregion

        private void LoadIcon()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The resource name must match the embedded icon's manifest name, or the stream is
            // null and constructing the Icon fails.
            _factoryIcon = new Icon(assembly.GetManifestResourceStream("Sage.UI.AppShell.Res.Tasks.ico"));
        }
    }
}
