using System;
using System.Collections;
using System.Windows.Forms;
using Sage.UI.Themes;


namespace Sage.UI.AppShell
{
	/// <summary>
	/// Used to browse the groups available to use.
	/// </summary>
    public partial class TaskGroupBrowser : Form
    {
        #region Private Members

        private IAppShell _appshell;

        /// <summary>
        /// Holds TreeNode items only. The list box is unsorted and filled in this order, so a list
        /// box index is also an index into this list. Changing the list after Load breaks that
        /// match.
        /// </summary>
        private readonly ArrayList _folders;
        /// <summary>
        /// Null until OK is pressed with an item selected; Cancel leaves it null.
        /// </summary>
        private TreeNode _selectedNode;

        #endregion

        /// <summary>
        /// Instantiates an instance of the dialog.
        /// </summary>
        /// <param name="folders">List of <see cref="TreeNode"/> folders to choose from.</param>
        /// <param name="appshell">IAppShell to use.</param>
        public TaskGroupBrowser(IAppShell appshell, ArrayList folders)
        {
            // Make sure the appshell was specified.
            ValidateReference("appshell", appshell);

            // Make sure the folders are specified.
            ValidateReference("folders", folders);

            // Set the member appshell.
            _appshell = appshell;

            // Set the folders.
            _folders = folders;

            // Initialize the form.
            InitializeComponent();
        }

        /// <summary>
        /// Sets the selected item to the first item if there are toolbars.
        /// </summary>
        /// <param name="sender">The form.</param>
        /// <param name="e">EventArgs.</param>
        private void TaskGroupBrowser_Load(object sender, EventArgs e)
        {
            // Apply the theme.
            ApplyTheme();
 
            // Insert the list of folders names.
            foreach (TreeNode node in _folders)
            _folderList.Items.Add(node.Text);

            // If there is at least one, default to the first item in the
            // folder list.
            if (_folderList.Items.Count > 0)
                _folderList.SelectedIndex = 0;
        }

        #region UI Events
        
        /// <summary>
        /// Used to set the selected node after the user has pressed the OK
        /// button.
        /// </summary>
        /// <param name="sender">The OK button.</param>
        /// <param name="e">EventArgs.</param>
        private void _okBtn_Click(object sender, EventArgs e)
        {
            // Set the selected node.
            if (_folderList.SelectedIndex >= 0)
                _selectedNode = (TreeNode)_folders[_folderList.SelectedIndex];
        }

        /// <summary>
        /// Returns the selected node.
        /// </summary>
        public TreeNode SelectedNode
        {
            get { return _selectedNode; }
        }
        #endregion

        #region Validation and Theme Methods
        
        /// <summary>
        /// Validates that a reference is actually there.
        /// </summary>
        /// <param name="name">Name of the reference.</param>
        /// <param name="argument">The argument reference.</param>
        private void ValidateReference(string name, Object argument)
        {
            if (argument == null)
            {
                // The message takes no arguments, so the parameter name reaches the exception only
                // through ParamName.
                string msg = string.Format(Strings.NullPassedToTaskGroupBrowserFormat, new object[] { });
                throw new ArgumentNullException(name, msg);
            }
        }
        
        /// <summary>
        /// Applies the theme to the screen and its buttons.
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

                // ButtonStyle is matched without case and must name a FlatStyle member, or
                // Enum.Parse throws.
                FlatStyle btnFlatStyle = (FlatStyle)Enum.Parse(typeof(FlatStyle),
                    dlgTheme.ButtonStyle, true);

                _cancelBtn.FlatStyle = btnFlatStyle;
                _okBtn.FlatStyle = btnFlatStyle;
            }
        }
        
        #endregion
	}
}
