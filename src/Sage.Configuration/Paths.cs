using System.IO;

namespace Sage.Configuration
{
	/// <summary>
	/// Paths of the product's files.
	/// </summary>
	public static class Paths
	{
		/// <summary>
		/// A folder of the product's shared configuration.
		/// </summary>
		public static string ConfigSubFolder(string name)
		{
			return Path.Combine(Path.Combine(LibraryManager.SharedConfigLocation, ConfigLocator.BaseConfigPath), name);
		}
	}
}
