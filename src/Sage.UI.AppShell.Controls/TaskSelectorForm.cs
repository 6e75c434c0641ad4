using System;
using System.ComponentModel.Design;
using System.IO;
using System.Windows.Forms;



#pragma warning disable 618
namespace Sage.UI.AppShell.Controls
{
	/// <summary>
	/// Use to select the task.
	/// </summary>
	public partial class TaskSelectorForm : System.Windows.Forms.Form
	{
        #region Private Members

        private readonly ITaskBar _taskbar;
        private readonly IShellHost _appshell;

        /// <summary>
        /// Null until a task node is selected, and reset by Clear. Cancel does not restore it, so
        /// callers must check the DialogResult before reading SelectedTask.
        /// </summary>
        private ITask _selectedTask;

        #endregion


        /// <summary>
        /// Instantiates an instance of the task and taskbar to use.
        /// </summary>
        /// <param name="taskbar">Taskbar to show task from.</param>
        /// <param name="appshell">IAppShell.</param>
        public TaskSelectorForm(ITaskBar taskbar, IShellHost appshell)
		{
            // Validate the references that were passed.
            ValidateReference("taskbar", taskbar);
            ValidateReference("appshell", appshell);

            // Assign the locals.
            _taskbar = taskbar;
            _appshell = appshell;

			// Initialize the form/components.
			InitializeComponent();
        }

        /// <summary>
        /// Returns the selected task..
        /// </summary>
        public ITask SelectedTask
        {
            get { return _selectedTask; }
        }


        #region UI Events

        /// <summary>
        /// Loads the immediate task groups in this task bar.
        /// </summary>
        /// <param name="sender">The form.</param>
        /// <param name="e">EventArgs.</param>
        private void TaskSelectorForm_Load(object sender, System.EventArgs e)
        {
            // Apply the theme first.
            ApplyTheme();

            // Apply the tasks images.
            _taskTree.ImageList = _appshell.SmallAppImages;

            // variables to hold the startup task.
            TreeNode selectedTaskGroup = null;
            TreeNode selectedTask = null;

            // Go through the list and add the task groups.
            foreach (ITaskGroup group in _taskbar.TaskGroups)
            {
                // A group that throws is skipped, but its node is already in the tree, so it may
                // show only the tasks read before the failure.
                try
                {
                    // Create the node.
                    TreeNode groupNode = new TreeNode(group.Name, 
                        _appshell.ImageManager.IndexOfIcon("Folder"),
                        _appshell.ImageManager.IndexOfIcon("Folder"));
 
                    // Set the tag.
                    groupNode.Tag = group;
 
                    // Add it to the tree.
                    _taskTree.Nodes.Add(groupNode);

                    // Go through the list of tasks and add them.
                    foreach (ITaskItem task in group.Items)
                    {
                        // The same index is used for both states so the icon does not change on
                        // selection.
                        TreeNode taskNode = new TreeNode(task.Name, task.IconIndex,
                            task.IconIndex);
                        // AfterSelect relies on the Tag type: task nodes hold ITaskItem, and group
                        // nodes hold ITaskGroup.
                        taskNode.Tag = task;

                        // Add the state to the list.
                        groupNode.Nodes.Add(taskNode);

                        // Check to see if this is the startup task, and if so, set it
                        // in the tree.
                        if (_taskbar.StartupTask != null && task.ID == _taskbar.StartupTask.ID)
                        {
                            // Matching is by ID. If several tasks share the startup ID, the last
                            // one wins.
                            selectedTaskGroup = groupNode;
                            selectedTask = taskNode;
                        }
                    }
                }
                catch (Exception) { }
            }

            // Check to make sure we have an available tasks.
            if (_taskTree.Nodes.Count >  0)
            {
                // In the fallback, the first node is a group, which AfterSelect ignores, so the
                // labels keep their designer text and SelectedTask stays null.
                if (selectedTaskGroup != null && selectedTask != null)
                {
                    // Expanding fires BeforeExpand, which collapses every root first, so only this
                    // group stays open. Selecting then fires AfterSelect, which fills the labels
                    // and SelectedTask.
                    selectedTaskGroup.Expand();
                    _taskTree.SelectedNode = selectedTask;
                }
                    // Select the first node since its the only one available.
                else
                    _taskTree.SelectedNode = _taskTree.Nodes[0];
            }

                // If nothing was in there, notify the user.
            else
                SetEmptyTreeState();


            // Apply the help reference.
            _helpProvider.Parent = this;
            {
                string helpFile = _appshell.ApplicationInfo.GetPropertyValue("HelpFile") as string;
                // Path.Combine returns HelpFile itself when it is rooted. A relative name is taken
                // from the resource folder, so "App.chm" becomes ResourceFolder\App.chm.
                _helpProvider.FormHelpFile = Path.Combine(Sage.Configuration.ConfigLocator.ResourceFolder,
                    helpFile);
            }
		}		


        /// <summary>
        /// Updates the labels the user can read.
        /// </summary>
        /// <param name="sender">The tree view.</param>
        /// <param name="e">TreeViewEventArgs.</param>
        private void _taskTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Check the tag type that was selected, since only tasks are
            // allowed for the startup task.
            if (e.Node.Tag is ITaskItem)
            {
                _taskNameLbl.Text = ((ITaskItem)e.Node.Tag).Name;
                _taskInfoLbl.Text = ((ITaskItem)e.Node.Tag).TypeDescription;
                // The selection keeps the item's InternalTask, not the ITaskItem shown in the
                // tree.
                _selectedTask = ((ITaskItem)e.Node.Tag).InternalTask;
            }
        }

        /// <summary>
        /// Clears the display details.
        /// </summary>
        private void SetEmptyTreeState()
        {
            _taskNameLbl.Text = Strings.NoTaskSelected;
            _taskInfoLbl.Text = string.Empty;
            _selectedTask = null;
        }

        /// <summary>
        /// Handles expanding tree nodes when they are clicked on.
        /// </summary>
        /// <param name="sender">The tree.</param>
        /// <param name="e">MouseEventArgs.</param>
        private void _taskTree_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Check to see if the left mouse button was clicked.
            if (e.Button == MouseButtons.Left)
            {
                // Check to see if a tree node exists at that location.
                TreeNode node = _taskTree.GetNodeAt(e.X, e.Y);

                // If a node exists at that location, check to see if there
                // are children nodes.
                if (node != null)
                {
                    // Plus/minus glyphs and lines are hidden, so a left click selects the node and
                    // toggles its expansion. Expanding also collapses the other groups through
                    // BeforeExpand.
                    _taskTree.SelectedNode = node;

                    // If its expanded, collapse it.
                    if (node.IsExpanded)
                        node.Collapse();
                        // Otherwise it MUST be collapsed so expand it
                    else
                        node.Expand();
                }
            }
        }

        /// <summary>
        /// Collapses all the nodes currently in the tree.  This method works
        /// best if the BeforeExpand event is fired before the node is
        /// currently expanded.
        /// </summary>
        /// <param name="sender">The tree.</param>
        /// <param name="e">TreeViewCancelEventArgs.</param>
        private void _taskTree_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            // Collapse the root nodes. Since we know that the nodes being
            // in the tree are the only ones we'll be dealing with and
            // will not be adding nodes in real-time, we don't have to worry
            // about asking for the counter each time.
            foreach (TreeNode node in _taskTree.Nodes)
                node.Collapse();
        }

        /// <summary>
        /// Validates that a reference is actually there.
        /// </summary>
        /// <param name="name">Name of the reference.</param>
        /// <param name="argument">The argument reference.</param>
        private void ValidateReference(string name, Object argument)
        {
            if (argument == null)
            {
                string msg = string.Format(Strings.NullWasPassedToOrganizeTasksFormat, name);
                throw new ArgumentNullException(name, msg);
            }
        }
        
		#endregion
        #region Theme Methods

        /// <summary>
		/// Applies the selected UI theme.
		/// </summary>
		private void ApplyTheme()
		{
			ITheme theme = _appshell.Theme;

			if (theme != null)
			{
				Sage.UI.Themes.DialogTheme dlg = new Sage.UI.Themes.DialogTheme(theme);

				BackColor = dlg.BackColor;
				ForeColor = dlg.ForeColor;

				// ButtonStyle is matched without case and must name a FlatStyle member, or
				// Enum.Parse throws. With no theme, the designer styles stay.
				FlatStyle btnFlatStyle = (FlatStyle)Enum.Parse(typeof(FlatStyle),
					dlg.ButtonStyle, true);

				_okBtn.FlatStyle = btnFlatStyle;
				_cancelBtn.FlatStyle = btnFlatStyle;
				_clearBtn.FlatStyle = btnFlatStyle;
			}
		}

		#endregion

        /// <summary>
        /// The designer sets DialogResult.OK on this button, which closes the form, and
        /// SelectedTask already holds the choice.
        /// </summary>
        private void _okBtn_Click(object sender, EventArgs e)
        {
        }

        private void _clearBtn_Click(object sender, EventArgs e)
        {
            // Clear only resets the labels and SelectedTask; the tree highlight stays and the form
            // remains open.
            SetEmptyTreeState();
        }
    }
}
#pragma warning restore 618
