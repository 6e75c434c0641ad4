using System;
using Sage.Messaging;
using Sage.Diagnostics;

namespace Sage.UI.AppShell
{	
	/// <summary>
	/// Class to describe a simple menu item
	/// </summary>
#if RUNNING_CS_2003
	public
#else
	internal		
#endif
		class MenuItem : MenuBase, IMenuItem, IMenuElement, IDisposable
	{
		private readonly string _id;
		private readonly IShellHost _host;
		private readonly string _messageID;
		private readonly string _ownerID;
		private Syncfusion.Windows.Forms.Tools.XPMenus.BarItem _item;
				
		/// <summary>
		/// Public constructor
		/// </summary>
		/// <param name="text">Text to associate with menu item, use _X syntax for shortcut keys</param>
		/// <param name="messageID">ID of message to send when menu is clicked</param>
		/// <param name="ownerID">Indentity of owner of this menu item</param>
		/// <param name="ID">Unique ID for this menu item</param>
		/// <param name="host">The parent host</param>		
		public MenuItem(string text, string messageID, string ownerID, string ID, IShellHost host)
		{
			ArgumentValidator.ValidateNonNullReference(host, "host", this.GetType().Name);
			ArgumentValidator.ValidateNonEmptyString(messageID, "messageID", this.GetType().Name);
			ArgumentValidator.ValidateNonEmptyString(ownerID, "ownerID", this.GetType().Name);
			ArgumentValidator.ValidateNonEmptyString(ID, "ID", this.GetType().Name);
			ArgumentValidator.ValidateNonEmptyString(text, "text", this.GetType().Name);

			_host = host;
			_messageID = messageID;
			_ownerID = ownerID;
			_id = ID;

			// Create the menu item
			_item = new Syncfusion.Windows.Forms.Tools.XPMenus.BarItem( text, new EventHandler(OnMenuClick));
			_item.ShowMnemonicUnderlinesAlways = true;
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
		/// Checked state of this menu item
		/// </summary>
		public bool Checked
		{
			get
			{
				return _item.Checked;
			}
			
			set 
			{
				_item.Checked = value; 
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
		/// The message ID this element subscribes to
		/// </summary>
		public string MessageID
		{
			get
			{
				return _messageID; 
			}
		}

		/// <summary>
		/// Key that stores a side data object associated with this menu item
		/// </summary>
		public object Attachment
		{
			get
			{
				return _item.Tag;
			}

			set
			{
				_item.Tag = value; 
			}
		}
		
		#region Event Handling
		/// <summary>
		/// Create new adapter menu event to represent user 'clicking' on the menu
		/// </summary>
		/// <param name="sender">Reference to the menu that sent this message</param>
		/// <param name="arguments">Click event args for the frame menu</param>
		private void OnMenuClick(object sender, System.EventArgs arguments)
		{
			// Create Menu Event
			IMessageTypeDescriptor messageType = new MessageTypeDescriptor();
			messageType.MessageId = _messageID;

			// Send message to message board
			((IAppShell)_host).LocalMessageBoard.SendMessage(messageType.Xml, this);
		}

		#endregion
	}
}
