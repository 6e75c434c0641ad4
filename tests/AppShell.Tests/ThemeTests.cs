using System;
using System.Drawing;
using System.IO;
using Sage.UI.AppShell;
using Sage.UI.Themes;
using Sage.UI.WindowsAPI;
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
			ITheme theme = new ThemeManager().GetTheme("Default");
			Assert.Equal(Color.FromKnownColor(KnownColor.Control), new DialogTheme(theme).BackColor);
			Assert.Equal("3D", new TabPanelTheme(theme).TabStyle);
			XPTaskBarTheme xp = new XPTaskBarTheme();
			xp.LoadThemeData(theme);
			Assert.True(xp.UseXPThemes);
		}

		[Fact]
		public void ThemeIsLoadedOnceAndCached()
		{
			WriteTheme("Blue", "<Dialog/>");
			ITheme first = _manager.GetTheme("Blue");
			File.Delete(Path.Combine(_folder, "Blue.vtf"));
			Assert.Same(first, _manager.GetTheme("Blue"));
		}

		[Fact]
		public void LowColorVariantIsTakenOnlyOnALowColorDesktop()
		{
			WriteTheme("Blue", "<Dialog ButtonStyle=\"Flat\"/>");
			WriteTheme("LowColorBlue", "<Dialog ButtonStyle=\"Popup\"/>");
			string expected = Gdi32.LowColorDesktop() ? "Popup" : "Flat";
			Assert.Equal(expected, new DialogTheme(_manager.GetTheme("Blue")).ButtonStyle);
		}

		[Fact]
		public void MissingThemeAndFolderAreRefused()
		{
			Assert.Throws<InvalidOperationException>(() => _manager.GetTheme("Nothing"));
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
					System.Windows.Forms.Application.DoEvents();
					Assert.Null(shell.Theme);
				}
			});
		}

		[Fact]
		public void ThemeListNamesEveryThemeFile()
		{
			WriteTheme("Blue", "<Dialog/>");
			Assert.Equal("<Themes><Theme Name=\"Blue.vtf\" /></Themes>", _manager.GetThemeList());
		}

		[Fact]
		public void EachThemeClassReadsItsOwnElement()
		{
			WriteTheme("All",
				"<Dialog BackColor=\"-1\" ForeColor=\"Black\" ButtonStyle=\"Flat\"/>" +
				"<XPTaskBar UseXPThemes=\"false\" GroupBackGradient1=\"White\" ItemBackGradientColor2=\"-65536\"/>" +
				"<OutlookTaskBar UseXPThemes=\"true\" GroupBackColor=\"Red\"/>" +
				"<Menu DimTextColor=\"Blue\"/><ToolBar BackColor=\"Green\"/>" +
				"<TabPanel UseIconsInTabs=\"TRUE\" TabType=\"Flat\" TabForeColor=\"Black\"/>" +
				"<ContentArea BackColor=\"Yellow\"/><ContentBar BackGradient2=\"Navy\"/>" +
				"<ContentWindowToolBar BackColor=\"#123456\"/>");
			ITheme theme = _manager.GetTheme("All");

			DialogTheme dialog = new DialogTheme(theme);
			Assert.Equal(Color.White.ToArgb(), dialog.BackColor.ToArgb());
			Assert.Equal(Color.Black, dialog.ForeColor);
			Assert.Equal("Flat", dialog.ButtonStyle);

			XPTaskBarTheme xp = new XPTaskBarTheme();
			xp.LoadThemeData(theme);
			Assert.False(xp.UseXPThemes);
			Assert.Equal(Color.White, xp.GroupBackGradientColor1);
			Assert.Equal(Color.Red.ToArgb(), xp.ItemBackGradientColor2.ToArgb());
			Assert.Equal(Color.FromKnownColor(KnownColor.HotTrack), xp.ItemForeColor);

			OutlookTaskBarTheme outlook = new OutlookTaskBarTheme();
			outlook.LoadThemeData(theme);
			Assert.True(outlook.UseXPThemes);
			Assert.Equal(Color.Red, outlook.GroupBackColor);

			Assert.Equal(Color.Blue, new MenuTheme(theme).DisabledTextColor);
			Assert.Equal(Color.Green, new ToolBarTheme(theme).BackColor);
			TabPanelTheme tab = new TabPanelTheme(theme);
			Assert.True(tab.ShowIconsInTabs);
			Assert.Equal("Flat", tab.TabStyle);
			Assert.Equal(Color.Yellow, new ContentAreaTheme(theme).BackColor);
			Assert.Equal(Color.Navy, new ContentBarTheme(theme).BackGradient2);
			Assert.Equal(0, new ContentWindowToolBarTheme(theme).BackColor.ToArgb());
		}
	}
}
