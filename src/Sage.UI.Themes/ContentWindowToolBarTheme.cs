/*
 * Supplies the ContentWindowToolBar background colour from the loaded theme, or the system
 * ControlLight colour when no theme or no matching element was loaded.
 */
using System.Drawing;
using Sage.UI.AppShell;

namespace Sage.UI.Themes
{
    /// <summary>
    /// ContentWindowToolBar
    /// </summary>
    public class ContentWindowToolBarTheme : ThemeBase
    {
        /// <summary>
        /// default
        /// </summary>
        public ContentWindowToolBarTheme(): base("ContentWindowToolBar")
        {
        }

        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="theme">theme data</param>
        public ContentWindowToolBarTheme(ITheme theme): base("ContentWindowToolBar", theme)
        {
        }

        #region Public Properties
        /// <summary>
        /// BackColor
        /// </summary>
        public Color BackColor
        {
            // An integer attribute value such as -16777216 becomes opaque black through
            // Color.FromArgb, while any other text is taken as a colour name.
            get { return GetThemeColor(KnownColor.ControlLight, "//ContentWindowToolBar/@BackColor"); }
        }
        #endregion
    }
}
