using System;
using System.Collections;
using System.Windows.Forms;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// An implementation of IMainMenu interface
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ShellMenu : IMainMenu, IMenuElementFactory
	{
		#region Member variables

		private readonly ArrayList _elements = new ArrayList();
		private readonly IShellHost _host;
		/// <summary>
		/// Maps element ID to element for every registered element, including those in submenus.
		/// Kept sorted by ID, and no duplicates are allowed.
		/// </summary>
		private SortedList _menuItems = new SortedList();
		private readonly Syncfusion.Windows.Forms.Tools.XPMenus.Bar _mainMenu;
		
		#endregion

			
		#region Public methods
		/// <summary>
		/// Constructor for Menu
		/// </summary>
		/// <param name="mainMenu">A reference to the syncfusion main menu bar</param>
		/// <param name="host">A reference to the App Shell</param>
		public ShellMenu(Syncfusion.Windows.Forms.Tools.XPMenus.Bar mainMenu, IShellHost host) 
		{ 
			ValidateReference("host", host);
			ValidateReference("mainMenu", mainMenu);
			_host		= host;
			_mainMenu	= mainMenu;		
			// Clears only the IsMainMenu flag from the bar style and leaves the other style bits
			// as they are.
			_mainMenu.BarStyle &= ~Syncfusion.Windows.Forms.Tools.XPMenus.BarStyle.IsMainMenu;
		}
		#endregion			



		#region IMenu Members

		/// <summary>
		/// Read only - the number of elements this Menu holds 
		/// </summary>
		public int Count
		{
			get 
			{
				return _elements.Count; 
			}
		}

		/// <summary>
		/// Returns the menu element registered under the given ID
		/// </summary>
		public IMenuElement GetMenuItem(string ID)
		{
			ValidateStringParam("ID", ID);
			ValidateID(ID);			
			// The ID is checked as non-empty and then as registered, so the cast never receives
			// null for a valid call.
			return ((IMenuElement)_menuItems[ID]);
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
			ValidateReference("element", element);

			// This registers the element by ID in _menuItems before it reaches the bar. A
			// duplicate or null ID throws from SortedList.Add.
			MenuElementAdded(element);
			int index = _elements.Add(element);
			if (element is MenuBase && ((MenuBase)element).InternalItem != null)
			{
				_mainMenu.Items.Add(((MenuBase)element).InternalItem);
				// ArrayList.Add returns the new element's index, so _elements[index - 1] is the
				// element just before it. Separators have no bar item, so the item after a
				// separator is marked as the start of a group instead. For example, with [A, Sep],
				// appending B gives index 2; _elements[1] is Sep, so B begins a group. A separator
				// at index 0 never starts a group.
				if (index - 1 > 0 && _elements[index - 1] is MenuSeparator)
				{
					_mainMenu.BeginGroupAt(((MenuBase)element).InternalItem);					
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
			// Index Count is also legal here, and inserts at the end.
			if (index != _elements.Count)
				ValidateIndex(index);

			// Registration happens before the bar is updated, as in Append.
			MenuElementAdded(element);
			_elements.Insert(index, element);
			
			if (element is MenuBase && ((MenuBase)element).InternalItem != null)
			{
				// Separators have no bar item, so those before the index are left out of the
				// index on the bar.
				int barIndex = index;
				for (int i = 0; i < index; i++)
				{
					if (_elements[i] is MenuSeparator)
					{
						barIndex--;
					}
				}
				_mainMenu.Items.Insert(barIndex, ((MenuBase)element).InternalItem);
				// If the new item now follows a separator, it takes over the group start.
				if (index - 1 > 0 && _elements[index - 1] is MenuSeparator)
				{
					// The item that used to begin the group is now second in it, so its group
					// start is removed.
					if (barIndex + 1 < _mainMenu.Items.Count)
						_mainMenu.RemoveGroupAt(_mainMenu.Items[barIndex + 1]); // item after beginning of group needs begin group removed
					_mainMenu.BeginGroupAt(((MenuBase)element).InternalItem); // item at beginning of group needs a separator before it
				}
			}
		}

		/// <summary>
		/// Removes the indicated element from this Menu
		/// but does not delete the object itself.
		/// </summary>
		/// <param name="ID">The local ID of the element you want to remove</param>
		public void Remove(string ID)
		{
			// IndexOf throws ArgumentException if the ID is unregistered or not at this level, so
			// RemoveAt is never given -1.
			RemoveAt(IndexOf(ID));
		}
		
		/// <summary>
		/// Removes an element from this Menu at the specified index
		/// but does not delete the object itself.
		/// </summary>
		/// <param name="index">The index of the element you want to remove</param>
		public void RemoveAt(int index)
		{
			ValidateIndex(index);
			IMenuElement element = (IMenuElement)_elements[index];
			// A separator is shown only as a group start on the element after it, so removing it
			// clears that mark. A trailing separator has a null InternalItem and falls to the next
			// branch, where removing null from the bar's Items changes nothing.
			if (element is MenuSeparator && index + 1 < _elements.Count)
			{
				_mainMenu.RemoveGroupAt(((MenuBase)_elements[index + 1]).InternalItem);
			}
			else if (element is MenuBase)
			{
				_mainMenu.Items.Remove(((MenuBase)element).InternalItem);
			}
			
			// Remove element from collection
			_elements.RemoveAt(index);
			// Unregister it, and for a submenu its children, so that their IDs can be used again.
			if (element is IParentMenuItem)
			{
				((IParentMenuItem)element).Clear();
			}
			MenuElementRemoved(element.ID);
		}

		/// <summary>
		/// Empties the menu of all its elements, ready for removal or disposal.
		/// Does not delete the elements themselves.
		/// </summary>
		public void Clear() 
		{
			// Removes from the end so the indices still to be visited stay valid after each
			// removal.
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
				// Comparison is ordinal string equality, so IDs that differ only in case are
				// treated as distinct.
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
		/// if that element is not present in this Menu.
		/// </summary>
		/// <param name="ID">The ID of the element for which you want the index</param>
		/// <returns>Zero-based index of the indicated element (throws exception if not found)</returns>
		public int IndexOf(string ID)
		{
			// The ID must be registered in _menuItems first, yet the search below covers only this
			// top level. So an ID that belongs to a submenu element passes this check and then
			// throws ElementNotFound.
			ValidateID(ID);

			for (int i = 0; i < _elements.Count; i++)
			{
				if (((IMenuElement)_elements[i]).ID == ID)
				{
					return i;
				}
			}
			
			string error = String.Format(Strings.ElementNotFoundFormat, ID);
			throw new ArgumentException(error, "ID");
		}

		#endregion

		#region IMenuElementFactory methods

		/// <summary>
		/// Create a new separator which can be placed into this menu.
		/// It is anonymous (no identifier), and can't be changed once created.
		/// </summary>
		/// <param name="ownerID">Indentity of owner of this menu separator</param>
		/// <returns>The menu element</returns>
		public IMenuElement CreateSeparator(string ownerID)
		{			
			// A new GUID gives the separator an ID that won't collide in _menuItems, even though
			// separators are never registered there.
			return new MenuSeparator(ownerID, Guid.NewGuid().ToString());
		}
		
		/// <summary>
		/// Create a new element which consists of simple text and an icon,
		/// plus a single click event.  Use mnemonic underlining to provide
		/// keyboard shortcuts.
		/// </summary>
		/// <param name="text">Text to associate with menu item, use _X syntax for shortcut keys</param>
		/// <param name="messageID">ID of message to send when menu is clicked</param>
		/// <param name="ownerID">Indentity of owner of this menu item</param>
		/// <returns>The menu element</returns>
		public IMenuItem CreateMenuItem(string text, string messageID, string ownerID)
		{			
			// The GUID keeps the generated ID unique, which _menuItems requires.
			return new MenuItem(text, messageID, ownerID, Guid.NewGuid().ToString(), _host);
		}

		/// <summary>
		/// Create a new element which consists of simple text and an icon,
		/// plus a single click event.  Use mnemonic underlining to provide
		/// keyboard shortcuts.
		/// </summary>
		/// <param name="text">Text to associate with menu item, use _X syntax for shortcut keys</param>
		/// <param name="messageID">ID of message to send when menu is clicked</param>
		/// <param name="ownerID">Indentity of owner of this menu item</param>
		/// <param name="ID">Unique ID for this menu item</param>
		/// <returns>The menu element</returns>
		public IMenuItem CreateMenuItem(string text, string messageID, string ownerID, string ID)
		{			
			// The caller must supply an ID that is unique across the menu tree, or registering it
			// will throw.
			return new MenuItem(text, messageID, ownerID, ID, _host);
		}

		/// <summary>
		/// Create a new element which has a list combined with a title.
		/// Click events can be attached to the title
		/// when clicking, and different bahaviarour can be obtained depending on thell Shell
		///  whether the list is expanded or not.  
		/// </summary>
		/// <param name="text">Text to associate with menu item, use _X syntax for shortcut keys</param>
		/// <param name="beforeExpandMessageID">ID of message to send when menu is about to expand</param>
		/// <param name="messageID">ID of message to send when menu is clicked</param>
		/// <param name="ownerID">Indentity of owner of this menu item</param>		
		/// <returns>The menu element</returns>
		public IMenuListItem CreateMenuListItem(string text, string beforeExpandMessageID, string messageID, string ownerID)
		{			
			return new MenuListItem(text, beforeExpandMessageID, messageID, ownerID, Guid.NewGuid().ToString(), _host);
		}

		/// <summary>
		/// Create a new element which has a list combined with a title.
		/// Click events can be attached to the title
		/// when clicking, and different bahaviarour can be obtained depending on thell Shell
		///  whether the list is expanded or not.  
		/// </summary>
		/// <param name="text">Text to associate with menu item, use _X syntax for shortcut keys</param>
		/// <param name="beforeExpandMessageID">ID of message to send when menu is about to expand</param>
		/// <param name="messageID">ID of message to send when menu is clicked</param>
		/// <param name="ownerID">Indentity of owner of this menu item</param>		
		/// <param name="ID">Unique ID for this menu item</param>
		/// <returns>The menu element</returns>		
		public IMenuListItem CreateMenuListItem(string text, string beforeExpandMessageID, string messageID, string ownerID, string ID)
		{			
			return new MenuListItem(text, beforeExpandMessageID, messageID, ownerID, ID, _host);
		}			
		
		/// <summary>
		/// Create a toolbar list that can be added to a toolbar list wrapper
		/// </summary>
		/// <param name="ownerID">Indentity of owner of this menu item</param>
		/// <param name="ID">Unique ID for this menu item</param>
		/// <returns>The toolbar that can used in toolbar list wrapper</returns>
		public IMenuToolbarList CreateToolbarListItem(string ownerID, string ID)
		{			
			return new ToolBarListItem(ownerID, ID, _host);
		}

		/// <summary>
		/// Create a new parent item (popup menu, or menu drop-down or 'sub-menu'),
		/// which can then be created into separators, ordinary menu items, or
		/// lists, or even children parent menus.
		/// </summary>
		/// <param name="text">Text to associate with menu item, use _X syntax for shortcut keys</param>
		/// <param name="ownerID">Indentity of owner of this menu item</param>
		/// <returns>The parent menu</returns>
		public IParentMenuItem CreateParentMenuItem(string text, string ownerID)
		{			
			// The GUID gives this submenu an ID no other element can share.
			MenuParent parentMenu = new MenuParent(text, ownerID, Guid.NewGuid().ToString(), _host);
			// Submenus report their additions and removals back here, so _menuItems also indexes
			// the elements of every parent menu built by this factory. Separators are never
			// reported, because MenuParent filters them out.
			parentMenu.MenuElementAdded += new MenuElementAddedHandler(this.MenuElementAdded);
			parentMenu.MenuElementRemoved += new MenuElementRemovedHandler(this.MenuElementRemoved);
			return parentMenu;
		}
		
		/// <summary>
		/// Create a new parent item (popup menu, or menu drop-down or 'sub-menu'),
		/// which can then be created into separators, ordinary menu items, or
		/// lists, or even children parent menus.
		/// </summary>
		/// <param name="text">Text to associate with menu item, use _X syntax for shortcut keys</param>
		/// <param name="ownerID">Indentity of owner of this menu item</param>
		/// <param name="ID">Unique ID for this menu item</param>		
		/// <returns>The new parent menu</returns>
		public IParentMenuItem CreateParentMenuItem(string text, string ownerID, string ID)
		{			
			// The caller's ID must be unique across the tree once the submenu is registered.
			MenuParent parentMenu = new MenuParent(text, ownerID, ID, _host);
			parentMenu.MenuElementAdded += new MenuElementAddedHandler(this.MenuElementAdded);
			parentMenu.MenuElementRemoved += new MenuElementRemovedHandler(this.MenuElementRemoved);
			return parentMenu;
		}

		#endregion
		
		#region Event Handling

		private void MenuElementAdded(IMenuElement newElement)
		{
			ValidateReference("newElement", newElement);
			// SortedList.Add throws ArgumentException on a duplicate key and ArgumentNullException
			// on a null key. Every ID must therefore be unique across the whole menu tree.
			_menuItems.Add(newElement.ID, newElement);
		}

		private void MenuElementRemoved(string ID)
		{
			// ValidateID throws for an unregistered ID, so Remove below only runs for a key that
			// is present.
			ValidateID(ID);
			_menuItems.Remove(ID);
		}

		#endregion

		#region Miscellaneous
		
		/// <summary>
		/// Validates that the index is legal for this Menu
		/// </summary>
		/// <param name="index">Index to validate</param>
		private void ValidateIndex(int index)
		{
			// Check index is legal
			if (index < 0 || index >= _elements.Count)
			{
				// The message reports the current Count as the upper bound.
				string message = String.Format(Strings.TheProvidedIndexOutOfRangeFormat, index, _elements.Count);
				throw new ArgumentOutOfRangeException("index", index, message);
			}
		}

		/// <summary>
		/// Validates a param reference
		/// </summary>
		/// <param name="paramName">Name of the parameter</param>
		/// <param name="reference">Reference to validate</param>
		private void ValidateReference(string paramName, object reference)
		{
			if (reference == null)
			{
				string message = String.Format(Strings.NullParameterPassedToMenuFormat, paramName);
				throw new ArgumentNullException(paramName, message);				
			}
		}
		
		/// <summary>
		/// Validates that a string parameter is neither null nor empty.
		/// </summary>
		/// <param name="paramName">Name of the parameter</param>
		/// <param name="param">The string parameter</param>
		private void ValidateStringParam(string paramName, string param)
		{
			if (param == null || param.Length == 0)
			{				
				string message = String.Format(Strings.EmptyOrNullParameterPassedToMenuFormat, paramName);
				// Empty strings also raise ArgumentNullException here, not ArgumentException.
				throw new ArgumentNullException(paramName, message);				
			}
		}

		/// <summary>
		/// Validates that an ID is there
		/// </summary>
		/// <param name="Id">ID to validate</param>
		private void ValidateID(string Id)
		{
			// Check ID is valid
			if (!_menuItems.Contains(Id))
			{
				string message = String.Format(Strings.NoMenuWithIdFormat, Id);
				throw new ArgumentException(message, "Id");
			}
		}

		#endregion
	}
}
