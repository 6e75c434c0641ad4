/*
 * Shows the task bar's groups and tasks as a two-level tree and lets the user create, rename,
 * delete, reorder and move them, writing each change straight to the ITaskBar model. Load builds
 * one root node per group and one child node per task, and tags each node with its model object.
 * The edit handlers read that Tag to decide whether they act on a group or a task. Buttons and F2
 * act on the selected node, while the context menu acts on _clickedNode, which MouseDown records
 * on a right-click and also uses to choose the menu items shown. Renames go through the tree's
 * label editor and are checked in AfterLabelEdit before they reach the model.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Sage.Configuration;
using Sage.UI.Themes;
using Sage.UI.Help;

namespace Sage.UI.AppShell
{
    /// <summary>
    /// Dialog that edits the task bar's groups and tasks in place. Each root node's Tag is an
    /// ITaskGroup and each child's Tag is an ITaskItem, and the node order matches the model order.
    /// Every tree edit below is mirrored to the model so the two stay in step.
    /// </summary>
    public class OrganazeTasksForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The model being edited. Its TaskGroups order and each group's Items order are what the
        /// tree node order has to match.
        /// </summary>
        private readonly ITaskBar _taskbar;
        private readonly IShellHost _appshell;

        /// <summary>
        /// Set by a left MouseDown on a node and read and cleared by AfterSelect, so only a
        /// selection made by clicking toggles a group's expansion.
        /// </summary>
        private bool _clicked;
        /// <summary>
        /// Node under the most recent right-click, or null when empty space was clicked. Every
        /// context menu handler acts on this node, even when it differs from SelectedNode.
        /// </summary>
        private System.Windows.Forms.TreeNode _clickedNode;

        private System.Windows.Forms.Label _instructionLbl;
        private System.Windows.Forms.Button _createGroupBtn;
        private System.Windows.Forms.Button _renameBtn;
        private System.Windows.Forms.Button _moveToBtn;
        private System.Windows.Forms.Button _deleteBtn;
        private System.Windows.Forms.Button _closeBtn;
        private System.Windows.Forms.Panel _iconSpacerPanel;
        private System.Windows.Forms.TreeView _taskTree;

        private System.Windows.Forms.Panel _infoPanel;
        private System.Windows.Forms.Label _selectedItemLbl;
        private System.Windows.Forms.Label _taskTypeLbl;

        private System.Windows.Forms.MenuItem _createGroupMnu;
        private System.Windows.Forms.MenuItem _renameMnu;
        private System.Windows.Forms.MenuItem _deleteMnu;
        private System.Windows.Forms.MenuItem _moveToGroupMnu;
        private System.Windows.Forms.ContextMenu _taskMenu;
        private System.Windows.Forms.MenuItem _moveUpMnu;
        private System.Windows.Forms.MenuItem _moveDownMnu;
        private System.Windows.Forms.MenuItem _seperator1Mnu;
        private System.Windows.Forms.MenuItem _seperator2Mnu;
        private System.Windows.Forms.Label _descriptionLbl;
        private System.Windows.Forms.Label _nameLbl;
        private Sage.UI.Help.HelpProvider _helpProvider;
        private System.ComponentModel.IContainer components;

     /// <summary>
     /// Throws ArgumentNullException when either argument is null.
     /// </summary>
     public OrganazeTasksForm(ITaskBar taskbar, IShellHost appshell)
        {
            // Both checks run before any field is set or any control is built, so a null argument
            // fails before the form exists in a usable state.
            ValidateReference("taskbar", taskbar);
            ValidateReference("appshell", appshell);

            _taskbar = taskbar;
            _appshell = appshell;

            // The title is set after this call so it replaces any title that ApplyResources gives
            // the form from its resources.
            InitializeComponent();

            //set the title of the organize window its TaskBar's name.
            this.Text = string.Format(Strings.OrganizeFormat, _appshell.ApplicationInfo.GetPropertyValue("TaskBarName"));
        }

        /// <summary>
        /// Disposes the container of non-control components created in InitializeComponent. The
        /// base call disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Designer Code

        /// <summary>
        /// Builds the controls, applies localized layout and text from resources, sets help pages
        /// and wires events. The close button returns OK and is also the CancelButton, so Esc
        /// closes the dialog with OK. The tree allows label editing, which all renames use, and it
        /// carries _taskMenu as its right-click menu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrganazeTasksForm));
            this._instructionLbl = new System.Windows.Forms.Label();
            this._createGroupBtn = new System.Windows.Forms.Button();
            this._renameBtn = new System.Windows.Forms.Button();
			this._moveToBtn = new System.Windows.Forms.Button();
			this._deleteBtn = new System.Windows.Forms.Button();
            this._closeBtn = new System.Windows.Forms.Button();
            this._iconSpacerPanel = new System.Windows.Forms.Panel();
            this._taskTree = new System.Windows.Forms.TreeView();
            this._taskMenu = new System.Windows.Forms.ContextMenu();
            this._createGroupMnu = new System.Windows.Forms.MenuItem();
            this._seperator1Mnu = new System.Windows.Forms.MenuItem();
			this._renameMnu = new System.Windows.Forms.MenuItem();
			this._deleteMnu = new System.Windows.Forms.MenuItem();
            this._seperator2Mnu = new System.Windows.Forms.MenuItem();
            this._moveUpMnu = new System.Windows.Forms.MenuItem();
            this._moveDownMnu = new System.Windows.Forms.MenuItem();
			this._moveToGroupMnu = new System.Windows.Forms.MenuItem();
            this._infoPanel = new System.Windows.Forms.Panel();
            this._nameLbl = new System.Windows.Forms.Label();
            this._descriptionLbl = new System.Windows.Forms.Label();
            this._taskTypeLbl = new System.Windows.Forms.Label();
            this._selectedItemLbl = new System.Windows.Forms.Label();
            this._helpProvider = new Sage.UI.Help.HelpProvider(this.components);
            this._iconSpacerPanel.SuspendLayout();
            this._infoPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _instructionLbl
            // 
            this._instructionLbl.BackColor = System.Drawing.Color.Transparent;
            this._helpProvider.SetHelpFile(this._instructionLbl, null);
            this._helpProvider.SetHelpPage(this._instructionLbl, null);
            resources.ApplyResources(this._instructionLbl, "_instructionLbl");
            this._instructionLbl.Name = "_instructionLbl";
            this._instructionLbl.Click += new System.EventHandler(this._instructionLbl_Click);
            // 
            // _createGroupBtn
            // 
            this._createGroupBtn.BackColor = System.Drawing.Color.Transparent;
            this._helpProvider.SetHelpFile(this._createGroupBtn, null);
            this._helpProvider.SetHelpPage(this._createGroupBtn, "AppShell_Organize(TaskBarName)_CreateGroupButton.htm");
            resources.ApplyResources(this._createGroupBtn, "_createGroupBtn");
            this._createGroupBtn.Name = "_createGroupBtn";
            this._createGroupBtn.UseVisualStyleBackColor = false;
            this._createGroupBtn.Click += new System.EventHandler(this._createGroupBtn_Click);
            // 
            // _renameBtn
            // 
            this._renameBtn.BackColor = System.Drawing.Color.Transparent;
            this._helpProvider.SetHelpFile(this._renameBtn, null);
            this._helpProvider.SetHelpPage(this._renameBtn, "AppShell_Organize(TaskBarName)_RenameButton.htm");
            resources.ApplyResources(this._renameBtn, "_renameBtn");
            this._renameBtn.Name = "_renameBtn";
            this._renameBtn.UseVisualStyleBackColor = false;
            this._renameBtn.Click += new System.EventHandler(this._renameBtn_Click);
            // 
            // _moveToBtn
            // 
            this._moveToBtn.BackColor = System.Drawing.Color.Transparent;
            this._helpProvider.SetHelpFile(this._moveToBtn, null);
            this._helpProvider.SetHelpPage(this._moveToBtn, "AppShell_Organize(TaskBarName)_MoveToGroupButton.htm");
            resources.ApplyResources(this._moveToBtn, "_moveToBtn");
            this._moveToBtn.Name = "_moveToBtn";
            this._moveToBtn.UseVisualStyleBackColor = false;
            this._moveToBtn.Click += new System.EventHandler(this._moveToBtn_Click);
            // 
            // _deleteBtn
            // 
            this._deleteBtn.BackColor = System.Drawing.Color.Transparent;
            this._helpProvider.SetHelpFile(this._deleteBtn, null);
            this._helpProvider.SetHelpPage(this._deleteBtn, "AppShell_Organize(TaskBarName)_RemoveButton.htm");
            resources.ApplyResources(this._deleteBtn, "_deleteBtn");
            this._deleteBtn.Name = "_deleteBtn";
            this._deleteBtn.UseVisualStyleBackColor = false;
            this._deleteBtn.Click += new System.EventHandler(this._deleteBtn_Click);
            // 
            // _closeBtn
            // 
            resources.ApplyResources(this._closeBtn, "_closeBtn");
            this._closeBtn.BackColor = System.Drawing.Color.Transparent;
            this._closeBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._helpProvider.SetHelpFile(this._closeBtn, null);
            this._helpProvider.SetHelpPage(this._closeBtn, "Common_CloseButton.htm");
            this._closeBtn.Name = "_closeBtn";
            this._closeBtn.UseVisualStyleBackColor = false;
            // 
            // _iconSpacerPanel
            // 
            resources.ApplyResources(this._iconSpacerPanel, "_iconSpacerPanel");
            this._iconSpacerPanel.BackColor = System.Drawing.SystemColors.Window;
            this._iconSpacerPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._iconSpacerPanel.Controls.Add(this._taskTree);
            this._helpProvider.SetHelpFile(this._iconSpacerPanel, null);
            this._helpProvider.SetHelpPage(this._iconSpacerPanel, null);
            this._iconSpacerPanel.Name = "_iconSpacerPanel";
            // 
            // _taskTree
            // 
            resources.ApplyResources(this._taskTree, "_taskTree");
            this._taskTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._taskTree.ContextMenu = this._taskMenu;
            this._taskTree.FullRowSelect = true;
            this._helpProvider.SetHelpFile(this._taskTree, null);
            this._helpProvider.SetHelpPage(this._taskTree, "AppShell_Organize(TaskBarName)_TaskListGroupBox.htm");
            this._taskTree.HideSelection = false;
            this._taskTree.ItemHeight = 20;
            this._taskTree.LabelEdit = true;
            this._taskTree.Name = "_taskTree";
            this._taskTree.ShowLines = false;
            this._taskTree.ShowPlusMinus = false;
            this._taskTree.ShowRootLines = false;
            this._taskTree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this._taskTree_BeforeExpand);
            this._taskTree.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this._taskTree_AfterLabelEdit);
            this._taskTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this._taskTree_AfterSelect);
            this._taskTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this._taskTree_KeyDown);
            this._taskTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this._taskTree_MouseDown);
			// 
			// _taskMenu
			// 
            this._taskMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this._createGroupMnu,
            this._seperator1Mnu,
            this._renameMnu,
            this._deleteMnu,
            this._seperator2Mnu,
            this._moveUpMnu,
            this._moveDownMnu,
            this._moveToGroupMnu});
            // 
            // _createGroupMnu
            // 
            this._createGroupMnu.Index = 0;
            resources.ApplyResources(this._createGroupMnu, "_createGroupMnu");
            this._createGroupMnu.Click += new System.EventHandler(this._createGroupMnu_Click);
            // 
            // _seperator1Mnu
            // 
            this._seperator1Mnu.Index = 1;
            resources.ApplyResources(this._seperator1Mnu, "_seperator1Mnu");
            // 
            // _renameMnu
            // 
            this._renameMnu.Index = 2;
            resources.ApplyResources(this._renameMnu, "_renameMnu");
            this._renameMnu.Click += new System.EventHandler(this._renameMnu_Click);
            // 
            // _deleteMnu
            // 
            this._deleteMnu.Index = 3;
            resources.ApplyResources(this._deleteMnu, "_deleteMnu");
            this._deleteMnu.Click += new System.EventHandler(this._deleteMnu_Click);
            // 
            // _seperator2Mnu
            // 
            this._seperator2Mnu.Index = 4;
            resources.ApplyResources(this._seperator2Mnu, "_seperator2Mnu");
            // 
            // _moveUpMnu
            // 
            this._moveUpMnu.Index = 5;
            resources.ApplyResources(this._moveUpMnu, "_moveUpMnu");
            this._moveUpMnu.Click += new System.EventHandler(this._moveUpMnu_Click);
            // 
            // _moveDownMnu
            // 
            this._moveDownMnu.Index = 6;
            resources.ApplyResources(this._moveDownMnu, "_moveDownMnu");
            this._moveDownMnu.Click += new System.EventHandler(this._moveDownMnu_Click);
            // 
            // _moveToGroupMnu
            // 
            this._moveToGroupMnu.Index = 7;
            resources.ApplyResources(this._moveToGroupMnu, "_moveToGroupMnu");
            this._moveToGroupMnu.Click += new System.EventHandler(this._moveToGroupMnu_Click);
            // 
            // _infoPanel
            // 
            resources.ApplyResources(this._infoPanel, "_infoPanel");
            this._infoPanel.BackColor = System.Drawing.Color.Transparent;
            this._infoPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._infoPanel.Controls.Add(this._nameLbl);
            this._infoPanel.Controls.Add(this._descriptionLbl);
            this._infoPanel.Controls.Add(this._taskTypeLbl);
            this._infoPanel.Controls.Add(this._selectedItemLbl);
            this._helpProvider.SetHelpFile(this._infoPanel, null);
            this._helpProvider.SetHelpPage(this._infoPanel, "AppShell_Organize(TaskBarName)_DescriptionGroupBox.htm");
            this._infoPanel.Name = "_infoPanel";
            // 
            // _nameLbl
            // 
            resources.ApplyResources(this._nameLbl, "_nameLbl");
            this._helpProvider.SetHelpFile(this._nameLbl, null);
            this._helpProvider.SetHelpPage(this._nameLbl, "AppShell_Organize(TaskBarName)_DescriptionGroupBox.htm");
            this._nameLbl.Name = "_nameLbl";
            // 
            // _descriptionLbl
            // 
            resources.ApplyResources(this._descriptionLbl, "_descriptionLbl");
            this._helpProvider.SetHelpFile(this._descriptionLbl, null);
            this._helpProvider.SetHelpPage(this._descriptionLbl, "AppShell_Organize(TaskBarName)_DescriptionGroupBox.htm");
            this._descriptionLbl.Name = "_descriptionLbl";
            // 
            // _taskTypeLbl
            // 
            resources.ApplyResources(this._taskTypeLbl, "_taskTypeLbl");
            this._helpProvider.SetHelpFile(this._taskTypeLbl, null);
            this._helpProvider.SetHelpPage(this._taskTypeLbl, "AppShell_Organize(TaskBarName)_DescriptionGroupBox.htm");
            this._taskTypeLbl.Name = "_taskTypeLbl";
            // 
            // _selectedItemLbl
            // 
            resources.ApplyResources(this._selectedItemLbl, "_selectedItemLbl");
            this._helpProvider.SetHelpFile(this._selectedItemLbl, null);
            this._helpProvider.SetHelpPage(this._selectedItemLbl, "AppShell_Organize(TaskBarName)_DescriptionGroupBox.htm");
            this._selectedItemLbl.Name = "_selectedItemLbl";
            // 
            // _helpProvider
            // 
            this._helpProvider.FormHelpFile = null;
            this._helpProvider.FormHelpTopicPage = null;
            this._helpProvider.Parent = null;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this._closeBtn;
            this.Controls.Add(this._infoPanel);
            this.Controls.Add(this._iconSpacerPanel);
            this.Controls.Add(this._closeBtn);
            this.Controls.Add(this._deleteBtn);
            this.Controls.Add(this._moveToBtn);
            this.Controls.Add(this._renameBtn);
            this.Controls.Add(this._createGroupBtn);
            this.Controls.Add(this._instructionLbl);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OrganazeTasksForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.OrganazeTasksForm_Load);
            this._iconSpacerPanel.ResumeLayout(false);
            this._infoPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Event Handling

        private void OrganazeTasksForm_Load(object sender, EventArgs e)
        {
            // The theme is applied first, so the form and its buttons are restyled before the tree
            // is filled.
            ApplyTheme();

            // The icon indexes given to each node below are resolved against this image list.
            _taskTree.ImageList = _appshell.SmallAppImages;

            // The expand and collapse handlers are attached here rather than in
            // InitializeComponent. Each one swaps the node's icon between the open and closed
            // folder.
            _taskTree.AfterCollapse += new TreeViewEventHandler(OnAfterCollapse);
            _taskTree.AfterExpand += new TreeViewEventHandler(OnAfterExpand);

            foreach (ITaskGroup grp in _taskbar.TaskGroups)
            {
                // If reading a group throws, loading goes on with the next group. A group node
                // already added stays, with the items added before the failure.
                try
                {
                    // Groups start with the closed-folder icon; the expand and collapse handlers
                    // swap it.
                    TreeNode tNode = new TreeNode(grp.Name, _appshell.ImageManager.IndexOfIcon("ClosedFolder"), _appshell.ImageManager.IndexOfIcon("ClosedFolder"));
                    // Every later edit depends on this Tag to find the model object behind the
                    // node.
                    tNode.Tag = grp;
                    _taskTree.Nodes.Add(tNode);

                    foreach (ITaskItem item in grp.Items)
                    {
                        TreeNode iNode = new TreeNode(item.Name, item.IconIndex, item.IconIndex);
                        iNode.Tag = item;
                        tNode.Nodes.Add(iNode);
                    }  
                }
                catch (Exception)
                {
                    //No punishment here : )
                }
            }

            // Selecting the first node fills the info labels and enables the buttons. An empty
            // task bar disables them instead.
            if (_taskTree.Nodes.Count > 0)
                _taskTree.SelectedNode = _taskTree.Nodes[0];
            else
                SetEmptyTreeState();

            //set help provider properties
            _helpProvider.Parent = this;

            // The property value is cast to string. A value of another type throws
            // InvalidCastException here, and a null name makes Path.Combine throw on the next
            // line.
            string helpFilename = (string)_appshell.ApplicationInfo.GetPropertyValue("HelpFile");
            // The help file name from application info is resolved against the resource folder.
            _helpProvider.FormHelpFile = Path.Combine(ConfigLocator.ResourceFolder, helpFilename);
        }

        /// <summary>
        /// Sets both the normal and the selected image, so an expanded group shows the open folder
        /// whether or not it is selected.
        /// </summary>
        private void OnAfterExpand(object sender, TreeViewEventArgs args)
        {
            args.Node.SelectedImageIndex = _appshell.ImageManager.IndexOfIcon("Folder");
            args.Node.ImageIndex = _appshell.ImageManager.IndexOfIcon("Folder");
        }

        /// <summary>
        /// Restores the closed-folder icon that Load and CreateNewGroup give every new group node.
        /// </summary>
        private void OnAfterCollapse(object sender, TreeViewEventArgs args)
        {
            args.Node.SelectedImageIndex = _appshell.ImageManager.IndexOfIcon("ClosedFolder");
            args.Node.ImageIndex = _appshell.ImageManager.IndexOfIcon("ClosedFolder");
        }

        private void _taskTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only tasks can be moved to another group; groups cannot be nested.
            _moveToBtn.Enabled = !(e.Node.Tag is ITaskGroup);
            // Rename and Delete apply to both groups and tasks. Setting them here re-enables them
            // after SetEmptyTreeState turned them off.
            _renameBtn.Enabled = true;
            _deleteBtn.Enabled = true;

            if (e.Node.Tag is ITaskGroup)
            {
                // A Label treats "&" as a mnemonic prefix, so it is doubled to show a literal
                // ampersand.
                _selectedItemLbl.Text = ((ITaskGroup)e.Node.Tag).Name.Replace("&", "&&");
                _taskTypeLbl.Text = Strings.Group;
                // Only a left click toggles a group; a keyboard selection leaves it as it is. The
                // flag is reset below whatever the selection was.
                if (_clicked)
                {
                    if (e.Node.IsExpanded)
                        e.Node.Collapse();
                    else
                    {
                         // Collapse every group first so at most one is open at a time;
                         // BeforeExpand enforces the same rule.
                         foreach (TreeNode node in _taskTree.Nodes)
                            node.Collapse();

                        // Expand raises BeforeExpand, which collapses every root again. That is
                        // harmless here, because the groups were already collapsed just above.
                        e.Node.Expand();
                    }
                }
            }
            else if (e.Node.Tag is ITaskItem)
            {
                // A task shows its type description where a group shows the fixed group caption.
                _selectedItemLbl.Text = ((ITaskItem)e.Node.Tag).Name.Replace("&", "&&");
                _taskTypeLbl.Text = ((ITaskItem)e.Node.Tag).TypeDescription.Replace("&", "&&");
            }
            // The flag is cleared even when the node is a task, so a stale click can't later
            // toggle a group reached with the arrow keys.
            _clicked = false;
        }

        private void _taskTree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {               
            // A null label means the edit was cancelled. Only a non-empty label is written back to
            // the group or task; an empty one is refused, and the node keeps its name.
            if ((e.Label != null) && (e.Label.Length > 0))
            {
                if (e.Node.Tag is ITaskGroup)
                {
                    // A group name longer than MaxGroupNameSize is rejected. A name of exactly
                    // that length passes.
                    if (e.Label.Length > TaskBarConstants.MaxGroupNameSize)
                    {
                        MessageBox.Show(this, string.Format(Strings.MaximumSizeForGroupNameFormat, TaskBarConstants.MaxGroupNameSize), Strings.InvalidGroupName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        // CancelEdit restores the old text, and BeginEdit reopens the editor so
                        // the user can correct the name.
                        e.CancelEdit = true;
                        e.Node.BeginEdit();
                        return;
                    }
                    else if (string.Compare(((ITaskGroup)e.Node.Tag).Name, e.Label, true) != 0 && _taskbar.ContainsGroup(e.Label))
                    {
                        // Reached only when the new label differs from the group's current name
                        // ignoring case and the task bar already holds a group with that name.
                        // Changing only the case of its own name, for example "Sales" to "SALES",
                        // skips the duplicate check.
                        MessageBox.Show(this, Strings.GroupWithThisNameAlreadyExists, Strings.InvalidGroupName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        e.CancelEdit = true;
                        e.Node.BeginEdit();
                        return;
                    }

                    ((ITaskGroup)e.Node.Tag).Name = e.Label;

                    // The info labels are refreshed from the model after the rename.
                    _selectedItemLbl.Text = ((ITaskGroup)e.Node.Tag).Name.Replace("&", "&&");
                    _taskTypeLbl.Text = Strings.Group;
                }
                else if (e.Node.Tag is ITaskItem)
                {
                    // Tasks get only a length check. Two tasks may share a name.
                    if (e.Label.Length > TaskBarConstants.MaxTaskNameSize)
                    {
                        MessageBox.Show(this, string.Format(Strings.InvalidTaskNameMaximumSizeIsFormat, TaskBarConstants.MaxTaskNameSize),
                            Strings.InvalidTaskName, MessageBoxButtons.OK, MessageBoxIcon.Hand);

                        e.CancelEdit = true;
                        e.Node.BeginEdit();
                        return;
                    }

                    ((ITaskItem)e.Node.Tag).Name = e.Label;

                    _selectedItemLbl.Text = ((ITaskItem)e.Node.Tag).Name.Replace("&", "&&");
                    _taskTypeLbl.Text = ((ITaskItem)e.Node.Tag).TypeDescription.Replace("&", "&&");
                }
            }
            else if (e.Label != null)
            {
                // An empty label is refused, so the node goes back to its old text and the model
                // is left unchanged.
                e.CancelEdit = true;
            }
        }

        /// <summary>
        /// Does nothing when no node is selected. The edit itself is validated in AfterLabelEdit.
        /// </summary>
        private void _renameBtn_Click(object sender, EventArgs e)
        {
            if (_taskTree.SelectedNode != null)
                RenameNode(_taskTree.SelectedNode);
        }

        /// <summary>
        /// Opens the tree's in-place editor on the node. The result comes back through
        /// AfterLabelEdit, which validates it and writes it to the model.
        /// </summary>
        private void RenameNode(TreeNode node)
        {
            node.BeginEdit();
        }

        private void _createGroupBtn_Click(object sender, EventArgs e)
        {
            CreateNewGroup();
        }

        /// <summary>
        /// Adds a group to the model under the task bar's default name, then adds a matching node
        /// and opens it for renaming. Both the button and the context menu item call this.
        /// </summary>
        private void CreateNewGroup()
        {
            _taskbar.AddGroup(_taskbar.DefaultGroupName());
            // The last group is taken as the one just added, and its node is appended last, so
            // tree order keeps following TaskGroups order.
            ITaskGroup newGroup = (ITaskGroup)_taskbar.TaskGroups[_taskbar.TaskGroups.Count - 1];

            TreeNode newNode = new TreeNode(newGroup.Name, _appshell.ImageManager.IndexOfIcon("ClosedFolder"), _appshell.ImageManager.IndexOfIcon("ClosedFolder"));
            newNode.Tag = newGroup;

            _taskTree.Nodes.Add(newNode);
            // Selecting the new node raises AfterSelect, which fills the info labels and enables
            // Rename and Delete before the editor opens.
            _taskTree.SelectedNode = _taskTree.Nodes[_taskTree.Nodes.Count - 1];
            // The new group goes straight into label edit, so its name passes the same length and
            // duplicate checks as a rename.
            _taskTree.SelectedNode.BeginEdit();
        }

        /// <summary>
        /// Asks for confirmation, with different wording for a group and a task, before deleting
        /// the selected node.
        /// </summary>
        private void _deleteBtn_Click(object sender, EventArgs e)
        {
            if (_taskTree.SelectedNode != null)
            {
                string confirmMessage = null;

                if (_taskTree.SelectedNode.Tag is ITaskGroup)
                    confirmMessage = string.Format(Strings.ConfirmRemoveGroupFormat, _taskTree.SelectedNode.Text);
                else
                    confirmMessage = string.Format(Strings.ConfirmRemoveFormat, _taskTree.SelectedNode.Text);

                if (MessageBox.Show(this, confirmMessage, Strings.ConfirmRemoval, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    DeleteNode(_taskTree.SelectedNode);
            }
        }

        /// <summary>
        /// Changes the model first and then the tree. A group is removed through its own Delete,
        /// and a task is removed from its parent group's Items.
        /// </summary>
        private void DeleteNode(TreeNode node)
        {
            if (node.Tag is ITaskGroup)
            {
                ((ITaskGroup)node.Tag).Delete();
                _taskTree.Nodes.Remove(node);
            }
            else if (node.Tag is ITaskItem)
            {
                ITaskItem taskItem = (ITaskItem)node.Tag;

                ((ITaskGroup)node.Parent.Tag).Items.Remove(taskItem);
                // The task node is removed from its parent's children, so the parent group node
                // stays in the tree even when this leaves it empty.
                node.Parent.Nodes.Remove(node);
            }

            // Removing the selected node can leave nothing selected, so the first node is selected
            // again when any remain; with none left the buttons and labels are emptied.
            if (_taskTree.Nodes.Count > 0 && _taskTree.SelectedNode == null)
                _taskTree.SelectedNode = _taskTree.Nodes[0];
            else if (_taskTree.Nodes.Count == 0)
                SetEmptyTreeState();
        }

        /// <summary>
        /// Leaves Create Group enabled, so a group can still be added to an empty task bar.
        /// </summary>
        private void SetEmptyTreeState()
        {
            _renameBtn.Enabled = false;
            _deleteBtn.Enabled = false;
            _moveToBtn.Enabled = false;

            _selectedItemLbl.Text = string.Empty;
            _taskTypeLbl.Text = string.Empty;
        }

        /// <summary>
        /// Left and right clicks are handled differently. A left click feeds the expand toggle, and
        /// a right click records _clickedNode and sets up the context menu before it opens.
        /// </summary>
        private void _taskTree_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                TreeNode node = _taskTree.GetNodeAt(e.X, e.Y);
                // A click on empty space selects nothing, so it must not mark the next selection.
                _clicked = node != null;
                // Clicking a node that is already selected raises no AfterSelect, so the expand
                // toggle happens here. _clicked is cleared so a later keyboard selection is not
                // treated as a click.
                if (node != null && node.IsSelected)
                {
                    if (node.IsExpanded)
                        node.Collapse();
                    else
                        node.Expand();

                    _clicked = false;
                    return;
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right-click does not change the selection, so the context menu handlers act on
                // this node rather than on SelectedNode.
                _clickedNode = _taskTree.GetNodeAt(e.X, e.Y);
                // Showing or hiding each item on every right-click undoes the state left by the
                // previous right-click.
                if (_clickedNode == null)
                {
                    // Right-clicking empty space leaves only Create Group in the menu.
                    _renameMnu.Visible = false;
                    _deleteMnu.Visible = false;
                    _moveUpMnu.Visible = false;
                    _moveDownMnu.Visible = false;
                    _moveToGroupMnu.Visible = false;
                    _seperator1Mnu.Visible = false;
                    _seperator2Mnu.Visible = false;
                    return;
                }
                else
                {
                    // Move To Group is not set here. The group and task branches below decide
                    // whether it shows.
                    _renameMnu.Visible = true;
                    _deleteMnu.Visible = true;
                    _seperator1Mnu.Visible = true;
                    _seperator2Mnu.Visible = true;
                    _moveUpMnu.Visible = true;
                    _moveDownMnu.Visible = true;
                }

                if (_clickedNode.Tag is ITaskGroup)
                {
                    // Groups are ranked among the root nodes and tasks among their siblings.
                    // Disabling Up at the first position and Down at the last keeps
                    // MoveNodeUp/MoveNodeDown from getting an index out of range.
                    _moveUpMnu.Enabled = (_taskTree.Nodes.IndexOf(_clickedNode) > 0);
                    _moveDownMnu.Enabled = (_taskTree.Nodes.IndexOf(_clickedNode) < _taskTree.Nodes.Count - 1);
                    // Groups can't be moved into another group, so the item is hidden for them.
                    _moveToGroupMnu.Visible = false;
                }
                else if (_clickedNode.Tag is ITaskItem)
                {
                    // A task's position is counted among its siblings in the same group. The first
                    // task can't move up, and the last can't move down.
                    _moveUpMnu.Enabled = (_clickedNode.Parent.Nodes.IndexOf(_clickedNode) > 0);
                    _moveDownMnu.Enabled = (_clickedNode.Parent.Nodes.IndexOf(_clickedNode) < _clickedNode.Parent.Nodes.Count - 1);
                    _moveToGroupMnu.Visible = true;
                }
            }
        }

        private void _taskTree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // This runs before the expand takes effect, so the node being expanded still opens
            // after all groups are collapsed.
            foreach (TreeNode node in _taskTree.Nodes)
                node.Collapse();
        }

        /// <summary>
        /// Acts on the selected node. MoveItemNodeToNewGroup ignores it when it is a group.
        /// </summary>
        private void _moveToBtn_Click(object sender, EventArgs e)
        {
            MoveSelectedItemToNewGroup();
        }

        /// <summary>
        /// Assumes the node is not already first among its siblings, which the context menu checks
        /// by disabling Move Up. For a task in A,B,C, moving B (index 1) up removes it, leaving
        /// A,C, and then inserts it at 0, giving B,A,C. The model's Items list gets the same
        /// RemoveAt(1) and Insert(0).
        /// </summary>
        private void MoveNodeUp(TreeNode node)
        {
            if (node.Tag is ITaskGroup)
            {
                // The index is taken before removal. Since removal only shifts nodes after this
                // one, index - 1 is still the slot above it, and Move gets the node's final
                // position.
                int index = _taskTree.Nodes.IndexOf(node) - 1;
                _taskTree.Nodes.Remove(node);
                _taskTree.Nodes.Insert(index, node);
                ((ITaskGroup)node.Tag).Move(index);
            }
            else if (node.Tag is ITaskItem)
            {
                TreeNode parentNode = node.Parent;
                // The model list is changed with the same RemoveAt/Insert pair as the child nodes.
                // This relies on the group's Items order matching the child node order, which
                // loading and every edit keep.
                int index = parentNode.Nodes.IndexOf(node);

                parentNode.Nodes.Remove(node);
                parentNode.Nodes.Insert(index - 1, node);

                ((ITaskGroup)parentNode.Tag).Items.RemoveAt(index); ;
                ((ITaskGroup)parentNode.Tag).Items.Insert(index - 1, (ITaskItem)node.Tag);
            }
        }

        /// <summary>
        /// Assumes the node is not already last among its siblings, which the context menu checks
        /// by disabling Move Down. For a task in A,B,C, moving B (index 1) down removes it, leaving
        /// A,C, and then inserts it at 2, giving A,C,B. The model gets the same RemoveAt(1) and
        /// Insert(2).
        /// </summary>
        private void MoveNodeDown(TreeNode node)
        {
            if (node.Tag is ITaskGroup)
            {
                // The target index is taken before removal. For example, with A,B,C and A at index
                // 0 the target is 1; removing A leaves B,C, and inserting at 1 gives B,A,C.
                int index = _taskTree.Nodes.IndexOf(node) + 1;
                _taskTree.Nodes.Remove(node);
                _taskTree.Nodes.Insert(index, node);
                ((ITaskGroup)node.Tag).Move(index);
            }
            else if (node.Tag is ITaskItem)
            {
                TreeNode parentNode = node.Parent;
                int index = parentNode.Nodes.IndexOf(node);

                parentNode.Nodes.Remove(node);
                parentNode.Nodes.Insert(index + 1, node);

                ((ITaskGroup)parentNode.Tag).Items.RemoveAt(index); ;
                ((ITaskGroup)parentNode.Tag).Items.Insert(index + 1, (ITaskItem)node.Tag);
            }
        }

        /// <summary>
        /// Does nothing when no node is selected.
        /// </summary>
        private void MoveSelectedItemToNewGroup()
        {
            if (_taskTree.SelectedNode != null)
                MoveItemNodeToNewGroup(_taskTree.SelectedNode);
        }

        /// <summary>
        /// Moves a task to the end of the group chosen in the browser, both in the model and in the
        /// tree, so the two orders still match. If the task's own group is chosen, the task ends up
        /// last in that group. Group nodes are ignored.
        /// </summary>
        private void MoveItemNodeToNewGroup(TreeNode node)
        {
            if (node.Tag is ITaskItem)
            {
                // A null result means the browser was cancelled, and nothing changes.
                TreeNode treeNode = SelectGroupFolder();
                if (treeNode != null)
                {
                    ((ITaskGroup)node.Parent.Tag).Items.Remove((ITaskItem)node.Tag);
                    node.Parent.Nodes.Remove(node);
                    ((ITaskGroup)treeNode.Tag).Items.Add((ITaskItem)node.Tag);
                    treeNode.Nodes.Add(node);
                 }   
            }
        }

        /// <summary>
        /// Shows the group browser over the current root nodes and returns the node chosen with OK,
        /// or null otherwise. The using block disposes the dialog before the result is returned.
        /// </summary>
        private TreeNode SelectGroupFolder()
        {
            TreeNode selectedNode = null;

            // The browser is given the root group nodes, and the node it returns must carry an
            // ITaskGroup Tag.
            ArrayList groups = new ArrayList();
            foreach (TreeNode grp in _taskTree.Nodes)
                groups.Add(grp);
            using (TaskGroupBrowser dlg = new TaskGroupBrowser(_appshell, groups))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    selectedNode = dlg.SelectedNode;
            }

            return selectedNode;
        }

        /// <summary>
        /// Same path as the Create Group button. It does not depend on where the right-click
        /// landed.
        /// </summary>
        private void _createGroupMnu_Click(object sender, EventArgs e)
        {
            CreateNewGroup();
        }

        /// <summary>
        /// The context menu handlers check _clickedNode for null, because a right-click on empty
        /// space clears it.
        /// </summary>
        private void _renameMnu_Click(object sender, EventArgs e)
        {
            if (_clickedNode != null)
                RenameNode(_clickedNode);
        }

        /// <summary>
        /// Same confirm-then-delete flow as the Delete button, but it acts on the right-clicked
        /// node.
        /// </summary>
        private void _deleteMnu_Click(object sender, EventArgs e)
        {
            if (_clickedNode != null)
            {
                string confirmMessage = null;

                if (_clickedNode.Tag is ITaskGroup)
                    confirmMessage = string.Format(Strings.ConfirmRemoveGroupFormat, _clickedNode.Text);
                else
                    confirmMessage = string.Format(Strings.ConfirmRemoveFormat, _clickedNode.Text);

                if (MessageBox.Show(this, confirmMessage, Strings.ConfirmRemoval, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    DeleteNode(_clickedNode);
            }
        }

        private void _moveToGroupMnu_Click(object sender, EventArgs e)
        {
            if (_clickedNode != null)
                MoveItemNodeToNewGroup(_clickedNode);
        }

        /// <summary>
        /// MouseDown disables this item when the node is already first, which keeps MoveNodeUp
        /// within range.
        /// </summary>
        private void _moveUpMnu_Click(object sender, EventArgs e)
        {
            if (_clickedNode != null)
                MoveNodeUp(_clickedNode);
        }

        /// <summary>
        /// MouseDown disables this item when the node is already last, which keeps MoveNodeDown
        /// within range.
        /// </summary>
        private void _moveDownMnu_Click(object sender, EventArgs e)
        {
            if (_clickedNode != null)
                MoveNodeDown(_clickedNode);
        }

        #endregion //Event Handling


        #region Utility Methods

        /// <summary>
        /// Builds a localized message that names the argument and throws ArgumentNullException
        /// carrying both.
        /// </summary>
        private void ValidateReference(string name, object argument)
        {
            if (argument == null)
            {
                string message = string.Format(Strings.NullPassedToOrganizeTasksFormat, name);
                throw new ArgumentNullException(name, message);
            }
        }

        /// <summary>
        /// With no theme, the form keeps the colors and button styles set in InitializeComponent.
        /// </summary>
        private void ApplyTheme()
        {
            ITheme theme = _appshell.Theme;

            if (theme != null)
            {
                DialogTheme dlgTheme = new DialogTheme(theme);

                this.BackColor = dlgTheme.BackColor;
                this.ForeColor = dlgTheme.ForeColor;
                // The theme's button style must be a FlatStyle name, matched case-insensitively.
                // Any other text makes Enum.Parse throw.
                FlatStyle dlgButtonStyle = (FlatStyle)Enum.Parse(typeof(FlatStyle), dlgTheme.ButtonStyle, true);
                      
                // The four action buttons and the close button all get the same flat style.
                _createGroupBtn.FlatStyle = dlgButtonStyle;
                _renameBtn.FlatStyle = dlgButtonStyle;
                _moveToBtn.FlatStyle = dlgButtonStyle;
                _deleteBtn.FlatStyle = dlgButtonStyle;

                _closeBtn.FlatStyle = dlgButtonStyle;
            }
        }
        #endregion //Utility Methods

        /// <summary>
        /// F2 starts a rename like the Rename button.
        /// </summary>
        private void _taskTree_KeyDown(object sender, KeyEventArgs e)
        {
            // F2 is ignored when nothing is selected. Marking the key as handled stops any further
            // default processing of it.
            if (e.KeyCode == Keys.F2 && _taskTree.SelectedNode != null)
            {
                RenameNode(_taskTree.SelectedNode);
                e.Handled = true;
            }
        }

        private void _instructionLbl_Click(object sender, EventArgs e)
        {

        }
   }
}
