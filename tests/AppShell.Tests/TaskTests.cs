/*
 * Checks tasks apart from the pane, using the TaskReferenceFactory initialized with the shared
 * shell to build references from task XML. It shows that references built from the same XML share
 * one task while keeping their own name and ID. It also checks that each creator and the
 * file-extension factory claim only their own kinds of task, and that an ExternalTask's enabled
 * state follows the votes of the objects that change it.
 */
using System;
using System.IO;
using Sage.UI.AppShell;
using Xunit;

namespace AppShell.Tests
{
	[Collection("Shell")]
	public class TaskTests
	{
		private readonly ShellForm _shell;
		private readonly TaskReferenceFactory _factory = new TaskReferenceFactory();

		public TaskTests(ShellFixture fixture)
		{
			_shell = fixture.Shell;
			_factory.Initialize(_shell);
		}

		[Fact]
		public void TaskBuiltFromXmlIsSharedByIdAndRuns()
		{
			// A fresh GUID as the ID keeps these references from picking up a task made under the
			// same ID elsewhere in the process.
			string id = Guid.NewGuid().ToString();
			string file = Path.Combine(Path.GetTempPath(), id + ".txt");
			string xml = PaneTasks.TaskXml(id, "Echo", "/bin/sh", "-c 'echo ran &gt; " + file + "'");

			ITaskReference first = (ITaskReference)_factory.CreateTask(xml);
			ITaskReference second = (ITaskReference)_factory.CreateTask(xml);
			Assert.IsType<ExternalTask>(first.ReferencedTask);
			// Both references point to one ExternalTask, so a second load of the same XML does not
			// build a new task.
			Assert.Same(first.ReferencedTask, second.ReferencedTask);
			Assert.Equal(id, second.ID);
			Assert.Equal("Echo", second.Name);

			second.Execute();
			Assert.Equal("ran", PaneTasks.Ran(file));
		}

		[Fact]
		public void ReferenceKeepsItsOwnNameAndIdThroughItsXml()
		{
			ITaskReference reference = (ITaskReference)_factory.CreateTask(PaneTasks.TaskXml(Guid.NewGuid().ToString(), "Echo", "true", ""));
			reference.Name = "Renamed";
			// The new name and ID belong to the reference only: ShortName still reads the task's
			// Echo. A reference built from this XML keeps Renamed and Copy while sharing the same
			// task.
			reference.ID = "Copy";

			ITaskReference copy = (ITaskReference)_factory.CreateTask(reference.Xml);

			Assert.Same(reference.ReferencedTask, copy.ReferencedTask);
			Assert.Equal("Renamed", copy.Name);
			Assert.Equal("Copy", copy.ID);
			Assert.Equal("Echo", copy.ShortName);
		}

		[Fact]
		public void EachCreatorClaimsOnlyItsOwnTasks()
		{
			WebLinkTask link = new WebLinkTask();
			link.Initialize(_shell, "https://www.example.com/");
			WebLinkTask page = new WebLinkTask();
			page.Initialize(_shell, "/tmp/page.htm");
			ExternalTask program = new ExternalTask();
			program.Initialize(_shell, "/bin/ls", null);

			Assert.True(new WebLinkTaskCreator().IsFactoryTypeofTask(link));
			// A web link task is claimed by WebLinkTaskCreator for an https address and by
			// WebPageUserSelectTaskFactory for a local page, each refusing the other's;
			// ExternalFileTaskCreator takes a bare ExternalTask but not a reference wrapping it.
			Assert.False(new WebLinkTaskCreator().IsFactoryTypeofTask(page));
			Assert.True(new WebPageUserSelectTaskFactory().IsFactoryTypeofTask(page));
			Assert.False(new WebPageUserSelectTaskFactory().IsFactoryTypeofTask(link));
			Assert.True(new ExternalFileTaskCreator().IsFactoryTypeofTask(program));
			Assert.False(new ExternalFileTaskCreator().IsFactoryTypeofTask(new TaskReference(program)));
		}

		[Fact]
		public void FileExtensionFactoryMakesATaskByExtension()
		{
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "page.htm"), "<html/>");
			File.WriteAllText(Path.Combine(folder, "notes.txt"), "text");
			ITaskFactory factory = new FileExtensionTaskFactory();
			factory.Initialize(_shell);

			// The .htm file becomes an SDIDocumentWindowTask and the .txt file an ExternalTask
			// named after the file without its extension; a folder gives null.
			ITaskReference page = (ITaskReference)factory.CreateTaskReference(Path.Combine(folder, "page.htm"));
			ITaskReference notes = (ITaskReference)factory.CreateTaskReference(Path.Combine(folder, "notes.txt"));

			Assert.IsType<SDIDocumentWindowTask>(page.ReferencedTask);
			Assert.IsType<ExternalTask>(notes.ReferencedTask);
			Assert.Equal("notes", notes.Name);
			Assert.Null(factory.CreateTaskReference(folder));
			Directory.Delete(folder, true);
		}

		[Fact]
		public void TaskIsEnabledOnlyWhileNoChangerVotesAgainstIt()
		{
			ExternalTask task = new ExternalTask();
			task.Initialize(_shell, "/bin/ls", null);
			ITask reference = new TaskReference(task);
			int changes = 0;
			reference.EnabledChanged += delegate { changes++; };
			object licence = new object(), network = new object();

			// Each changer object holds its own vote and reason, so licence turning true clears
			// only its own vote and leaves Offline in force.
			task.SetEnabled(licence, false, "No licence");
			task.SetEnabled(network, false, "Offline");
			task.SetEnabled(licence, true, null);

			Assert.False(reference.Enabled);
			Assert.Equal(new object[] { "Offline" }, reference.DisabledReasons);
			task.SetEnabled(network, true, null);
			Assert.True(reference.Enabled);
			Assert.Empty(reference.DisabledReasons);
			// Two events: false on the first vote against, and true when the last one is lifted;
			// the second vote against and the licence lift change nothing.
			Assert.Equal(2, changes);
		}
	}
}
