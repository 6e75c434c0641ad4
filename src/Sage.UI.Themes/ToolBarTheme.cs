using System.Drawing;
using Sage.UI.AppShell;

namespace Sage.UI.Themes
{
    /// <summary>
    /// ToolBar.
    /// </summary>
    public class ToolBarTheme : ThemeBase
    {
        /// <summary>
        /// default
        /// </summary>
        public ToolBarTheme() : base("ToolBar")
        {
        }

        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="theme">theme data</param>
        public ToolBarTheme(ITheme theme): base("ToolBar", theme)
        {
        }

        #region Public Properties

        /// <summary>
        /// BackColor
        /// </summary>
        public Color BackColor
        {
            // Falls back to the system Control colour when the theme has no BackColor.
            get { return GetThemeColor(KnownColor.Control, "//ToolBar/@BackColor"); }
        }
        #endregion

    }
}
