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

		public void Dispose()
		{
			File.Delete(_saved);
		}

		private XmlElement Saved(string element)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(_saved);
			return (XmlElement)doc.GetElementsByTagName(element)[0];
		}

		[Fact]
		public void ShippedFileGivesTheLayoutAndTheComponentOfItsView()
		{
			AssistancePaneAttributes layout = _reader.GetPropertyCollection(true)[0];
			Assert.Equal(new[] { "searchList", "100", "80", "300", "480" },
				new[] { layout.ViewName, layout.LocationX, layout.LocationY, layout.FormHeight, layout.FormWidth });

			AssistancePaneAttributes component = _reader.GetPropertyCollection(false)[0];
			Assert.Equal(new[] { "AppShell", "AppShell.exe", "JallaNor.UserAssistanceUI.SearchList" },
				new[] { component.AssemblyName, component.AssemblyPath, component.ClassName });
		}

		[Fact]
		public void LayoutSaveWritesSizePositionAndAppName()
		{
			Assert.True(_reader.SaveConfigFileAttribute(400, 350, 10, 20, _saved, "Demo"));
			XmlElement view = Saved("View");
			Assert.Equal(new[] { "400", "350", "10", "20" },
				new[] { view.GetAttribute("Height"), view.GetAttribute("Width"), view.GetAttribute("XVal"), view.GetAttribute("YVal") });
			Assert.Equal("Demo", Saved("QuickSearch").GetAttribute("AppName"));
		}

		[Fact]
		public void ComponentSaveChangesTheAssemblyOfTheNamedClassOnly()
		{
			_reader.SaveControlAttributeToXml("Other.Class", "Wrong", _saved);
			Assert.Equal("AppShell", Saved("View").GetAttribute("AssemblyName"));
			_reader.SaveControlAttributeToXml("JallaNor.UserAssistanceUI.SearchList", "Help", _saved);
			Assert.Equal("Help", Saved("View").GetAttribute("AssemblyName"));
		}
	}
}
