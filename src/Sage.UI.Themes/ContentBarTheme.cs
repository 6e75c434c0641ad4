/*
 * Exposes the ContentBar element's two gradient colours and its text colour, each read from the
 * theme XML through GetThemeColor on every access. With no theme, or a theme lacking a ContentBar
 * element, every property returns its fixed system colour.
 */
using System.Drawing;
using Sage.UI.AppShell;

namespace Sage.UI.Themes
{
    /// <summary>
    /// ContentBar
    /// </summary>
    public class ContentBarTheme : ThemeBase
    {
        /// <summary>
        /// default
        /// </summary>
        public ContentBarTheme(): base("ContentBar")
        {
        }

        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="theme">theme data</param>
        public ContentBarTheme(ITheme theme): base("ContentBar", theme)
        {
        }

        #region Public Properties

        /// <summary>
        /// BackGradient1
        /// </summary>
        public Color BackGradient1
        {
            // BackGradient1 and BackGradient2 are looked up separately, so a theme may override
            // one and keep the WhiteSmoke or LightSkyBlue default of the other.
            get { return GetThemeColor(KnownColor.WhiteSmoke, "//ContentBar/@BackGradient1"); }
        }

        /// <summary>
        /// BackGradient2
        /// </summary>
        public Color BackGradient2
        {
            get { return GetThemeColor(KnownColor.LightSkyBlue, "//ContentBar/@BackGradient2"); }
        }

        /// <summary>
        /// TextColor
        /// </summary>
        public Color TextColor
        {
            get { return GetThemeColor(KnownColor.DarkSlateBlue, "//ContentBar/@TextColor"); }
        }

        #endregion
    }
}
