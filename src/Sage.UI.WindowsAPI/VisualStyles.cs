// Stand-in for the uxtheme visual-styles API, which does not exist here: XPThemes reports no active theme, so nothing draws through it.
using System;
using System.Drawing;

namespace Sage.UI.WindowsAPI
{
	/// <summary>
	/// A window rectangle as the theme API takes it.
	/// </summary>
	public struct Rect
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;

		public Rect(Rectangle rectangle)
		{
			Left = rectangle.Left;
			Top = rectangle.Top;
			Right = rectangle.Right;
			Bottom = rectangle.Bottom;
		}
	}

	/// <summary>
	/// Theme drawing. XPThemes reports no active visual styles here, so callers never draw
	/// through it: there is no theme data to open and nothing to draw.
	/// </summary>
	public static class VisualStyles
	{
		public static IntPtr OpenThemeData(IntPtr hwnd, string classList)
		{
			return IntPtr.Zero;
		}

		public static int DrawThemeBackground(IntPtr hTheme, IntPtr hdc, int partId, int stateId, ref Rect rect, ref Rect clip)
		{
			return 0;
		}

		public static int CloseThemeData(IntPtr hTheme)
		{
			return 0;
		}
	}
}
