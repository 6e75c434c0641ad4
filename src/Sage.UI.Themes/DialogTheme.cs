using System;
using System.Drawing;
using Sage.UI.AppShell;

namespace Sage.UI.Themes
{
    /// <summary>
    /// Dialog
    /// </summary>
    public class DialogTheme : ThemeBase
    {
        /// <summary>
        /// default
        /// </summary>
        public DialogTheme(): base("Dialog")
        {
        }
        
        /// <summary>
        /// Constructor. 
        /// </summary>
        /// <param name="theme">theme data</param>
        public DialogTheme(ITheme theme): base("Dialog", theme)
        {
        }

        #region Public Properties
        /// <summary>
        /// BackColor property.
        /// </summary>
        public Color BackColor
        {
            // Falls back to the system Control colour when the theme has no BackColor.
            get {return GetThemeColor(KnownColor.Control, "//Dialog/@BackColor"); }
        }
        /// <summary>
        /// ForeColor property.
        /// </summary>
        public Color ForeColor
        {
            // Falls back to ControlText, which pairs with the Control default of BackColor.
            get {return GetThemeColor(KnownColor.ControlText, "//Dialog/@ForeColor"); }
        }
        /// <summary>
        /// ButtonStyle property. 
        /// </summary>
        public String ButtonStyle
        {
            // "Standard" is returned when no ButtonStyle attribute is set. Whatever text the theme
            // gives is passed through unchecked.
            get { return GetThemeString("Standard", "//Dialog/@ButtonStyle"); }
        }
        #endregion
    }
}
