using System;
using System.Collections;

using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace Sage.UI.AppShell
{
    /// <summary>
    /// The .NET shell interface's implementation of <see cref="IToolBar"/>. This class does not need to do
    /// any locking because the <see cref="IAppShell"/> interface requires that all supplied items be invoked
    /// from the same thread as the application is running upon.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ShellToolBar : IToolBar, IToolBarItemFactory
    {
        private readonly string                _id;                     // The id that uniquely identifies this item.
        private readonly string                _ownerID;                // The ID of the module that owns this item.
        private readonly string                _name;                   // The name of the toolbar.
        private readonly Bar                   _internalBar;            // The internal toolbar that we represent.
        private readonly IShellHost            _host;                   // The host interface.
        private readonly BarManager            _toolBarManager;         // The application's toolbar manager.
        /// <summary>
        /// Holds every child in insertion order, separators included, so indexes here can differ
        /// from those in the internal bar, which never receives separators.
        /// </summary>
        private readonly ArrayList             _toolBarItems = new ArrayList();
                                                                        // An array of objects that are children
                                                                        // this toolbar instance.
        private          bool                  _activated;              // Indicates whether or not this toolbar is
                                                                        // currently active.

        /// <summary>
        /// Initializes a new instance of the ShellToolBar class.
        /// </summary>
        /// <param name="name">The name of the toolbar.</param>
        /// <param name="ID">The ID of the toolbar.</param>
        /// <param name="ownerID">The ID of the module that created this item.</param>
        /// <param name="toolBarManager">The application's toolbar manager.</param>
        /// <param name="host">The host interface.</param>
        public ShellToolBar(string name, string ID, string ownerID, BarManager toolBarManager, IShellHost host)
        {
            // Each string must be non-null and non-empty; an empty string throws
            // ArgumentNullException, the same as null.
            this.ValidateStringParam("name",           name);
            this.ValidateStringParam("ID",             ID);
            this.ValidateStringParam("ownerID",        ownerID);
            this.ValidateReference(  "host",           host);
            this.ValidateReference(  "toolBarManager", toolBarManager);

            _name            = name;
            _id              = ID;
            _ownerID         = ownerID;
            _host            = host;
            _toolBarManager  = toolBarManager;

            // Configure the internal toolbar.
            _internalBar           = new Bar(_toolBarManager, name);
            // The bar starts without the Visible style flag, so it shows only after Visible is set
            // to true.
            _internalBar.BarStyle  = BarStyle.RotateWhenVertical | BarStyle.UseWholeRow;
        }

        #region IToolBar members

        // The ToolBar IToolBarItem interface.
        #region IToolBarItem members

        /// <summary>
        /// The ID of this item.
        /// </summary>
        public string ID
        {
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// The ID of the module that created this toolbar item.
        /// </summary>
        public string OwnerID
        {
            get
            {
                return _ownerID;
            }
        }

        #endregion

        /// <summary>
        /// The name of this tool strip.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// The number of children that this tool strip has.
        /// </summary>
        public int Count
        {
            get
            {
                return _toolBarItems.Count;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not this menu is visible to the user.
        /// </summary>
        public bool Visible
        {
            get
            {
                bool visible = false;
                // The bar control is looked up on each read; when the manager has no control for
                // this bar, the toolbar reports itself hidden.
                Syncfusion.Windows.Forms.Tools.CommandBar toolbarControl = _toolBarManager.GetBarControl(_internalBar);

                if (toolbarControl != null)
                {
                    visible = toolbarControl.Visible;
                }

                return visible;
            }
            set
            {
                // Show the toolbar.
                if (value && (_internalBar.BarStyle & BarStyle.Visible) <= 0)
                {
                    _internalBar.BarStyle |= BarStyle.Visible;
                }
                // Hide the toolbar.
                else if (!value && (_internalBar.BarStyle & BarStyle.Visible) > 0)
                {
                    // Subtraction is only correct because the branch checks that the flag is set;
                    // subtracting a flag that is not set would corrupt the other style bits.
                    _internalBar.BarStyle -= BarStyle.Visible;
                }
            }
        }

        /// <summary>
        /// Activate the toolbar.
        /// </summary>
        public void Activate()
        {
            // The flag keeps the bar from being added to the manager's Bars collection twice on
            // repeated calls.
            if (!_activated)
            {
                _toolBarManager.Bars.Add(_internalBar);
                _activated = true;
            }
        }

        /// <summary>
        /// DeActivate the toolbar.
        /// </summary>
        public void DeActivate()
        {
            if (_activated)
            {
                _toolBarManager.Bars.Remove(_internalBar);
                _activated = false;
                // Runs after the bar leaves the manager, so a toolbar that is activated again
                // comes back with the Visible style set.
                this.Visible = true;
            }
        }

        /// <summary>
        /// Retrieves the item at a given index.
        /// </summary>
        /// <param name="index">The index of the item to retrieve.</param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// The supplied index was out of range.
        /// </exception>
        public IToolBarItem Item(int index)
        {
            // Throws ArgumentOutOfRangeException for a negative index or one at or past Count,
            // including any index on an empty toolbar.
            this.ValidateIndex(index);

            return (IToolBarItem)_toolBarItems[index];
        }

        /// <summary>
        /// Adds an item to the end of the toolbar.
        /// </summary>
        /// <param name="item">The item to be added.</param>
        /// <returns>The index of the item.</returns>
        public int Append(IToolBarItem item)
        {
            this.ValidateReference("item", item);
            // The item is always recorded here, even when it has no internal item, as with a
            // separator, so Count and indexes include separators.
            int index = _toolBarItems.Add(item);

            // Separators and foreign IToolBarItem implementations add nothing to the bar; they
            // only take part in grouping decisions.
            if (item is ToolBarItemBase && ((ToolBarItemBase)item).InternalItem != null)
            {
                _internalBar.Items.Add(((ToolBarItemBase)item).InternalItem);

                // Begin a new group if there was a separator before this item.
                if (index - 1 > 0 && _toolBarItems[index - 1] is ToolBarSeparator)
                {
                    _internalBar.BeginGroupAt(((ToolBarItemBase)item).InternalItem);

                    // Force the combobox to reset its width.
                    if (((ToolBarItemBase)item).InternalItem is ComboBoxBarItem)
                    {
                        ((ComboBoxBarItem)((ToolBarItemBase)item).InternalItem).MinWidth -= 1;
                        ((ComboBoxBarItem)((ToolBarItemBase)item).InternalItem).MinWidth += 1;
                    }
                }
            }

            return index;
        }

        /// <summary>
        /// Inserts an item into the toolbar at a given index.
        /// </summary>
        /// <param name="item">The item to insert.</param>
        /// <param name="index">The index of the item.</param>
        public void insertAt(IToolBarItem item, int index)
        {
            // Validation runs against the count before insertion, so inserting at index Count, the
            // end, throws; use Append for that.
            this.ValidateIndex(index);
            this.ValidateReference("item", item);
            _toolBarItems.Insert(index, item);

            // A separator inserted before other items adds no bar item and marks the item after it
            // as the start of a group.
            if (item is ToolBarSeparator && index < _toolBarItems.Count - 1)
            {
                _internalBar.BeginGroupAt(((ToolBarItemBase)_toolBarItems[index + 1]).InternalItem);
            }
            else
            {
                // The index is the position in the full child list; because separators are absent
                // from the bar, those before it are left out of the position in the bar's Items.
                int barIndex = index;
                for (int i = 0; i < index; i++)
                {
                    if (_toolBarItems[i] is ToolBarSeparator)
                    {
                        barIndex--;
                    }
                }
                _internalBar.Items.Insert(barIndex, ((ToolBarItemBase)item).InternalItem);

                // Begin a new group if there was a separator before this item; the item that
                // began it is now second in it.
                if (index - 1 > 0 && _toolBarItems[index - 1] is ToolBarSeparator)
                {
                    if (barIndex + 1 < _internalBar.Items.Count)
                    {
                        _internalBar.RemoveGroupAt(_internalBar.Items[barIndex + 1]);
                    }
                    _internalBar.BeginGroupAt(((ToolBarItemBase)item).InternalItem);
                }
            }
        }

        /// <summary>
        /// Removes the item with the given ID from the array of child items.
        /// </summary>
        /// <param name="ID">The ID of the item to remove.</param>
        public void Remove(
            string ID
        )
        {
            // IndexOf throws ArgumentException when no item has this ID, so nothing is removed in
            // that case.
            this.RemoveAt(this.IndexOf(ID));
        }

        /// <summary>
        /// Removes the item at the given index from the array of child items.
        /// </summary>
        /// <param name="index">The index of the item to remove.</param>
        public void RemoveAt(
            int index
        )
        {
            this.ValidateIndex(index);

            IToolBarItem item = (IToolBarItem)_toolBarItems[index];

            // Removing a separator that has a following item ends that item's group instead of
            // removing a bar item; a trailing separator falls through to the Items.Remove call
            // with a null internal item.
            if (item is ToolBarSeparator && index + 1 < _toolBarItems.Count)
            {
                _internalBar.RemoveGroupAt(((ToolBarItemBase)_toolBarItems[index + 1]).InternalItem);
            }
            else
            {
                _internalBar.Items.Remove(((ToolBarItemBase)_toolBarItems[index]).InternalItem);
            }

            // The list entry is removed last, because the branches above read neighbouring items
            // by their current indexes.
            _toolBarItems.RemoveAt(index);
        }

        /// <summary>
        /// Returns the index of the item in the list of child items with the specified ID.
        /// Throws ArgumentException if an item with the specified ID cannot be found.
        /// </summary>
        /// <param name="ID">The ID of the item to get the index of.</param>
        /// <returns>The index of the requested item.</returns>
        /// <exception cref="ArgumentException">
        /// An Item with the given ID cannot be found.
        /// </exception>
        public int IndexOf(
            string ID
        )
        {
            int index;

            // This is a linear scan with ordinal string equality; when IDs are duplicated, the
            // first match wins.
            for (index = 0; index < _toolBarItems.Count; index++)
            {
                if (((IToolBarItem)_toolBarItems[index]).ID == ID)
                {
                    break;
                }
            }

            // The loop runs off the end only when no ID matched; this also covers an empty
            // toolbar.
            if (index >= _toolBarItems.Count)
            {
				string message = String.Format(Strings.NoToolbarItemWithIDFormat, ID);
				throw new ArgumentException(message, "ID");
            }

            return index;
        }

        /// <summary>
        /// Allows the AppShell implementation to toggle visibility of toolbar items for
        /// specific license states.
        /// DO NOT MODIFY THE BEHAVIOR OF THIS FUNCTION, EVEN IF IT'S JUST TO ADD INSTRUMENTATION TOOLS.
        /// </summary>
        public void SetVisibleByOwner(string ownerId, bool visible)
        {

            // Only buttons and combos change. Separators and other items owned by ownerId are left
            // untouched, and an owner with no items changes nothing.
            foreach (IToolBarItem item in _toolBarItems)
            {
                if (item.OwnerID == ownerId)
                {
                    if (item is IToolBarButton)
                    {
                        ((IToolBarButton)item).Visible = visible;
                    }
                    else if (item is IToolBarCombo)
                    {
                        ((IToolBarButton)(IToolBarCombo)item).Visible = visible;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Creates a new toolbar button.
        /// </summary>
        public IToolBarButton CreateButton(
           int imageIndex, string text, string messageID, string ownerID, string ID
        )
        {
            return new ToolBarButton(imageIndex, text, messageID, ownerID, ID, _host);
        }

        /// <summary>
        /// Creates a new toolbar separator.
        /// </summary>
        public IToolBarItem CreateSeparator(
           string ownerID
        )
        {
            // Each separator gets a new GUID as its ID, so callers can only remove it by index or
            // by an ID read back from the item.
            return new ToolBarSeparator(ownerID, Guid.NewGuid().ToString());
        }

        /// <summary>
        /// Creates a new toolbar combo.
        /// </summary>
        public IToolBarCombo CreateCombo(
            int imageIndex, string text, string messageID, string ownerID, string ID
        )
        {
            return new ToolBarComboBox(imageIndex, text, messageID, ownerID, ID, _host);
        }

        /// <summary>
        /// Validates an index parameter.
        /// </summary>
        /// <param name="index">
        /// The index to validate.
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// The supplied index was out of range of the underlying data buffer.
        /// </exception>
        private void ValidateIndex(int index)
        {
            // The valid range is 0 to Count - 1.
            if (index < 0 || index >= _toolBarItems.Count)
            {
                throw new ArgumentOutOfRangeException(
                    "index",
                    index,
                    String.Format(Strings.ProvidedIndexIsOutOfRangeFormat, index, _toolBarItems.Count)
                );
            }
        }

        /// <summary>
        /// Validates a reference parameter.
        /// </summary>
        /// <param name="paramName">The name of the parameter</param>
        /// <param name="reference">The reference being validated.</param>
        /// <exception cref="ArgumentNullException">The parameter was null.</exception>
        protected void ValidateReference(
            string paramName,
            object reference
        )
        {
            if (reference == null)
            {
                string message = String.Format(Strings.NullParameterPassedToToolbarFormat, paramName);

                throw new ArgumentNullException(paramName, message);
            }
        }

        /// <summary>
        /// Validates a string parameter.
        /// </summary>
        /// <param name="paramName">The name of the parameter.</param>
        /// <param name="param">The string parameter to validate.</param>
        /// <exception cref="ArgumentNullException">The string was null.</exception>
        protected void ValidateStringParam(
            string paramName,
            string param
        )
        {
            // An empty string is rejected with ArgumentNullException, not ArgumentException, so
            // callers catching either type must expect this.
            if (param == null || param.Length == 0)
            {
                string message = String.Format(
                    Strings.ParameterPassedToToolbarItemWasEmptyOrNullFormat, paramName
                );

                throw new ArgumentNullException(paramName, message);
            }
        }
    }
}
