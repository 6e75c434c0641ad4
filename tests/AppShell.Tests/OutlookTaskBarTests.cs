using System;
using System.IO;
using System.Reflection;
using System.Threading;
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
		private readonly ITaskBar _bar;
		private static readonly string _file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");

		public OutlookTaskBarTests(ShellFixture fixture)
		{
			_shell = fixture.Shell;
			_manager = (TaskBarManager)typeof(ShellForm).GetField("_taskBarManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_shell);
			_manager.Style = TaskBarStyle.OUTLOOK;
			_bar = _shell.TaskBar;
			_bar.LoadFromXml(string.Format("<Tasks StartupTask=\"Outlook.Write\"><Group Name=\"Sales\">{0}{1}</Group><Group Name=\"New Group\"/></Tasks>",
				TaskXml("Outlook.Write", "Write", "/bin/sh", "-c 'echo ran &gt;&gt; " + _file + "'"), TaskXml("Outlook.List", "List", "/bin/ls", "")));
		}

		public void Dispose()
		{
			_manager.Style = TaskBarStyle.XP;
			_shell.DockingManager.SetDockVisibility((Control)_shell.TaskBar, true);
		}

		private static string TaskXml(string id, string name, string process, string arguments)
		{
			return string.Format("<Task Assembly=\"AppShell\" Type=\"Sage.UI.AppShell.ExternalTask\"><TaskInfo ID=\"{0}\" ShortName=\"{1}\" Process=\"{2}\" Arguments=\"{3}\"/></Task>",
				id, name, process, arguments);
		}

		private ITaskGroup Group(int index)
		{
			return (ITaskGroup)_bar.TaskGroups[index];
		}

		private static ITaskItem Item(ITaskGroup group, int index)
		{
			foreach (ITaskItem item in group.Items)
			{
				if (index-- == 0)
					return item;
			}
			return null;
		}

		private static string Ran()
		{
			for (int i = 0; i < 50 && !File.Exists(_file); i++)
				Thread.Sleep(100);
			string text = File.Exists(_file) ? File.ReadAllText(_file).Trim() : null;
			File.Delete(_file);
			return text;
		}

		[Fact]
		public void LayoutAndStartupTaskComeBackThroughTheirXmlAndTheStartupTaskRuns()
		{
			Assert.Equal("OutlookTaskBar", _bar.GetType().Name);
			Assert.Equal(new[] { "Sales", "New Group" }, new[] { Group(0).Name, Group(1).Name });
			Assert.Equal(new[] { "Write", "List" }, new[] { Item(Group(0), 0).Name, Item(Group(0), 1).Name });
			GroupBar groups = (GroupBar)((Control)_bar).Controls[0];
			Assert.Same(_shell.LargeAppImages, ((GroupView)groups.GroupBarItems[0].Client).LargeImageList);
			Assert.NotNull(ScreenUser.Find(_shell, "My Tasks", "Sales", "List"));

			_bar.ExecuteStartupTask();
			Assert.Equal("ran", Ran());
			_bar.StartupTask = Item(Group(0), 1).InternalTask;
			_bar.LoadFromXml(_bar.ToXml());
			Assert.Equal("Outlook.List", _bar.StartupTask.ID);
			Assert.IsAssignableFrom<ITaskReference>(_bar.StartupTask);
		}

		[Fact]
		public void GroupsAndTasksAreAddedRenamedAndRemoved()
		{
			Assert.Equal("New Group 2", _bar.DefaultGroupName());
			_bar.AddGroup(_bar.DefaultGroupName());
			Assert.True(_bar.ContainsGroup("New Group 2"));
			Group(2).Name = "Support";
			Item(Group(0), 1).Name = "Listing";
			Assert.Equal("Listing", _bar.GetTask("Outlook.List").ShortName);

			ITask write = _bar.GetTask("Outlook.Write");
			_bar.RemoveTask("Outlook.Write");
			Assert.Throws<ArgumentException>(() => _bar.GetTask("Outlook.Write"));
			Assert.Null(_bar.StartupTask);
			_bar.AddTask("Support", write);
			Group(0).Delete();
			Assert.Throws<ArgumentException>(() => _bar.GetTask("Outlook.List"));

			Assert.Equal("<Tasks StartupTask=\"Outlook.Write\"><Group Name=\"New Group\" /><Group Name=\"Support\">" + write.Xml + "</Group></Tasks>", _bar.ToXml());
		}

		[Fact]
		public void SwitchingToXpAndBackKeepsTheGroupsTasksAndStartupTask()
		{
			_manager.Style = TaskBarStyle.XP;
			Assert.Equal("Outlook.Write", _shell.TaskBar.StartupTask.ID);
			_manager.Style = TaskBarStyle.OUTLOOK;

			ITaskBar bar = _shell.TaskBar;
			Assert.Equal("Outlook.Write", bar.StartupTask.ID);
			Assert.Equal(new[] { "Sales", "New Group" }, new[] { ((ITaskGroup)bar.TaskGroups[0]).Name, ((ITaskGroup)bar.TaskGroups[1]).Name });
			Assert.Equal(2, ((ITaskGroup)bar.TaskGroups[0]).Items.Count);
		}
	}
}
