using System;
using System.Configuration;
using System.IO;

namespace Sage.Configuration
{
	/// <summary>
	/// Reads the program's settings (appSettings).
	/// </summary>
	internal static class ShellSettings
	{
		/// <summary>
		/// The setting, or the default when it is not set.
		/// </summary>
		public static string Value(string key, string defaultValue)
		{
			string value = ConfigurationManager.AppSettings[key];
			return value != null ? value : defaultValue;
		}

		/// <summary>
		/// The setting as a full path: relative to the program's folder unless absolute.
		/// </summary>
		public static string FullPath(string key, string defaultValue)
		{
			return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Value(key, defaultValue)));
		}
	}
}
