using System;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Collections;
using System.Drawing;
using Sage.UI.AppShell;                 // Basic AppShell framework
using Sage.Activation;                  // Dynamic instantiation services
using Sage.Diagnostics;                 // Write to event log services
using DesktopRegistrar = Sage.Configuration.DesktopRegistrar;
using Sage.Registrar;

namespace Sage.Desktop
{
	/// <summary>
	/// Summary description for DesktopTasks.
	/// </summary>
	public class DesktopTaskProvider : ITaskProvider
	{
        private const string _suiteProviderCategory = "F2647C1D-D95B-4725-A4D5-B21D2D14D554";
        private const string _productProviderCategory = "8CF4310B-E044-45d0-ADA3-98DDA1B0FB04";
        private const string _thirdPartyProviderCategory = "A9A2758E-BD2E-404d-9889-2CFFFB725DBE";
        private const string _webLinkProviderCategory = "0308E15E-CB67-4e29-88C4-A99FC0A5253C";

        private IAppShell _appshell = null;
        private TaskElements _loadedTaskElements = new TaskElements();
        private SortedList _topSortingTasks = new SortedList();
        private SortedList _middleSortingTasks = new SortedList();
        private SortedList _bottomSortingTasks = new SortedList();
        private SortedList _loadedWebLinkProviders = new SortedList();

        public DesktopTaskProvider()
		{
		}

        #region Helper Methods
        public void Iniitialize(IAppShell appshell)
        {
            this._appshell = appshell;
            
            // Load out desktop provider
            this.LoadTasks();
        }


        public ITaskElements Tasks
        {
            // Property to expose internal TaskElement collection
            get { return this._loadedTaskElements; }
        }

        private string DesktopTaskProviderFile
        {
            get { return String.Format(@"{0}\{1}\Tasks\{2}\SageDesktopProvider.acx", Sage.Configuration.LibraryManager.SharedConfigLocation, Sage.Configuration.ConfigLocator.BaseConfigPath, Sage.Configuration.ConfigLocator.LangId.ToString()); }
        }

        private string DesktopWebLinksProviderFile
        {
            get { return String.Format(@"{0}\{1}\Tasks\{2}\SageWebLinksProvider.acx", Sage.Configuration.LibraryManager.SharedConfigLocation, Sage.Configuration.ConfigLocator.BaseConfigPath, Sage.Configuration.ConfigLocator.LangId.ToString()); }
        }


        #endregion

        #region Desktop Task Loading
        private void LoadTasks()
        {
            // First Load desktop tasks
            this.LoadDesktopTasks();

            // Load any Suite-specific tasks
            this.LoadTasksInCategory(_suiteProviderCategory);

            // Load any Product-specific tasks
            this.LoadTasksInCategory(_productProviderCategory);

            // Load any Other Product tasks
            this.LoadTasksInCategory(_thirdPartyProviderCategory);
        }

        private void LoadDesktopTasks()
        {
            // First load the static provider
            this.LoadTaskElementsFromFile(DesktopTaskProviderFile);

            // Then check to see if there are any sorted tasks
            this.MergeSortedTasks(this._loadedTaskElements);
        }

        private void LoadWebLinks()
        {
            // First load the static weblinks
            this.LoadTaskElementsFromFile(DesktopWebLinksProviderFile);

            // Create a container for the weblinks
            TaskElements loadedWebLinks = new TaskElements();

            // Merge the static weblinks
            this.MergeSortedTasks(loadedWebLinks);

            // Load the WebLink providers
            Sage.Registrar.ITaskInfoSetReadable[] registeredWebLinkProviders = DesktopRegistrar.TaskRegistrar.GetRegisteredTaskInfoByCategory(_webLinkProviderCategory);
            foreach (Sage.Registrar.ITaskInfoSet provider in registeredWebLinkProviders)
            {
                this.LoadTasksFromProvider(provider);
                this.AddWebLinkTaskProviderFolder(provider.Key);
            }

            // Add them to any static weblinks
            foreach (ITaskElement webLinkProvider in this._loadedWebLinkProviders.Values)
            {
                loadedWebLinks.Add(webLinkProvider);
            }

            // Create a folder for the weblinks and add it
            TaskProviderFolder webLinksFolder = new TaskProviderFolder(Strings.SageOnTheWeb, loadedWebLinks);
            webLinksFolder.Initialize(this._appshell);
            this._loadedTaskElements.Add(webLinksFolder);
        }

        private void MergeSortedTasks(TaskElements mergedList)
        {
            //
            // Top Sort
            foreach (ITaskElement taskElement in this._topSortingTasks.Values)
            {
                mergedList.Add(taskElement);
            }
            this._topSortingTasks.Clear();

            //
            // Middle Sort
            foreach (ITaskElement taskElement in this._middleSortingTasks.Values)
            {
                mergedList.Add(taskElement);
            }
            this._middleSortingTasks.Clear();

            //
            // Bottom Sort
            foreach (ITaskElement taskElement in this._bottomSortingTasks.Values)
            {
                mergedList.Add(taskElement);
            }
            this._bottomSortingTasks.Clear();
        }

        private void LoadTasksInCategory(string category)
        {
            // Get the tasks registered in the category
            Sage.Registrar.ITaskInfoSetReadable[] registeredProviders = DesktopRegistrar.TaskRegistrar.GetRegisteredTaskInfoByCategory(category);
            foreach (Sage.Registrar.ITaskInfoSet provider in registeredProviders)
            {
                this.LoadTasksFromProvider(provider);
                this.AddProviderTaskElement(provider.Key);
            }
        }

        private void LoadTasksFromProvider(Sage.Registrar.ITaskInfoSet provider)
        {
            string providerPath = DesktopRegistrar.PathRegistrar.ResolveUrl(provider.Path);

            if (File.Exists(providerPath))
            {
                // The Provider is a single file
                try
                {
                    this.LoadTaskElementsFromFile(providerPath);
                }
                catch (Exception e)
                {
                    string msg = String.Format(Strings.ErrorOccuredLoadingTasksFromFormat, provider.Path, e.Message);
                    EventLogger.WriteMessage("DesktopTaskProvider", msg, MessageType.Error);
                }
            }
            else if (Directory.Exists(providerPath))
            {
                // The Provider is a Folder

                // Save any existing message
                IStatusBar statBar = _appshell.StatusBar;
                string priorMessage = statBar.Text;
                bool showProgress = false;

                // Display Provider's folder name in status bar message

                string[] fileNames = this.ProviderFiles(providerPath);
                if (fileNames.Length > 2)
                {
                    showProgress = true;
                    string displayMsg = String.Format(Strings.LoadingFormat, this._appshell.ApplicationInfo.GetPropertyValue("CatalogName"));
                    statBar.ShowProgress(displayMsg, 0, fileNames.Length, 0, 1);
                    System.Windows.Forms.Application.DoEvents();
                }

                // Load any .acx FILES from the specified PROVIDER FOLDER
                foreach (string file in fileNames)
                {
                    try
                    {
                        this.LoadTaskElementsFromFile(file);
                    }
                    catch (Exception e)
                    {
                        string msg = String.Format(Strings.ErrorOccuredLoadingFileFromProviderFolderFormat, file, provider.Path, e.Message);
                        EventLogger.WriteMessage("DesktopTaskProvider", msg, MessageType.Error);
                    }
                    if (showProgress)
                    {
                        statBar.IncrementProgress();
                        System.Windows.Forms.Application.DoEvents();
                    }
                }

                // ReSet status bar message
                if (showProgress)
                {
                    statBar.Text = priorMessage;
                    System.Windows.Forms.Application.DoEvents();
                }
            }
        }

        private string[] ProviderFiles(string path)
        {
            string[] files = null;
            string[] desktopFiles = Directory.GetFiles(path, "*.acx");
            string[] xmlFiles = Directory.GetFiles(path, "*.xml");
            files = new string[desktopFiles.Length + xmlFiles.Length];
            for (int i = 0; i < desktopFiles.Length; i++)
            {
                files[i] = desktopFiles[i];
            }
            for (int i = 0; i < xmlFiles.Length; i++)
            {
                files[i + (desktopFiles.Length > 0 ? desktopFiles.Length : 0)] = xmlFiles[i];
            }
            return files;
        }

        private void AddProviderTaskElement(string folderName)
        {
            TaskProviderFolder providerFolder = this.BuildProviderFolder(folderName);
            if (providerFolder != null)
            {
                this._loadedTaskElements.Add(providerFolder);
            }
        }

        private void AddWebLinkTaskProviderFolder(string folderName)
        {
            TaskProviderFolder providerFolder = this.BuildProviderFolder(folderName);
            if (providerFolder != null)
            {
                this._loadedWebLinkProviders.Add(providerFolder.Name, providerFolder);
            }
        }

        private TaskProviderFolder BuildProviderFolder(string folderName)
        {
            TaskProviderFolder providerFolder = null;
            TaskElements loadedProviderTasks = new TaskElements();

            this.MergeSortedTasks(loadedProviderTasks);
            if (loadedProviderTasks.Count > 0)
            {
                providerFolder = new TaskProviderFolder(folderName, loadedProviderTasks);
                providerFolder.Initialize(this._appshell);
            }

            return providerFolder;
        }

        private void LoadTaskElementsFromFile(string taskFile)
        {
            XmlDocument providerDoc = new XmlDocument();
            providerDoc.Load(DesktopTaskProvider.GetTaskStream(taskFile));

            XmlNode taskTarget = providerDoc.SelectSingleNode("//TaskSource/Common");

            // Old-style provider files don't contain a <Common> element under the <TaskSource>
            // Instead, the tasks are specified as direct children of the <TaskSource> node
            if (taskTarget == null)
            {
                this.LoadGenericTasks(providerDoc);
                return;
            }

            ITaskFactory taskFactory = new TaskReferenceFactory();
            taskFactory.Initialize(this._appshell);
            XmlNodeList taskNodes = taskTarget.SelectNodes("child::TaskElement");

            // reads all the task elements in the file
            foreach (System.Xml.XmlNode currentNode in taskNodes)
            {
                // Check for the NoAutoLoad attribute.  If present, do not create a task for this node.
                if (currentNode.Attributes.GetNamedItem("NoAutoLoad") != null)
                {
                    continue;
                }

                // Get the sort priority
                string sortLevel = "";
                if (currentNode.Attributes.GetNamedItem("SortLevel") != null)
                {
                    sortLevel = currentNode.Attributes.GetNamedItem("SortLevel").Value;
                }

                bool verifyAssems = false;
                if (currentNode.Attributes.GetNamedItem("VerifyAssemblyExistence") != null)
                {
                    verifyAssems = (currentNode.Attributes.GetNamedItem("VerifyAssemblyExistence").Value.Equals("true"));
                }

                if (verifyAssems)
                {
                    // remove nodes that come from modules not installed.
                    FilterMissingAssemblyNodes(currentNode);
                    if (currentNode.ParentNode == null)
                    {
                        continue;
                    }
                }

                // use the Type Factory to create the ITaskElement 
                ITaskElement taskElement = (ITaskElement)TypeFactory.CreateObject(currentNode);

                // if this is an ITask
                if (taskElement is ITask)
                {
                    // wrap task in TaskReference
                    taskElement = taskFactory.CreateTask(currentNode.OuterXml);
                }
                else // not an ITask (just an ITaskElement - ts32152)
                {
                    // try to find an <TaskInfo> element and initialize the element from XML in that element
                    XmlNode taskInfo = currentNode.SelectSingleNode("child::TaskInfo");
                    if (taskInfo != null)
                    {
                        taskElement.InitializeFromXml(this._appshell, taskInfo.OuterXml);
                    }
                }

                // Display only if is a task, or a task folder that has visible children (ts502510)
                ITaskFolder taskFolder = taskElement as ITaskFolder;
                if (taskFolder == null || taskFolder.Visible)
                {
                    // Add to specified sort level
                    string elementName = String.Empty;
                    if (taskElement is ITask)
                    {
                        elementName = ((ITask)taskElement).ShortName;
                    }
                    else if (taskElement is ITaskFolder)
                    {
                        elementName = ((ITaskFolder)taskElement).Name;
                    }

                    switch (sortLevel.ToLower())
                    {
                        case "top":
                            this._topSortingTasks.Add(elementName, taskElement);
                            break;
                        case "bottom":
                            this._bottomSortingTasks.Add(elementName, taskElement);
                            break;
                        default:
                            this._middleSortingTasks.Add(elementName, taskElement);
                            break;
                    }
                }
            }
        }

        private void LoadGenericTasks(XmlDocument document)
        {
            // These are the old-style "generic" task declarations,
            // supported to preserve backwards-compatibility
            XmlNode shortcutTarget = document.SelectSingleNode("//TaskSource/All");
            //
            // Sometimes Sage Responsive Links doesn't work (missing Sage 300 ERP registration) 
            // ex.: when the current workstation is installed on another machine remotely (domain licencing)
            // in order to ignore this error we will check if the XmlNode shortcutTarget isn't null. 
            if (shortcutTarget != null)
            {
                foreach (XmlNode currentNode in shortcutTarget.ChildNodes)
                {
                    if (currentNode.Name == "Shortcut")
                    {
                        if ((currentNode.Attributes.GetNamedItem("Name") != null) && (currentNode.Attributes.GetNamedItem("File") != null))
                        {
                            // create the task for the ExternalTask
                            ExternalTask externalTask = new ExternalTask();

                            // if there's an ID
                            if (currentNode.Attributes.GetNamedItem("ID") != null)
                            {
                                externalTask.ID = currentNode.Attributes.GetNamedItem("ID").Value;
                            }

                            // set the process
                            externalTask.Process = currentNode.Attributes.GetNamedItem("File").Value;
                            // and initialize (use default id)
                            externalTask.Initialize(this._appshell);
                            // and set a few other properties
                            externalTask.LongName = currentNode.Attributes.GetNamedItem("Name").Value;
                            externalTask.ShortName = currentNode.Attributes.GetNamedItem("Name").Value;

                            // if there are arguments, set them then
                            if (currentNode.Attributes.GetNamedItem("Argument") != null)
                            {
                                externalTask.Arguments = currentNode.Attributes.GetNamedItem("Argument").Value;
                            }

                            // if the working directory is specified, set it
                            if (currentNode.Attributes.GetNamedItem("StartIn") != null)
                            {
                                externalTask.WorkingDirectory = currentNode.Attributes.GetNamedItem("StartIn").Value;
                            }

                            // if there's an ICON...
                            SetIconIfExists(currentNode, externalTask);

                            // wrap up the task and add it to the outgoing collection
                            TaskReference taskReference = new TaskReference(externalTask);
                            this._middleSortingTasks.Add(externalTask.ShortName, taskReference);
                        }
                    }
                    else if (currentNode.Name == "WebLink")
                    {
                        if ((currentNode.Attributes.GetNamedItem("ID") != null) && (currentNode.Attributes.GetNamedItem("Name") != null) && (currentNode.Attributes.GetNamedItem("Url") != null))
                        {
                            // create the task for the WebLinkTask
                            WebLinkTask webLinkTask = new WebLinkTask();
                            webLinkTask.ID = currentNode.Attributes.GetNamedItem("ID").Value;
                            webLinkTask.Initialize(this._appshell, currentNode.Attributes.GetNamedItem("Url").Value);

                            // and set a few other properties
                            webLinkTask.LongName = currentNode.Attributes.GetNamedItem("Name").Value;
                            webLinkTask.ShortName = currentNode.Attributes.GetNamedItem("Name").Value;

                            // if there's an ICON...
                            SetIconIfExists(currentNode, webLinkTask);

                            // wrap up the task and add it to the outgoing collection
                            TaskReference taskReference = new TaskReference(webLinkTask);
                            this._middleSortingTasks.Add(webLinkTask.ShortName, taskReference);
                        }
                    }
                }
            }
        }

        private void SetIconIfExists(XmlNode node, BaseTask task)
        {
            // if there's an ICON...
            if (node.Attributes.GetNamedItem("Icon") != null)
            {
                string iconFile = Sage.Configuration.PathRegistrar.ResolveUrl(node.Attributes.GetNamedItem("Icon").Value);

                if (System.IO.File.Exists(iconFile))
                {
                    // only handle .ICO files
                    if (String.Compare(System.IO.Path.GetExtension(iconFile), ".ico", true) == 0)
                    {
                        // load it up
                        System.Drawing.Icon taskIcon = new Icon(iconFile);

                        // Add it to the parent's (the TaskReference) ImageList
                        int imageIndex = _appshell.ImageManager.AddIconToImageList(task.ID, taskIcon.Handle);

                        // and cleanup
                        taskIcon.Dispose();

                        // Set the image index
                        FieldInfo[] fields = task.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic);    //ts: 5796 Fields are private

                        foreach (FieldInfo field in fields)
                        {
                            // I can't reference these directly due to protection levels, use reflection
                            if (field.Name == "_iconIndex")
                            {
                                field.SetValue(task, imageIndex);
                            }
                            // Set the icon file name (for context menus)
                            else if (field.Name == "_iconFile")
                            {
                                field.SetValue(task, iconFile);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Filters the nodes.
        /// </summary>
        /// <param name="node">The node.</param>
        private static void FilterMissingAssemblyNodes(XmlNode node)
        {
            XmlNodeList nodes =
                node.SelectNodes("child::TaskInfo/@VerifyAssemblyExistence");

            foreach (XmlNode xmlNode in nodes)
            {
                XmlAttribute attribute = xmlNode as XmlAttribute;

                if (attribute == null || attribute.Value == null || !attribute.Value.Equals("true")) continue;

                XmlElement element = attribute.OwnerElement;

                if (element == null) return;

                string sAssembly = string.Empty;
                if (element.Attributes.GetNamedItem("Assembly") != null)
                {
                    sAssembly = element.Attributes.GetNamedItem("Assembly").Value;
                }

                string sCodeBase = string.Empty;
                if (element.Attributes.GetNamedItem("Codebase") != null)
                {
                    sCodeBase = element.Attributes.GetNamedItem("Codebase").Value;
                }

                if (sAssembly.Length != 0 && !AssemblyFileExists(sAssembly, sCodeBase))
                {
                    XmlNode TaskElementNode = element.ParentNode;
                    if (TaskElementNode != null)
                    {
                        XmlNode TasksNode = TaskElementNode.ParentNode;
                        if (TasksNode != null)
                        {
                            TasksNode.RemoveChild(TaskElementNode);
                        }
                    }
                }
            }
        }

        private static bool AssemblyFileExists(string sAssembly, string sCodeBase)
        {
            if (sCodeBase.Length != 0)
            {
                string sCodebaseFolder = ExpandCodebaseKey(sCodeBase);
                if (sCodebaseFolder.Length != 0)
                {
                    FileInfo fileInfo = new FileInfo(Path.Combine(sCodebaseFolder, sAssembly + ".dll"));
                    if (fileInfo.Exists)
                    {
                        return true;
                    }
                    FileInfo exeInfo = new FileInfo(Path.Combine(sCodebaseFolder, sAssembly + ".exe"));
                    if (exeInfo.Exists)
                    {
                        return true;
                    }
                }
            }
            else
            {
                // It's a file. See if it's a real file on disk
                if (sAssembly.EndsWith("DLL", StringComparison.OrdinalIgnoreCase) || sAssembly.EndsWith("EXE", StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        FileInfo fileInfo = new FileInfo(Sage.Configuration.Paths.AssemblyFullPath(sAssembly));
                        return fileInfo.Exists;
                    }
                    catch (FileNotFoundException)
                    {
                        // Ignore if not found
                    }
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        public static string ExpandCodebaseKey(string codebaseKey)
        {
            string resolvedPath = String.Empty;
            if (codebaseKey.Length > 0)
            {
                resolvedPath = codebaseKey;

                if ((codebaseKey.Length > 2) && (codebaseKey[0] == '[') && (codebaseKey[codebaseKey.Length - 1] == ']'))
                {
                    codebaseKey = codebaseKey.Substring(1, codebaseKey.Length - 2);
                    resolvedPath = Sage.Configuration.PathRegistrar.ResolveUrl(codebaseKey);
                }

                if (!Directory.Exists(resolvedPath))
                {
                    return String.Empty;
                }
            }

            return resolvedPath;
        }

        #endregion

        #region Task File Decryption Methods

        // Obtains a stream of a file and decrypts it if necessary
        public static Stream GetTaskStream(string taskFile)
        {
            // reads the file into the buffer
            byte[] buffer = ReadBytes(taskFile);

            if (Path.GetExtension(taskFile).ToLower() == ".acx")
            {
                // decrypt the file
                buffer = Crypto(buffer, EncryptionAction.Decrypt);
            }

            // Initialize the provider xmldoc
            MemoryStream stream = new MemoryStream(buffer, 0, buffer.Length);
            return stream;
        }

        // Reads in task xml files into a byte array
        private static byte[] ReadBytes(string path)
        {
            byte[] bytes = null;
            FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            BinaryReader r = new BinaryReader(fs);
            bytes = r.ReadBytes((int)fs.Length);
            r.Close();
            fs.Close();
            return bytes;
        }
        #endregion

        #region Common AppCenter Methods
        enum EncryptionAction
        {
            Encrypt,
            Decrypt
        };


        private static byte[] Crypto(byte[] data, EncryptionAction action)
        {
            byte[] outBuf = null;

            byte[] key = new byte[8] { 1, 2, 3, 4, 5, 6, 7, 8 };
            byte[] iv = new byte[8] { 8, 7, 6, 5, 4, 3, 2, 1 };

            System.Security.Cryptography.DESCryptoServiceProvider provider = new System.Security.Cryptography.DESCryptoServiceProvider();
            if (action == EncryptionAction.Encrypt)
            {
                outBuf = provider.CreateEncryptor(key, iv).TransformFinalBlock(data, 0, data.Length);
            }
            else
            {
                outBuf = provider.CreateDecryptor(key, iv).TransformFinalBlock(data, 0, data.Length);
            }

            return outBuf;
        }
        #endregion
    }
}
