using System;
using System.Runtime.InteropServices;
using System.IO;

using Sage.UI.AppShell;


namespace Sage.UI.AppShell
{
	/// <summary>
	/// WebLinkTask is a specialization of SDIDocumentWindowTask whose document
	/// is a web address or web page.
	/// </summary>
	[ComVisible( false )]
	public class WebLinkTask : SDIDocumentWindowTask
	{
		#region constructor
		/// <summary>Initializes a new instance of the WebLinkTask class.</summary>
		public WebLinkTask()
		{
		}
		#endregion

		#region overriden methods and properties
		protected override string DocumentAttributeName
		{
			get
			{
				return "URL";
			}
		}


		/// <summary>
		/// Gets the task's type.
		/// </summary>
		override protected string GetTypeDescription()
		{
			string retVal = Strings.WebAddress;

			// An empty document keeps the plain label rather than formatting an empty address.
			if ( _document != null && _document.Length > 0 )
			{
				retVal = String.Format( Strings.WebAddressFormat, Document );
			}

			return retVal;
		}


		override protected void SetDefaultIcon()
		{
			_iconIndex = _appshell.ImageManager.IndexOfIcon( "Explorer" );
		}


		/// <summary>
		/// Sets the short and long names from the document.
		/// </summary>
		override protected void InitializeTask()
		{
			//To make the weblinks more user friendly we strip off the web 
			//address's extension to provide an easier to read label.
			if ( _document != null )
			{
				// Path helpers split on the last slash, so a document ending in "/" yields an
				// empty name; the full document is then used instead.
				string shortName = Path.GetFileNameWithoutExtension( _document );
				this.ShortName = shortName.Length > 0 ? shortName : _document;
				
				// For a document ending in "/docs/page.html" the short name is "page" and the long
				// name "page.html".
				string longName = Path.GetFileName( _document );
				this.LongName = longName.Length > 0 ? longName : _document;
			}
		}

		#endregion
	}//WebLinkTask
}//namespace Sage.UI.AppShell
