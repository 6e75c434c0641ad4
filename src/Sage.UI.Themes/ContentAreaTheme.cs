using System.Drawing;
using Sage.UI.AppShell;

namespace Sage.UI.Themes
{
    /// <summary>
    /// ContentArea
    /// </summary>
    public class ContentAreaTheme : ThemeBase
    {
        /// <summary>
        /// default
        /// </summary>
        public ContentAreaTheme(): base("ContentArea")
        {
        }

        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="theme">theme data</param>
        public ContentAreaTheme(ITheme theme): base("ContentArea", theme)
        {
        }

        #region Public Properties
        /// <summary>
        /// BackColor
        /// </summary>
        public Color BackColor
        {
            // Read again from the XML on every get. WhiteSmoke is used when the theme has no
            // BackColor attribute.
            get { return GetThemeColor(KnownColor.WhiteSmoke, "//ContentArea/@BackColor"); }
        }
        #endregion
    }
}
