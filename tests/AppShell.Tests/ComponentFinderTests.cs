using System;
using System.IO;
using System.Xml;
using Sage.ComponentServices;
using Sage.UI.AppShell;
using Xunit;

namespace AppShell.Tests
{
	/// <summary>
	/// Tagged with a category and derived from EventArgs, so the attribute and type searches have a
	/// known hit in the test assembly.
	/// </summary>
	[ComponentCategory("TEST_CATEGORY")]
	public class TaggedComponent : EventArgs
	{
	}

	public class ComponentFinderTests : IDisposable
	{
		/// <summary>
		/// A fresh folder per test instance, removed with its content in Dispose.
		/// </summary>
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "categories" + Guid.NewGuid().ToString("N"));

		public ComponentFinderTests()
		{
			Directory.CreateDirectory(_folder);
		}

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		private static XmlNodeList Components(string xml)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(xml);
			return document.SelectNodes("/Components/Component");
		}

		[Fact]
		public void ShippedCategoryListsTheTaskKindsAsTheAddTaskDialogCreatesThem()
		{
			string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Categories");
			XmlNodeList components = Components(CategorizedComponentFinder.ComponentsInCategory("EVNONOR_TASK_CREATOR", folder));

			// The shipped category has exactly four entries, each creating an
			// IUserSelectTaskFactory.
			Assert.Equal(4, components.Count);
			foreach (XmlNode component in components)
				Assert.IsAssignableFrom<IUserSelectTaskFactory>(Sage.Activation.TypeFactory.CreateObject(component));
		}

		[Fact]
		public void OnlyEntriesOfTheCategoryAreListedAndBadFilesAreSkipped()
		{
			// A .NET entry in Kinds, a COM entry in Kinds, and a .NET entry in Other.
			File.WriteAllText(Path.Combine(_folder, "a.xml"),
				"<Components><Component Assembly=\"A\" Type=\"A.One\" Codebase=\"lib\"><Category Name=\"Kinds\"/></Component>" +
				"<Component ActivationType=\"COM\" ClassID=\"461c636a-7bbb-40cb-90c0-8d7410698385\"><Category Name=\"Kinds\"/></Component>" +
				"<Component Assembly=\"A\" Type=\"A.Two\"><Category Name=\"Other\"/></Component></Components>");
			// A malformed file that must be skipped, not stop the search.
			File.WriteAllText(Path.Combine(_folder, "broken.xml"), "<Components><Component");

			XmlNodeList components = Components(DotNetComponentFinder.ComponentsInCategory("Kinds", _folder));

			// Only A.One: the .NET finder leaves out the COM entry, and A.Two is in another
			// category. Its Codebase is passed through.
			Assert.Equal(1, components.Count);
			Assert.Equal("A.One", components[0].Attributes["Type"].Value);
			Assert.Equal("lib", components[0].Attributes["Codebase"].Value);
			// The * and ? wild cards match any run of characters and any one character.
			components = Components(DotNetComponentFinder.ComponentsInCategory("K?nd*", _folder));
			Assert.Equal(1, components.Count);
			Assert.Equal("A.One", components[0].Attributes["Type"].Value);
			// Matches both categories, so A.One and A.Two, still without the COM entry.
			Assert.Equal(2, Components(DotNetComponentFinder.ComponentsInCategory("*", _folder)).Count);
			// A category no file has gives an empty list, not an error.
			Assert.Equal(0, Components(CategorizedComponentFinder.ComponentsInCategory("Missing", _folder)).Count);
		}

		[Fact]
		public void FinderRefusesBadArguments()
		{
			// An empty category throws ArgumentNullException, a missing folder ArgumentException,
			// and a 101-character category ArgumentOutOfRangeException.
			Assert.Throws<ArgumentNullException>(() => DotNetComponentFinder.ComponentsInCategory("", _folder));
			Assert.Throws<ArgumentException>(() => DotNetComponentFinder.ComponentsInCategory("Kinds", Path.Combine(_folder, "none")));
			Assert.Throws<ArgumentOutOfRangeException>(() => DotNetComponentFinder.ComponentsInCategory(new string('x', 101), _folder));
		}

		[Fact]
		public void ComponentsAreFoundByAttributeAndByType()
		{
			string folder = AppDomain.CurrentDomain.BaseDirectory;
			string byAttribute = DotNetComponentFinder.ComponentsWithAttribute("ComponentCategoryAttribute", folder);
			string byType = DotNetComponentFinder.ComponentsOfType(typeof(EventArgs), folder);

			Assert.Contains("Type=\"AppShell.Tests.TaggedComponent\"", byAttribute);
			// The attribute is found by its short class name and by its full name without the
			// Attribute suffix.
			Assert.Contains("Type=\"AppShell.Tests.TaggedComponent\"", DotNetComponentFinder.ComponentsWithAttribute("Sage.ComponentServices.ComponentCategory", folder));
			Assert.Contains("Type=\"AppShell.Tests.TaggedComponent\"", byType);
			// The closing quote keeps this to the test class itself, which is no EventArgs and
			// must not be listed.
			Assert.DoesNotContain("ComponentFinderTests\"", byType);
		}
	}
}
