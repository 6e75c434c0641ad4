/*
 * Tests the reader of the UserAssistance XML config. _reader reads the UserAssistance.xml shipped
 * beside the test binaries, and Reader writes a minimal PaneViews file to a temporary path for
 * each instance and reads that file instead. Every save targets the same temporary path. Saved
 * reloads it to check the written attributes, and Dispose removes it. GetPropertyCollection(true)
 * yields a view's layout fields, and GetPropertyCollection(false) yields its component fields.
 */
using System;
using System.IO;
using System.Xml;
using JallaNor.UserAssistanceUI;
using Xunit;

namespace AppShell.Tests
{
	public class UserAssistanceConfigTests : IDisposable
	{
		private readonly string _saved = Path.Combine(Path.GetTempPath(), "ua" + Guid.NewGuid().ToString("N") + ".xml");
		private readonly UserAssistanceConfigFileReader _reader = new UserAssistanceConfigFileReader(
			Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserAssistance.xml"));

		/// <summary>
		/// One View node carries every attribute the reader maps, each with a distinct value, so a
		/// wrong mapping shows up in an assert.
		/// </summary>
		private const string Pane = "<View VName=\"searchList\" XVal=\"1\" YVal=\"2\" Height=\"3\" Width=\"4\" ClassName=\"C\" AssemblyName=\"A\" AssemblyPath=\"A.dll\"/>";

		public void Dispose()
		{
			// File.Delete does not throw for an absent file, so a test that never wrote the path
			// still disposes cleanly.
			File.Delete(_saved);
		}

		// A reader of a file whose PaneViews section holds the given nodes.
		private UserAssistanceConfigFileReader Reader(string paneViews)
		{
			File.WriteAllText(_saved, "<UserAssistance><PaneViews>" + paneViews + "</PaneViews></UserAssistance>");
			return new UserAssistanceConfigFileReader(_saved);
		}

		private XmlElement Saved(string element)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(_saved);
			// Only the first element with the tag is returned, so later duplicates such as a
			// second QuickSearch are never checked.
			return (XmlElement)doc.GetElementsByTagName(element)[0];
		}

		[Fact]
		public void ShippedFileGivesTheLayoutAndTheComponentOfItsView()
		{
			// The shipped file's first View gives name searchList at 100,80 with height 300 and
			// width 480.
			AssistancePaneAttributes layout = _reader.GetPropertyCollection(true)[0];
			Assert.Equal(new[] { "searchList", "100", "80", "300", "480" },
				new[] { layout.ViewName, layout.LocationX, layout.LocationY, layout.FormHeight, layout.FormWidth });

			AssistancePaneAttributes component = _reader.GetPropertyCollection(false)[0];
			Assert.Equal(new[] { "AppShell", "AppShell.exe", "JallaNor.UserAssistanceUI.SearchList" },
				new[] { component.AssemblyName, component.AssemblyPath, component.ClassName });

			// A comment or a QuickSearch after the View is no view.
			UserAssistanceConfigFileReader mixed = Reader(Pane + "<!-- search --><QuickSearch AppName=\"X\"/>");
			Assert.Equal("searchList", Assert.Single(mixed.GetPropertyCollection(true)).ViewName);
			Assert.Equal("C", Assert.Single(mixed.GetPropertyCollection(false)).ClassName);
		}

		[Fact]
		public void LayoutSaveWritesSizePositionAndAppName()
		{
			// Arguments map in order as height 400, width 350, X 10 and Y 20, as the attribute
			// check below traces.
			Assert.True(_reader.SaveConfigFileAttribute(400, 350, 10, 20, _saved, "Demo"));
			XmlElement view = Saved("View");
			Assert.Equal(new[] { "400", "350", "10", "20" },
				new[] { view.GetAttribute("Height"), view.GetAttribute("Width"), view.GetAttribute("XVal"), view.GetAttribute("YVal") });
			Assert.Equal("Demo", Saved("QuickSearch").GetAttribute("AppName"));

			// The View walk passes the QuickSearch, the QuickSearch walk the View.
			Assert.True(Reader("<QuickSearch AppName=\"X\"/>" + Pane + "<QuickSearch AppName=\"Y\"/>").SaveConfigFileAttribute(400, 350, 10, 20, _saved, "Demo"));
			Assert.Equal("400", Saved("View").GetAttribute("Height"));
			Assert.Equal("Demo", Saved("QuickSearch").GetAttribute("AppName"));

			// A reader of a missing file starts from an empty document.
			UserAssistanceConfigFileReader fresh = new UserAssistanceConfigFileReader(_saved + ".none");
			Assert.Empty(fresh.GetPropertyCollection(true));
			// Saving from the empty document still produces a file with a UserAssistance root.
			Assert.True(fresh.SaveConfigFileAttribute(400, 350, 10, 20, _saved, "Demo"));
			Assert.NotNull(Saved("UserAssistance"));
		}

		[Fact]
		public void ComponentSaveChangesTheAssemblyOfTheNamedClassOnly()
		{
			// No View has class Other.Class, so nothing changes and AppShell stays.
			_reader.SaveControlAttributeToXml("Other.Class", "Wrong", _saved);
			Assert.Equal("AppShell", Saved("View").GetAttribute("AssemblyName"));
			_reader.SaveControlAttributeToXml("JallaNor.UserAssistanceUI.SearchList", "Help", _saved);
			Assert.Equal("Help", Saved("View").GetAttribute("AssemblyName"));

			// Class C matches the only View, so its assembly A becomes B even with a QuickSearch
			// after it.
			Reader(Pane + "<QuickSearch AppName=\"X\"/>").SaveControlAttributeToXml("C", "B", _saved);
			Assert.Equal("B", Saved("View").GetAttribute("AssemblyName"));
		}
	}
}
