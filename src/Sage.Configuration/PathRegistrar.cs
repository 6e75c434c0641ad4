using System.IO;

namespace Sage.Configuration
{
	/// <summary>
	/// Resolves the paths the registration and task files name.
	/// </summary>
	public static class PathRegistrar
	{
		/// <summary>
		/// The path as a full path: relative to the shared configuration root unless absolute.
		/// </summary>
		public static string ResolveUrl(string url)
		{
			return Path.GetFullPath(Path.Combine(LibraryManager.SharedConfigLocation, url));
		}
	}
}
