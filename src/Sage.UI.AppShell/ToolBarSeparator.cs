using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace Sage.UI.AppShell
{
    /// <summary>
    /// Represents a separator in the toolbar.
    /// </summary>
    internal class ToolBarSeparator : ToolBarItemBase, IToolBarItem
    {
        #region Member Variables

        private readonly string    _id;                 // The id of this object.
        private readonly string    _ownerID;            // The ID of the owner module.

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the ToolBarSeperator class.
        /// </summary>
        /// <param name="ownerID">The Id of the menu strip that controls this item.</param>
        /// <param name="ID">The Id of this item.</param>
        public ToolBarSeparator(string ownerID, string ID)
        {
            // A separator needs only validated IDs; it holds no host and no library item.
            this.ValidateStringParam("ownerID", ownerID);
            _ownerID = ownerID;

            this.ValidateStringParam("ID", ID);
            _id = ID;
        }

        #endregion

        #region IToolBarSeparator members

        // Implementation of the IToolBarItem interface.
        #region IToolBarItem members

        /// <summary>
        /// The ID of this object.
        /// </summary>
        public string ID
        {
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// The ID of the module that is the owner of this object.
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
        /// Separators have no internal item.
        /// </summary>
        public override BarItem InternalItem
        {
            get
            {
                // Returning null keeps the separator off the bar, because ShellToolBar adds only
                // non-null internal items. That class also treats separators as group boundaries,
                // not as visible items.
                return null;
            }
        }

        #endregion
    }
}
