/*
 * Opens the task dialogs against the shared shell and works their controls, found by name, as a
 * user would: AddTaskForm, OrganazeTasksForm, SelectStartupTaskForm with its TaskSelectorForm, and
 * TaskDisabledDlg. Dialogs that a click opens are driven through WhenOpen, which polls the open
 * forms on a timer so its code runs inside their modal loop. Most tests add a group with a random
 * name and delete it at the end, leaving the shared task bar as it was.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sage.UI.AppShell;
using Sage.UI.AppShell.Controls;
using Xunit;

namespace AppShell.Tests
{
	/// <summary>
	/// The task dialogs, made against the running shell and driven through their controls.
	/// </summary>
	[Collection("Shell")]
	public class TaskDialogTests
	{
		private readonly ShellForm _shell;

		public TaskDialogTests(ShellFixture fixture)
		{
			_shell = fixture.Shell;
		}

		private static T Find<T>(Form form, string name) where T : Control
		{
			// With true the search covers nested children; index 0 throws when no control has the
			// name, so the test fails right there.
			return (T)form.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Runs drive on the first open form of type T, other than the shell and those given,
		/// once a modal loop shows it.
		/// </summary>
		private void WhenOpen<T>(Action<T> drive, params Form[] others) where T : Form
		{
			// A Windows Forms timer ticks from the message loop on the UI thread, so it also fires
			// while a modal dialog's loop runs.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f != _shell && !others.Contains(f));
				if (form != null)
				{
					// The timer stops before drive runs, so a drive that opens or closes forms is
					// not repeated on a later tick.
					timer.Stop();
					drive(form);
				}
			};
			timer.Start();
		}

		private ITaskGroup NewGroup()
		{
			_shell.TaskBar.AddGroup(Guid.NewGuid().ToString("N"));
			// AddGroup puts the new group last, which the index Count - 1 relies on.
			return (ITaskGroup)_shell.TaskBar.TaskGroups[_shell.TaskBar.TaskGroups.Count - 1];
		}

		private ITask NewTask(string program)
		{
			ExternalTask task = new ExternalTask();
			task.Initialize(_shell, program, null);
			return new TaskReference(task);
		}

		[Fact]
		public void TaskAddedThroughAddTaskFormLandsInItsGroupWhichTheNextOneOpensOn()
		{
			ITaskGroup group = NewGroup();
			AddTaskForm form = new AddTaskForm(_shell, NewTask("/bin/true"), "File or Application");
			form.Show();
			Assert.Equal("File or Application", Find<ComboBox>(form, "_taskTypeList").SelectedItem.ToString());
			ComboBox groups = Find<ComboBox>(form, "_groupList");
			// The new group is last in the combo box as it is on the bar.
			groups.SelectedIndex = groups.Items.Count - 1;
			Find<TextBox>(form, "_nameTxt").Text = "Added";
			Find<Button>(form, "_okBtn").PerformClick();
			form.Close();

			AddTaskForm next = new AddTaskForm(_shell);
			next.Show();
			// A fresh AddTaskForm must open on the group the previous one added to.
			string opensOn = Find<ComboBox>(next, "_groupList").SelectedItem.ToString();
			next.Close();
			Assert.Equal(new[] { "Added" }, group.Items.Cast<ITaskItem>().Select(item => item.Name));
			Assert.Equal(group.Name, opensOn);
			group.Delete();
		}

		[Fact]
		public void CatalogTaskTheLayoutHoldsIsAddedAgainAndBothEntriesRunAndComeBack()
		{
			// Loads the default layout from the Config folder beside the test binaries; its first
			// group, Getting Started, is expected to hold Example Web Site and List Home Folder.
			_shell.TaskBar.LoadFromXml(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config/DefaultTasks.xml")));
			TreeView catalog = (TreeView)((Control)_shell.Catalog).Controls[0];
			// The catalog tree keeps each task in its node's Tag.
			ITask task = (ITask)catalog.Nodes.Cast<TreeNode>().Single(n => n.Text == "Example Web Site").Tag;
			AddTaskForm form = new AddTaskForm(_shell, task, "Catalog");
			form.Show();
			try
			{
				Find<ComboBox>(form, "_groupList").SelectedIndex = 0;
				Find<TextBox>(form, "_nameTxt").Text = "Example Again";
				Find<Button>(form, "_okBtn").PerformClick();
			}
			finally
			{
				form.Close();
			}

			foreach (string name in new[] { "Example Web Site", "Example Again" })
			{
				ScreenUser.Click(_shell, "My Tasks", "Getting Started", name);
				// The newest open form is taken as the window the entry opened; both entries share
				// the task, so both windows carry its title.
				Form window = Application.OpenForms[Application.OpenForms.Count - 1];
				Assert.Equal("Example Web Site", window.Text);
				window.Close();
			}
			// Reloading the bar's own XML checks that the added entry survives the round trip,
			// after the two entries the group already held.
			_shell.TaskBar.LoadFromXml(_shell.TaskBar.ToXml());
			Assert.Equal(new[] { "Example Web Site", "List Home Folder", "Example Again" },
				((ITaskGroup)_shell.TaskBar.TaskGroups[0]).Items.Cast<ITaskItem>().Select(item => item.Name));
		}

		[Fact]
		public void OrganizeRefusesADuplicateOrEmptyGroupName()
		{
			ITaskGroup group = NewGroup();
			string taken = ((ITaskGroup)_shell.TaskBar.TaskGroups[0]).Name;
			OrganazeTasksForm form = new OrganazeTasksForm(_shell.TaskBar, _shell);
			form.Show();
			TreeView tree = Find<TreeView>(form, "_taskTree");
			TreeNode node = tree.Nodes.Cast<TreeNode>().Single(n => n.Tag == group);
			string name = group.Name;

			// The first form other than the organizer that opens, such as a refusal message, is
			// closed from the timer so it cannot block the test.
			WhenOpen<Form>(box => box.Close(), form);
			foreach (string label in new[] { taken.ToUpper(), "" })
			{
				node.BeginEdit();
				tree.Controls.OfType<TextBox>().Single().Text = label;
				// EndEdit(false) commits the edit rather than cancelling it, so the tree's
				// label-edit handling gets to refuse the name.
				node.EndEdit(false);
			}
			form.Close();

			Assert.Equal(name, group.Name);
			Assert.Equal(name, node.Text);
			group.Delete();
		}

		[Fact]
		public void StartupTaskChosenInTheSelectorIsTheOneTheTaskBarKeeps()
		{
			ITaskGroup group = NewGroup();
			ITask task = NewTask("/bin/true");
			_shell.TaskBar.AddTask(group.Name, task);
			ITask before = _shell.TaskBar.StartupTask;
			SelectStartupTaskForm form = new SelectStartupTaskForm(_shell.TaskBar, _shell);
			form.Show();

			// The selector opens from the select button, so its driving is set up before that
			// click.
			WhenOpen<TaskSelectorForm>(selector =>
			{
				TreeView tree = Find<TreeView>(selector, "_taskTree");
				TreeNode groupNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == group.Name);
				tree.SelectedNode = groupNode.Nodes[0];
				Find<Button>(selector, "_okBtn").PerformClick();
			});
			Find<Button>(form, "_selectBtn").PerformClick();
			Find<Button>(form, "_okBtn").PerformClick();
			form.Close();

			Assert.Equal(task.ID, _shell.TaskBar.StartupTask.ID);
			// The startup task is put back so other tests in the collection keep theirs.
			_shell.TaskBar.StartupTask = before;
			group.Delete();
		}

		[Fact]
		public void DisabledTaskChosenFromTheTasksMenuShowsItsReasonAndIsRemoved()
		{
			ITaskGroup group = NewGroup();
			ITask task = NewTask("/nonexistent/program");
			_shell.TaskBar.AddTask(group.Name, task);
			string reason = null;

			// The dialog opens from the menu click below, so its driving is set up first.
			WhenOpen<TaskDisabledDlg>(dialog =>
			{
				reason = (string)Find<ListBox>(dialog, "_reasonList").Items[0];
				Find<CheckBox>(dialog, "_removeTaskChkBox").Checked = true;
				Find<Button>(dialog, "_okBtn").PerformClick();
			});
			// The entry's text is the last part of the program path.
			ScreenUser.Click(_shell, "My Tasks", group.Name, "program");

			Assert.StartsWith("/nonexistent/program", reason);
			Assert.Empty(group.Items.Cast<ITaskItem>());
			group.Delete();
		}
	}
}
