namespace Sage.Configuration
{
	/// <summary>
	/// Where the product's configuration is found under the shared root.
	/// </summary>
	public static class ConfigLocator
	{
		/// <summary>
		/// The product's folder under the shared configuration root.
		/// </summary>
		public static string BaseConfigPath
		{
			get { return ShellSettings.Value("BaseConfigPath", "Config"); }
		}

		/// <summary>
		/// The language of the product's task files: the name of their folder under Tasks; 1033
		/// unless set.
		/// </summary>
		public static string LangId
		{
			get { return ShellSettings.Value("LangId", "1033"); }
		}

		/// <summary>
		/// The folder of the help file and other resources: the program's Help folder unless set.
		/// </summary>
		public static string ResourceFolder
		{
			get { return ShellSettings.FullPath("ResourceFolder", "Help"); }
		}
	}
}
