using System;
using Sage.Messaging;
using Sage.Diagnostics;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Class to describe a simple menu list
	/// </summary>
#if RUNNING_CS_2003
	public
#else
	internal 
#endif
		class MenuListItem : MenuBase, IMenuListItem, IMenuElement, IDisposable
	{
		private readonly string _id;
		private readonly IShellHost _host;
		private readonly string _beforeExpandMessageID;
		private readonly string _messageID;
		private readonly string _ownerID;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ListBarItem _item;
		
		
		/// <summary>
		/// Public constructor
		/// </summary>
		/// <param name="text">Text to associate with menu item, use _X syntax for shortcut keys</param>
		/// <param name="messageID">ID of message to send when menu is clicked</param>
		/// <param name="beforeExpandMessageID">ID of message to send when menu is about to expand</param>
		/// <param name="ownerID">Indentity of owner of this menu item</param>
		/// <param name="ID">Unique ID for this menu item</param>
		/// <param name="host">The parent host</param>
		public MenuListItem(string text, string beforeExpandMessageID, string messageID, string ownerID, string ID, IShellHost host)
		{
			ArgumentValidator.ValidateNonNullReference(host, "host", this.GetType().Name);
			ArgumentValidator.ValidateNonEmptyString(beforeExpandMessageID, "beforeExpandMessageID", this.GetType().Name);
			ArgumentValidator.ValidateNonEmptyString(messageID, "messageID", this.GetType().Name);
			ArgumentValidator.ValidateNonEmptyString(ownerID, "ownerID", this.GetType().Name);
			ArgumentValidator.ValidateNonEmptyString(ID, "ID", this.GetType().Name);
			ArgumentValidator.ValidateNonEmptyString(text, "text", this.GetType().Name);

			_host = host;
			_beforeExpandMessageID = beforeExpandMessageID;
			_messageID = messageID;
			_ownerID = ownerID;
			_id = ID;

			// Create the menu item
			_item = new Syncfusion.Windows.Forms.Tools.XPMenus.ListBarItem();
			_item.Text = text;
			_item.BeforeExpand += new EventHandler(OnBeforeListExpand);
			_item.Click += new EventHandler(OnMenuClick);
			_item.ImageList = _host.SmallAppImages;
			_host.BarManager.Items.Add(_item);
		}

		/// <summary>
		/// Disposes of the base menu control
		/// </summary>
		public void Dispose()
		{
			if ((_item != null))
			{
				_host.BarManager.Items.Remove(_item);
				_item.Dispose();
				_item = null;
			}
		}

		/// <summary>
		/// A reference to the object the abstraction wraps
		/// </summary>
		public override Syncfusion.Windows.Forms.Tools.XPMenus.BarItem InternalItem
		{
			get
			{
				return _item;
			}
		}

		/// <summary>
		/// Read only - unique ID of this element
		/// </summary>
		public string ID
		{
			get 
			{
				return _id;
			}
		}

		/// <summary>
		/// Read only - ID of the plugin which added this element
		/// </summary>
		public string OwnerID
		{
			get 
			{
				return _ownerID; 
			}
		}
				
		
		/// <summary>
		/// Text to display in the menu
		/// </summary>
		public string Text
		{
			get
			{
				return _item.Text;
			}

			set
			{
				ArgumentValidator.ValidateNonEmptyString(value, "Text", this.GetType().Name);

				_item.Text = value; 
			}
		}

		/// <summary>
		/// Popup help text for this menu item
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
		/// Index into image array for this menu item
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
		/// Boolean indicator of whether this menu item is enabled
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
		/// Boolean indicator of whether this menu item is visible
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
		/// The message ID this element subscribes to for the menu item click event
		/// </summary>
		public string MessageID
		{
			get
			{
				return _messageID; 
			}
		}

		/// <summary>
		/// The message ID this element subscribes to for the menu item expand event
		/// </summary>
		public string BeforeExpandMessageID
		{
			get
			{
				return _beforeExpandMessageID; 
			}
		}

		/// <summary>
		/// Indicator whether this list label has consecutive numbers
		/// </summary>
		public bool ShowNumbersInList
		{
			get
			{
				return _item.UseNumberedList;
			}

			set
			{
				_item.UseNumberedList = value;
			}
		}
		
		/// <summary>
		/// Clear all the items
		/// </summary>
		public void Clear()
		{
			_item.CheckedIndices.Clear();
			_item.ChildCaptions.Clear();
			_item.Tags.Clear();
		}


		/// <summary>
		/// Adds a list entry to the list box below this label
		/// </summary>
		/// <param name="text">The text to add</param>
		/// <param name="isChecked">Whether this item is marked checked</param>
		/// <param name="extendedData">Data to be given to items that are selected</param>
		public void AddListItem(string text, bool isChecked, string extendedData)
		{
			ArgumentValidator.ValidateNonEmptyString(text, "text", this.GetType().Name);

			int index = _item.ChildCaptions.Add(text);
			_item.Tags.Add(extendedData);

			if (isChecked)
			{					
				_item.CheckedIndices.Add(index);
			}
		}		

		#region Event Handling

		/// <summary>
		/// Create new adapter menu event to represent menu list 'about to pop up' event
		/// </summary>
		/// <param name="sender">Reference to the menu that sent this message</param>
		/// <param name="arguments">Click event args for the frame menu</param>
		private void OnBeforeListExpand(object sender, System.EventArgs arguments)
		{
			IMessageTypeDescriptor messageType = new MessageTypeDescriptor();
			messageType.MessageId = _beforeExpandMessageID;
			((IAppShell)_host).LocalMessageBoard.SendMessage(messageType.Xml, this);
		}
		
		
		/// <summary>
		/// Create new adapter menu event to represent user 'clicking' on the menu
		/// This will be called if the menu itself is clicked or one of its items is clicked
		/// </summary>
		/// <param name="sender">Reference to the menu that sent this message</param>
		/// <param name="arguments">Click event args for the frame menu</param>
		private void OnMenuClick(object sender, System.EventArgs arguments)
		{
			IMessageTypeDescriptor messageType = new MessageTypeDescriptor();
			messageType.MessageId = _messageID;
			
			int listIndex = ((Syncfusion.Windows.Forms.Tools.XPMenus.ListBarItemClickedEventArgs)arguments).IndexClicked;
			if (_item.Tags[listIndex] != null)
				messageType.ExtendedXml = String.Format("<MenuData Text=\"{0}\" ExtendedData=\"{1}\"/>", System.Security.SecurityElement.Escape(_item.ChildCaptions[listIndex]), System.Security.SecurityElement.Escape((string)_item.Tags[listIndex]));
			else
				messageType.ExtendedXml = String.Format("<MenuData Text=\"{0}\"/>", System.Security.SecurityElement.Escape(_item.ChildCaptions[listIndex]));

			((IAppShell)_host).LocalMessageBoard.SendMessage(messageType.Xml, null);
		}


		#endregion
	}
}
