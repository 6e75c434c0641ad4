/*
 * Runs the shared shell's task pane in Outlook style. The constructor reaches the shell's private
 * task bar manager by reflection, switches its Style to OUTLOOK and loads a two-group layout whose
 * startup task appends a line to a temp file. Dispose sets the style back to XP and shows the pane
 * again, so later tests in the Shell collection find it as before. The tests cover the layout, the
 * XML round trip of the startup task, group and task edits, and a switch to XP and back.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Sage.UI.AppShell;
using Syncfusion.Windows.Forms.Tools;
using Xunit;

namespace AppShell.Tests
{
	/// <summary>
	/// The task pane in Outlook style: the main window's own task bar manager switched to it, and
	/// back to XP afterwards.
	/// </summary>
	[Collection("Shell")]
	public class OutlookTaskBarTests : IDisposable
	{
		private readonly ShellForm _shell;
		private readonly TaskBarManager _manager;
		/// <summary>
		/// Static, so every test of the class writes the same file; PaneTasks.Ran deletes it after
		/// reading, so each test reads only its own run.
		/// </summary>
		private static readonly string _file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");

		public OutlookTaskBarTests(ShellFixture fixture)
		{
			_shell = fixture.Shell;
			_manager = (TaskBarManager)typeof(ShellForm).GetField("_taskBarManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_shell);
			_manager.Style = TaskBarStyle.OUTLOOK;
			// The arguments carry &gt;&gt; because they sit inside an XML attribute; once parsed,
			// the shell gets -c 'echo ran >> file'.
			Bar.LoadFromXml(string.Format("<Tasks StartupTask=\"Outlook.Write\"><Group Name=\"Sales\">{0}{1}</Group><Group Name=\"New Group\"/></Tasks>",
				PaneTasks.TaskXml("Outlook.Write", "Write", "/bin/sh", "-c 'echo ran &gt;&gt; " + _file + "'"), PaneTasks.TaskXml("Outlook.List", "List", "/bin/ls", "")));
		}

		public void Dispose()
		{
			_manager.Style = TaskBarStyle.XP;
			// Visibility is reset on the dock so the next test in the collection starts with the
			// pane shown, whatever this test did to it.
			_shell.DockingManager.SetDockVisibility((Control)_shell.TaskBar, true);
		}

		private ITaskBar Bar
		{
			get { return _shell.TaskBar; }
		}

		private ITaskGroup Group(int index)
		{
			return (ITaskGroup)Bar.TaskGroups[index];
		}

		[Fact]
		public void LayoutAndStartupTaskComeBackThroughTheirXmlAndTheStartupTaskRuns()
		{
			Assert.Equal("OutlookTaskBar", Bar.GetType().Name);
			Assert.Equal(new[] { "Sales", "New Group" }, new[] { Group(0).Name, Group(1).Name });
			Assert.Equal(new[] { "Write", "List" }, new[] { PaneTasks.Item(Group(0), 0).Name, PaneTasks.Item(Group(0), 1).Name });
			// The Outlook bar's first child is a GroupBar whose item clients are GroupViews; the
			// first must share the shell's large image list.
			GroupBar groups = (GroupBar)((Control)Bar).Controls[0];
			Assert.Same(_shell.LargeAppImages, ((GroupView)groups.GroupBarItems[0].Client).LargeImageList);
			Assert.NotNull(ScreenUser.Find(_shell, "My Tasks", "Sales", "List"));

			Bar.ExecuteStartupTask();
			Assert.Equal("ran", PaneTasks.Ran(_file));
			// Pointing StartupTask at the second item's task and reloading the bar's own XML must
			// bring that ID back as a task reference; stripping the attribute leaves no startup
			// task.
			Bar.StartupTask = PaneTasks.Item(Group(0), 1).InternalTask;
			Bar.LoadFromXml(Bar.ToXml());
			Assert.Equal("Outlook.List", Bar.StartupTask.ID);
			Assert.IsAssignableFrom<ITaskReference>(Bar.StartupTask);
			Bar.LoadFromXml(Bar.ToXml().Replace(" StartupTask=\"Outlook.List\"", ""));
			Assert.Null(Bar.StartupTask);
		}

		[Fact]
		public void GroupsAndTasksAreAddedRenamedAndRemoved()
		{
			// New Group is already taken by the layout, so the default name gets the suffix 2.
			Assert.Equal("New Group 2", Bar.DefaultGroupName());
			Bar.AddGroup(Bar.DefaultGroupName());
			Assert.True(Bar.ContainsGroup("New Group 2"));
			Group(2).Name = "Support";
			PaneTasks.Item(Group(0), 1).Name = "Listing";
			Assert.Equal("Listing", ((ITaskReference)Bar.GetTask("Outlook.List")).Name);
			// A task dropped on the bar that already holds it, made as the drop makes it.
			TaskReferenceFactory factory = new TaskReferenceFactory();
			factory.Initialize(_shell);
			ITask copy = factory.CreateTask(Bar.GetTask("Outlook.List").Xml);
			// The copy has the same ID as the existing task, and adding it makes GetTask return
			// the copy while the ID stays Outlook.List.
			Bar.AddTask("Sales", copy);
			Assert.Same(copy, Bar.GetTask(copy.ID));
			Assert.Equal("Outlook.List", Bar.GetTask("Outlook.List").ID);

			ITask write = Bar.GetTask("Outlook.Write");
			Bar.RemoveTask("Outlook.Write");
			Assert.Throws<ArgumentException>(() => Bar.GetTask("Outlook.Write"));
			// Removing the task that is the startup task clears StartupTask, yet the final XML
			// names Outlook.Write again once the same task is added back to Support.
			Assert.Null(Bar.StartupTask);
			Bar.AddTask("Support", write);
			Group(0).Delete();
			// Deleting Sales takes Outlook.List with it, so the final XML holds only New Group and
			// Support.
			Assert.Throws<ArgumentException>(() => Bar.GetTask("Outlook.List"));

			Assert.Equal("<Tasks StartupTask=\"Outlook.Write\"><Group Name=\"New Group\" /><Group Name=\"Support\">" + write.Xml + "</Group></Tasks>", Bar.ToXml());
		}

		[Fact]
		public void SwitchingToXpAndBackKeepsTheGroupsTasksTheirNamesAndTheStartupTask()
		{
			_manager.Style = TaskBarStyle.XP;
			Assert.Equal("Outlook.Write", Bar.StartupTask.ID);
			PaneTasks.Item(Group(0), 1).Name = "Listing";
			_manager.Style = TaskBarStyle.OUTLOOK;

			Assert.Equal("OutlookTaskBar", Bar.GetType().Name);
			Assert.Equal("Outlook.Write", Bar.StartupTask.ID);
			Assert.Equal(new[] { "Sales", "New Group" }, new[] { Group(0).Name, Group(1).Name });
			Assert.Equal(new[] { "Write", "Listing" }, new[] { PaneTasks.Item(Group(0), 0).Name, PaneTasks.Item(Group(0), 1).Name });
		}
	}
}
