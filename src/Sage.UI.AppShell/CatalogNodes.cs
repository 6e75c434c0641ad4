/*
 * Presents a tree of folder and task nodes as catalog objects. A CatalogFolderNode builds its
 * child list only on the first SubNodes read. It expands its tree node, wraps each folder child as
 * another CatalogFolderNode and each task child as a CatalogTaskNode, skips other node kinds, and
 * stores them in a CatalogNodes list. That list is cached, so later reads return the same objects.
 * CatalogNodeEnumerator walks a CatalogNodes by index and reads Count and Item from the live list
 * on each step.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Sage.UI.AppShell;

namespace Sage.UI.AppShell
{
    /// <summary>
    /// Implementation of ICatalogFolder
    /// </summary>
    internal class CatalogFolderNode : ICatalogFolder
    {
        /// <summary>
        /// Tree node this wrapper reads its text, icon and folder state from; every property goes
        /// to it on each read instead of keeping its own values.
        /// </summary>
        readonly TreeFolderNode _node;
        /// <summary>
        /// Null until SubNodes is first read; after that it holds the cached children.
        /// </summary>
        CatalogNodes _subNodes;

        public CatalogFolderNode(TreeFolderNode node)
        {
            _node = node;
        }

        public string Text
        {
            get
            {
                return _node.Text;
            }
        }

        public int IconIndex
        {
            get
            {
                // Folders report their open-state icon, while task nodes report their ImageIndex.
                return _node.OpenIconIndex;
            }
        }

        public bool Visible
        {
            get
            {
                return _node.TaskFolder.Visible;
            }
        }

        public bool Enabled
        {
            get
            {
                return _node.TaskFolder.Enabled;
            }
        }

        public ICatalogNodes SubNodes
        {
            get
            {
                // The list is created before loading because LoadSubNodes adds straight into
                // _subNodes and would hit a null reference otherwise.
                if (_subNodes == null)
                {
                    _subNodes = new CatalogNodes();
                    LoadSubNodes();
                }

                return _subNodes;
            }
        }

        private void LoadSubNodes()
        {
            // Expansion runs before reading _node.Nodes so that the loop sees the children it
            // places there.
            TreeFolderNode.ExpandNode(_node.AppShell, _node);

            foreach (System.Windows.Forms.TreeNode node in _node.Nodes)
            {
                // Nodes that are neither folder nor task nodes are left out of the catalog.
                if (node is TreeFolderNode)
                {
                    CatalogFolderNode folder = new CatalogFolderNode((TreeFolderNode)node);
                    _subNodes.Add(folder);
                }
                else if (node is TreeTaskNode) 
                {
                    CatalogTaskNode task = new CatalogTaskNode((TreeTaskNode)node);
                    _subNodes.Add(task);
                }
            }
        }
    }

    /// <summary>
    /// Implementation of ICatalogNodes
    /// </summary>
    internal class CatalogNodes : ICatalogNodes
    {
        /// <summary>
        /// ArrayList.Add returns the zero-based position of the new entry, which Add passes on;
        /// Item casts back and throws ArgumentOutOfRangeException for a position outside 0 to
        /// Count-1.
        /// </summary>
        readonly ArrayList _nodes = new ArrayList();

        public CatalogNodes()
        {
        }

        #region ICatalogNodes Members

        public int Add(ICatalogNode node)
        {
            return _nodes.Add(node);
        }

        public int Count
        {
            get
            {
                return _nodes.Count;
            }
        }

        public ICatalogNode Item(int index)
        {
            return (ICatalogNode)_nodes[index];
        }

        public IEnumerator GetEnumerator()
        {
            return new CatalogNodeEnumerator(this);
        }

        public void Clear()
        {
            _nodes.Clear();
        }

        #endregion
    }

    /// <summary>
    /// Enumerates catalog nodes.
    /// </summary>
    internal class CatalogNodeEnumerator : IEnumerator
    {
        CatalogNodes _collection;
        /// <summary>
        /// A value of -1 means before the first element; MoveNext advances it one step at a time.
        /// </summary>
        int _index;
        /// <summary>
        /// Once false, MoveNext and Current throw until Reset sets it back to true.
        /// </summary>
        bool _isValid;

        public CatalogNodeEnumerator(CatalogNodes collection)
        {
            Sage.Diagnostics.ArgumentValidator.ValidateNonNullReference(collection, "collection", GetType().Name);
            _collection = collection;

            // set to -1 so we're pointing at the beginning of the list
            _index = -1;
            _isValid = true;
        }

        /// <summary>
        /// If state of collection has changed we need to invalidate
        /// </summary>
        private void OnCollectionChanged(object sender, ListChangedEventArgs args)
        {
            // cached index is now indeterminant, so we need to invalidate
            if (_index != -1)
            {
                _isValid = false;
            }
        }

        #region IEnumerator Members

        public void Reset()
        {
            _index = -1;
            _isValid = true;
        }

        public bool MoveNext()
        {
            if (!_isValid)
            {
                LogAndThrowInvalidOperation(Strings.AttemptingToAccessModifiedCollection);
            }

            bool result = false;

            // Example with three nodes: successive calls move _index from -1 to 0, 1 and 2 and
            // return true; the fourth call sees 2 + 1 < 3 fail, returns false and leaves _index at
            // 2.
            if ((_collection.Count > 0) &&
                (_index + 1 < _collection.Count))
            {
                _index++;

                result = true;
            }

            return result;
        }

        public object Current
        {
            get
            {
                // Checks run in order: a stale enumerator fails first, then a position of -1 or at
                // or past Count; LogAndThrowInvalidOperation never returns, so the read below only
                // happens for a valid index.
                if (!_isValid)
                {
                    LogAndThrowInvalidOperation(Strings.AttemptingToAccessModifiedCollection);
                }
                else if ((_index == -1) ||
                         (_index >= _collection.Count))
                {
                    LogAndThrowInvalidOperation(Strings.EnumeratorNotPositionedOnValidElement);
                }

                object result = null;

                if (_index != -1) // do NOT return enumerator--even if invalid!
                {
                    result = _collection.Item(_index);
                }

                return result;
            }
        }

        #endregion

        /// <summary>
        /// Writes the message to the event log as an error before throwing, so each failure is
        /// recorded even when the caller catches the exception.
        /// </summary>
        private void LogAndThrowInvalidOperation(string errorMessage)
        {
            Sage.Diagnostics.EventLogger.WriteMessage(
                this.GetType().Name, errorMessage, Sage.Diagnostics.MessageType.Error);
            throw new InvalidOperationException(errorMessage);
        }
    }

    /// <summary>
    /// Implementation of ICatalogTask
    /// </summary>
    internal class CatalogTaskNode : ICatalogTask
    {
        protected readonly TreeTaskNode _node;

        public CatalogTaskNode(TreeTaskNode node)
        {
            _node = node;
        }

        public string Text
        {
            get
            {
                return _node.Text;
            }
        }

        public int IconIndex
        {
            get
            {
                return _node.ImageIndex;
            }
        }

        public bool Visible
        {
            get
            {
                return _node.Task.Visible;
            }
        }

        public bool Enabled
        {
            get
            {
                return _node.Task.Enabled;
            }
        }

        /// <summary>
        /// Exposes the underlying task object itself, the same one that Visible and Enabled read.
        /// </summary>
        public ITask Task
        {
            get
            {
                return _node.Task;
            }
        }
    }
}
