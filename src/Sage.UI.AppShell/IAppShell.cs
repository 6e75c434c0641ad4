using System.Windows.Forms;
using Sage.Messaging;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// What the shell offers the parts it hosts.
	/// </summary>
	public interface IAppShell : IWin32Window
	{
		/// <summary>
		/// Unique to this shell.
		/// </summary>
		string ID { get; }

		IApplicationInfo ApplicationInfo { get; }

		/// <summary>
		/// The theme named in the settings, or null.
		/// </summary>
		ITheme Theme { get; }

		IImageManager ImageManager { get; }

		IStatusBar StatusBar { get; }

		IGlobalDataStore GlobalDataStore { get; }

		/// <summary>
		/// Delivers messages within the shell.
		/// </summary>
		IMessageBoard LocalMessageBoard { get; }

		ITaskBar TaskBar { get; }

		/// <summary>
		/// The catalog, or null.
		/// </summary>
		ICatalog Catalog { get; }
	}

	/// <summary>
	/// The values the shell is configured with, by name.
	/// </summary>
	public interface IApplicationInfo
	{
		object GetPropertyValue(string name);
	}

	/// <summary>
	/// The shell's icons by name, at the same index in its small and large image lists.
	/// </summary>
	public interface IImageManager
	{
		/// <summary>
		/// The index of the named icon, or -1.
		/// </summary>
		int IndexOfIcon(string name);

		/// <summary>
		/// Adds the icon under the name, or finds it there already, and returns its index.
		/// </summary>
		int AddIconToImageList(string name, System.IntPtr hIcon);
	}

	/// <summary>
	/// The shell's status bar.
	/// </summary>
	public interface IStatusBar
	{
		string Text { get; set; }

		void ShowProgress(string text, int min, int max, int value, int step);

		void IncrementProgress();
	}

	/// <summary>
	/// The catalog as the task kinds see it.
	/// </summary>
	public interface ICatalog
	{
		string DisplayName { get; }
	}

	/// <summary>
	/// A folder or task of the catalog.
	/// </summary>
	public interface ICatalogNode
	{
		string Text { get; }

		int IconIndex { get; }

		bool Enabled { get; }

		bool Visible { get; }
	}

	public interface ICatalogFolder : ICatalogNode
	{
		ICatalogNodes SubNodes { get; }
	}

	public interface ICatalogTask : ICatalogNode
	{
		ITask Task { get; }
	}

	/// <summary>
	/// The nodes of a catalog folder.
	/// </summary>
	public interface ICatalogNodes : System.Collections.IEnumerable
	{
		int Add(ICatalogNode node);

		int Count { get; }

		ICatalogNode Item(int index);

		void Clear();
	}
}
