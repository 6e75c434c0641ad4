using System;
using System.Configuration;
using System.IO;
using Sage.Configuration;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The shell's configured values, from the program's settings, as the types their readers
	/// take: flags as bool, the icon size as TaskBarIconSize, folders as full paths.
	/// </summary>
	internal class ApplicationInfo : IApplicationInfo
	{
		public object GetPropertyValue(string name)
		{
			string value = ConfigurationManager.AppSettings[name];
			switch (name)
			{
				case "AllowTaskCustomization":
				case "AllowStartupTaskSelecting":
				case "AllowTaskBarResets":
					return Convert.ToBoolean(value);
				case "DefaultTaskBarIconSize":
					return Enum.Parse(typeof(TaskBarIconSize), value);
				case "BaseUserConfigPath":
					return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, value));
				case "BaseSharedConfigPath":
					return Path.Combine(LibraryManager.SharedConfigLocation, ConfigLocator.BaseConfigPath);
				default:
					return value;
			}
		}
	}
}
