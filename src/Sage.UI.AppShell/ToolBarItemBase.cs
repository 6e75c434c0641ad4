using System;

using Syncfusion.Windows.Forms.Tools.XPMenus;

namespace Sage.UI.AppShell
{
    /// <summary>
    /// Represents an item that can be used in a toolbar.
    /// </summary>
    internal abstract class ToolBarItemBase
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the ToolBarItemBase class.
        /// </summary>
        public ToolBarItemBase()
        {
        }

        #endregion

        /// <summary>
        /// Validates a host parameter.
        /// </summary>
        /// <param name="host">The host interface to validate.</param>
        /// <exception cref="ArgumentNullException">The parameter was null.</exception>
        protected void ValidateHost(IShellHost host)
        {
            // Items use the host later for images, the bar manager and message sending, so a null
            // host is rejected at construction rather than failing later.
            if (host == null)
            {
                string message = Strings.NullHostInterfacePassedToToolbarItem;

                throw new ArgumentNullException("host", message);
            }
        }

        /// <summary>
        /// Validates a string parameter.
        /// </summary>
        /// <param name="paramName">The name of the parameter.</param>
        /// <param name="param">The string parameter to validate.</param>
        /// <exception cref="ArgumentNullException">The string was null.</exception>
        protected void ValidateStringParam(
            string paramName,
            string param
        )
        {
            // Null and empty strings are both rejected with ArgumentNullException.
            if (param == null || param.Length == 0)
            {
                string message = String.Format(
                    Strings.ParameterPassedToToolbarItemWasEmptyOrNullFormat, paramName
                );

                throw new ArgumentNullException(paramName, message);
            }
        }

        /// <summary>
        /// A barItem that represents this item inside of the SyncFusion library.
        /// </summary>
        public abstract BarItem InternalItem
        {
            // A null value means the item has no visual in the bar; the toolbar adds only non-null
            // items and uses separators purely for grouping.
            get;
        }
    }
}
