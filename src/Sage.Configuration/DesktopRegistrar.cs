using System.Collections;
using System.IO;
using System.Xml;
using Sage.Registrar;

namespace Sage.Configuration
{
	/// <summary>
	/// The task providers registered in the registration file, TaskProviders.xml in the product's
	/// shared configuration folder:
	/// &lt;TaskProviders&gt;&lt;TaskInfoSet Category="guid" Key="name" Path="file or folder"/&gt;&lt;/TaskProviders&gt;.
	/// </summary>
	public static class DesktopRegistrar
	{
		/// <summary>
		/// The registered task providers.
		/// </summary>
		public static class TaskRegistrar
		{
			/// <summary>
			/// The providers registered under the category, in the file's order.
			/// </summary>
			public static ITaskInfoSetReadable[] GetRegisteredTaskInfoByCategory(string category)
			{
				return Find("Category", category);
			}

			/// <summary>
			/// The provider registered under the key, or null.
			/// </summary>
			public static ITaskInfoSetReadable GetRegisteredTaskInfo(string key)
			{
				ITaskInfoSetReadable[] providers = Find("Key", key);
				return providers.Length > 0 ? providers[0] : null;
			}

			/// <summary>
			/// The providers whose attribute has the value.
			/// </summary>
			private static ITaskInfoSetReadable[] Find(string attribute, string value)
			{
				XmlDocument document = new XmlDocument();
				document.Load(Path.Combine(Path.Combine(LibraryManager.SharedConfigLocation, ConfigLocator.BaseConfigPath), "TaskProviders.xml"));
				ArrayList providers = new ArrayList();
				foreach (XmlElement provider in document.DocumentElement.SelectNodes("TaskInfoSet"))
				{
					if (provider.GetAttribute(attribute) == value)
						providers.Add(new TaskInfoSet(provider.GetAttribute("Key"), provider.GetAttribute("Path")));
				}
				return (ITaskInfoSetReadable[])providers.ToArray(typeof(ITaskInfoSetReadable));
			}
		}

		/// <summary>
		/// Resolves paths as Sage.Configuration.PathRegistrar does.
		/// </summary>
		public static class PathRegistrar
		{
			public static string ResolveUrl(string url)
			{
				return Sage.Configuration.PathRegistrar.ResolveUrl(url);
			}
		}

		private class TaskInfoSet : ITaskInfoSet
		{
			private readonly string _key;
			private readonly string _path;

			public TaskInfoSet(string key, string path)
			{
				_key = key;
				_path = path;
			}

			public string Key
			{
				get { return _key; }
			}

			public string Path
			{
				get { return _path; }
			}
		}
	}
}
