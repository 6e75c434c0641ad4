using System;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Base class for Menu classes
	/// </summary>
#if RUNNING_CS_2003
	public
#else
	internal 
#endif
		abstract class MenuBase : MarshalByRefObject
	{
		/// <summary>
		/// Public constructor
		/// </summary>
		public MenuBase()
		{
		}

		/// <summary>
		/// A reference to the object the abstraction wraps
		/// </summary>
		public abstract Syncfusion.Windows.Forms.Tools.XPMenus.BarItem InternalItem
		{
			get;
		}
	}
}
