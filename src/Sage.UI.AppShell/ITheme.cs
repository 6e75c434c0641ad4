namespace Sage.UI.AppShell
{
	/// <summary>
	/// A theme: the XML of a theme file, handed out one element at a time.
	/// </summary>
	public interface ITheme
	{
		void Load(string themeFile);

		string GetInfo(string elementName);
	}
}
