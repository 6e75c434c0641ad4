namespace Sage.Configuration
{
	/// <summary>
	/// Where the shared configuration lives.
	/// </summary>
	public static class LibraryManager
	{
		/// <summary>
		/// The root of the shared configuration: the program's folder unless set.
		/// </summary>
		public static string SharedConfigLocation
		{
			get { return ShellSettings.FullPath("SharedConfigLocation", "."); }
		}
	}
}
