using System;

using Sage.Messaging;

using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace Sage.UI.AppShell
{
    /// <summary>
    /// Represents a button that can be located within a toolbar.
    /// </summary>
    internal class ToolBarButton : ToolBarItemBase, IToolBarButton
    {
        private readonly string    _id;                 // The id of this object.
        private readonly IShellHost _host;               // The host interface.
        private readonly string    _messageID;          // The message that this item will send.
        private readonly string    _ownerID;            // The owner module's ID.
        private readonly BarItem   _item;               // The item that represents this object inside
                                                        // of the SyncFusion library.
        #region Construction

        /// <summary>
        /// Initializes a new instance of the ToolBarButton class.
        /// </summary>
        /// <param name="imageIndex">The index of the button's image.</param>
        /// <param name="text">The button text.</param>
        /// <param name="messageID">The message ID.</param>
        /// <param name="ownerID">The owner ID.</param>
        /// <param name="ID">The ID of this object.</param>
        /// <param name="host">The host interface.</param>
        public ToolBarButton(int imageIndex, string text, string messageID, string ownerID, string ID, IShellHost host)
        {
            // The host is checked first because the configuration below dereferences it.
            this.ValidateHost(host);
            _host = host;

            this.ValidateStringParam("messageID", messageID);
            _messageID = messageID;

            this.ValidateStringParam("ownerID", ownerID);
            _ownerID = ownerID;

            this.ValidateStringParam("ID", ID);
            _id = ID;

            // Perform configuration.
            _item               = new BarItem(text, new EventHandler(OnToolBarButtonClick));
            _item.ImageList     = _host.SmallAppImages;
            _item.ImageIndex    = imageIndex;

            // Registering the item with the host's bar manager is separate from placing it on a
            // toolbar; ShellToolBar adds it to a specific bar.
            _host.BarManager.Items.Add(_item);
        }

        #endregion

        #region IToolBarButton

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
        /// A barItem that represents this item inside of the SyncFusion library.
        /// </summary>
        public override BarItem InternalItem
        {
            get
            {
                return _item;
            }
        }

        /// <summary>
        /// The ID of the message that is sent when this item is clicked.
        /// </summary>
        public string MessageID
        {
            get
            {
                return _messageID;
            }
        }

        /// <summary>
        /// The display text of the button.
        /// </summary>
        public string Text
        {
            get
            {
                return _item.Text;
            }
            set
            {
                _item.Text = value;
            }
        }

        /// <summary>
        /// The tooltip text of the button.
        /// </summary>
        public string ToolTip
        {
            get
            {
                return _item.Tooltip;
            }
            set
            {
                _item.Tooltip = value;
            }
        }

        /// <summary>
        /// Index of the image associated with the button.
        /// </summary>
        public int ImageIndex
        {
            get
            {
                return _item.ImageIndex;
            }
            set
            {
                _item.ImageIndex = value;
            }
        }

        /// <summary>
        /// Property that can get/set the disabled status of the toolbar button
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _item.Enabled;
            }
            set
            {
                _item.Enabled = value;
            }
        }

        /// <summary>
        /// The visibility of a button.
        /// </summary>
        public bool Visible
        {
            get
            {
                return _item.Visible;
            }
            set
            {
                _item.Visible = value;
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Event handler for toolbar button presses. This function constructs a message descriptor, and passes
        /// the message on to the host's local message board, along with the tag of the pressed item.
        /// </summary>
        /// <param name="sender">Unused</param>
        /// <param name="arguments">Unused</param>
        private void OnToolBarButtonClick(object sender, EventArgs arguments)
        {
            // Each click builds a new descriptor from the fixed message ID; the sender and event
            // arguments are not used.
            IMessageTypeDescriptor messageDescriptor = new MessageTypeDescriptor();
            messageDescriptor.MessageId = _messageID;

            ((IAppShell)_host).LocalMessageBoard.SendMessage(messageDescriptor.Xml, _item.Tag);
        }

        #endregion
    }
}
