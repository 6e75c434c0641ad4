using System.ComponentModel;

namespace Sage.UI.Catalog
{
	/// <summary>
	/// Handles a catalog task about to run: sender is the task; Cancel keeps it from running.
	/// </summary>
	public delegate void ExecuteTaskHandler(object sender, CancelEventArgs e);
}
