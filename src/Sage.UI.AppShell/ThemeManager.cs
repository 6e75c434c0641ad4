using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using Sage.Diagnostics;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// An instance of the ThemeManager.  Allows retrieving installed themes and theme information.
	/// </summary>
	[ComVisible(false)]
	public class ThemeManager : MarshalByRefObject, IThemeManager
	{
		/// <summary>
		/// The themes path
		/// </summary>
		private string _themeFolder = null;

		/// <summary>
		/// The themes that have already been loaded.
		/// </summary>
		private readonly SortedList _loadedThemes = new SortedList();

		/// <summary>
		/// Constructor.
		/// </summary>
		public ThemeManager()
		{
			// The default folder is the directory of this assembly's file.
			_themeFolder = Path.GetDirectoryName(this.GetType().Assembly.Location);
		}

		#region IThemeManager Members
		/// <summary>
		/// The themes search path
		/// </summary>
		public string ThemeFolder
		{
			get
			{
				return _themeFolder;
			}
			set
			{
				// A null or missing folder is rejected, so _themeFolder always names an existing
				// directory when set through here.
				if (!Directory.Exists(value))
				{
					string message = string.Format(Strings.InvalidThemeFolderFormat, value);
					EventLogger.WriteMessage(GetType().Name, message, MessageType.Error);
					throw new ArgumentException(message, "ThemeFolder");
				}
				else
					_themeFolder = value;
			}
		}

		/// <summary>
		/// Returns an XML list of available themes
		/// </summary>
		/// <returns>XML formatted string of available themes</returns>
		public string GetThemeList()
		{
			DirectoryInfo dirInfo = new DirectoryInfo(ThemeFolder);
			StringWriter sw = new StringWriter();
			XmlTextWriter xmlWriter = new XmlTextWriter(sw);
			xmlWriter.WriteStartElement("Themes");
			// Only *.vtf files are listed; the Name attribute drops the extension, e.g. "Blue"
			// for Blue.vtf, as GetTheme expects.
			foreach (FileInfo fileInfo in dirInfo.GetFiles("*.vtf"))
			{
				xmlWriter.WriteStartElement("Theme");
				xmlWriter.WriteAttributeString("Name", Path.GetFileNameWithoutExtension(fileInfo.Name));
				xmlWriter.WriteEndElement();
			}

			xmlWriter.WriteEndElement();
			return sw.ToString();
		}

		/// <summary>
		/// Get the theme interface
		/// </summary>
		/// <param name="themeName">The name of the theme to retrieve</param>
		/// <returns>ITheme instance</returns>
		/// <exception cref="ArgumentNullException">Thrown when themeName is null or empty string</exception>
		/// <exception cref="InvalidOperationException">Thrown when themeName is invalid or the theme can not be loaded.</exception>
		public ITheme GetTheme(string themeName)
		{
			ArgumentValidator.ValidateNonEmptyString(themeName, "themeName", "ThemeManager");
			// The low-colour name replaces the requested one before the cache lookup, so "Blue"
			// and "LowColorBlue" are cached as separate entries.
			if (UseLowColorTheme())
				themeName = GetLowColorThemeName(themeName);
			ITheme theme = null;
			// The check and the later Add are not locked, so two concurrent first requests for a
			// name both load and the second Add throws, which LoadTheme turns into null.
			if (_loadedThemes.Contains(themeName))
				theme = (ITheme)_loadedThemes[themeName];
			else
				theme = LoadTheme(themeName);

			if (theme == null)
			{
				string message = string.Format(Strings.ThemeNotFoundFormat, themeName);
				EventLogger.WriteMessage("ThemeManager", message, MessageType.Error);
				throw new InvalidOperationException(message);
			}
			return theme;
		}

		private string GetLowColorThemeName(string baseThemeName)
		{
			string result = baseThemeName;
			string lowColorThemeName = "LowColor" + baseThemeName;
			// The low-colour variant is used only if its file exists, e.g. "Blue" becomes
			// "LowColorBlue" when LowColorBlue.vtf is present.
			if (File.Exists(GetThemePath(lowColorThemeName)))
				result = lowColorThemeName;
			return result;
		}

		private string GetThemePath(string themeName)
		{
			// Builds e.g. "C:\Themes\Blue.vtf" from folder "C:\Themes" and name "Blue".
			return string.Format("{0}\\{1}.vtf", ThemeFolder, themeName);
		}

		/// <summary>
		/// Loads a theme from file
		/// </summary>
		/// <param name="themeName">The name of the theme to load</param>
		/// <returns>The loaded instance of ITheme if successful, otherwise null</returns>
		private ITheme LoadTheme(string themeName)
		{
			string themePath = GetThemePath(themeName);
			Theme theme = new Theme();
			try
			{
				theme.Load(themePath);
				// The theme is cached only after Load returns, so a missing file, which throws in
				// Load, is never cached and is retried next time.
				_loadedThemes.Add(themeName, theme);
				return theme;
			}
			catch (Exception e)
			{
				string message = string.Format(Strings.ErrorLoadingStringFormat, e.Message);
				EventLogger.WriteMessage("ThemeManager", message, MessageType.Error);
			}
			return null;
		}

		private bool UseLowColorTheme()
		{
			return Sage.UI.WindowsAPI.Gdi32.LowColorDesktop();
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
			// A null lease keeps the theme manager and its cache alive for the life of the host
			// process.
			return null;
		}
		#endregion
	}
}
