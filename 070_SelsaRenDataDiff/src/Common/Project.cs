using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using SelsaRen.Common.Misc;
using SelsaRen.DataDiff.Properties;

namespace SelsaRen.DataDiff.Common
{
    /// <summary>
    /// Basic class for multi-purpose SelsaRen family products' projects.
    /// </summary>
    public abstract class Project
    {

        public const string CANT_DECRYPT_PASSWORD = "Cannot decrypt password for {0}.{1} database";
        protected const string XS_LOGON = "Logon";
        protected const string XS_LOGON2 = "Logon2";
        protected const string XS_OPTIONS_PROFILE = "Options";
        /// <summary>
        /// Used in the default file name and in load error messages; LoadFromXml calls ToLower on
        /// it, so it must not be null.
        /// </summary>
        public string FileTypeName;
        private StoredState m_storedState;

        /// <summary>
        /// Returns the current document type of the project
        /// </summary>
        public abstract string CurrentExt { get; }


        /// <summary>
        /// Returns support document type of the project
        /// </summary>
        public abstract string Filter { get; }

        /// <summary>
        /// Performs a routine actions to get the project state in easy-to-use xml document representation
        /// </summary>
        public abstract void FillProjectDocument();

        /// <summary>
        /// Get content from easy-to-use xml document representation to the project
        /// </summary>
        /// <param name="firstTime">Indicates is project being read for first time</param>
        public abstract bool ReadProjectDocument(bool firstTime);
        /// <summary>
        /// Project description
        /// </summary>
        protected XmlDocument m_doc = new XmlDocument();
        private string m_xsCachedProject = string.Empty;

        /// <summary>
        /// Creates a new instance of project
        /// </summary>
        public Project()
        {
            IsNew = true;
            FileTypeName = "Project";
        }


        public Project(string fileTypeName)
            : this()
        {
            FileTypeName = fileTypeName;
        }


        /// <summary>
        /// Get the application name for the project.
        /// Do not use for modifying.
        /// </summary>
        protected string AppName
        {
            get
            {
                // Throws when the Application attribute is absent; GetProjectAsXml sets it before
                // saving.
                return xe.Attributes["Application"].Value;
            }
            set
            {
                xe.SetAttribute("Application", value);
            }
        }
        /// <summary>
        /// Comments associated with the project
        /// </summary>
        public string Comments
        {
            get
            {
                // A detached attribute is used as a fallback so that a missing Comments attribute
                // reads as an empty string and not null.
                return (xe.Attributes["Comments"] ?? m_doc.CreateAttribute("Comments")).Value;
            }
            set
            {
                xe.SetAttribute("Comments", value);
            }
        }
        /// <summary>
        /// Returns default name of the project file.
        /// </summary>
        protected string DefaultFileName
        {
            get
            {
                return "New " + FileTypeName + "." + CurrentExt;
            }
        }

        /// <summary>
        /// Gets a file name of the project
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets a file name only of the project
        /// </summary>
        protected string FileNameOnly
        {
            get
            {
                return Path.GetFileName(FileName);
            }
        }
        /// <summary>
        /// Indicates whether project settings were changed.
        /// </summary>
        public bool IsDirty { get; set; }

        /// <summary>
        /// Indicates whether project was loaded from file or saved into file
        /// </summary>
        public bool IsExists { get; set; }

        /// <summary>
        /// Indicates whether project was newly created
        /// </summary>
        public bool IsNew { get; set; }

        /// <summary>
        /// Project name specified by the user
        /// </summary>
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
        /// <summary>
        /// Returns the product name
        /// </summary>
        protected virtual string ProductName
        {
            get
            {
                return SelsaRen.Common.Misc.ProductInfo.Instance.ProductName;
            }
        }

        /// <summary>
        /// Default folder for project file
        /// </summary>
        public virtual string ProjectFolder
        {
            get
            {
                return Environment.CurrentDirectory;
            }
            set { }
        }

        /// <summary>
        /// Returns project file name
        /// </summary>
        public string ProjectName
        {
            get
            {
                // New projects show "*" instead of a file name.
                if (!IsNew)
                {
                    return Path.GetFileName(FileName);
                }
                else
                {
                    return "*";
                }
            }
        }

        /// <summary>
        /// Returns the root element name of XML document representation
        /// </summary>
        protected virtual string RootElementName
        {
            get
            {
                if (string.IsNullOrEmpty(m_xsCachedProject))
                {
                    // Spaces are removed and the name encoded so it is a valid XML element name;
                    // the result is cached for the instance.
                    m_xsCachedProject = XmlConvert.EncodeName((ProductName + "Project").Replace(" ", string.Empty));
                }
                return m_xsCachedProject;
            }
        }


        /// <summary>
        /// Returns the version number in dotted format
        /// </summary>
        protected string Version
        {
            get
            {
                // Throws when the Version attribute is absent; it is set only in GetProjectAsXml.
                return xe.Attributes["Version"].Value;
            }
            set
            {
                xe.SetAttribute("Version", value);
            }
        }

        /// <summary>
        /// Used for convenience by inheritors to load from/save to xml document
        /// </summary>
        protected XmlElement xe
        {
            // Returns the root element and creates it on first use; with a different document
            // element present, it is nested inside that element.
            get
            {
                XmlElement result = m_doc[RootElementName];
                if (result != null)
                {
                    return result;
                }
                if (m_doc.DocumentElement != null)
                {
                    m_doc.DocumentElement.AppendChild(m_doc.CreateElement(RootElementName));
                    return m_doc.DocumentElement[RootElementName];
                }
                m_doc.AppendChild(m_doc.CreateElement(RootElementName));
                return m_doc[RootElementName];
            }
        }

        /// <summary>
        /// Backup current project state
        /// </summary>
        public void Backup()
        {
            // Only one backup is held; a second Backup overwrites the first.
            m_storedState.IsExists = IsExists;
            m_storedState.IsNew = IsNew;
            m_storedState.IsDirty = IsDirty;
            m_storedState.FileName = FileName;

            StringWriter sWriter = new StringWriter(new System.Text.StringBuilder());

            // Only a project that exists is serialized; otherwise empty content is stored and
            // Unbackup restores just the flags.
            if (IsExists)
            {
                FillProjectDocument();
                m_doc.Save(sWriter);
                m_storedState.xmlContent = sWriter.ToString();
            }
            else
            {
                m_storedState.xmlContent = string.Empty;
            }
        }

        /// <summary>
        /// Handles the file open event
        /// </summary>
        public event FileActionEvent FileOpen;

        /// <summary>
        /// Handles the file save event
        /// </summary>
        public event FileActionEvent FileSave;

        /// <summary>
        /// Loads project from a file
        /// </summary>
        /// <param name="fileName">A project file name</param>
        public bool LoadFromFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                // Resets to defaults before loading, so nothing from the previous project is left
                // if the file leaves elements out.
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

        /// <summary>
        /// Loads project from an xml-formatted data
        /// </summary>
        /// <param name="projectXml">A project in xml-format to load</param>
        public bool LoadFromXml(string projectXml)
        {
            // Built before the try block, so every failure message starts with the file type.
            string errPrefix = string.Format("Can't load {0}. ", FileTypeName.ToLower());
            string loadResult;
            try
            {
                loadResult = SetProjectAsXml(projectXml);
            }
            catch (Exception e)
            {
                throw new Exception(errPrefix + e.Message);
            }
            if (!string.IsNullOrEmpty(loadResult))
            {
                throw new Exception(errPrefix + loadResult);
            }
            // Assigns the property to itself; the file name is left as it was.
            FileName = FileName;
            IsNew = false;
            IsDirty = false;
            IsExists = true;
            return true;
        }

        /// <summary>
        /// Creates new instantce of project with default settings
        /// </summary>
        public virtual void New()
        {
            FileName = DefaultFileName;
            IsNew = true;
            IsDirty = false;
            IsExists = false;
        }

        /// <summary>
        /// Saves project to a file
        /// </summary>
        /// <param name="fileName">A file name to save to</param>
        public void Save(string fileName)
        {
            string fileNameAbsolute;
            // The directory is created when missing, and the absolute path is stored as the file
            // name.
            FileInfo fileInfo = new FileInfo(fileName);
            if (!fileInfo.Directory.Exists)
            {
                fileInfo.Directory.Create();
            }
            fileNameAbsolute = fileInfo.FullName;
            DoSave(fileNameAbsolute);
            FileName = fileNameAbsolute;
            IsNew = false;
            IsDirty = false;
            IsExists = true;
            if (FileSave != null)
            {
                FileSave(fileNameAbsolute);
            }
        }

        /// <summary>
        /// Restore project state from backup, created by <see cref="Backup"/> method
        /// </summary>
        public void Unbackup()
        {
            // Reloading runs the whole validate-and-read path again, so an exception can come out
            // of Unbackup.
            if (m_storedState.IsExists)
            {
                LoadFromXml(m_storedState.xmlContent);
            }
            IsExists = m_storedState.IsExists;
            IsNew = m_storedState.IsNew;
            IsDirty = m_storedState.IsDirty;
            FileName = m_storedState.FileName;
        }

        /// <summary>
        /// Check if given project document obeys the folowing rules:
        /// doesn't contain anything but element 'ProjectForSelsaRenDocType' as root;
        /// element 'ProjectForSelsaRenDocType' is NameNode;
        /// NameNode eats three elements: 'Logon', 'Logon2', 'Options'.; 
        /// </summary>
        /// <param name="projectAsXml"></param>
        /// <returns></returns>
        protected bool CheckProjectDTD(string projectAsXml)
        {
            // External resolution is turned off on both the reader and the settings, so no
            // external DTD or entities are fetched while validating.
            XmlTextReader tr = new XmlTextReader(new StringReader(projectAsXml));
            tr.XmlResolver = null;
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.XmlResolver = null;
            settings.ValidationType = ValidationType.DTD;
            settings.ValidationEventHandler += ValidationHandler;
            XmlReader vr = XmlReader.Create(tr, settings);
            try
            {
                while (vr.Read()) ;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        protected virtual bool DoLoad(string fileName)
        {
            return LoadFromXml(File.ReadAllText(fileName));
        }
        protected virtual void DoSave(string fileName)
        {
            // Called for its side effects: it sets Version and AppName and fills m_doc before
            // writing.
            GetProjectAsXml();
            // Written as UTF-16 through the formatted XML helper.
            File.WriteAllText(fileName, StrUtils.GetFormattedXml(m_doc), System.Text.Encoding.Unicode);
        }

        /// <summary>
        /// Returns the project settings in xml-format
        /// </summary>
        /// <returns>Project settings in xml-format</returns>
        protected virtual string GetProjectAsXml()
        {
            Version = ProductInfo.Instance.Version.ToString();
            AppName = ProductName;

            FillProjectDocument();

            return xe.OuterXml;
        }
        /// <summary>
        /// Provides project xml structure by given element name
        /// </summary>
        /// <param name="s">Element name</param>
        /// <returns><see cref="XmlElement"/> as a project part</returns>
        protected XmlElement GetXmlElement(string s)
        {
            return GetXmlElement(xe, s);
        }
        /// <summary>
        /// Provides project xml structure by given element name
        /// </summary>
        /// <param name="RootElement">Base element to get from</param>
        /// <param name="s">Element name</param>
        /// <returns><see cref="XmlElement"/> as a project part</returns>
        protected XmlElement GetXmlElement(XmlElement RootElement, string s)
        {
            // Returns the first direct child with that name, appending an empty one when it is
            // missing, so reads also change the document.
            XmlElement result = RootElement[s];
            if (result != null)
            {
                return result;
            }
            RootElement.AppendChild(m_doc.CreateElement(s));
            return RootElement[s];
        }
        protected virtual string SetProjectAsXml(string value)
        {
            if (!CheckProjectDTD(value))
            {
                return "Wrong project structure.";
            }
            // The document is replaced before it is read; when reading throws, the document is
            // cleared and the message is returned instead of thrown.
            m_doc.LoadXml(value);
            try
            {
                return ReadProjectDocument(true) ? string.Empty : "Error while reading configuration from the project.";
            }
            catch (Exception e)
            {
                m_doc.RemoveAll();
                return e.Message;
            }
        }
        protected void ValidationHandler(object sender, ValidationEventArgs args)
        {
            if (args.Severity == XmlSeverityType.Error)
                throw new Exception("Invalid project format");
        }

        public delegate void FileActionEvent(string filename);

        /// <summary>
        /// Value type, so the backup is held inline in the project and starts with default values
        /// until Backup is called.
        /// </summary>
        private struct StoredState
        {
            public string FileName;
            public bool IsDirty;
            public bool IsExists;
            public bool IsNew;
            public string xmlContent;
        }
    }
}
