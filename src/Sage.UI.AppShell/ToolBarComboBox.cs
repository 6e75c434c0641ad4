using System;

using Sage.Messaging;

using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace Sage.UI.AppShell
{
    /// <summary>
    /// Represents an editable combo box that a user can find in a toolbar.
    /// </summary>
    internal class ToolBarComboBox : ToolBarItemBase, IToolBarCombo
    {
        private readonly string               _id;         // The id of this object.
        private readonly IShellHost           _host;       // The host interface.
        private readonly string               _messageID;  // The message that this item will send.
        private readonly string               _ownerID;    // The owner module's ID.
        private readonly ComboBoxBarItem      _item;       // The item that represents this object inside
                                                           // of the SyncFusion library.
        #region Construction

        /// <summary>
        /// Initializes a new instance of the ToolBarComboBox class.
        /// </summary>
        /// <param name="imageIndex">The index of the button's image.</param>
        /// <param name="text">The button text.</param>
        /// <param name="messageID">The message ID.</param>
        /// <param name="ownerID">The owner ID.</param>
        /// <param name="ID">The ID of this object.</param>
        /// <param name="host">The host interface.</param>
        public ToolBarComboBox(int imageIndex, string text, string messageID, string ownerID, string ID, IShellHost host)
        {
            // The checks run in the same order as the button's; the host is checked first because
            // configuration dereferences it.
            this.ValidateHost(host);
            _host = host;

            this.ValidateStringParam("messageID", messageID);
            _messageID = messageID;

            this.ValidateStringParam("ownerID", ownerID);
            _ownerID = ownerID;

            this.ValidateStringParam("ID", ID);
            _id = ID;

            // Perform configuration.
            _item             = new ComboBoxBarItem();
            _item.Text        = text;
            // Clicking the combo item posts its message to the message board, the same way a
            // button click does.
            _item.Click      += new EventHandler(OnToolBarButtonClick);
            _item.ImageList   = _host.SmallAppImages;
            _item.ImageIndex  = imageIndex;
            // This paint style keeps the caption out of the toolbar display, so the combo shows
            // its image and text box.
            _item.PaintStyle  = PaintStyle.CaptionInMenus;

            // The text box is created by the library and bound later, so handlers and limits for
            // it can only be attached in this event.
            _item.TextBoxBound += new TextBoxBoundEventHandler(this.OnItemTextBoxBound);
            _item.Visible = true;

            _host.BarManager.Items.Add(_item);
        }

        #endregion

        /// <summary>
        /// Called when the TextBox for this item has been bound to a parent window.
        /// </summary>
        /// <param name="sender">The object that sent this message.</param>
        /// <param name="args">The arguments that go along with this message.</param>
        private void OnItemTextBoxBound(object sender, TextBoxBoundEventArgs args)
        {
            // Add an event handler for the click event.
            args.TextBox.Click += new EventHandler(OnTextBoxClick);
            // Limits typed input to 255 characters. Values set through TextBoxValue or SelectItem
            // are not passed through this limit here.
            args.TextBox.MaxLength = 255;
        }

        /// <summary>
        /// Called when the text box portion of this combo box receives the click message.
        /// </summary>
        /// <param name="sender">The object that sent this message.</param>
        /// <param name="e">Arguments that accompany this message.</param>
        private void OnTextBoxClick(object sender, EventArgs e)
        {
            // Clearing happens only when the box holds exactly this literal prompt, so any other
            // text, including the same words in different case, is kept.
            if (_item.TextBoxValue.Equals("Type a keyword for help"))
            {
                _item.TextBoxValue = "";
            }
        }

        #region IToolBarCombo members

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

        // Implementation of the IToolBarButton interface.
        #region IToolBarButton members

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

        #endregion


        /// <summary>
        /// The list of choices that appear in the combo boxes dropdown list.
        /// </summary>
        public System.Collections.Specialized.StringCollection ChoiceList
        {
            get
            {
                return _item.ChoiceList;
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

        /// <summary>
        /// Whether or not a combo box is user editable.
        /// </summary>
        public bool Editable
        {
            get
            {
                return _item.Editable;
            }
            set
            {
                _item.Editable = value;
            }
        }

        /// <summary>
        /// Forwards directly to the library item's PersistTextBoxValue setting.
        /// </summary>
        public bool PersistTextBoxValue
        {
            get
            {
                return _item.PersistTextBoxValue;
            }
            set
            {
                _item.PersistTextBoxValue = value;
            }
        }

        /// <summary>
        /// Padding of the item.
        /// </summary>
        public System.Drawing.Point Padding
        {
            // Both Padding and TextAlignment are write-only and forward directly to the library
            // item.
            set
            {
                _item.Padding = value;
            }
        }

        /// <summary>
        /// Text alignment within the item.
        /// </summary>
        public TextAlignment TextAlignment
        {
            set
            {
                _item.TextAlignment = value;
            }
        }

        /// <summary>
        /// Removes all of the items from the combo box selection.
        /// </summary>
        public void Clear()
        {
            _item.ChoiceList.Clear();
        }

        /// <summary>
        /// Add an item to the combo box's list.
        /// </summary>
        /// <param name="text">The text to add.</param>
        public void Add(string text)
        {
            _item.ChoiceList.Add(text);
        }

        /// <summary>
        /// Get/set the text of the textbox within the combo box.
        /// </summary>
        public string TextBoxValue
        {
            get
            {
                return _item.TextBoxValue;
            }
            set
            {
                _item.TextBoxValue = value;
            }
        }

        /// <summary>
        /// Change the combo boxes currently selected list item to a given index.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">
        /// The provided list index was out of range.
        /// </exception>
        public void SelectItem(int listIndex)
        {
            // Valid indexes run from 0 to ChoiceList.Count - 1; any index on an empty list throws.
            if (listIndex < 0 || listIndex >= _item.ChoiceList.Count)
            {
                string text = Strings.InvalidIndex;

                throw new ArgumentOutOfRangeException(
                    "listIndex", listIndex, text
                );
            }
            // Selecting copies the choice's text into the text box; no separate selected index is
            // stored.
            _item.TextBoxValue = _item.ChoiceList[listIndex];
        }

        /// <summary>
        /// The default width of a combo box.
        /// </summary>
        public int Width
        {
            get
            {
                return _item.MinWidth;
            }
            set
            {
                // Width and MinWidth are the same value; the toolbar's group handling briefly
                // changes MinWidth to force a relayout.
                _item.MinWidth = value;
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
            IMessageTypeDescriptor messageDescriptor = new MessageTypeDescriptor();
            messageDescriptor.MessageId = _messageID;

            ((IAppShell)_host).LocalMessageBoard.SendMessage(messageDescriptor.Xml, _item.Tag);
        }

        #endregion
    }
}
