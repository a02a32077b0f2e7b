/*
 * Holds a trigger-auditing project: its connection session, repository choice, architecture and
 * report settings, and the saved table selection, and loads or saves it as XML. Opening by file
 * name first rewrites an older root tag in place, then calls the base LoadFromFile, which this
 * class customises through DoLoad. DoLoad tries XmlSerializer; when that throws
 * InvalidOperationException it falls back to DoLoadLegacy and then to
 * DoLoadProjectFromDifferentMachine. Table selection travels as XML in TablesXml and
 * LastSaveTablesXml and is pushed into the shared TriggerInfo.Audit.Database.TablesCollection with
 * FromXml; DoSave reads it back from that collection with ToXml2. Connection settings can also
 * live in a separate encrypted file handled by LoadConnectionSettings and SaveConnectionSettings.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Security;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text.RegularExpressions;

using SelsaRen.Common.Misc;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Common;
using SelsaRen.Common.Logging;

using SelsaRen.Trigger.Utility;

using CommonOldDependencies;

using Table = SelsaRen.Trigger.Core.Table;

namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Serves as its own factory for IProjectFactory2: the create and open methods load into this
    /// same instance and return it rather than building a new project.
    /// </summary>
    public class TriggerProject : Project, IProjectFactory2, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as an empty string rather than null, so Repository reads as empty until something
        /// is assigned.
        /// </summary>
        private string m_Repository = string.Empty;
        private ICollection<Table> m_auditTables;
        /// <summary>
        /// Cache behind RecentProjects; it is built on the first read and then reused for the life
        /// of the instance.
        /// </summary>
        private RecentFileList _recentProjects;
        /// <summary>
        /// Every other constructor chains here, so Session is non-null before CopyTo or SetSession
        /// call Session.Clone; DateTime.MinValue marks that no processing date has been recorded
        /// yet.
        /// </summary>
        public TriggerProject() : base()
        {
            Session = new CurrentSession();
            LastProcessedDate = DateTime.MinValue;
            ArhitectureInstallType = new List<ArhitectureInstallType>();
        }

        public string ArhitectureFile { get; set; }

        /// <summary>
        /// Type of action that will be performed against current database (ArhitectureInstallType enumeration)
        /// </summary>
        [XmlIgnore]
        public ICollection<ArhitectureInstallType> ArhitectureInstallType { get; private set; }

        /// <summary>
        /// Get or set audit tables
        /// </summary>
        [XmlIgnore]
        public ICollection<Table> AuditTables
        {
            get { return m_auditTables; }
            set { m_auditTables = value; }
        }
        
        public bool CliReinstallArchitecture { get; set; }

        public string CliReportInfo { get; set; }

        /// <summary>
        /// Gets or sets root xml element of last saved audit tables.
        /// </summary>
        [XmlIgnore]
        public XmlNode LastSaveTablesXml { get; set; }

        /// <summary>
        /// Project was modified and needs to be saved
        /// </summary>
        [XmlIgnore]
        public bool IsProjectDirty { get { return false; } }

        /// <summary>
        /// Last time data was processed against database, time that should be used for next schema changes comaparison
        /// </summary>
        public DateTime LastProcessedDate { get; set; }

        /// <summary>
        /// IProjectFactory2.ProjectAccessorFactory
        /// </summary>
        public CommonOldDependencies.AxProjectActions.IProjectAccessorFactory ProjectAccessorFactory
        {
            // Any read throws NotSupportedException.
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// IProjectFactory.ProjectFolder
        /// </summary>
        public override string ProjectFolder {
            get
            {
                // The backing field is static, so every instance shares one folder; while it is
                // still empty, the default output directory from the options is returned instead.
                if (s_projectFolder.Length == 0)
                {
                    return TriggerOptions.RootOptions.DefaultOutputDir;
                }

                return s_projectFolder;
            }

            set
            {
                s_projectFolder = value;
            }
        }

        public string PurgeDataOlderThanType { get; set; }

        public uint PurgeDataTimeNumber { get; set; }

        public uint PurgeMaxRows { get; set; }

        public string ReportFileName { get; set; }

        public string ReportType { get; set; }

        /// <summary>
        /// Get or set repository connection info
        /// </summary>
        public string Repository
        {
            get { return m_Repository; }
            set { m_Repository = value; }
        }

        /// <summary>
        /// Get or set session info
        /// </summary>
        public CurrentSession Session { get; set; }

        /// <summary>
        /// Get or set root xml element of saved selected audit tables when the project was created/saved/loaded.
        /// </summary>
        public XmlNode TablesXml { get; set; }

        public string TriggerProfileFile {get;set;}

        public bool UsingRepository { get; set; }

        /// <summary>
        /// Marked XmlIgnore and set only by SetSession, so it is recomputed from the server each
        /// time a session is assigned and is never written to the project file.
        /// </summary>
        [XmlIgnore]
        public SqlVersion MaxCompatibilityLevel { get; private set; }

        public TriggerProject(string fileName): this()
        {
            // Renames an old root tag in the file before it is parsed; the bool result is not
            // checked, because that method logs its own failures and loading goes on with the file
            // unchanged.
            this.HandlePreviousProjectFile(fileName);
            base.LoadFromFile(fileName);
        }

        /// <summary>
        /// Initializes a new instance of the TriggerProject class by copying data from another project
        /// </summary>
        public TriggerProject(TriggerProject project): this()
        {
            // Only the session is copied here; the other properties keep the defaults from the
            // parameterless constructor.
            project.CopyTo(this);
        }

        /// <summary>
        /// Initializes a new instance of the TriggerProject class by copying data from session
        /// </summary>
        public TriggerProject(CurrentSession session): this()
        {
            Session = session;
        }

        /// <summary>
        /// Read connection settings from an encrypted file
        /// </summary>
        public static IDatabaseInfo LoadConnectionSettings(string fileName)
        {
            // The whole file is decrypted as one string and then parsed, the reverse of the final
            // step in SaveConnectionSettings.
            string content = Crypto.Decrypt(System.IO.File.ReadAllText(fileName));

            CurrentSession session = new CurrentSession();
            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(content);
            XmlElement xRoot = xDoc.DocumentElement;
            
            // XmlElement.GetAttribute returns an empty string for a missing attribute, so absent
            // values become empty strings rather than null.
            session.ServerName = xRoot.GetAttribute("ServerName");
            session.Login = xRoot.GetAttribute("Login");
            session.DatabaseName = xRoot.GetAttribute("DatabaseName");
            
            // Only the exact text "1" counts as true; "0", any other value or a missing attribute
            // gives false.
            session.StoreEncryptedPassword = xRoot.GetAttribute("StoreEncryptedPassword") == "1";
            
            // Older saved projects did not saved the TrustedConnection option
            if (xRoot.HasAttribute("TrustedConnection"))
                session.TrustedConnection = xRoot.GetAttribute("TrustedConnection") == "1";
            else
                session.TrustedConnection = !session.Login.HasLength();

            // The password carries a second layer of encryption inside the already decrypted XML,
            // matching the separate Encrypt call in SaveConnectionSettings; when the attribute is
            // absent, Password keeps the CurrentSession default.
            if (xRoot.HasAttribute("Password"))
            {
                string encodedPassword = xRoot.GetAttribute("Password");
                session.Password = Crypto.Decrypt(encodedPassword);
            }

            return session;
        }

        /// <summary>
        /// Remove the extesion from file name.
        /// e.g. "Project.axa?" - "Project"
        /// </summary>
        public static string RemoveFileExtension(string fileName)
        {
            // LastIndexOf cuts only the last extension: "a.b.axap" gives "a.b", a name with no dot
            // is returned unchanged, and ".axap" gives an empty string.
            int dotIndex = fileName.LastIndexOf(".", StringComparison.InvariantCultureIgnoreCase);
            if (dotIndex >= 0)
                return fileName.Substring(0, dotIndex);
            else
                return fileName;
        }
         
        /// <summary>
        /// Save connection settings to an encrypted file
        /// </summary>
        public static void SaveConnectionSettings(string fileName, SelsaRen.Common.Db.IDatabaseInfo info)
        {
            // Copies the incoming info into a CurrentSession so its fields can be read in a
            // uniform way.
            CurrentSession session = new CurrentSession(info);

            StringBuilder xml = new StringBuilder();
            // The XML is built by hand; text values go through XmlEncode so that quotes or
            // ampersands in names can't break the attribute syntax that LoadConnectionSettings
            // parses.
            xml.Append("<Database ");
            xml.AppendFormat("ServerName=\"{0}\" ", StrUtils.XmlEncode(session.ServerName));
            xml.AppendFormat("Login=\"{0}\" ", StrUtils.XmlEncode(session.Login));
            xml.AppendFormat("DatabaseName=\"{0}\" ", StrUtils.XmlEncode(session.DatabaseName));
            xml.AppendFormat("TrustedConnection=\"{0}\" ", session.TrustedConnection ? "1" : "0");
            // StoreEncryptedPassword is written as "1" and the password is written in every case,
            // regardless of the setting in the incoming info.
            xml.Append("StoreEncryptedPassword=\"1\" ");
           
            string savedPassword = session.Password;
            xml.AppendFormat("Password=\"{0}\" ", Crypto.Encrypt(savedPassword));
            xml.Append("/>\r\n");

            // The finished XML is encrypted as a whole, so the password ends up encrypted twice;
            // LoadConnectionSettings decrypts the outer layer first and then the attribute.
            string cryptXml = Crypto.Encrypt(xml.ToString());
            System.IO.File.WriteAllText(fileName, cryptXml);
        }

        /// <summary>
        /// Apply the saved selection from TablesXml to the database tables
        /// </summary>
        /// <returns>True if a saved selection was applied otherwise false</returns>
        public bool ApplySelection()
        {
            // TablesXml is null when no selection was loaded, and also after DoSave, which clears
            // it before serializing.
            if (TablesXml == null)
                return false;

            // Replaces the selection in the shared audit tables collection with the saved XML.
            TriggerInfo.Audit.Database.TablesCollection.FromXml(TablesXml.OuterXml);

            // Need to apply to columns filter options set from XmlProject
            // even project schema is OK       
            CheckSelection();

            return true;
        }

        /// <summary>
        /// Copy the properties values of this instance to another TriggerProject instance.
        /// </summary>
        public void CopyTo(TriggerProject project)
        {
            // Copies in the direction this to target: the target's Session takes its values from
            // this Session; no other property is copied, which is why DoLoad sets the other fields
            // by hand.
            project.Session.Clone(Session);
        }

        /// <summary>
        /// Determine the project schema (e.g. tables and columns) style (old/new)
        /// </summary>
        public bool HasOldSchema()
        {
            // True whenever TablesXml holds a selection, whether it came from DoLoad, DoLoadLegacy
            // or SaveSelection; after DoSave it is false until the project is loaded again.
            return (TablesXml != null);
        }
        
        /// <summary>
        /// Each out value stays null when the file does not exist or has no CliReportInfo element.
        /// </summary>
        public void LoadReportInfo(string fileName, out string format, out string type, out string path)
        {
            format = null;
            type = null;
            path = null;
                
            if (!File.Exists(fileName))
                return;

            string content = File.ReadAllText(fileName);

            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(content);

            // this project version is not support having report info saved
            if (xDoc.DocumentElement.SelectSingleNode("CliReportInfo") == null)
                return;

            // The CliReportInfo element's text is itself an XML document; the same XmlDocument is
            // reloaded with it, and its root must carry Type, Format and Path attributes, because
            // each one is read without a null check.
            xDoc.LoadXml(xDoc.DocumentElement.SelectSingleNode("CliReportInfo").InnerText);
            type = xDoc.DocumentElement.Attributes["Type"].Value;
            format = xDoc.DocumentElement.Attributes["Format"].Value;
            path = xDoc.DocumentElement.Attributes["Path"].Value;
        }

        /// <summary>
        /// Save current schema to xml
        /// </summary>
        public void SaveSelection()
        {
            // Wraps the ToXml2 output in a Tables root inside a new document and keeps that root
            // element, so ApplySelection can later feed its OuterXml back to FromXml.
            XmlDocument xDoc = new XmlDocument();
            XmlElement xTables = xDoc.CreateElement("Tables");
            xDoc.AppendChild(xTables);

            // At this stage we want to save the current selection + extended properties XML
            xTables.InnerXml = TriggerInfo.Audit.Database.TablesCollection.ToXml2();
            TablesXml = xDoc["Tables"];
        }

        /// <summary>
        /// Assign TriggerProject.Session information
        /// </summary>
        public void SetSession(IDatabaseInfo session)
        {
            // The old server and database names are captured before Clone overwrites them, so the
            // comparison below can see the change.
            string oldServer = this.Session.ServerName;
            string oldDatabase = this.Session.DatabaseName; 
            this.Session.Clone(session);

            // Queried on every call, even when the server has not changed.
            this.MaxCompatibilityLevel = SqlHelper.GetServerCompatibility(Session);

            // Notify only when different
            if (String.Compare(session.ServerName, oldServer, StringComparison.OrdinalIgnoreCase) != 0 ||
                String.Compare(session.DatabaseName, oldDatabase, StringComparison.OrdinalIgnoreCase) != 0)
            {
                // The comparison ignores case, so switching from "SRV" to "srv" raises no event,
                // while a change of server or database raises one "Session" notification.
                this.OnPropertyChanged("Session");
            }
        }

        /// <summary>
        /// Override the default behavior and provide specific functionality for loading Trigger project
        /// </summary>
        protected override bool DoLoad(string fileName)
        {
            try
            {
                // Load session data and ignore options (not used in CLI)
                using (System.IO.StreamReader reader = new System.IO.StreamReader(fileName))
                {
                    // Deserializes into a separate instance; only the fields copied below are
                    // taken over, so other serialized values such as the report and purge settings
                    // are not applied here.
                    XmlSerializer serializer = new XmlSerializer(typeof(TriggerProject));
                    TriggerProject savedProject = (TriggerProject)serializer.Deserialize(reader);

                    this.ArhitectureFile = savedProject.ArhitectureFile;
                    this.Repository = savedProject.Repository;
                    this.UsingRepository = savedProject.UsingRepository;

                    if (this.UsingRepository)
                    {    
                        // The repository name goes into the shared audit state only when the
                        // project uses a repository.
                        TriggerInfo.Audit.RepositoryName = this.Repository;
                    }

                    this.CliReinstallArchitecture = savedProject.CliReinstallArchitecture;

                    savedProject.CopyTo(this);
                }

                // Load the saved tables
                XmlDocument xDoc = new XmlDocument();
                // The file is read a second time as a raw XmlDocument, because DoSave appends the
                // Tables element itself after serialization.
                xDoc.Load(fileName);
                // TablesXml and LastSaveTablesXml point to the same node; a Tables element must be
                // present, because its OuterXml is read just below.
                this.TablesXml = xDoc.DocumentElement["Tables"];
                this.LastSaveTablesXml = xDoc.DocumentElement["Tables"];

                // Apply the saved selection now for auditing tabless
                TriggerInfo.Audit.Database.TablesCollection.FromXml(this.TablesXml.OuterXml);            

                // Marks the project as an existing, loaded file with no unsaved changes.
                this.IsNew = false;
                this.IsDirty = false;
                this.IsExists = true;
                return true;
            }
            catch (InvalidOperationException) //deserialize new version failed
            {
                // Backward compatibility
                if (!DoLoadLegacy(fileName))
                {
                    // we are trying to load from different machine
                    DoLoadProjectFromDifferentMachine(fileName);
                }

                // Both fallback paths end in the same loaded state; an ApplicationException or
                // other error thrown by DoLoadProjectFromDifferentMachine is not caught here and
                // leaves DoLoad.
                this.IsNew = false;
                this.IsDirty = false;
                this.IsExists = true;
                return true;
            }
            catch (System.IO.IOException ex)
            {
                // IO failures are only logged, and the method then returns false.
                Logger.Exception(ex);
            }

            return false;
        }

        /// <summary>
        /// Static, so one folder value is shared by every TriggerProject instance.
        /// </summary>
        private static string s_projectFolder = String.Empty;
        
        /// <summary>
        /// Override the default behavior and provide specific functionality for saving Trigger project
        /// </summary>
        protected override void DoSave(String fileName)
        {
            
            try
            {
                StringBuilder txtXml = new StringBuilder();
                // Cleared so that XmlSerializer does not write the node; the Tables element is
                // added afterwards from the live collection. As a side effect, TablesXml stays
                // null after a save, so HasOldSchema returns false and ApplySelection does nothing
                // until the next load.
                this.TablesXml = null; // avoid serializing the xml to xmlserializer

                using (System.IO.StringWriter writer = new System.IO.StringWriter(txtXml))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(TriggerProject));
                    serializer.Serialize(writer, this);
                }

                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(txtXml.ToString());

                // Runs on every save that gets past serialization, before the file is written.
                DeltaStructureLog.ClearLog();

                // At this stage we want to save the current selection + extended properties XML
                XmlElement xTables = xDoc.CreateElement("Tables");
                xTables.InnerXml = TriggerInfo.Audit.Database.TablesCollection.ToXml2();
                xDoc.DocumentElement.AppendChild(xTables);

                // Built in a separate document with a second ToXml2 call, so LastSaveTablesXml
                // does not share nodes with the document that is saved.
                LastSaveTablesXml = new XmlDocument().CreateElement("Tables");
                LastSaveTablesXml.InnerXml = TriggerInfo.Audit.Database.TablesCollection.ToXml2();

                xDoc.Save(fileName);
                
                // Reset only after xDoc.Save succeeds; on an IOException the error is logged and
                // the dirty flag stays as it was.
                this.IsDirty = false;                
            }
            catch (System.IO.IOException ex)
            {
                Logger.Exception(ex);
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        private void CheckSelection()
        {
            // Only when AllFields is off are the columns of every table gathered and the column
            // filter options applied to them; with AllFields on, the selection is left as loaded.
            if (TriggerOptions.RootOptions.AllFields == false)
            {
                List<Field> cols = new List<Field>();

                foreach (Table table in SQLServer.Server.Database.TablesCollection)
                    cols.AddRange(table.Columns);

                List<Field> all;
                FieldsSelection.ApplyOptions(cols, out all, null);
            }
        }

        /// <summary>
        /// Any exception gives false, which makes DoLoad try the different-machine format instead.
        /// </summary>
        private bool DoLoadLegacy(string fileName)
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(fileName);
                this.DoLoadLegacyLoginInfo(xDoc);

                this.TablesXml = xDoc.DocumentElement["Tables"];
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void DoLoadLegacyLoginInfo(XmlDocument xDoc)
        {
            // A saved connection file takes priority; when its path is present and not empty, the
            // session comes from that encrypted file and the Logon element is not read at all.
            XmlNode xLoginParameters = xDoc.DocumentElement["LoginParameters"];
            if (xLoginParameters != null)
            {
                XmlNode xConnectionfile = xLoginParameters["ConnectionFile"];
                if (xConnectionfile != null && xConnectionfile.InnerText.HasLength())
                {
                    IDatabaseInfo info = LoadConnectionSettings(xConnectionfile.InnerText);
                    if (info != null)
                    {
                        this.SetSession(info);
                        return;
                    }
                }
            }

            XmlNode xLogon = xDoc.DocumentElement["Logon"];
            
            // If there is no Logon element, xLogon is null and this line throws; DoLoadLegacy
            // catches that and returns false.
            XmlNode xDatabase = xLogon["Database"];
            if (xDatabase != null)
            {
                CurrentSession session = new CurrentSession();

                session.ServerName = CommonFunction.GetXmlAttributeValue(xDatabase, "ServerName", false);
                session.DatabaseName = CommonFunction.GetXmlAttributeValue(xDatabase, "DatabaseName", false);
                // The value is integer text: "1" gives true and "0" gives false; non-numeric text
                // throws, which DoLoadLegacy turns into false.
                session.TrustedConnection = Convert.ToBoolean(int.Parse(CommonFunction.GetXmlAttributeValue(xDatabase, "TrustedConnection", false)));

                // Login and password are read only for SQL logins; an empty password attribute
                // means no password is stored.
                if (!session.TrustedConnection)
                {
                    session.Login = CommonFunction.GetXmlAttributeValue(xDatabase, "Login", false);
                    string encodedPassword = CommonFunction.GetXmlAttributeValue(xDatabase, "Password", false);
                    if (encodedPassword.HasLength())
                    {
                        session.StoreEncryptedPassword = true;
                        session.Password = Crypto.Decrypt(encodedPassword);
                    }
                    else
                        session.StoreEncryptedPassword = false;
                }

                this.SetSession(session);
            }
            else
                throw new ApplicationException("Error loading login info.");
        }

        private void DoLoadProjectFromDifferentMachine(string fileName)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(fileName);

            // Reads the serialized Session element by tag name, taking the first match anywhere in
            // the document.
            XmlNode xNodeSession = xDoc.DocumentElement.GetElementsByTagName("Session")[0];

            XmlNode xNodeServerName = CommonFunction.GetChildNodeByName(xNodeSession, "ServerName");
            XmlNode xNodeDatabase = CommonFunction.GetChildNodeByName(xNodeSession, "DatabaseName");
            XmlNode xNodeTrustedConn = CommonFunction.GetChildNodeByName(xNodeSession, "TrustedConnection");

            if (xNodeServerName != null && xNodeDatabase != null)
            {
                CurrentSession session = new CurrentSession();

                session.ServerName = xNodeServerName.FirstChild.Value;
                session.DatabaseName = xNodeDatabase.FirstChild.Value;
                // XmlSerializer writes booleans as "true" or "false", which Convert.ToBoolean
                // parses without regard to case.
                session.TrustedConnection = Convert.ToBoolean(xNodeTrustedConn.FirstChild.Value);
                session.StoreEncryptedPassword = false;
                // The password is cleared and not stored, so the user has to supply credentials
                // again on this machine.
                session.Password = string.Empty;

                this.SetSession(session);
                // On this stage, the SetSession here can only fill the following options: Server Name, Database Name and Trusted Connection option.
                // no login can be filled

                this.FileName = fileName;
                // Takes the first Tables element found anywhere in the document; both selection
                // fields share that node.
                this.TablesXml = xDoc.GetElementsByTagName("Tables")[0];
                this.LastSaveTablesXml = xDoc.GetElementsByTagName("Tables")[0];
                // Apply the saved selection now for auditing tabless
                TriggerInfo.Audit.Database.TablesCollection.FromXml(this.TablesXml.OuterXml);
            }
            else
            {
                Logger.Error("Error loading project file from different machine");
                throw new ApplicationException("Error loading login info.");
            }
        }

        /// <summary>
        /// Renames an AuditProject root to TriggerProject, so that XmlSerializer for TriggerProject
        /// can read the file; for example "&lt;AuditProject a=\"1\"&gt;...&lt;/AuditProject&gt;"
        /// becomes "&lt;TriggerProject a=\"1\"&gt;...&lt;/TriggerProject&gt;".
        /// </summary>
        private bool HandlePreviousProjectFile(string fileName)
        {
            try
            {
                string projectContent = File.ReadAllText(fileName);
                string newContent = String.Empty;

                string tag = string.Empty;
                Regex rx = new Regex("<AuditProject");
                // The pattern also matches longer tag names that begin with AuditProject, since it
                // has no end anchor.
                if (rx.IsMatch(projectContent))
                {
                    Logger.Info("Converting from AuditProject file");
                    tag = "<TriggerProject";
                    newContent = rx.Replace(projectContent, tag);

                    rx = new Regex(@"<\/AuditProject>");
                    tag = "</TriggerProject>";

                    newContent = rx.Replace(newContent, tag);
                }

                // newContent stays empty when nothing matched, so a current file is left untouched
                // and no backup is written.
                if (!String.IsNullOrEmpty(newContent))
                {
                    // The original text is kept beside the file with a ".backup" suffix before the
                    // file is overwritten; both files are written as UTF-16.
                    File.WriteAllText(fileName + ".backup", projectContent, Encoding.Unicode);
                    File.WriteAllText(fileName, newContent, Encoding.Unicode);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file, is logged and reported as false instead of
                // being thrown.
                Logger.Exception(ex);
                return false;
            }
        }


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
        #region IProjectFactory2 Members

        [XmlIgnore]
        public bool CanCreateProjectFromLastSaved
        {
            // True when the options record a last project path.
            get { return !string.IsNullOrEmpty(TriggerOptions.RootOptions.LastProject); }
        }

        [XmlIgnore]
        public override string CurrentExt
        {
            // Given without a leading dot, matching the pattern used in Filter.
            get { return "axap"; }
        }

        [XmlIgnore]
        public string DatasourceName1
        {
            get { return "Database"; }
        }

        [XmlIgnore]
        public string DatasourceName2
        {
            get { return "ds2"; }
        }

        [XmlIgnore]
        public string DefaultProjectName
        {
            get { return "New project"; }
        }

        [XmlIgnore]
        public string FileExtension
        {
            get { return "axa?"; }
        }

        [XmlIgnore]
        public override string Filter
        {
            get { return "SelsaRen Trigger Project File (*.axap)|*.axap|All Files (*.*)|*.*"; }
        }

        [XmlIgnore]
        public bool HasTwoDataSources
        {
            get { return false; }
        }

        [XmlIgnore]
        public ArrayList RecentFiles
        {
            // Returns a new, empty list on every read.
            get { return new ArrayList(); }
        }

        [XmlIgnore]
        public RecentFileList RecentProjects
        {
            get
            {
                // Built only once per instance, so later changes to the recent or pinned lists in
                // the options are not reflected.
                if (_recentProjects == null)
                {
                    _recentProjects = new RecentFileList();

                    foreach (string filePath in TriggerOptions.RootOptions.RecentFiles)
                        _recentProjects.Add(filePath);

                    foreach (RecentFile recentFile in _recentProjects)
                        if (TriggerOptions.RootOptions.PinnedProjects.Contains(recentFile.FilePath))
                            recentFile.Pinned = true;
                }

                return _recentProjects;
            }
        }

        public Project CreateNewProject()
        {
            // Resets this instance through New and returns it, rather than creating another
            // project.
            this.New();

            return this;
        }

        public Project CreateNewProject(string existingFile)
        {
            TriggerProject newProject = this;
            try
            {
                // Loads into this instance; any exception makes the method return null instead of
                // throwing.
                newProject.LoadFromFile(existingFile);
            }
            catch
            {
                newProject = null;
            }

            return newProject;
        }

        public Project CreateNewProjectFromLastSaved()
        {
            if (this.CanCreateProjectFromLastSaved)
                return this.OpenProjectFromFile(TriggerOptions.RootOptions.LastProject);
            else
                return new TriggerProject();
        }

        public override void FillProjectDocument()
        {
        }

        public Project OpenProjectFromFile(string fileName)
        {
            TriggerProject newProject = this;
            try
            {
                newProject.LoadFromFile(fileName);
            }
            catch
            {
                newProject = null;
            }

            return newProject;
        }

        public override bool ReadProjectDocument(bool firstTime)
        {
            // Nothing is read here, and the method returns true.
            return true;
        }

        #endregion
    }
}
