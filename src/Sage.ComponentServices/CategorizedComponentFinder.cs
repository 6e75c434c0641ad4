using System;
using System.IO;
using System.Xml;
using System.Reflection;
using Sage.Configuration;
using Sage.Activation;

namespace Sage.ComponentServices
{
	/// <summary>
	/// This object determines the component metadata per category.
	/// </summary>
	public class CategorizedComponentFinder
	{
		#region Static Members
		/// <summary>
		/// Not read anywhere in this class, where the length is checked by DotNetComponentFinder
		/// when the name reaches it.
		/// </summary>
		public const int MAX_CATEGORY_NAME_SIZE = 100; //Max characters allowed for a categroy name.

        /// <summary>Only static members are used.</summary>
        private CategorizedComponentFinder()
        {
        }
		
        /// <summary>
        /// This method returns all of the components that use the same category. You can call this method
        /// to determine the component needs of a given category.
        /// 
        /// The components are identified in the metadata XML format.
        /// 
        /// <b>Example:</b>
        /// 
        /// The categories directory might include the following XML file...
        ///<code>
        ///    <Components>
        ///        <Component ActivationType="DOT_NET" Assembly="Sage.ActivationTests" Type="Sage.Activation.Tests.DerivedClassComponent"/>
        ///        <Component ActivationType="DOT_NET" Assembly="Sage.ActivationTests" Type="Sage.Activation.Tests.BasicTestComponent"/>
        ///        <Component ActivationType="COM" ClassID="461c636a-7bbb-40cb-90c0-8d7410698385"/>
        ///        <Component ActivationType="COM" ClassID="86bf8a6c-da8c-4c98-9d0a-9052dcdc6f1e"/>
        ///        <Component ActivationType="COM" ClassID="7f406983-549f-4ce1-8ae8-513a76200fd1"/>
        ///        <Component ActivationType="COM" ClassID="85fe7fb9-5b45-4167-8abd-455211b26251"/>
        ///    </Components>
        ///</code>
        ///    
        /// This would result in a category for "SageApp.WebServices" to have the following list of components
        /// to be loaded...
        ///<code>
        ///    <Components>
        ///        <Component ActivationType="DOT_NET" Assembly="Sage.ActivationTests" Type="Sage.Activation.Tests.DerivedClassComponent"/>
        ///        <Component ActivationType="DOT_NET" Assembly="Sage.ActivationTests" Type="Sage.Activation.Tests.BasicTestComponent"/>
        ///        <Component ActivationType="COM" ClassID="461c636a-7bbb-40cb-90c0-8d7410698385"/>
        ///        <Component ActivationType="COM" ClassID="86bf8a6c-da8c-4c98-9d0a-9052dcdc6f1e"/>
        ///        <Component ActivationType="COM" ClassID="7f406983-549f-4ce1-8ae8-513a76200fd1"/>
        ///        <Component ActivationType="COM" ClassID="85fe7fb9-5b45-4167-8abd-455211b26251"/>
        ///    </Components>
        ///</code>
        ///</summary>
        ///<param name="categoryName">The name of the category to find components for. The name can have wild cards such as the * and ? character.</param>
        ///<returns>A string using the metadata XML format that contains all of the components the category is affliated with..</returns>
        ///<exception cref="System.ArgumentNullException">If the category name is null or empty.</exception>
        ///<exception cref="System.IO.DirectoryNotFoundException">If the folder cannot be found.</exception>
        ///<exception cref="System.UnauthorizedAccessException">If you do not have permission to read a folder or file.</exception>
        public static string ComponentsInCategory(string categoryName)
        {
            // The folder comes from the Categories config subfolder, so callers without a location
            // depend on Paths resolving it.
            return ComponentsInCategory(categoryName, Paths.ConfigSubFolder("Categories"));
        }

        /// <summary>
        /// This method returns all of the components based upon the criteria specified. You can call this
        /// method to specify the components to load when you know which one's are to load instead of purely
        /// depend on the category.
        /// 
        /// The components are identified in the metadata XML format.
        /// 
        /// <b>Example:</b>
        /// 
        /// The folder corresponding to the location criteria might have the following XML file...
        ///<code>
        ///    <Components>
        ///        <Component ActivationType="COM" ClassID="bb83e59b-43c2-4eb9-882d-644dee84d87c"/>
        ///        <Component ActivationType="COM" ClassID="7f406983-549f-4ce1-8ae8-513a76200fd1"/>
        ///        <Component ActivationType="COM" ClassID="85AADA74-85A7-4785-9C9E-A36A43093532"/>
        ///        <Component ActivationType="COM" ClassID="143F1B3E-FA67-4736-A7E5-0E524126CC36"/>
        ///        <Component ActivationType="COM" ClassID="760C247E-780E-43FF-AC32-D82FB175B2C7"/>
        ///    </Components>
        ///</code>
        ///    
        /// The category of ".NET WebServices" has the following XML file...
        ///<code>
        ///    <Components>
        ///        <Component ActivationType="DOT_NET" Assembly="Sage.ActivationTests" Type="Sage.Activation.Tests.DerivedClassComponent"/>
        ///        <Component ActivationType="DOT_NET" Assembly="Sage.ActivationTests" Type="Sage.Activation.Tests.BasicTestComponent"/>
        ///        <Component ActivationType="COM" ClassID="461c636a-7bbb-40cb-90c0-8d7410698385"/>
        ///        <Component ActivationType="COM" ClassID="86bf8a6c-da8c-4c98-9d0a-9052dcdc6f1e"/>
        ///        <Component ActivationType="COM" ClassID="7f406983-549f-4ce1-8ae8-513a76200fd1"/>
        ///        <Component ActivationType="COM" ClassID="85fe7fb9-5b45-4167-8abd-455211b26251"/>
        ///    </Components>
        ///</code>
        /// This would result in the component file in the location folder to have the following components to be returned...
        ///<code>
        ///    <Components>
        ///        <Component ActivationType="COM" ClassID="bb83e59b-43c2-4eb9-882d-644dee84d87c"/>
        ///        <Component ActivationType="COM" ClassID="7f406983-549f-4ce1-8ae8-513a76200fd1"/>
        ///        <Component ActivationType="COM" ClassID="85AADA74-85A7-4785-9C9E-A36A43093532"/>
        ///        <Component ActivationType="COM" ClassID="143F1B3E-FA67-4736-A7E5-0E524126CC36"/>
        ///        <Component ActivationType="COM" ClassID="760C247E-780E-43FF-AC32-D82FB175B2C7"/>
        ///        <Component ActivationType="DOT_NET" Assembly="Sage.ActivationTests" Type="Sage.Activation.Tests.DerivedClassComponent"/>
        ///        <Component ActivationType="DOT_NET" Assembly="Sage.ActivationTests" Type="Sage.Activation.Tests.BasicTestComponent"/>
        ///    </Components>
        ///</code>
        ///</summary>
        ///<param name="categoryName">The name of the category to find components for. The name can have wild cards such as the * and ? character.</param>
        ///<param name="location">The location of the folder containing the XML files used to resolve the category.</param>
        ///<returns>A string using the metadata XML format that contains all of the components the category is affliated with..</returns>
        ///<exception cref="System.ArgumentNullException">If the category name is null or empty.</exception>
        ///<exception cref="System.IO.DirectoryNotFoundException">If the folder cannot be found.</exception>
        ///<exception cref="System.UnauthorizedAccessException">If you do not have permission to read a folder or file.</exception>
        public static string ComponentsInCategory(string categoryName, string location) 
        {
            // Validation of the name and the location happens in this call, so bad arguments throw
            // before the COM lister is reached.
            string dotNetXml = DotNetComponentFinder.ComponentsInCategory(categoryName, location);

            // append the components as combined in the xml
            XmlDocument xmlDoc = new XmlDocument();
            // The writer output is one Components element, so LoadXml parses it even when no file
            // matched.
            xmlDoc.LoadXml(dotNetXml);
            // This list is never read after this point; the merge uses only the root and the COM
            // nodes.
            XmlNodeList nodes = xmlDoc.SelectNodes("//Component");

            // Only the category name reaches the COM lister, so the location argument never
            // affects the COM half of the result.
            string comXml = ComCategoryLister.ComponentsInCategory(categoryName);

            // set up the xmlDoc so we can add nodes to it
            XmlDocument xmlDoc2 = new XmlDocument();
            // A COM result that is not well-formed XML throws here and no merged list is returned.
            xmlDoc2.LoadXml(comXml);
            // The descendant axis picks up Component elements at any depth in the COM result, not
            // only direct children of its root.
            XmlNodeList nodes2 = xmlDoc2.SelectNodes("//Component");
            // The .NET result always has a Components root from the writer, so this lookup finds a
            // node to append to.
            XmlNode root = xmlDoc.SelectSingleNode("//Components");

            // add the nodes to the original xml doc
            foreach(XmlNode node in nodes2)
            {
                // A node owned by xmlDoc2 cannot be appended to xmlDoc directly; the deep import
                // copies it with its attributes and children.
                XmlNode importedNode = xmlDoc.ImportNode(node, true);
                // COM components come after the .NET ones, and duplicates are kept because nothing
                // is compared.
                root.AppendChild(importedNode);
            }

            // The string holds the merged document, with the .NET entries first and the COM
            // entries after them.
            return xmlDoc.OuterXml;
        }
        #endregion
	}
}
