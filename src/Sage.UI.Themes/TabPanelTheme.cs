using System.Drawing;
using Sage.UI.AppShell;

namespace Sage.UI.Themes
{
    /// <summary>
    /// TabPanel
    /// </summary>
    public class TabPanelTheme : ThemeBase
    {
        /// <summary>
        /// default
        /// </summary>
        public TabPanelTheme(): base("TabPanel")
        {
        }

        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="theme">theme data</param>
        public TabPanelTheme(ITheme theme): base("TabPanel", theme)
        {
        }

        #region Public Properties
        /// <summary>
        /// BackColor
        /// </summary>
        public Color BackColor
        {
            // Falls back to ControlLight when the theme has no BackColor.
            get { return GetThemeColor(KnownColor.ControlLight, "//TabPanel/@BackColor"); }
        }
        /// <summary>
        /// ShowIconsInTabs
        /// </summary>
        public bool ShowIconsInTabs
        {
            // The attribute read is UseIconsInTabs. The property name differs, so a theme must use
            // the attribute name.
            get { return GetThemeBoolean(false, "//TabPanel/@UseIconsInTabs"); }
        }
        /// <summary>
        /// TabStyle
        /// </summary>
        public string TabStyle
        {
            // The attribute read is TabType. "3D" is returned when it is absent, and any other
            // text is passed through as is.
            get { return GetThemeString("3D", "//TabPanel/@TabType"); }
        }
        /// <summary>
        /// ActiveTabColor property.
        /// </summary>
        public Color ActiveTabColor
        {
            // Falls back to the system Window colour when the theme has no ActiveTabColor.
            get {return GetThemeColor(KnownColor.Window, "//TabPanel/@ActiveTabColor"); }
        }
        /// <summary>
        /// TabForeColor property.
        /// </summary>
        public Color TabForeColor
        {
            // Falls back to the system ControlText colour, so the text shows on the Window-coloured tab.
            get {return GetThemeColor(KnownColor.ControlText, "//TabPanel/@TabForeColor"); }
        }
        #endregion
    }
}
