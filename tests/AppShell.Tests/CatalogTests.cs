using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Sage.AppShell.Messages;
using Sage.Desktop;
using Sage.Messaging;
using Sage.UI.AppShell;
using Xunit;

namespace AppShell.Tests
{
	/// <summary>
	/// Shares one ShellForm from ShellFixture with the other Shell tests, so each test must leave
	/// the shell as it found it.
	/// </summary>
	[Collection("Shell")]
	public class CatalogTests
	{
		private readonly ShellForm _shell;

		public CatalogTests(ShellFixture fixture)
		{
			_shell = fixture.Shell;
		}

		/// <summary>
		/// Tasks are named by ShortName, folders by Name.
		/// </summary>
		private static string[] Names(ITaskElements elements)
		{
			ArrayList names = new ArrayList();
			foreach (ITaskElement element in elements)
				names.Add(element is ITask ? ((ITask)element).ShortName : ((ITaskFolder)element).Name);
			return (string[])names.ToArray(typeof(string));
		}

		[Fact]
		public void ProviderLoadsTheShippedTasksInSortOrderSkippingWhatItCannotUse()
		{
			// A malformed file that must be reported on Console.Error and skipped, not stop the
			// load.
			string broken = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config/Providers/Utilities/Broken.xml");
			File.WriteAllText(broken, "<TaskSource><Common>");
			// A checked task of an installed module, one of a missing module, then an unchecked task.
			string modules = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config/Providers/Utilities/Modules.xml");
			// {0} is the check attribute or nothing, {1} the name, {2} the assembly that must
			// exist when checked: Ledger.dll is missing and checked, Clock.dll is missing but
			// unchecked.
			string link = "<TaskElement {0} Assembly=\"AppShell\" Type=\"Sage.UI.AppShell.WebLinkTask\"><TaskInfo ID=\"Modules.{1}\" ShortName=\"{1}\" {0} Assembly=\"{2}\" URL=\"http://www.example.com/\" /></TaskElement>";
			string check = "VerifyAssemblyExistence=\"true\"";
			File.WriteAllText(modules, "<TaskSource><Common>" + string.Format(link, check, "Backup", "AppShell.exe")
				+ string.Format(link, check, "Ledger", "Ledger.dll") + string.Format(link, "", "Clock", "Clock.dll") + "</Common></TaskSource>");
			// Console.Error is swapped only for the load and restored in finally, so the log can
			// be read and later tests write to the real stream.
			TextWriter error = Console.Error;
			StringWriter log = new StringWriter();
			Console.SetError(log);
			ITaskProvider provider = new DesktopTaskProvider();
			try
			{
				provider.Iniitialize(_shell);
			}
			finally
			{
				Console.SetError(error);
				// Deleted even on failure so the shipped provider folder is unchanged for other
				// tests.
				File.Delete(broken);
				File.Delete(modules);
			}

			// Root elements in the shipped sort order, with the Utilities folder last.
			Assert.Equal(new[] { "Example Web Site", "Disk Usage", "News", "About the Shell", "Utilities" }, Names(provider.Tasks));
			ArrayList root = new ArrayList();
			foreach (ITaskElement element in provider.Tasks)
				root.Add(element);
			// A top task, then old and new format alike by name; not the task of a missing module.
			Assert.Equal(new[] { "Utilities Guide", "Backup", "Clock", "Free Memory", "Mono Project", "Uptime" }, Names(((ITaskFolder)root[4]).SubElements));
			// The skipped file is named in the error output.
			Assert.Contains("Broken.xml", log.ToString());
		}

		[Fact]
		public void CatalogMenuListsTheCatalogAndRunsTheChosenTask()
		{
			// Find returns null when the menu path is not there.
			Assert.NotNull(ScreenUser.Find(_shell, "Catalog", "Utilities", "Mono Project"));

			ScreenUser.Click(_shell, "Catalog", "News");

			// The chosen task opens a form last in OpenForms, titled with the task's name.
			Form window = Application.OpenForms[Application.OpenForms.Count - 1];
			Assert.Equal("News", window.Text);
			window.Close();
		}

		[Fact]
		public void CatalogTaskAlsoInTheTaskPaneLeavesBothMenusWhole()
		{
			// Same task ID as the catalog's Example Web Site, to check that putting it in the task
			// pane does not take it out of the Catalog menu.
			_shell.TaskBar.LoadFromXml("<Tasks><Group Name=\"Links\"><Task Assembly=\"AppShell\" Type=\"Sage.UI.AppShell.WebLinkTask\"><TaskInfo ID=\"AppShell.Default.Example\"/></Task></Group></Tasks>");

			Assert.NotNull(ScreenUser.Find(_shell, "Catalog", "Example Web Site"));
			Assert.NotNull(ScreenUser.Find(_shell, "My Tasks", "Links", "Example Web Site"));
			// Found again after My Tasks was opened, so the item did not move from one menu to the
			// other.
			Assert.NotNull(ScreenUser.Find(_shell, "Catalog", "Example Web Site"));
		}

		[Fact]
		public void ViewCatalogHidesAndShowsThePanel()
		{
			Control catalog = (Control)_shell.Catalog;
			bool shown = _shell.DockingManager.GetDockVisibility(catalog);

			// Toggles from whatever the start state is and back, so the test holds either way and
			// leaves the panel as found.
			ScreenUser.Click(_shell, "View", "Catalog");
			Assert.Equal(!shown, _shell.DockingManager.GetDockVisibility(catalog));
			ScreenUser.Click(_shell, "View", "Catalog");
			Assert.Equal(shown, _shell.DockingManager.GetDockVisibility(catalog));
		}

		[Fact]
		public void ReloadCatalogMessageLoadsTheProvidersAgain()
		{
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config/Providers/Utilities/Extra.xml");
			File.WriteAllText(file, "<TaskSource><All><WebLink ID=\"Test.Extra\" Name=\"Extra\" Url=\"http://www.example.com/extra.htm\"/></All></TaskSource>");
			try
			{
				_shell.LocalMessageBoard.SendMessage(new MessageTypeDescriptor(tsAppShellMessages.RELOAD_CATALOG).Xml, null);
				Assert.NotNull(ScreenUser.Find(_shell, "Catalog", "Utilities", "Extra"));
			}
			finally
			{
				File.Delete(file);
				// Reloaded again after deleting, so later tests see the shipped catalog; the Null
				// check below confirms it.
				_shell.LocalMessageBoard.SendMessage(new MessageTypeDescriptor(tsAppShellMessages.RELOAD_CATALOG).Xml, null);
			}
			Assert.Null(ScreenUser.Find(_shell, "Catalog", "Utilities", "Extra"));
		}

		[Fact]
		public void TaskIsBuiltFromItsProviderKeyFileAndId()
		{
			TaskReferenceFactory factory = new TaskReferenceFactory();
			factory.Initialize(_shell);

			// Provider key, file in that provider's folder, task ID.
			ITask task = factory.CreateTaskFromProvider("Utilities", "Tasks.xml", "AppShell.Utilities.ReleaseNotes");

			Assert.Equal("Release Notes", task.ShortName);
			Assert.Equal("Web Address: http://www.example.com/release.htm", task.TypeDescription);
		}

		[Fact]
		public void CatalogKindGivesTheTaskChosenInSelectTaskForm()
		{
			IUserSelectTaskFactory kind = new CatalogTaskSelectorUIFactory();
			kind.Initialize(_shell);
			// SelectTask blocks in a modal dialog, so a timer on the UI thread drives it: it picks
			// the third catalog node and presses OK.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				// Keeps ticking until the dialog is the last open form.
				Form form = Application.OpenForms[Application.OpenForms.Count - 1];
				if (form is SelectTaskForm)
				{
					timer.Stop();
					// The tree is the first child control of _catalog.
					TreeView tree = (TreeView)form.Controls.Find("_catalog", true)[0].Controls[0];
					tree.SelectedNode = tree.Nodes[2];
					((Button)form.Controls.Find("_okBtn", true)[0]).PerformClick();
				}
			};
			timer.Start();

			ITaskReference task = (ITaskReference)kind.SelectTask(_shell.Handle);

			Assert.Equal("News", task.Name);
			Assert.IsType<WebLinkTask>(task.ReferencedTask);
		}
	}
}
