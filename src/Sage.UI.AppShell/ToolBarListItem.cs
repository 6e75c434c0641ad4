using System;

using Syncfusion.Windows.Forms.Tools.XPMenus;

using Sage.Diagnostics;


namespace Sage.UI.AppShell
{
	#region ToolBarListItem

	/// <summary>
	/// Defines a tool bar list item.
	/// </summary>
	internal class ToolBarListItem : MenuBase, IMenuToolbarList
	{
		#region Constructors

		/// <summary>
		/// Creates a ToolBarListItem instance.
		/// </summary>
		/// <param name="ownerID">Owner ID.</param>
		/// <param name="Id">ID.</param>
		/// <param name="host">IShellHost instance.</param>
		public ToolBarListItem(string ownerID, string Id, IShellHost host)
		{
			// Owner and item IDs must be non-empty and host non-null; they are kept for the
			// object's lifetime.
			ArgumentValidator.ValidateNonEmptyString(ownerID, "ownerID", GetType().Name);
			ArgumentValidator.ValidateNonEmptyString(Id, "Id", GetType().Name);
			ArgumentValidator.ValidateNonNullReference(host, "host", GetType().Name);

			_ownerID = ownerID;
			_id = Id;
			_host = host;
			// The bar item is created and registered with the shell's bar manager here, so each
			// instance must be disposed to remove it again.
			_item = new ToolbarListBarItem();
			_item.Text = Strings.ToolbarsItem;
			_item.ImageList = _host.SmallAppImages;
			_host.BarManager.Items.Add(_item);
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Dispose of instance resources.
		/// </summary>
		public void Dispose()
		{
			if (_item != null)
			{
				// Detach from the shell's bar manager before disposing, so the manager never holds
				// a disposed item; null check makes repeated Dispose calls do nothing.
				_host.BarManager.Items.Remove(_item);
				_item.Dispose();
				_item = null;
			}
		}

		#endregion

		#region IMenuToolbarList Members

		/// <summary>
		/// Gets menu ID.
		/// </summary>
		public string ID
		{
			get { return _id; }
		}

		/// <summary>
		/// Gets menu owner ID.
		/// </summary>
		public string OwnerID
		{
			get { return _ownerID; }
		}

		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		public string Text
		{
			// Text and Visible read the bar item directly and will throw once Dispose has cleared
			// it.
			get { return _item.Text; }
			set { _item.Text = value; }
		}

		/// <summary>
		/// Determines if item is visible.
		/// </summary>
		public bool Visible
		{
			get { return _item.Visible; }
			set { _item.Visible = value; }
		}

		#endregion

		#region MenuBase Members

		/// <summary>
		/// Internal BarItem instance.
		/// </summary>
		public override BarItem InternalItem
		{
			get { return _item; }
		}

		#endregion

		#region Members

		readonly string _id;

		readonly string _ownerID;

		readonly IShellHost _host;

		ToolbarListBarItem _item;

		#endregion
	}

	#endregion
}
