using System;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using Sage.UI.AppShell;

namespace Sage.UI.Themes
{
    /// <summary>
    /// Theme base class.
    /// </summary>
    public class ThemeBase
    {
        #region Private Members
        /// <summary>
        /// Stays null until a theme with a matching element loads. While null, every getter returns
        /// its default.
        /// </summary>
        private XPathNavigator _themeNavigator = null;
        private readonly string _themeElementName = null;
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public ThemeBase(string themeElementName)
        {
            // No theme is loaded here, so all values come from the defaults until LoadThemeData is
            // called.
            _themeElementName = themeElementName;
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        public ThemeBase(string themeElementName, ITheme theme)
        {
            _themeElementName = themeElementName;
            LoadThemeData(theme);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Loads the theme information for this element from the given theme.
        /// </summary>
        public void LoadThemeData(ITheme theme)
        {
            // A null theme leaves any earlier loaded data in place.
            if (theme == null)
                return;

            // The host supplies XML text for this element name. Null means the theme has nothing
            // for it.
            string themeInfo = theme.GetInfo(_themeElementName);
            if (themeInfo != null)
            {
                // DTDs are skipped and no resolver is set, so the reader fetches no external
                // entities.
                var settings = new XmlReaderSettings
                                   {
                                       DtdProcessing = DtdProcessing.Ignore,
                                       XmlResolver = null
                                   };

                XPathNavigator xpn;
                // The whole document is read into memory before the reader is closed, so the
                // navigator stays usable afterwards.
                using (var reader = XmlReader.Create(new StringReader(themeInfo), settings))
                {
                    xpn = new XPathDocument(reader).CreateNavigator();
                }

                // The navigator is kept only if the element appears somewhere in the XML. If it
                // doesn't, any earlier data is kept and nothing is replaced.
                var xpni = xpn.Select(string.Format("//{0}", _themeElementName));
                if (xpni.MoveNext())
                    _themeNavigator = xpn;
            }
        }

        /// <summary>
        /// Gets the theme color for xpath query given.
        /// </summary>
        /// <param name="defaultColor">Default Known Color</param>
        /// <param name="xpathExpression">xpath query to search in theme.</param>
        /// <returns>Color.</returns>
        public Color GetThemeColor(KnownColor defaultColor, string xpathExpression)
        {
            // The default is used when no theme is loaded or the query finds nothing.
            var themeColor = Color.FromKnownColor(defaultColor);
            if (_themeNavigator != null)
            {
                // The query runs against the whole document, and only the first match is read.
                XPathNodeIterator themeColorSelector = _themeNavigator.Select(xpathExpression);
                if (themeColorSelector.MoveNext())
                {
                    var colorString = themeColorSelector.Current.Value;
                    try
                    {
                        // A decimal integer is read as packed ARGB. For example, "-16777216" is
                        // 0xFF000000, which is opaque black.
                        var colorValue = Convert.ToInt32(colorString);
                        themeColor = Color.FromArgb(colorValue);
                    }
                    catch
                    {
                        // Any text that isn't an integer is tried as a colour name. An unknown
                        // name does not throw. It gives a colour with all components zero.
                        themeColor = Color.FromName(colorString);
                    }

                }
            }
            return themeColor;
        }

        /// <summary>
        /// Gets the theme boolean for xpath query given.
        /// </summary>
        /// <param name="defaultValue">Default value if no theme data found.</param>
        /// <param name="xpathExpression">xpath query to search in theme.</param>
        /// <returns>bool.</returns>
        public bool GetThemeBoolean(bool defaultValue, string xpathExpression)
        {
            // Returned unchanged when no theme is loaded or the query finds nothing.
            var themeBoolean = defaultValue;

            if (_themeNavigator != null)
            {
                XPathNodeIterator themeBooleanSelector = _themeNavigator.Select(xpathExpression);
                if (themeBooleanSelector.MoveNext())
                {
                    // Convert.ToBoolean accepts "True" or "False" in any case. Any other text
                    // throws FormatException to the caller.
                    themeBoolean = Convert.ToBoolean(themeBooleanSelector.Current.Value);
                }
            }

            return themeBoolean;
        }

        /// <summary>
        /// Gets the theme string for xpath query given.
        /// </summary>
        /// <param name="defaultValue">Default value if no theme data found.</param>
        /// <param name="xpathExpression">xpath query to search in theme.</param>
        /// <returns>string.</returns>
        public string GetThemeString(string defaultValue, string xpathExpression)
        {
            // Returned unchanged when no theme is loaded or the query finds nothing.
            var themeString = defaultValue;

            if (_themeNavigator != null)
            {
                XPathNodeIterator themeStringSelector = _themeNavigator.Select(xpathExpression);
                if (themeStringSelector.MoveNext())
                {
                    // An attribute that is present but empty returns an empty string, not the
                    // default.
                    themeString = themeStringSelector.Current.Value;
                }
            }

            return themeString;
        }
        #endregion


    }
}
