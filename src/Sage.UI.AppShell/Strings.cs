namespace Sage.UI.AppShell {
    /// <summary>
    ///   The strings of the task kinds and the task factory.
    /// </summary>
    internal partial class Strings {
        /// <summary>
        ///   Looks up a localized string similar to All Files (*.*)|*.*|Applications (*.exe)|*.exe.
        /// </summary>
        internal static string AllFilesApplicationsFilter {
            get {
                return ResourceManager.GetString("AllFilesApplicationsFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The task factory has not been initialized.
        /// </summary>
        internal static string FactoryNotInitialized {
            get {
                return ResourceManager.GetString("FactoryNotInitialized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File or Application.
        /// </summary>
        internal static string FileOrApplication {
            get {
                return ResourceManager.GetString("FileOrApplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The task ID {0} does not exist in the provider file {1}.
        /// </summary>
        internal static string IDDoesNotExistInProviderFileFormat {
            get {
                return ResourceManager.GetString("IDDoesNotExistInProviderFileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The provider file {0} does not exist.
        /// </summary>
        internal static string ProviderFileDoesNotExistFormat {
            get {
                return ResourceManager.GetString("ProviderFileDoesNotExistFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select File or Application.
        /// </summary>
        internal static string SelectFileOrApplication {
            get {
                return ResourceManager.GetString("SelectFileOrApplication", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Web Page.
        /// </summary>
        internal static string SelectWebPage {
            get {
                return ResourceManager.GetString("SelectWebPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An unauthorized client has called TaskReferenceFactory.GetTaskXml.
        /// </summary>
        internal static string UnauthorizedClientHasCalledTaskReferenceFactoryGetTaskXml {
            get {
                return ResourceManager.GetString("UnauthorizedClientHasCalledTaskReferenceFactoryGetTaskXml", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web Address.
        /// </summary>
        internal static string WebAddress {
            get {
                return ResourceManager.GetString("WebAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web Address: {0}.
        /// </summary>
        internal static string WebAddressFormat {
            get {
                return ResourceManager.GetString("WebAddressFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web Link.
        /// </summary>
        internal static string WebLink {
            get {
                return ResourceManager.GetString("WebLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web Pages (*.htm;*.html)|*.htm;*.html|All Files (*.*)|*.*.
        /// </summary>
        internal static string WebPageFilter {
            get {
                return ResourceManager.GetString("WebPageFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web Page.
        /// </summary>
        internal static string WebPageTypeDescription {
            get {
                return ResourceManager.GetString("WebPageTypeDescription", resourceCulture);
            }
        }
    }
}
