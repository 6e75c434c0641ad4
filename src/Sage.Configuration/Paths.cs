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

		/// <summary>
		/// The full path of a module file of the program: in the program's folder.
		/// </summary>
		public static string AssemblyFullPath(string assemblyFile)
		{
			return Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, assemblyFile);
		}
	}
}
