/*
 * Runs the shared shell's task pane in its XP style. The constructor loads the same two-group
 * layout before every test, so edits one test makes don't carry into the next. The tests check the
 * XML round trip of layout and startup task, group and task edits, the My Tasks and View menus
 * built from the pane, and the saved expanded state of groups. They also start a shell with the
 * NONE style in an application domain of its own.
 */
using System;
using System.IO;
using System.Reflection;
using Sage.UI.AppShell;
using Xunit;

namespace AppShell.Tests
{
	[Collection("Shell")]
	public class TaskPaneTests
	{
		private readonly ShellForm _shell;
		private readonly ITaskBar _bar;
		// Tasks are shared by ID across the process, so every test writes the same file.
		private static readonly string _file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");

		public TaskPaneTests(ShellFixture fixture)
		{
			_shell = fixture.Shell;
			_bar = _shell.TaskBar;
			// The XML escapes R&D as R&amp;D; ScreenUser strips single ampersands, so the menu
			// entry must show it as R&&D for a search for R&D to match.
			_bar.LoadFromXml(string.Format("<Tasks><Group Name=\"Sales\">{0}{1}</Group><Group Name=\"R&amp;D\"/></Tasks>",
				PaneTasks.TaskXml("Pane.Write", "Write", "/bin/sh", "-c 'echo ran &gt;&gt; " + _file + "'"), PaneTasks.TaskXml("Pane.List", "List", "/bin/ls", "")));
		}

		private ITaskGroup Group(int index)
		{
			return (ITaskGroup)_bar.TaskGroups[index];
		}

		[Fact]
		public void LayoutAndStartupTaskComeBackThroughTheirXml()
		{
			((ITaskReference)_bar.GetTask("Pane.List")).Name = "Listing";
			_bar.StartupTask = _bar.GetTask("Pane.Write");
			string xml = _bar.ToXml();
			// A SecondaryStartupTask element added at the top of Tasks must be kept by the next
			// ToXml.
			_bar.LoadFromXml(xml.Replace("<Tasks>", "<Tasks><SecondaryStartupTask>" + PaneTasks.TaskXml("Pane.Second", "Second", "/bin/true", "") + "</SecondaryStartupTask>"));
			Assert.Contains("<SecondaryStartupTask>", _bar.ToXml());

			// An empty layout drops every group and writes nothing named StartupTask, neither
			// attribute nor element.
			_bar.LoadFromXml("<Tasks/>");
			Assert.Empty(_bar.TaskGroups);
			Assert.DoesNotContain("StartupTask", _bar.ToXml());
			// Reloading the saved XML restores the names, including the renamed Listing, and the
			// startup task, which then runs.
			_bar.LoadFromXml(xml);

			Assert.Equal(new[] { "Sales", "R&D" }, new[] { Group(0).Name, Group(1).Name });
			Assert.Equal(new[] { "Write", "Listing" }, new[] { PaneTasks.Item(Group(0), 0).Name, PaneTasks.Item(Group(0), 1).Name });
			Assert.Equal("Pane.Write", _bar.StartupTask.ID);
			_bar.ExecuteStartupTask();
			Assert.Equal("ran", PaneTasks.Ran(_file));
		}

		[Fact]
		public void GroupsAreAddedRenamedMovedAndRemovedUnderUniqueNames()
		{
			// Group names compare without regard to case: sales finds Sales and adding SALES
			// throws.
			Assert.True(_bar.ContainsGroup("sales"));
			Assert.Throws<ArgumentException>(() => _bar.AddGroup("SALES"));
			Assert.Equal("New Group", _bar.DefaultGroupName());
			_bar.AddGroup(_bar.DefaultGroupName());
			// With New Group now taken, the default becomes New Group 2.
			Assert.Equal("New Group 2", _bar.DefaultGroupName());

			Group(2).Name = "Support";
			// Move(0) puts Support first; ToXml writes groups in display order and an empty group
			// as a self-closed element.
			Group(2).Move(0);
			Assert.Equal(new[] { "Support", "Sales", "R&D" }, new[] { Group(0).Name, Group(1).Name, Group(2).Name });
			Assert.Contains("<Group Name=\"Support\" /><Group Name=\"Sales\">", _bar.ToXml());

			Group(1).Delete();
			Assert.False(_bar.ContainsGroup("Sales"));
			// Deleting a group also removes its tasks from the bar.
			Assert.Throws<ArgumentException>(() => _bar.GetTask("Pane.Write"));
		}

		[Fact]
		public void TasksAreMovedBetweenGroupsAndARemovedTaskCanBeAddedAgain()
		{
			ITaskItem list = PaneTasks.Item(Group(0), 1);
			// Remove and Add move the item into group 1. Insert(0, ...) then moves it back to the
			// front of group 0, which takes it out of group 1 and leaves that group empty.
			Group(0).Items.Remove(list);
			Group(1).Items.Add(list);
			Group(0).Items.Insert(0, PaneTasks.Item(Group(1), 0));
			Assert.Equal(new[] { "List", "Write" }, new[] { PaneTasks.Item(Group(0), 0).Name, PaneTasks.Item(Group(0), 1).Name });
			Assert.Equal(0, Group(1).Items.Count);

			ITask write = _bar.GetTask("Pane.Write");
			_bar.RemoveTask("Pane.Write");
			Assert.Throws<ArgumentException>(() => _bar.GetTask("Pane.Write"));
			_bar.AddTask("R&D", write);
			// The re-added task is the same ITask object, exposed by the item as InternalTask.
			Assert.Same(write, PaneTasks.Item(Group(1), 0).InternalTask);
		}

		[Fact]
		public void TasksMenuListsEachGroupWithItsTasksAndRunsTheOneChosen()
		{
			// The menu lists a group even when it has no tasks; Support appears only once AddGroup
			// makes it.
			Assert.NotNull(ScreenUser.Find(_shell, "My Tasks", "R&D"));
			Assert.Null(ScreenUser.Find(_shell, "My Tasks", "Support"));
			ScreenUser.Click(_shell, "My Tasks", "Sales", "Write");
			Assert.Equal("ran", PaneTasks.Ran(_file));

			_bar.AddGroup("Support");
			Assert.NotNull(ScreenUser.Find(_shell, "My Tasks", "Support"));
		}

		[Fact]
		public void ExpandedGroupsAreKeptUnderTheirKey()
		{
			string key = Guid.NewGuid().ToString("N") + ".xml";
			XPTaskBarBoxEx sales = ((Sage.UI.AppShell.Controls.XPTaskGroup)Group(0)).InternalControl;
			sales.ExpandContent();
			// SaveState keeps the groups' expanded state under the key; collapsing Sales
			// afterwards shows that LoadState brings it back expanded while group 1 comes back
			// collapsed.
			_bar.SaveState(key);
			sales.CollapseContent(false);

			_bar.LoadState(key);

			Assert.False(sales.Collapsed);
			Assert.True(((Sage.UI.AppShell.Controls.XPTaskGroup)Group(1)).InternalControl.Collapsed);
		}

		[Fact]
		public void ViewMenuHidesAndShowsThePaneWithItsCheckMark()
		{
			System.Windows.Forms.Control pane = (System.Windows.Forms.Control)_bar;
			// Each click on View, My Tasks toggles the pane's dock visibility and the check mark
			// of MY_TASKS_MENU together.
			ScreenUser.Click(_shell, "View", "My Tasks");
			Assert.False(_shell.DockingManager.GetDockVisibility(pane));
			Assert.False(((IMenuItem)_shell.MainMenu.GetMenuItem("MY_TASKS_MENU")).Checked);
			ScreenUser.Click(_shell, "View", "My Tasks");
			Assert.True(_shell.DockingManager.GetDockVisibility(pane));
			Assert.True(((IMenuItem)_shell.MainMenu.GetMenuItem("MY_TASKS_MENU")).Checked);
		}

		[Fact]
		public void NoneStyleStartsWithNoPaneTasksMenuCatalogOrPaneButtonsAndXpLaterShowsTheViewEntry()
		{
			// The style comes from the TaskBarStyle setting at start; with NONE the shell has no
			// task bar, no catalog and none of the pane's menu entries.
			ShellFixture.RunWithSetting("TaskBarStyle", "NONE", delegate
			{
				using (ShellForm shell = new ShellForm())
				{
					shell.Show();
					System.Windows.Forms.Application.DoEvents();
					Assert.Null(shell.TaskBar);
					Assert.Null(shell.Catalog);
					Assert.Null(ScreenUser.Find(shell, "My Tasks"));
					Assert.Null(ScreenUser.Find(shell, "Add To..."));
					Assert.Null(ScreenUser.Find(shell, "Organize..."));
					Assert.Null(ScreenUser.Find(shell, "Catalog"));
					TaskBarManager manager = (TaskBarManager)typeof(ShellForm).GetField("_taskBarManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(shell);
					// Switching that shell's manager to XP afterwards must add the View, My Tasks
					// entry.
					manager.Style = TaskBarStyle.XP;
					Assert.NotNull(ScreenUser.Find(shell, "View", "My Tasks"));
				}
			});
		}
	}
}
