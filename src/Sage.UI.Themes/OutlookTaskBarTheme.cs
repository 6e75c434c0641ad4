/*
 * Gives the OutlookTaskBar element's two style flags and two colours from the theme XML, with
 * fixed defaults when no theme or element was loaded. An instance made with the default
 * constructor returns those defaults until LoadThemeData is called with a theme.
 */
using System.Drawing;
using Sage.UI.AppShell;

namespace Sage.UI.Themes
{
    /// <summary>
    /// OutlookTaskBar
    /// </summary>
    public class OutlookTaskBarTheme : ThemeBase
    {
        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="theme">theme data</param>
        public OutlookTaskBarTheme(ITheme theme): base("OutlookTaskBar", theme)
        {
        }

        /// <summary>
        /// default
        /// </summary>
        public OutlookTaskBarTheme(): base("OutlookTaskBar")
        {
        }

        #region Public Properties
        /// <summary>
        /// UseXPThemes
        /// </summary>
        public bool UseXPThemes
        {
            // Flag attributes go through Convert.ToBoolean, which accepts only true or false in
            // any letter case; other text such as 1 raises a FormatException here, because
            // GetThemeBoolean has no catch.
            get { return GetThemeBoolean(false, "//OutlookTaskBar/@UseXPThemes"); }
        }
        /// <summary>
        /// UseFlatStyle
        /// </summary>
        public bool UseFlatStyle
        {
            // Defaults to true, unlike UseXPThemes, so the flat style stays on unless a theme sets
            // it to false.
            get { return GetThemeBoolean(true, "//OutlookTaskBar/@UseFlatStyle"); }
        }

        /// <summary>
        /// BackColor
        /// </summary>
        public Color BackColor
        {
            get { return GetThemeColor(KnownColor.ControlDark, "//OutlookTaskBar/@BackColor"); }
        }
        /// <summary>
        /// GroupBackColor
        /// </summary>
        public Color GroupBackColor
        {
            get { return GetThemeColor(KnownColor.ControlLight, "//OutlookTaskBar/@GroupBackColor"); }
        }
        #endregion
    }
}
