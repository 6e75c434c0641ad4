using Sage.UI.Themes;
using System;
using System.Collections;
using System.Drawing.Imaging;
using System.Text;
using System.Windows.Forms;

namespace Sage.UI.AppShell
{
	public partial class TaskDisabledDlg : Form
	{
        /// <summary>
        /// Indicates that the task should be removed from the taskbar.
        /// </summary>
        public bool RemoveTask
        {
            // False until the check box is toggled. It follows the box's last state however the
            // dialog was closed, so read it after the dialog returns.
            get { return _removeTask; }
        }

        #region Private Members

        private readonly string CAPTION_FORMAT = Strings.NotAvailableFormat;
        private readonly string REMOVE_FROM_TASKBAR_FORMAT = Strings.RemoveFromItemFormat;
        private readonly string SOURCE_COMPONENT_NAME = "ShellTaskDisabledDlg";

        private readonly IAppShell _appshell;
        private bool _removeTask;

        #endregion

        /// <summary>
        /// Reasons are loaded here, but the caption and check box text wait for Load, when
        /// ApplicationInfo is read.
        /// </summary>
        public TaskDisabledDlg(IAppShell appshell, IList reasons)
        {
            // Just as a general sanity check, make sure the appshell and reasons were not null.
            Sage.Diagnostics.ArgumentValidator.ValidateNonNullReference(appshell, "appShell", SOURCE_COMPONENT_NAME);
            Sage.Diagnostics.ArgumentValidator.ValidateNonNullReference(reasons, "reasons", SOURCE_COMPONENT_NAME);

            // Assign the appshell.
            _appshell = appshell;

            // Initialize the form.
            InitializeComponent();

            // Go through the list of reasons and populate them in the details
            // list.
            PopulateDetailsList(reasons);
        }

        #region Initialization 

        /// <summary>
        /// Called when the form is loading and the the appshell settings can
        /// be applied.
        /// </summary>
        private void ApplyApplicationSettings()
        {           
            // Apply the task type to the caption.
            Text = string.Format(CAPTION_FORMAT, _appshell.ApplicationInfo.GetPropertyValue("TaskTypeName") as string);

            // Create a local string to use for the remove from taskbar text.
            StringBuilder taskBarName = new StringBuilder(_appshell.ApplicationInfo.GetPropertyValue("TaskBarName") as string);
            // Only the first character is lowered so the name reads mid-sentence: "Tasks Bar"
            // becomes "tasks Bar".
            taskBarName[0] = char.ToLower(taskBarName[0]);
            
            _removeTaskChkBox.Text = string.Format(REMOVE_FROM_TASKBAR_FORMAT, taskBarName.ToString());
        }

        /// <summary>
        /// Populates the list of reasons from a list of strings.
        /// </summary>
        /// <param name="reasons">The list of reasons.</param>
        private void PopulateDetailsList(IList reasons)
        {
            // Every element must be a non-null string, since the foreach casts each one to string.
            // The list box is sorted, so reasons show alphabetically rather than in the given
            // order.
            foreach (string reason in reasons)
                _reasonList.Items.Add(reason);
        }

        #endregion
        #region UI Events

        /// <summary>
        /// Applies the theme before the form is actually displayed.
        /// </summary>
        /// <param name="sender">The form.</param>
        /// <param name="e">EventArgs.</param>
        private void TaskDisabledDlg_Load(object sender, System.EventArgs e)
        {
            // Apply the theme.
            ApplyTheme();

            // Apply appshell settings.
            ApplyApplicationSettings();
        }

        /// <summary>
        /// Applies the theme to the form and its buttons.
        /// </summary>
        private void ApplyTheme()
        {
            ITheme theme = _appshell.Theme;

            // With no theme, the designer's colours and button styles stay.
            if (theme != null)
            {
                DialogTheme dlgTheme = new DialogTheme(theme);
                BackColor = dlgTheme.BackColor;
                ForeColor = dlgTheme.ForeColor;

                // ButtonStyle is matched without case and must name a FlatStyle member: "flat"
                // gives FlatStyle.Flat, and any other text makes Enum.Parse throw.
                FlatStyle btnFlatStyle = (FlatStyle)Enum.Parse(typeof(FlatStyle),
                    dlgTheme.ButtonStyle, true);

                _okBtn.FlatStyle = btnFlatStyle;
                _removeTaskChkBox.FlatStyle = btnFlatStyle;
            }
        }

        /// <summary>
        /// Sets the RemoveTask if the user clicks the remove task button.
        /// </summary>
        /// <param name="sender">Button.</param>
        /// <param name="e">EventArgs.</param>
        private void _removeTaskChkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            _removeTask = _removeTaskChkBox.Checked;
        }
        #endregion
	}
}
