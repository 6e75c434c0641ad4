/*
 * Runs theme manager tests against a new temporary folder for each test instance. The constructor
 * creates the folder and points _manager at it, and Dispose deletes it recursively, so theme files
 * written by one test never reach another. WriteTheme wraps a body in a Theme root and saves it
 * there as name.vtf.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using Sage.UI.AppShell;
using Sage.UI.Themes;
using Xunit;

namespace AppShell.Tests
{
	public class ThemeTests : IDisposable
	{
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "themes" + Guid.NewGuid().ToString("N"));
		private readonly ThemeManager _manager = new ThemeManager();

		public ThemeTests()
		{
			Directory.CreateDirectory(_folder);
			_manager.ThemeFolder = _folder;
		}

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		private void WriteTheme(string name, string body)
		{
			File.WriteAllText(Path.Combine(_folder, name + ".vtf"), "<?xml version=\"1.0\"?><Theme>" + body + "</Theme>");
		}

		[Fact]
		public void ShippedThemeGivesEveryClassItsDefaults()
		{
			// This manager's ThemeFolder is left unset, so Default is looked up in the manager's
			// own default folder and not in the temporary one.
			ITheme theme = new ThemeManager().GetTheme("Default");
			Assert.Equal(Color.FromKnownColor(KnownColor.Control), new DialogTheme(theme).BackColor);
			Assert.Equal("3D", new TabPanelTheme(theme).TabStyle);
			Assert.Equal(Color.FromKnownColor(KnownColor.ControlText), new TabPanelTheme(theme).TabForeColor);
			XPTaskBarTheme xp = new XPTaskBarTheme();
			xp.LoadThemeData(theme);
			Assert.True(xp.UseXPThemes);
		}

		[Fact]
		public void ListedThemeIsLoadedOnceAndCached()
		{
			WriteTheme("Blue", "<Dialog/>");
			ITheme first = _manager.GetTheme("Blue");
			XmlDocument list = new XmlDocument();
			list.LoadXml(_manager.GetThemeList());
			// The list is XML whose first Theme element names Blue; Assert.Same shows that looking
			// up that name returns the cached instance.
			Assert.Same(first, _manager.GetTheme(list.DocumentElement["Theme"].GetAttribute("Name")));
			// Deleting the file after the first load shows that the next GetTheme comes from the
			// cache without reading the disk.
			File.Delete(Path.Combine(_folder, "Blue.vtf"));
			Assert.Same(first, _manager.GetTheme("Blue"));
		}

		[Fact]
		public void MissingThemeAndFolderAreRefused()
		{
			Assert.Throws<InvalidOperationException>(() => _manager.GetTheme("Nothing"));
			// A ThemeFolder path that does not exist is refused as an argument error.
			Assert.Throws<ArgumentException>(() => _manager.ThemeFolder = Path.Combine(_folder, "none"));
		}

		[Fact]
		public void ShellStartsWithNoThemeWhenItsNameNamesNone()
		{
			ShellFixture.RunWithSetting("ThemeName", "Missing", delegate
			{
				using (ShellForm shell = new ShellForm())
				{
					shell.Show();
					// DoEvents lets the shown form handle its pending messages before Theme is
					// checked.
					System.Windows.Forms.Application.DoEvents();
					Assert.Null(shell.Theme);
				}
			});
		}
	}
}
