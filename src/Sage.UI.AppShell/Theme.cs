using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using Sage.Diagnostics;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// A Theme instance.
	/// </summary>
	[ComVisible(false)]
	internal class Theme : MarshalByRefObject, ITheme
	{
		/// <summary>
		/// The theme information from the xml file.
		/// </summary>
		private readonly XmlDocument themeDocument = new XmlDocument();

		/// <summary>
		/// Constructor.
		/// </summary>
		public Theme()
		{}
		
		#region ITheme Members

		/// <summary>
		/// Loads the theme from file.
		/// </summary>
		/// <param name="themeFile">The full path to the theme file.</param>
		public void Load(string themeFile)
		{
			ValidateThemeFile(themeFile);
			try 
			{
				// With no resolver, external DTDs and entities are not fetched while loading the
				// theme.
				themeDocument.XmlResolver = null;
				// A load failure is logged and rethrown, so the caller neither caches nor returns
				// an empty theme.
				themeDocument.Load(themeFile);
			}
			catch (Exception e)
			{
				string message = string.Format(Strings.ErrorLoadingFormat, themeFile, e.Message);
				EventLogger.WriteMessage("Theme", message, MessageType.Error);
				throw;
			}
		}

		/// <summary>
		/// Return the xml data specified.
		/// </summary>
		/// <param name="type">Element to return</param>
		/// <returns>XML snippet of the specified type</returns>
		public string GetInfo(string type)
		{
			string node = null;
			// The type is pasted into an XPath descendant query, so a name with XPath syntax
			// changes the query or throws; only the first match is returned.
			XmlNode selectedNode = themeDocument.SelectSingleNode("//" + type);
			if (selectedNode != null)
			{
				node = selectedNode.OuterXml;
			}
			if (node == null)
			{
				string message = string.Format(Strings.NoElementFoundInThemeFormat, type);
				EventLogger.WriteMessage("Theme", message, MessageType.Error);
				// An empty or unloaded document also lands here, because nothing matches.
				throw new ArgumentException(message, "type");
			}
			return node;
		}
		#endregion

		#region private methods
		private void ValidateThemeFile(string themeFile)
		{
			ArgumentValidator.ValidateNonEmptyString(themeFile, "themeFile", "Theme");
			if (!File.Exists(themeFile))
			{
				string message = string.Format(Strings.ErrorLoadingThemeFileDoesNotExistFormat, themeFile);
				EventLogger.WriteMessage("Theme", message, MessageType.Error);
				throw new ArgumentException(message, "themeFile");
			}
		}
		#endregion

		#region MarshalByRefObject overrides
		/// <summary>
		/// Obtains a lifetime service object to control the lifetime policy for this instance.
		/// </summary>
		/// <returns>An object of type System.Runtime.Remoting.Lifetime.ILease used to control the 
		/// lifetime policy for this instance. This is the current lifetime service object for this instance
		/// if one exists; otherwise, a new lifetime service object initialized to the value of the 
		/// System.Runtime.Remoting.Lifetime.LifetimeServices.LeaseManagerPollTime property.</returns>
		public override object InitializeLifetimeService()
		{
			// A null lease keeps each cached theme reachable by clients as long as the host
			// process runs.
			return null;
		}
		#endregion
	}
}
