namespace Sage.UI.AppShell
{
	/// <summary>
	/// Lists and loads the installed themes.
	/// </summary>
	public interface IThemeManager
	{
		string ThemeFolder { get; set; }

		string GetThemeList();

		ITheme GetTheme(string themeName);
	}
}
