using Sage.Diagnostics;

namespace Sage.UI.AppShell
{	
	/// <summary>
	/// Class to describe a menu separator
	/// </summary>
#if RUNNING_CS_2003
	public
#else
	internal 
#endif
		class MenuSeparator : MenuBase, IMenuElement
	{
		private readonly string _id;
		private readonly string _ownerID;
		
		/// <summary>
		/// Public constructor
		/// </summary>
		/// <param name="ownerID">Indentity of owner of this menu item</param>
		/// <param name="Id">Id to associate with this separator</param>
		public MenuSeparator(string ownerID, string Id)
		{
			ArgumentValidator.ValidateNonEmptyString(ownerID, "ownerID", this.GetType().Name);
			ArgumentValidator.ValidateNonEmptyString(Id, "Id", this.GetType().Name);

			_ownerID = ownerID;
			_id = Id;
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
		/// A reference to the object the abstraction wraps
		/// </summary>
		public override Syncfusion.Windows.Forms.Tools.XPMenus.BarItem InternalItem
		{
			get
			{
				return null;
			}
		}

	}
}
