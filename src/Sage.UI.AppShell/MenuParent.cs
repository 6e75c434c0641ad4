using System;
using System.Collections;
using Sage.Messaging;
using Sage.Diagnostics;

namespace Sage.UI.AppShell
{	
	/// <summary>
	/// Class to describe a parent menu item
	/// </summary>
#if RUNNING_CS_2003
	public
#else
	internal
#endif
		class MenuParent : MenuBase, IParentMenuItem, IMenuElement, IDisposable
	{
		private readonly ArrayList _elements = new ArrayList();
		private readonly string _id;
		private readonly IShellHost _host;
		private readonly string _ownerID;
		private Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem _parentBar;
		private string _popupMessageId = null;

		/// <summary>
		/// Public constructor
		/// </summary>
		/// <param name="text">Text to associate with menu item, use _X syntax for shortcut keys</param>
		/// <param name="ownerID">Indentity of owner of this menu item</param>
		/// <param name="ID">Unique ID for this menu item</param>		
		/// <param name="host">The parent host</param>		
		public MenuParent(string text, string ownerID, string ID, IShellHost host)
		{
			ArgumentValidator.ValidateNonNullReference(host, "host", this.GetType().Name);
			ArgumentValidator.ValidateNonEmptyString(ownerID, "ownerID", this.GetType().Name);
			ArgumentValidator.ValidateNonEmptyString(ID, "ID", this.GetType().Name);
			ArgumentValidator.ValidateNonEmptyString(text, "text", this.GetType().Name);

			_ownerID = ownerID;
			_host = host;
			_id = ID;
			
			// Create the menu item			
			_parentBar = new Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem(text);
			_parentBar.ShowMnemonicUnderlinesAlways = true;
			_parentBar.ImageList = _host.SmallAppImages;
			_parentBar.Popup += new EventHandler(Menu_Popup);
			_host.BarManager.Items.Add(_parentBar);
		}
		
		/// <summary>
		/// Disposes of the base menu control
		/// </summary>
		public void Dispose()
		{
			if ((_parentBar != null))
			{
				_host.BarManager.Items.Remove(_parentBar);
				_parentBar.Dispose();
				_parentBar = null;
			}
		}

		/// <summary>
		/// Permits unit registration of a MenuElementAdded delegate
		/// </summary>
		public event MenuElementAddedHandler MenuElementAdded;

		/// <summary>
		/// Permits unit registration of a MenuElementRemoved delegate
		/// </summary>
		public event MenuElementRemovedHandler MenuElementRemoved;

		/// <summary>
		/// Message ID published when popup menu is about to be shown.
		/// </summary>
		public string PopupMessageId
		{
			set 
			{
				ArgumentValidator.ValidateNonEmptyString(value, "PopupMessageId", GetType().Name);

				_popupMessageId = value;
			}			
		}

		/// <summary>
		/// A reference to the object the abstraction wraps
		/// </summary>
		public override Syncfusion.Windows.Forms.Tools.XPMenus.BarItem InternalItem
		{
			get
			{
				return _parentBar;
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
		/// Read only - the number of elements this ParentMenu holds 
		/// </summary>
		public int Count
		{
			get 
			{
				return _elements.Count; 
			}
		}

	
		/// <summary>
		/// Text to display in the menu
		/// </summary>
		public string Text
		{
			get
			{
				return _parentBar.Text;
			}

			set
			{
				ArgumentValidator.ValidateNonEmptyString(value, "Text", this.GetType().Name);

				_parentBar.Text = value; 
			}
		}

		/// <summary>
		/// Popup help text for this menu item
		/// </summary>
		public string ToolTip
		{
			get
			{
				return _parentBar.Tooltip;
			}
			
			set
			{
				_parentBar.Tooltip = value; 
			}
		}
		
		/// <summary>
		/// Index into image array for this menu item
		/// </summary>
		public int ImageIndex
		{
			get
			{
				return _parentBar.ImageIndex;
			}
			
			set
			{
				_parentBar.ImageIndex = value; 
			}
		}
		
		/// <summary>
		/// Checked state of this menu item
		/// </summary>
		public bool Checked
		{
			get
			{
				return _parentBar.Checked;
			}
			
			set 
			{
				_parentBar.Checked = value; 
			}
		}
		
		/// <summary>
		/// Boolean indicator of whether this menu item is enabled
		/// </summary>
		public bool Enabled
		{
			get
			{
				return _parentBar.Enabled;
			}
			
			set 
			{
				_parentBar.Enabled = value; 
			}
		}

		/// <summary>
		/// Boolean indicator of whether this menu item is visible
		/// </summary>
		public bool Visible
		{
			get
			{
				return _parentBar.Visible;
			}
			
			set 
			{
				_parentBar.Visible = value; 
			}
		}

		/// <summary>
		/// Returns the item at the requested index
		/// </summary>
		/// <param name="index">Index of element to return</param>
		/// <returns>The IMenuElement at requested index</returns>
		public IMenuElement Item(int index)
		{
			ValidateIndex(index);
			return ((IMenuElement)_elements[index]);
		}

		/// <summary>
		/// Adds an existing element to the end of the menu
		/// </summary>
		/// <param name="element">The new element to add</param>
		/// <returns>The index of the newly added element</returns>
		public int Append(IMenuElement element)
		{
			ArgumentValidator.ValidateNonNullReference(element, "element", this.GetType().Name);
			// Registered first, so that an element whose ID is taken is refused before it is added.
			FireMenuElementAdded(element);

			int index = _elements.Add(element);
			if (element is MenuBase && ((MenuBase)element).InternalItem != null)
			{				
				_parentBar.Items.Add(((MenuBase)element).InternalItem);
				if (index - 1 > 0 && _elements[index - 1] is MenuSeparator)
				{
					_parentBar.BeginGroupAt(((MenuBase)element).InternalItem);					
				}
			}
			return index;
		}
		
		/// <summary>
		/// Inserts an element into an existing menu at the specified index
		/// </summary>
		/// <param name="element">The element to insert</param>
		/// <param name="index">Index at which to insert the element</param>
		public void insertAt(IMenuElement element, int index)
		{
			ArgumentValidator.ValidateNonNullReference(element, "element", this.GetType().Name);
			ValidateIndex(index);
			// Registered first, as in Append, so that an element whose ID is taken is refused before it is added.
			FireMenuElementAdded(element);

			_elements.Insert(index, element);

			// Compensate for separators, as they have no MenuItem in this class
			// and are represented by BeginGroupAt() in Syncfusion
			int numSeparators = 0;
			for (int i = 0; i < index; i++)
				if (_elements[i] is MenuSeparator)
					numSeparators++;

			if (element is MenuBase && ((MenuBase)element).InternalItem != null)
			{
				_parentBar.Items.Insert(index - numSeparators, ((MenuBase)element).InternalItem);				
			}
			else if (element is MenuSeparator && index + 1 < _elements.Count
				&& _elements[index + 1] is MenuBase)
			{
				_parentBar.BeginGroupAt(((MenuBase)_elements[index + 1]).InternalItem);
			}

			if (index > 0 && _elements[index - 1] is MenuSeparator)
			{
				if (index - numSeparators + 1 < _parentBar.Items.Count)
					_parentBar.RemoveGroupAt(_parentBar.Items[index - numSeparators + 1]); // items after beginning of group need begin group removed
				_parentBar.BeginGroupAt(((MenuBase)element).InternalItem); // item at beginning of group needs a separator before it
			}
		}

		/// <summary>
		/// Removes the indicated element from this menu
		/// but does not delete the object itself.
		/// </summary>
		/// <param name="ID">The local ID of the element you want to remove</param>
		public void Remove(string ID)
		{
			ArgumentValidator.ValidateNonEmptyString(ID, "ID", this.GetType().Name);

			RemoveAt(IndexOf(ID));
		}
		
		/// <summary>
		/// Removes an element from this menu at the specified index
		/// but does not delete the object itself.
		/// </summary>
		/// <param name="index">The index of the element you want to remove</param>
		public void RemoveAt(int index)
		{
			ValidateIndex(index);

			// Removed element behind it otherwise will be left behind
			IMenuElement element = (IMenuElement)_elements[index];
			if (element is MenuSeparator)
			{
				if (index + 1 < _elements.Count)
				{
					_parentBar.RemoveGroupAt(((MenuBase)_elements[index + 1]).InternalItem);
				}
			}
			else
			{
				_parentBar.Items.Remove(((MenuBase)_elements[index]).InternalItem);
			}

			_elements.RemoveAt(index);

			// Clean up child Menu arrays etc
			if (element is IParentMenuItem)
			{
				((IParentMenuItem)element).Clear();
			}
			
			FireMenuElementRemoved(element);
		}

		/// <summary>
		/// Empties the menu of all its elements, ready for removal or disposal.
		/// Does not delete the elements themselves.
		/// </summary>
		public void Clear()
		{
			for (int i = Count - 1; i >= 0; i--)
			{
				RemoveAt(i);
			}
		}

		/// <summary>
		/// Indicates whether this menu contains the indicated element
		/// </summary>
		/// <param name="ID">ID of the element to find</param>
		/// <returns>True if a match present, else returns false</returns>
		public bool Contains(string ID)
		{
			bool contains = false;

			for (int i = 0; i < _elements.Count; ++i)
			{
				if (((IMenuElement)_elements[i]).ID == ID)
				{
					contains = true;
					break;
				}
			}

			return contains;
		}

		/// <summary>
		/// Returns the index of the requested ID, or generates an exception
		/// if that element is not present in this menu.
		/// </summary>
		/// <param name="ID">The ID of the element for which you want the index</param>
		/// <returns>Zero-based index of the indicated element (throws exception if not found)</returns>
		public int IndexOf(string ID)
		{
			for (int i = 0; i < _elements.Count; ++i)
			{
				if (((IMenuElement)_elements[i]).ID == ID)
				{
					return i;
				}
			}
			
			string error = String.Format(Strings.NoMenuElementWithIdFormat, ID);
			throw new ArgumentException(error, "ID");
		}

		/// <summary>
		/// Key that stores a side data object associated with this menu item
		/// </summary>
		public object Attachment
		{
			get
			{
				return _parentBar.Tag;
			}

			set
			{
				_parentBar.Tag = value; 
			}
		}
		
		/// <summary>
		/// Validates that the index is legal for this MenuHost
		/// </summary>
		/// <param name="index">Index to validate</param>
		private void ValidateIndex(int index)
		{
			// Check index is legal
			if (index < 0 || index >= _elements.Count)
			{
				string message = String.Format(Strings.TheProvidedIndexOutOfRangeFormat, index, _elements.Count);
				throw new ArgumentOutOfRangeException("index", index, message);
			}
		}

		private void FireMenuElementAdded(IMenuElement newElement)
		{		
			if (MenuElementAdded != null && !(newElement is MenuSeparator))
			{
				MenuElementAdded(newElement);
			}
		}

		private void FireMenuElementRemoved(IMenuElement removedElement)
		{			
			if (MenuElementRemoved != null && !(removedElement is MenuSeparator))
			{
				MenuElementRemoved(removedElement.ID);
			}
		}

		private void Menu_Popup(object sender, EventArgs e)
		{
			if (_popupMessageId != null && _popupMessageId.Length > 0 && sender is Syncfusion.Windows.Forms.Tools.XPMenus.ParentBarItem)
			{
				IMessageTypeDescriptor messageType = new MessageTypeDescriptor();
				messageType.MessageId = _popupMessageId;
				((IAppShell)_host).LocalMessageBoard.SendMessage(messageType.Xml, this);
			}
		}
	}	
}
