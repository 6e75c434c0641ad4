namespace Sage.UI.AppShell {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The manager is created lazily on first use. Without locking, two threads could
                // each create one, but both would read the same resources.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource name; otherwise every string
                    // lookup below fails when it runs.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Sage.UI.AppShell.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                // A null culture makes each lookup use the thread's current UI culture.
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string InvalidIndex {
            get {
                // Each property reads the resource on every access; a missing key gives null
                // rather than an exception.
                return ResourceManager.GetString("InvalidIndex", resourceCulture);
            }
        }
        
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
        
        /// <summary>
        /// The Format properties are composite format strings. Callers pass them one argument, or
        /// two for the index range.
        /// </summary>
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
        
        internal static string ProvidedIndexIsOutOfRangeFormat {
            get {
                return ResourceManager.GetString("ProvidedIndexIsOutOfRangeFormat", resourceCulture);
            }
        }
    }
}
