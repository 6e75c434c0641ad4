/*
 * Exposes the toolbar error messages as static properties, each reading its named resource through
 * ResourceManager in resourceCulture on every access.
 */
namespace Sage.UI.AppShell {
    internal partial class Strings {
        
        /// <summary>
        /// ToolBarComboBox.SelectItem uses this unformatted as the message for a list index outside
        /// the choice list.
        /// </summary>
        internal static string InvalidIndex {
            get {
                return ResourceManager.GetString("InvalidIndex", resourceCulture);
            }
        }
        
        /// <summary>
        /// ShellToolBar.IndexOf formats this with the unmatched ID as its first argument; a null
        /// from GetString would make String.Format throw.
        /// </summary>
        internal static string NoToolbarItemWithIDFormat {
            get {
                return ResourceManager.GetString("NoToolbarItemWithIDFormat", resourceCulture);
            }
        }
        
        internal static string NullHostInterfacePassedToToolbarItem {
            get {
                return ResourceManager.GetString("NullHostInterfacePassedToToolbarItem", resourceCulture);
            }
        }
        
        internal static string NullParameterPassedToToolbarFormat {
            get {
                return ResourceManager.GetString("NullParameterPassedToToolbarFormat", resourceCulture);
            }
        }
        
        internal static string ParameterPassedToToolbarItemWasEmptyOrNullFormat {
            get {
                return ResourceManager.GetString("ParameterPassedToToolbarItemWasEmptyOrNullFormat", resourceCulture);
            }
        }
        
        /// <summary>
        /// ShellToolBar.ValidateIndex formats this with the rejected index, then the current item
        /// count, e.g. 5 and 3.
        /// </summary>
        internal static string ProvidedIndexIsOutOfRangeFormat {
            get {
                return ResourceManager.GetString("ProvidedIndexIsOutOfRangeFormat", resourceCulture);
            }
        }
    }
}
