using SelsaRen.Common.Misc;
using System;
using System.IO;
using System.Text;
using System.Xml.Schema;

namespace SelsaRen.Enforce.Engine.Model
{
    /// <summary>
    /// Base for an XML-backed document that is held in m_doc, written to disk by Save and read back
    /// by LoadFromFile or LoadFromXml. Derived classes copy their own data into m_doc in
    /// FillProjectDocument and out of it in ReadProjectDocument.
    /// </summary>
    public abstract class Project
    {
        public delegate void FileActionEvent(string filename);

        /// <summary>
        /// Snapshot taken by Backup and applied by Unbackup. Only one snapshot is kept, so a second
        /// Backup replaces the first.
        /// </summary>
        private struct StoredState
        {
            public string FileName;

            public bool IsDirty;

            public bool IsExists;

            public bool IsNew;

            public string xmlContent;
        }

        public const string CANT_DECRYPT_PASSWORD = "Cannot decrypt password for {0}.{1} database";

        protected const string XS_LOGON = "Logon";

        protected const string XS_LOGON2 = "Logon2";

        protected const string XS_OPTIONS_PROFILE = "Options";

        /// <summary>Stores the current project file document.</summary>
        protected System.Xml.XmlDocument m_doc = new System.Xml.XmlDocument();

        /// <summary>
        /// Caches RootElementName the first time it is read. The value stays fixed even if
        /// ProductName returns something different later.
        /// </summary>
        private string m_xsCachedProject = string.Empty;

        /// <summary>
        /// Stores the current temp storage for the current project state.
        /// </summary>
        private StoredState m_storedState;

        /// <summary>
        /// Project type name as string for the exceptions and GUI visualization
        /// </summary>
        public string FileTypeName;

        /// <summary>A default constructor.</summary>
        public Project()
        {
            IsNew = true;
            FileTypeName = "Project";
        }

        /// <summary>Constructs the object with the file type.</summary>
        /// <param name="fileTypeName">File type name.</param>
        public Project(string fileTypeName)
            : this()
        {
            FileTypeName = fileTypeName;
        }

        /// <summary>Gets or sets the application.</summary>
        /// <value>The application.</value>
        protected string AppName
        {
            get
            {
                // This returns the attribute's Value, and it throws if the Application attribute
                // is absent.
                return xe.Attributes["Application"].Value;
            }
            set
            {
                xe.SetAttribute("Application", value);
            }
        }

        /// <summary>Gets or sets the comments.</summary>
        /// <value>The comments.</value>
        public string Comments
        {
            get
            {
                // When the attribute is missing, a detached empty attribute supplies the value, so
                // the getter returns an empty string without changing the document.
                return (xe.Attributes["Comments"] ?? m_doc.CreateAttribute("Comments")).Value;
            }
            set
            {
                xe.SetAttribute("Comments", value);
            }
        }

        /// <summary>Get the default file name of the project.</summary>
        /// <value>The default file name.</value>
        protected string DefaultFileName => $"New {FileTypeName}.{CurrentExt}";

        /// <summary>Gets or sets the name of the file.</summary>
        /// <value>The name of the file.</value>
        public string FileName
        {
            get;
            set;
        }

        /// <summary>Gets the short name of the file.</summary>
        /// <value>The short name of the file.</value>
        protected string FileNameOnly => Path.GetFileName(FileName);

        /// <summary>
        /// Gets or sets a flag indicating if data in project has been changed.
        /// </summary>
        /// <value>true if the data has been changed.</value>
        public bool IsDirty
        {
            get;
            set;
        }

        /// <summary>Gets or sets if project exists.</summary>
        /// <value>true if project exists</value>
        public bool IsExists
        {
            get;
            set;
        }

        /// <summary>Gets or sets a flag indicating a new file has been created.</summary>
        /// <value>true if a new file has been created.</value>
        public bool IsNew
        {
            get;
            set;
        }

        /// <summary>Gets or sets the project name.</summary>
        /// <value>The project name.</value>
        public string Name
        {
            get
            {
                return (xe.Attributes["Name"] ?? m_doc.CreateAttribute("Name")).Value;
            }
            set
            {
                xe.SetAttribute("Name", value);
            }
        }

        /// <summary>This should be overridden in derived classes</summary>
        /// <returns>The product name used in this application</returns>
        protected virtual string ProductName => ProductInfo.Instance.ProductName;

        /// <summary>Gets or sets the project folder.</summary>
        /// <value>The project folder.</value>
        public virtual string ProjectFolder
        {
            get
            {
                // The base class ignores the setter and always reports the process working
                // directory.
                return Environment.CurrentDirectory;
            }
            set
            {
            }
        }

        /// <summary>Gets the name of the project file.</summary>
        /// <value>The project name.</value>
        public string ProjectName
        {
            get
            {
                if (!IsNew)
                {
                    // A saved or loaded project shows its file name only. A new one shows "*".
                    return Path.GetFileName(FileName);
                }
                return "*";
            }
        }

        /// <summary>
        /// Get the root element name accordingly to the product and application.
        /// </summary>
        /// <returns>The root element name.</returns>
        protected virtual string RootElementName
        {
            get
            {
                if (string.IsNullOrEmpty(m_xsCachedProject))
                {
                    // Spaces are stripped and the name is XML-encoded so it is a legal element
                    // name, e.g. "My Tool" becomes "MyToolProject".
                    m_xsCachedProject = System.Xml.XmlConvert.EncodeName((ProductName + "Project").Replace(" ", string.Empty));
                }
                return m_xsCachedProject;
            }
        }

        /// <summary>
        /// Project version (same as SelsaRen.Common.Misc.ProductInfo.Instance.Version.ToString())
        /// </summary>
        protected string Version
        {
            get
            {
                // This throws if the Version attribute is missing, so it is only safe after
                // GetProjectAsXml has set it or after a loaded document that contains it.
                return xe.Attributes["Version"].Value;
            }
            set
            {
                xe.SetAttribute("Version", value);
            }
        }

        /// <summary>
        /// The project root element as opened in internal storage document.
        /// </summary>
        /// <value>The xe.</value>
        protected System.Xml.XmlElement xe
        {
            get
            {
                System.Xml.XmlElement result;
                // The root element is looked up by name at document level first.
                if ((result = m_doc[RootElementName]) != null)
                {
                    return result;
                }
                // If the document already has some other root, the project element is nested under
                // it rather than added as a second root, which XML does not allow.
                if (m_doc.DocumentElement != null)
                {
                    m_doc.DocumentElement.AppendChild(m_doc.CreateElement(RootElementName));
                    return m_doc.DocumentElement[RootElementName];
                }
                // An empty document gets the project element as its root. Reading xe therefore
                // always produces the element, creating it if needed.
                m_doc.AppendChild(m_doc.CreateElement(RootElementName));
                return m_doc[RootElementName];
            }
        }

        /// <summary>Stores the current project state in the private storage.</summary>
        public void Backup()
        {
            m_storedState.IsExists = IsExists;
            m_storedState.IsNew = IsNew;
            m_storedState.IsDirty = IsDirty;
            m_storedState.FileName = FileName;
            StringWriter stringWriter = new StringWriter(new StringBuilder());
            // A project that does not exist is stored as empty content, and Unbackup then skips
            // reloading the XML.
            if (IsExists)
            {
                // The document is refreshed from the live data first so the snapshot matches the
                // current in-memory state.
                FillProjectDocument();
                m_doc.Save(stringWriter);
                m_storedState.xmlContent = stringWriter.ToString();
            }
            else
            {
                m_storedState.xmlContent = string.Empty;
            }
        }

        public event FileActionEvent FileOpen;

        public event FileActionEvent FileSave;

        /// <summary>Loads the project from file.</summary>
        /// <param name="fileName">Project file name.</param>
        public bool LoadFromFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                // New resets FileName and the flags before loading. If DoLoad fails, those reset
                // values are what remain.
                New();
                if (DoLoad(fileName))
                {
                    FileName = fileName;
                    if (FileOpen != null)
                    {
                        FileOpen(fileName);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>Loads the project from an XML string..</summary>
        /// <param name="projectXml">Project as XML.</param>
        public bool LoadFromXml(string projectXml)
        {
            // Every failure is rethrown as a plain Exception prefixed with this text, and the
            // original exception type is lost.
            string str = $"Can't load {FileTypeName.ToLower()}. ";
            string value;
            try
            {
                value = SetProjectAsXml(projectXml);
            }
            catch (Exception ex)
            {
                throw new Exception(str + ex.Message);
            }
            if (!string.IsNullOrEmpty(value))
            {
                throw new Exception(str + value);
            }
            // This assignment has no effect. A load from a string leaves FileName as it was, and a
            // load from a file sets it afterwards in LoadFromFile.
            FileName = FileName;
            IsNew = false;
            IsDirty = false;
            IsExists = true;
            return true;
        }

        /// <summary>Creates a new Project object.</summary>
        public virtual void New()
        {
            FileName = DefaultFileName;
            IsNew = true;
            IsExists = false;
        }

        /// <summary>Saves the project to the given file name.</summary>
        /// <param name="fileName">Project file name.</param>
        public void Save(string fileName)
        {
            FileInfo fileInfo = new FileInfo(fileName);
            // A missing target folder, including missing parent folders, is created before
            // writing.
            if (!fileInfo.Directory.Exists)
            {
                fileInfo.Directory.Create();
            }
            string fullName = fileInfo.FullName;
            // The flags and FileName change only after DoSave succeeds. If writing throws, the
            // project keeps its previous state and FileSave is not raised.
            DoSave(fullName);
            FileName = fullName;
            IsNew = false;
            IsDirty = false;
            IsExists = true;
            if (FileSave != null)
            {
                FileSave(fullName);
            }
        }

        /// <summary>Restore the project state from the private storage.</summary>
        public void Unbackup()
        {
            if (m_storedState.IsExists)
            {
                // The XML is reloaded first because LoadFromXml sets IsNew, IsDirty and IsExists
                // itself. The stored flags are then written over those values.
                LoadFromXml(m_storedState.xmlContent);
            }
            IsExists = m_storedState.IsExists;
            IsNew = m_storedState.IsNew;
            IsDirty = m_storedState.IsDirty;
            FileName = m_storedState.FileName;
        }

        /// <summary>Checks the project DTD.</summary>
        /// <param name="projectAsXml">Project as XML.</param>
        /// <returns>true if valid.</returns>
        protected bool CheckProjectDTD(string projectAsXml)
        {
            StringReader input = new StringReader(projectAsXml);
            System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(input);
            // Setting the resolver to null stops external DTDs and entities from being fetched
            // while the XML is read.
            reader.XmlResolver = null;
            System.Xml.XmlReaderSettings xmlReaderSettings = new System.Xml.XmlReaderSettings();
            xmlReaderSettings.ValidationType = System.Xml.ValidationType.DTD;
            xmlReaderSettings.ValidationEventHandler +=
                new ValidationEventHandler(ValidationHandler);
            System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(reader, xmlReaderSettings);
            try
            {
                // The document is read to the end only to find out whether it parses. Any
                // exception on the way counts as an invalid structure.
                while (xmlReader.Read())
                {
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// To be overriden by the derived classes: do the physical loading of data.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        protected virtual bool DoLoad(string fileName)
        {
            string projectAsXml = File.ReadAllText(fileName);
            return LoadFromXml(projectAsXml);
        }

        /// <summary>
        /// To be overriden by the derived classes: do the physical saving of data.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        protected virtual void DoSave(string fileName)
        {
            GetProjectAsXml();
            // The file is written as UTF-16 (Encoding.Unicode) with formatted XML. m_doc is
            // written rather than the string that GetProjectAsXml returns.
            File.WriteAllText(fileName, StrUtils.GetFormattedXml(m_doc), Encoding.Unicode);
        }

        /// <summary>
        /// Gets the project data as XML string based on the document data created by FillProjectDocument() function.
        /// </summary>
        protected virtual string GetProjectAsXml()
        {
            // The version and application attributes are stamped before FillProjectDocument, so
            // each save records the running product's version.
            Version = ProductInfo.Instance.Version.ToString();
            AppName = ProductName;
            FillProjectDocument();
            return xe.OuterXml;
        }

        /// <summary>
        /// Gets the naode of the project named 's' or creates if does not exists.
        /// </summary>
        /// <param name="s">Element name.</param>
        /// <returns>The user element of the project.</returns>
        protected System.Xml.XmlElement GetXmlElement(string s)
        {
            return GetXmlElement(xe, s);
        }

        /// <summary>
        /// Gets the node of the project named 's' or creates if does not exists, under the Root element.
        /// </summary>
        /// <param name="RootElement">Root element.</param>
        /// <param name="s">Element name.</param>
        /// <returns>The user element of the project.</returns>
        protected System.Xml.XmlElement GetXmlElement(System.Xml.XmlElement RootElement, string s)
        {
            System.Xml.XmlElement result;
            // The lookup matches only direct children by name, so the same name deeper in the tree
            // does not count.
            if ((result = RootElement[s]) == null)
            {
                RootElement.AppendChild(m_doc.CreateElement(s));
                return RootElement[s];
            }
            return result;
        }

        /// <summary>
        /// Reads the project data as XML string to the document, and then call the ReadProjectDocument function to read the data in the project members.
        /// </summary>
        /// <param name="value">Project as XML.</param>
        protected virtual string SetProjectAsXml(string value)
        {
            // The structure is checked before m_doc is replaced, so a string that fails the check
            // leaves the current document unchanged.
            if (!CheckProjectDTD(value))
            {
                return "Wrong project structure.";
            }
            // As with the DTD check, external resources are not resolved when the document itself
            // is loaded.
            m_doc.XmlResolver = null;
            m_doc.LoadXml(value);
            try
            {
                // true is passed as firstTime on every load through this path.
                if (!ReadProjectDocument(true))
                {
                    return "Error while reading configuration from the project.";
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                // Clearing m_doc after a read failure keeps the next xe access from finding
                // half-read content. It rebuilds an empty root element instead.
                m_doc.RemoveAll();
                return ex.Message;
            }
        }

        /// <summary>Validates the DTD for XML project.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">Arguments.</param>
        protected void ValidationHandler(object sender, ValidationEventArgs args)
        {
            if (args.Severity == XmlSeverityType.Error)
                throw new Exception("Invalid project format");
        }

        /// <summary>
        /// Do physically saving or recreating the project document for saving.
        /// </summary>
        public abstract void FillProjectDocument();

        /// <summary>
        /// Reads the project document from private member m_doc
        /// </summary>
        /// <param name="firstTime">Marks the reading of the doc is the first time</param>
        public abstract bool ReadProjectDocument(bool firstTime);

        /// <summary>
        /// Return the current default extension in use.
        /// </summary>
        /// <value>Extension.</value>
        public abstract string CurrentExt
        {
            get;
        }

        /// <summary>
        /// Gets the file filter to be used in file locating dialogs.
        /// </summary>
        /// <value>The project file filter.</value>
        public abstract string Filter
        {
            get;
        }
    }
}
