using System.IO;
using System.Xml;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Settings the task kinds keep for a shell, in a file of the user settings folder.
	/// </summary>
	public class HostedAppSettings
	{
		private readonly string _file;
		private readonly XmlDocument _document = new XmlDocument();

		public HostedAppSettings(IAppShell appshell)
		{
			_file = Path.Combine(Path.Combine((string)appshell.ApplicationInfo.GetPropertyValue("BaseUserConfigPath"), "Settings"),
				appshell.ID + ".HostedAppSettings.xml");
			if (File.Exists(_file))
				_document.Load(_file);
			else
				_document.AppendChild(_document.CreateElement("HostedAppSettings"));
		}

		/// <summary>
		/// The folder a file was last picked from.
		/// </summary>
		public string LastExternalFileLocation
		{
			get { return _document.DocumentElement.GetAttribute("LastExternalFileLocation"); }
			set
			{
				_document.DocumentElement.SetAttribute("LastExternalFileLocation", value);
				Directory.CreateDirectory(Path.GetDirectoryName(_file));
				_document.Save(_file);
			}
		}
	}
}
