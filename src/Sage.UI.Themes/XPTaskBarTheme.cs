/*
 * Exposes the XPTaskBar element's settings: whether XP themes are used, plus background, group,
 * item, gradient, disabled-item and drag-line colours. Each getter runs its own XPath query
 * against the document that ThemeBase kept. A later LoadThemeData call that finds an XPTaskBar
 * element therefore changes what the next read returns. A missing attribute, a missing XPTaskBar
 * element or no theme at all yields the default given in each getter.
 */
using System.Drawing;
using Sage.UI.AppShell;

namespace Sage.UI.Themes
{
    /// <summary>
    /// XPTaskBar
    /// </summary>
    public class XPTaskBarTheme : ThemeBase
    {
        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="theme">theme data</param>
        public XPTaskBarTheme(ITheme theme): base("XPTaskBar", theme)
        {
        }

        /// <summary>
        /// default
        /// </summary>
        public XPTaskBarTheme(): base("XPTaskBar")
        {
        }

        #region Public Properties
        /// <summary>
        /// UseXPThemes
        /// </summary>
        public bool UseXPThemes
        {
            // Defaults to true here, whereas OutlookTaskBarTheme.UseXPThemes defaults to false.
            get { return GetThemeBoolean(true, "//XPTaskBar/@UseXPThemes"); }
        }

        /// <summary>
        /// BackColor
        /// </summary>
        public Color BackColor
        {
            get { return GetThemeColor(KnownColor.ControlDark, "//XPTaskBar/@BackColor"); }
        }
        /// <summary>
        /// GroupBackColor
        /// </summary>
        public Color GroupBackColor
        {
            get { return GetThemeColor(KnownColor.Control, "//XPTaskBar/@GroupBackColor"); }
        }
        /// <summary>
        /// GroupForeColor
        /// </summary>
        public Color GroupForeColor
        {
            get { return GetThemeColor(KnownColor.ControlText, "//XPTaskBar/@GroupForeColor"); }
        }
        /// <summary>
        /// ItemBackColor
        /// </summary>
        public Color ItemBackColor
        {
            get { return GetThemeColor(KnownColor.ControlLight, "//XPTaskBar/@ItemBackColor"); }
        }

        /// <summary>
        /// GroupBackGradientColor1
        /// </summary>
        public Color GroupBackGradientColor1
        {
            // The attributes read are GroupBackGradient1 and GroupBackGradient2, without the Color
            // suffix that the item gradient attributes carry.
            get { return GetThemeColor(KnownColor.Control, "//XPTaskBar/@GroupBackGradient1"); }
        }
        /// <summary>
        /// GroupBackGradientColor2
        /// </summary>
        public Color GroupBackGradientColor2
        {
            get { return GetThemeColor(KnownColor.Control, "//XPTaskBar/@GroupBackGradient2"); }
        }
        /// <summary>
        /// ItemForeColor
        /// </summary>
        public Color ItemForeColor
        {
            // An unrecognised colour name in the theme raises no error, because the failed integer
            // parse is caught and Color.FromName is used instead.
            get { return GetThemeColor(KnownColor.HotTrack, "//XPTaskBar/@ItemForeColor"); }
        }
        /// <summary>
        /// DisabledItemForeColor
        /// </summary>
        public Color DisabledItemForeColor
        {
            get { return GetThemeColor(KnownColor.DarkGray, "//XPTaskBar/@DisabledItemForeColor"); }
        }

        /// <summary>
        /// ItemBackGradientColor1
        /// </summary>
        public Color ItemBackGradientColor1
        {
            // The item gradient attributes keep the Color suffix, ItemBackGradientColor1 and
            // ItemBackGradientColor2, and both default to ControlLight like ItemBackColor.
            get { return GetThemeColor(KnownColor.ControlLight, "//XPTaskBar/@ItemBackGradientColor1"); }
        }
        /// <summary>
        /// ItemBackGradientColor2
        /// </summary>
        public Color ItemBackGradientColor2
        {
            get { return GetThemeColor(KnownColor.ControlLight, "//XPTaskBar/@ItemBackGradientColor2"); }
        }
        /// <summary>
        /// DraglineColor
        /// </summary>
        public Color DraglineColor
        {
            get { return GetThemeColor(KnownColor.Black, "//XPTaskBar/@DraglineColor"); }
        }
        #endregion
    }
}
