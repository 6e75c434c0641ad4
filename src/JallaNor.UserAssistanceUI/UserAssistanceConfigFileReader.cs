using System.Collections.ObjectModel;
using System.Xml;
using System.IO;
using Sage.Xml;

namespace JallaNor.UserAssistanceUI
{
    public class UserAssistanceConfigFileReader
    {
        #region ConstVariables
        private const string DOCELEMENT = "<UserAssistance></UserAssistance>";
        private const string ROOT_NODE = "UserAssistance";
        private const string PANEVIEW = "PaneViews";
        private const string VIEW = "View";
        private const string NEXTVIEW = "following-sibling::" + VIEW;
        private const string CLASSNAME = "ClassName";
        private const string ASSEMBLYNAME = "AssemblyName";
        private const string ASSEMBLYPATH = "AssemblyPath";
        private const string VIEWNAME = "VName";
        private const string LOCATIONX = "XVal";
        private const string LOCATIONY = "YVal";
        private const string FORMHEIGHT = "Height";
        private const string FORMWIDTH = "Width";
        private const string QUICKSEARCH = "QuickSearch";
        private const string APPNAME = "AppName";
        #endregion

        #region PrivateVariables
        private XmlDocument _xmlDoc;
        private AssistancePaneAtrributesCollection _UserAssistAttrCollection;
        #endregion

        #region Constructor
        /// <summary>
        /// When the file does not exist, the reader starts from an empty UserAssistance document.
        /// </summary>
        public UserAssistanceConfigFileReader(string sConfigFileName)
        {
            if (File.Exists(sConfigFileName))
            {
                // The property creates the document on first use, so a new instance loads into a
                // fresh XmlDocument.
                UAConfigFile.Load(sConfigFileName);
            }
            else
            {
                UAConfigFile.LoadXml(DOCELEMENT);
            }
        }
        #endregion  Constructor

        #region Load ConfigValues
        /// <summary>
        /// To Load pane view names into the collection
        /// </summary>
        private void LoadConfigValues()
        {
            // SelectSingleNode with a bare name is relative to the document node, so this finds
            // the document element only when it is named UserAssistance.
            XmlNode xmlRootNode = _xmlDoc.SelectSingleNode(ROOT_NODE);
            XmlNode nodeAttr;

            // The break at the end means only the first child of the root is scanned, normally the
            // PaneViews section. Views placed under any later child are never loaded.
            foreach (XmlNode node in xmlRootNode.ChildNodes)
            {
                // The first View and then each following View sibling are read; comments and
                // other elements between them are passed over.
                nodeAttr = node.SelectSingleNode(VIEW);
                while (nodeAttr != null)
                {
                    _UserAssistAttrCollection.Add(GetConfigAttribute(nodeAttr));
                    //Go to next node.
                    nodeAttr = nodeAttr.SelectSingleNode(NEXTVIEW);
                }
                break;
            }
        }

        /// <summary>
        /// Load control attributes into the collection.
        /// </summary>
        private void LoadControlAttributeCollection()
        {
            XmlNode xmlStartingNode = _xmlDoc.SelectSingleNode(ROOT_NODE);
            XmlNode nodeControl;

            // As in LoadConfigValues, only views under the first child of the root are collected
            // because of the break below.
            foreach (XmlNode node in xmlStartingNode.ChildNodes)
            {
                nodeControl = node.SelectSingleNode(VIEW);
                while (nodeControl != null)
                {
                    _UserAssistAttrCollection.Add(GetControlAttribute(nodeControl));
                    nodeControl = nodeControl.SelectSingleNode(NEXTVIEW);
                }
                break;
            }
        }

        /// <summary>
        /// Saves control attributes back to Xml.
        /// </summary>
        /// <param name="sId">Id whose assembly should be changed</param>
        /// <param name="sAssembly">modified assembly name.</param>
        /// <param name="sConfigFileName">config filename</param>
        /// <returns>boolean based on sucess.</returns>
        public bool SaveControlAttributeToXml(string sId, string sAssembly, string sConfigFileName)
        {
            XmlNode xmlRoolNode = _xmlDoc.SelectSingleNode(ROOT_NODE);
            XmlNode viewElement;
            XmlAttributeCollection nodeAttrCollection;
            XmlNode xmlAssemblyNode, xmlClassNode;

            // Unlike the load methods, this loop has no break, so every View under every child of
            // the root is updated.
            foreach (XmlNode node in xmlRoolNode.ChildNodes)
            {
                viewElement = node.SelectSingleNode(VIEW);
                while (viewElement != null)
                {
                    nodeAttrCollection = viewElement.Attributes;
                    if (nodeAttrCollection != null)
                    {
                        // The empty namespace URI matches attributes written without a prefix.
                        xmlAssemblyNode = nodeAttrCollection.GetNamedItem(ASSEMBLYNAME, "");
                        xmlClassNode = nodeAttrCollection.GetNamedItem(CLASSNAME, "");
                        // ClassName must be present on every View reached here. A matching view
                        // with no AssemblyName attribute is left unchanged.
                        if (xmlClassNode.Value.Equals(sId) && xmlAssemblyNode != null)
                        {
                            // Setting Value changes the attribute in place. SetNamedItem then puts
                            // the same attribute back under its own name, so nothing is added.
                            xmlAssemblyNode.Value = sAssembly;
                            nodeAttrCollection.SetNamedItem(xmlAssemblyNode);
                        }
                    }
                    viewElement = viewElement.SelectSingleNode(NEXTVIEW);
                }
            }
            // The whole document is written, including changes made by earlier saves. The method
            // returns true whenever no exception occurs, even if no view matched sId.
            _xmlDoc.Save(sConfigFileName);
            return true;
        }
        #endregion Load_ConfigValues

        #region SaveConfigFileAttributes
        /// <summary>
        /// Function to save the pane view control property settings in config file after UA form closing
        /// </summary>
        /// <param name="Height">User Assitance pane view height as integer.</param>
        /// <param name="Width">User Assistance pane view width as integer.</param>
        /// <param name="xVal">User Assistance pane view location in horizontal X, as integer.</param>
        /// <param name="yVal">User Assistance pane view location in vertical Y, as integer.</param>
        /// <param name="sConfigFName">configfile to use as string.</param>
        /// <param name="sAppName">application name for quick search as string.</param>
        /// <returns>bolean</returns>
        public bool SaveConfigFileAttribute(int Height, int Width, int xVal, int yVal, string sConfigFName, string sAppName)
        {
            XmlNode xmlRootNode = _xmlDoc.SelectSingleNode(ROOT_NODE);
            XmlNode viewElement;
            XmlAttributeCollection viewNodeAttrColl;

            XmlNode formHeigtNode, formWidthNode, locationXNode, locationYNode;
            XmlNode quickSearchNode;
            XmlAttributeCollection quickSearchAttrColl;
            XmlNode AppNameNode;

            // Every View gets the same size and position. For example, Height 400, Width 300, x 10
            // and y 20 are written as "400", "300", "10" and "20" on each view.
            foreach (XmlNode node in xmlRootNode.ChildNodes)
            {
                viewElement = node.SelectSingleNode(VIEW);
                while (viewElement != null)
                {
                    viewNodeAttrColl = viewElement.Attributes;
                    if (viewNodeAttrColl != null)
                    {
                        // Height, Width, XVal and YVal must exist on every View reached. Only
                        // their values are replaced.
                        formHeigtNode = viewNodeAttrColl.GetNamedItem(FORMHEIGHT, "");
                        formWidthNode = viewNodeAttrColl.GetNamedItem(FORMWIDTH, "");
                        locationXNode = viewNodeAttrColl.GetNamedItem(LOCATIONX, "");
                        locationYNode = viewNodeAttrColl.GetNamedItem(LOCATIONY, "");
                        formHeigtNode.Value = Height.ToString();
                        viewNodeAttrColl.SetNamedItem(formHeigtNode);
                        formWidthNode.Value = Width.ToString();
                        viewNodeAttrColl.SetNamedItem(formWidthNode);
                        locationXNode.Value = xVal.ToString();
                        viewNodeAttrColl.SetNamedItem(locationXNode);
                        locationYNode.Value = yVal.ToString();
                        viewNodeAttrColl.SetNamedItem(locationYNode);
                    }
                    viewElement = viewElement.SelectSingleNode(NEXTVIEW);
                }

                // This walk starts at the first QuickSearch under each child and runs through all
                // of its following siblings, giving each one that has AppName the new application
                // name.
                for ( quickSearchNode = node.SelectSingleNode(QUICKSEARCH); quickSearchNode != null; quickSearchNode = quickSearchNode.NextSibling)
                {
                    quickSearchAttrColl = quickSearchNode.Attributes;
                    if (quickSearchAttrColl != null)
                    {
                        AppNameNode = quickSearchAttrColl.GetNamedItem(APPNAME, "");
                        if (AppNameNode != null)
                        {
                            AppNameNode.Value = sAppName;
                        }
                    }
                }
            }
            // Saving goes to sConfigFName, which may be a different file from the one loaded in
            // the constructor.
            _xmlDoc.Save(sConfigFName);
            return true;
        }
        #endregion  SaveConfigFileAttributes

        #region GetControlAttribute
        /// <summary>
        /// Modules Control attribute.
        /// </summary>
        /// <param name="nodeAttr"></param>
        /// <returns></returns>
        private static AssistancePaneAttributes GetConfigAttribute(XmlNode nodeAttr)
        {
            // These attributes give the pane's view name, position and size; the assembly and
            // class attributes are read by GetControlAttribute.
            AssistancePaneAttributes objAttributes = new AssistancePaneAttributes();

            objAttributes.ViewName = XmlHelper.GetRequiredAttribute(nodeAttr, VIEWNAME);
            objAttributes.LocationX = XmlHelper.GetRequiredAttribute(nodeAttr, LOCATIONX);
            objAttributes.LocationY = XmlHelper.GetRequiredAttribute(nodeAttr, LOCATIONY);
            objAttributes.FormHeight = XmlHelper.GetRequiredAttribute(nodeAttr, FORMHEIGHT);
            objAttributes.FormWidth = XmlHelper.GetRequiredAttribute(nodeAttr, FORMWIDTH);

            return objAttributes;
        }
        #endregion  Get Control Attribute

        #region GetControlAttribute
        /// <summary>
        /// Modules Control attribute.
        /// </summary>
        /// <param name="nodeAttr">control attributes</param>
        /// <returns>AssistancePaneAttributes</returns>
        private static AssistancePaneAttributes GetControlAttribute(XmlNode nodeAttr)
        {
            // These attributes say which component a view comes from; position and size are read
            // by GetConfigAttribute.
            AssistancePaneAttributes objAttributes = new AssistancePaneAttributes();

            objAttributes.AssemblyName = XmlHelper.GetRequiredAttribute(nodeAttr, ASSEMBLYNAME);
            objAttributes.AssemblyPath = XmlHelper.GetRequiredAttribute(nodeAttr, ASSEMBLYPATH);
            objAttributes.ClassName = XmlHelper.GetRequiredAttribute(nodeAttr, CLASSNAME);
            return objAttributes;
        }
        #endregion  Get Control Attribute

        #region ControlPropertyCollection
        /// <summary>
        /// Get all the pane view control property values
        /// </summary>
        /// <returns></returns>
        public AssistancePaneAtrributesCollection GetPropertyCollection(bool bConfig)
        {
            // Each call fills a new collection, so the flag picks the attribute set every time.
            _UserAssistAttrCollection = new AssistancePaneAtrributesCollection();
            // true loads view name, position and size; false loads assembly name, path and
            // class name.
            if (bConfig)
            {
                LoadConfigValues();
            }
            else
            {
                LoadControlAttributeCollection();
            }
            return _UserAssistAttrCollection;
        }
        #endregion Control Property Collection

        #region PrivateProperty
        /// <summary>
        /// User Assistance doc instance.
        /// </summary>
        private XmlDocument UAConfigFile
        {
            get
            {
                // The document is created lazily so the constructor can load into it through this
                // property.
                if (_xmlDoc == null)
                {
                    _xmlDoc = new XmlDocument();
                }
                return _xmlDoc;
            }
        }
        #endregion PrivateProperty
    }
}
