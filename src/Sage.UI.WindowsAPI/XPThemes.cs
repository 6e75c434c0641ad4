// Stand-in for the uxtheme visual-styles state, which does not exist here: no theme is active.
namespace Sage.UI.WindowsAPI
{
	/// <summary>
	/// Whether the desktop draws with visual styles. There is no uxtheme here, so none are active.
	/// </summary>
	public static class XPThemes
	{
		public static bool IsThemedOS
		{
			get { return false; }
		}

		public static bool IsThemeActive
		{
			get { return false; }
		}
	}
}
