/*
 * Reads the Menu element's colours from the theme XML: the bar and drop-down backgrounds, the left
 * strip, the selection, and normal and disabled text. Each property access runs its own XPath
 * query and caches nothing. When the theme has no Menu element, every getter returns its
 * system-colour default.
 */
using System.Drawing;
using Sage.UI.AppShell;

namespace Sage.UI.Themes
{
    /// <summary>
    /// Menu
    /// </summary>
    public class MenuTheme : ThemeBase
    {
        /// <summary>
        /// default
        /// </summary>
        public MenuTheme() : base("Menu")
        {
        }

        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="theme">theme data</param>
        public MenuTheme(ITheme theme): base("Menu", theme)
        {
        }

        #region Public Properties
        /// <summary>
        /// BackColor
        /// </summary>
        public Color BackColor
        {
            get { return GetThemeColor(KnownColor.Control, "//Menu/@BackColor"); }
        }
        /// <summary>
        /// DropDownBackColor
        /// </summary>
        public Color DropDownBackColor
        {
            get { return GetThemeColor(KnownColor.White, "//Menu/@DropDownBackColor"); }
        }
        /// <summary>
        /// LeftStripColor
        /// </summary>
        public Color LeftStripColor
        {
            // LeftStripColor and SelectionColor share the Control default with BackColor, so
            // without a theme all three return the same colour.
            get { return GetThemeColor(KnownColor.Control, "//Menu/@LeftStripColor"); }
        }
        /// <summary>
        /// SelectionColor
        /// </summary>
        public Color SelectionColor
        {
            get { return GetThemeColor(KnownColor.Control, "//Menu/@SelectionColor"); }
        }
        /// <summary>
        /// TextColor
        /// </summary>
        public Color TextColor
        {
            get { return GetThemeColor(KnownColor.ControlText, "//Menu/@TextColor"); }
        }
        /// <summary>
        /// DisabledTextColor
        /// </summary>
        public Color DisabledTextColor
        {
            // The attribute read is DimTextColor, not DisabledTextColor, so a theme file must use
            // that name to change this colour.
            get { return GetThemeColor(KnownColor.GrayText, "//Menu/@DimTextColor"); }
        }
        #endregion
    }
}
