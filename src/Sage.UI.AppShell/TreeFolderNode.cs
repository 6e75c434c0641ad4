using System;
using System.Windows.Forms;
using System.Diagnostics;

using Sage.Diagnostics;
using Sage.Messaging;
using Sage.UI.Controls;

namespace Sage.UI.AppShell
{
    /// <summary>
    /// A tree node intended to contain task folders.
    /// </summary>
    [DebuggerDisplay("Folder = {Text}")]
    internal class TreeFolderNode : TreeNode, IMessageTargetDispatcherProvider
    {
        private ITaskFolder _taskFolder;
        private readonly IAppShell _appshell;
        private int _closedIconIndex;
        private int _openIconIndex;
        private IMessageTargetDispatcher _taskMessageTargetDispatcher;

        public TreeFolderNode(IAppShell appshell, ITaskFolder taskFolder)
        {
            ArgumentValidator.ValidateNonNullReference(appshell, "appshell", "TreeFolderNode");
            _appshell = appshell;
            TaskFolder = taskFolder;
            // Only this constructor registers for REFRESH_TASK_TEXT, yet Dispose always
            // unregisters, so a node built without a folder unregisters a delegate it never
            // registered.
            MessageTargetDispatcher.RegisterMessageTargetDelegate(Sage.AppShell.Messages.tsAppShellMessages.REFRESH_TASK_TEXT, this, "RefreshText");
            InitializeIcons();
        }

        public TreeFolderNode(IAppShell appshell)
        {
            ArgumentValidator.ValidateNonNullReference(appshell, "appshell", "TreeFolderNode");
            _appshell = appshell;
            InitializeIcons();
        }

        /// <summary>
        /// The index of the image for an closed folder.
        /// </summary>
        public int ClosedIconIndex
        {
            get
            {
                return _closedIconIndex;
            }
        }

        /// <summary>
        /// The index of the image for an open folder.
        /// </summary>
        public int OpenIconIndex
        {
            get
            {
                return _openIconIndex;
            }
        }

        /// <summary>
        /// Gets the <see cref="T:Sage.UI.AppShell.IAppShell"/> instance that owns this <see cref="T:Sage.UI.AppShell.TreeFolderNode"/>.
        /// </summary>
        /// <value>The <see cref="T:Sage.UI.AppShell.IAppShell"/> that is the owner of this <see cref="T:Sage.UI.AppShell.TreeFolderNode"/>.</value>
        public IAppShell AppShell
        {
            get
            {
                return _appshell;
            }
        }

        /// <summary>
        /// Looks up the closed and open folder icons and shows the closed one on this node.
        /// </summary>
        private void InitializeIcons()
        {
            // The index comes from the shell's image manager by icon name, and the node shows the
            // closed icon until it is expanded.
            _closedIconIndex = _appshell.ImageManager.IndexOfIcon("ClosedFolder");
            _openIconIndex = _appshell.ImageManager.IndexOfIcon("Folder");
            ImageIndex = _closedIconIndex;
            SelectedImageIndex = _closedIconIndex;
        }

        /// <summary>
        /// Performs final cleanup operations on a TreeFolderNode
        /// </summary>
        public void Dispose()
        {
            if (_taskFolder != null)
            {
                // The handler is removed so the folder no longer calls back into a node that is
                // leaving the tree.
                _taskFolder.FolderContentsChanged -= new EventHandler(FolderChangedHandler);
                _taskFolder = null;
            }
            DisposeChildNodes();
            MessageTargetDispatcher.UnRegisterMessageTargetDelegate(Sage.AppShell.Messages.tsAppShellMessages.REFRESH_TASK_TEXT, this, "RefreshText");
            // The class declares no finalizer, so this call has no finalizer of its own to
            // suppress.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Determines the folder of <see cref="Sage.UI.ObjectModel.ITaskElement"/> supported by the instance of the <see cref="Sage.UI.AppShell.TreeFolderNode"/>.
        /// </summary>
        /// <value>The <see cref="Sage.UI.ObjectModel.ITaskFolder"/> whose information will be displayed by the <see cref="Sage.UI.AppShell.TreeFolderNode"/> instance.</value>
        public ITaskFolder TaskFolder
        {
            get
            {
                return _taskFolder;
            }
            set
            {
                ValidateNonNullReference(value, "TaskFolder");
                _taskFolder = value;
                // Each assignment adds another handler without removing the one on the previous
                // folder, so setting this twice leaves the old folder still raising events on this
                // node.
                _taskFolder.FolderContentsChanged += new EventHandler(FolderChangedHandler);

                Tag = _taskFolder;
                Text = _taskFolder.Name;
                ImageIndex = _closedIconIndex;
                SelectedImageIndex = _closedIconIndex;

                // The old children belong to the previous folder, so they are dropped and replaced
                // by the placeholder, leaving the new contents to load lazily on expand.
                Nodes.Clear();

                TreeNode node = new TreeNode("Child");
                Nodes.Add(node);
            }
        }

        /// <summary>
        /// Refreshes this node's text by having the <see cref="Sage.UI.AppShell.TreeFolderNode"/>
        /// inspect its associated <see cref="Sage.UI.ObjectModel.ITaskFolder"/> instance.
        /// </summary>
        public void Refresh()
        {
            string name = _taskFolder.Name;
            // Text is assigned only when the name differs, which avoids setting an unchanged
            // caption.
            if (Text != name)
            {
                Text = name;
            }
        }

        /// <summary>
        /// Handles updating the this <see cref="T:Sage.UI.AppShell.TreeFolderNode"/> when the contents
        /// of the associated <see cref="Sage.UI.AppShell.ITaskFolder"/> change.
        /// </summary>
        /// <param name="sender">The folder whose contents changed.</param>
        /// <param name="arguments">The event arguments.</param>
        private void FolderChangedHandler(object sender, EventArgs arguments)
        {
            // Any alterations to the collection of subordinate folders and tasks will raise this event.
            // Because this method is called by a thread not in the main UI thread, we need to marshal the call
            // to that UI thread. A node no longer in a tree has nothing to update.
            if (TreeView != null)
            {
                TreeView.Invoke(new UpdateFolderDelegate(UpdateFolder));
            }
        }

        /// <summary>
        /// Inspects all nodes in the current tree, and updates the sub-node holding the sub-folders and tasks.
        /// If the node was originally shown as expanded, it will be collapsed and then expanded again,
        /// carrying forward the expanded and selected states of its children.
        /// </summary>
        private void UpdateFolder()
        {
            // Set the wait cursor
            Cursor.Current = Cursors.WaitCursor;

            // Prevent updates to the screen while we make our additions and deletions.
            TreeView.BeginUpdate();
            try
            {
                // The collapsed case needs no saved state, because all the children are rebuilt on
                // the next expand anyway.
                if (IsExpanded)
                {
                    /// Because we can not rely on the treenode indexes staying the same we
                    /// need to store folder expansion and selection state here.
                    ExpandedFolderInfo nodeExpansionInfo = new ExpandedFolderInfo("");
                    StoreExpandedChildInfo(nodeExpansionInfo, this);
                    // Collapsing before the nodes are cleared means the Expand below has to
                    // rebuild the children from the placeholder, so the new node list reflects the
                    // folder's current contents.
                    Collapse();

                    DisposeChildNodes();
                    Nodes.Clear();

                    // A lone "Child" node is a placeholder so the tree draws an expand button;
                    // ExpandNode replaces it with the real folders and tasks when the node is next
                    // opened.
                    TreeNode node = new TreeNode("Child");
                    Nodes.Add(node);

					// We need to re-expand the node even when the
                    // child folder no longer exists, because its parent might still exist, with nodes off the root.
                    Expand();
                    // Expansion and selection are restored by matching node text, so two sibling
                    // folders with the same name both match and the first one found is the one
                    // that gets expanded.
                    ApplyExpandedChildInfo(nodeExpansionInfo, this);
                }
                else
                {
                    DisposeChildNodes();
                    Nodes.Clear();

                    TreeNode node = new TreeNode("Child");
                    Nodes.Add(node);
                }
            }
            catch (Exception ex)
            {
                // Update the event log so that we have a record of what went wrong.
                string LogMessage = String.Format(Strings.ErrorOccuredUpdatingFolderFormat, ex.Message);

                // Errors are logged and not rethrown, so a failed rebuild can leave the node
                // holding only the placeholder or a partial list.
                EventLogger.WriteMessage("TreeFolderNode", LogMessage, MessageType.Warning);
            }

            // Permit the redraws again
            TreeView.EndUpdate();
        }

        /// <summary>
        /// Disposes the folder and task nodes below this node, so that those about to be cleared
        /// leave their folders, tasks and messages.
        /// </summary>
        private void DisposeChildNodes()
        {
            foreach (TreeNode child in Nodes)
            {
                if (child is TreeFolderNode)
                {
                    ((TreeFolderNode)child).Dispose();
                }
                else if (child is TreeTaskNode)
                {
                    ((TreeTaskNode)child).Dispose();
                }
            }
        }

        /// <summary>
        /// Store information in the provided 'folderInfo' about what child nodes are expanded and which child node is selected.
        /// </summary>
        /// <param name="folderInfo">A storage class for folder information.</param>
        /// <param name="node">This node.</param>
        private void StoreExpandedChildInfo(ExpandedFolderInfo folderInfo, TreeNode node)
        {
            ExpandedFolderInfo childFolderInfo;

            foreach (TreeNode child in node.Nodes)
            {
                // Only the nodes directly below are checked, so each level records its own
                // selected child; a selected node inside a collapsed branch is not recorded.
                if (child.IsSelected)
                {
                    folderInfo.SelectedChildNode = child.Text;
                }
                // Only expanded branches are walked, so the stored tree is as deep as the open
                // folders.
                if (child.IsExpanded)
                {
                    childFolderInfo = new ExpandedFolderInfo(child.Text);
                    StoreExpandedChildInfo(childFolderInfo, child);
                    folderInfo.Children.Add(childFolderInfo);
                }
            }
        }

        /// <summary>
        /// Expand all child node contained in the 'folderInfo' object and select the child node named in the
        /// 'SelectedNode' property of the 'folderInfo' objects.
        /// </summary>
        /// <param name="folderInfo">A storage class for folder information.</param>
        /// <param name="node">The node to set the child node expansion and selection states.</param>
        private void ApplyExpandedChildInfo(ExpandedFolderInfo folderInfo, TreeNode node)
        {
            TreeNode childNode;
            if (folderInfo.Children.Count > 0)
            {
                foreach (ExpandedFolderInfo childFolderInfo in folderInfo.Children)
                {
                    childNode = FindChildNode(childFolderInfo.Name, node);
                    if (childNode != null)
                    {
                        childNode.Expand();
                        ApplyExpandedChildInfo(childFolderInfo, childNode);

                        // The recursive call above may select a deeper node; this check then
                        // selects the child itself when it was the one recorded, and the loop
                        // below repeats the check for children that were not expanded.
                        if (childNode.Text == folderInfo.SelectedChildNode)
                        {
                            TreeView.SelectedNode = childNode;
                        }
                    }
                }
            }
            // Selection is recorded per level, so this covers a selected child that was not
            // expanded and so is not in Children.
            foreach (TreeNode child in node.Nodes)
            {
                if (child.Text == folderInfo.SelectedChildNode)
                {
                    TreeView.SelectedNode = child;
                }
            }
        }
        private TreeNode FindChildNode(string text, TreeNode parent)
        {
            TreeNode node = null;

            foreach (TreeNode child in parent.Nodes)
            {
                // Matching is exact and case-sensitive, and the first match wins.
                if (child.Text == text)
                {
                    node = child;
                    break;
                }
            }
            return node;
        }

        /// <summary>
        /// Validates that a reference is not null.
        /// </summary>
        /// <param name="reference">The reference to check.</param>
        /// <param name="argumentName">The name of the reference.</param>
        /// <exception cref="T:System.ArgumentNullException">The <paramref name="reference"/> is null.</exception>
        private void ValidateNonNullReference(object reference, string argumentName) 
        {
            if (reference == null)
            {
                string message = String.Format(Strings.NullFormat, argumentName);

                throw new ArgumentNullException(argumentName, message);
            }
        }

        /// <summary>
        /// Restores the collapsed icons of this <see cref="TreeFolderNode"/>.
        /// </summary>
        public void SetCollapsedState()
        {
            ImageIndex = _closedIconIndex;
            SelectedImageIndex = _closedIconIndex;
        }

        /// <summary>
        /// Expands the current node. If the node was expanded earlier there's no need for a refresh,
        /// so no major update is done.
        /// </summary>
        /// <param name="nodeToExpand">Node to expand.</param>
        public static void ExpandNode(IAppShell appshell, TreeNode nodeToExpand)
        {
            // The icon is set to the open folder every time, whether or not the children were
            // loaded.
            nodeToExpand.ImageIndex = appshell.ImageManager.IndexOfIcon("Folder");
            nodeToExpand.SelectedImageIndex = nodeToExpand.ImageIndex;

            // We expand the previously collapsed node by removing the placeholder 'Child'
            if ((nodeToExpand.Nodes.Count == 1) && (nodeToExpand.Nodes[0].Text == "Child"))
            {
                nodeToExpand.Nodes.Clear();

                // Tag holds the ITaskElement that was set through TaskFolder; a node whose Tag
                // holds any other type would fail this cast.
                ITaskElement taskNode = (ITaskElement)nodeToExpand.Tag;

                if (taskNode is ITaskFolder)
                {
                    ITaskElements collection = ((ITaskFolder)taskNode).SubElements;

                    // Add the first level of child nodes for this node
                    foreach (ITaskElement subNode in collection)
                    {
                        if (subNode is ITaskFolder)
                        {
                            TreeFolderNode expandedNode = new TreeFolderNode(appshell, (ITaskFolder)subNode);
                            nodeToExpand.Nodes.Add(expandedNode);
                        }
                        else if (subNode is ITask && ((ITask)subNode).Visible)
                        //Only create the node if it's visible
                        {
                            TreeTaskNode expandedNode = new TreeTaskNode(appshell, (ITask)subNode);
                            // The task node is expanded straight away, so any children it has are
                            // visible as soon as the folder opens.
                            expandedNode.Expand();
                            nodeToExpand.Nodes.Add(expandedNode);
                        }
                    }
                }
            }
        }

        #region Private methods and Members

        private delegate void UpdateFolderDelegate();

        /// <summary>
        /// Updates the TreeFolderNode controls caption when requested.
        /// </summary>
        /// <param name="xmlTypeDescriptor">A string reference for an XML file associated with the current control state.</param>
        /// <param name="argument">An item reference that is associated with the request for an updated caption. By default this is an ITaskElement.</param>
        private void RefreshText(string xmlTypeDescriptor, object argument)
        {
            Refresh();
        }

        /// <summary>
        /// Returns the current <see cref="IMessageTargetDispatcher"/> that the <see cref="Sage.UI.AppShell.TreeFolderNode"/> is to listen for messages on
        /// </summary>
        /// <value>A <see cref="IMessageTargetDispatcher"/> object that the <see cref="Sage.UI.AppShell.TreeFolderNode"/> uses to register itself on for receiving and dispatching messages.</value>
        public IMessageTargetDispatcher MessageTargetDispatcher
        {
            get
            {
                // The dispatcher is made on first use from the shell's LocalMessageBoard, so both
                // constructors must set _appshell before anything reads this property.
                if (_taskMessageTargetDispatcher == null)
                {
                    if (_appshell == null)
                    {
                        throw new System.NullReferenceException(Strings.IAppShellInterfaceHasNotBeenSet);
                    }
                    _taskMessageTargetDispatcher = new MessageTargetDispatcher(_appshell.LocalMessageBoard);
                }
                return _taskMessageTargetDispatcher;
            }
        }


        #endregion
    }
}
