/*
 * Keeps a data comparison project as an XML document and moves settings between that document and
 * a live ICoreProject. Typed properties read and write named child elements of the root element xe
 * or of its Profile element. Each object type's selection is stored in Profile as a child element
 * with a numeric Type attribute, and per-type filter flags are stored as attributes of the
 * UsingFilters element. ReadProjectDocument first converts older documents through
 * ReadFromOldProject, then parses the two logon sections into the databases and restores options,
 * wizard, report, filter and direction settings. Save and SaveAs record the source project and
 * hand the file name to the base class save.
 */
using System;
using System.Text;
using SelsaRen.Common.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Shared;
using SelsaRen.Common.UI;
using SelsaRen.DataDiff.Engine;
using SelsaRen.DataDiff.Engine.Backup;
using SelsaRen.DataDiff.Engine.Metadata;
using SelsaRen.DataDiff.Engine.Model;
using SelsaRen.DataDiff.Properties;
using System.Globalization;
using System.IO;
using System.Xml;
using Microsoft.Data.SqlClient;

using SelsaRen.Common.Logging;

namespace SelsaRen.DataDiff.Common
{
    /// <summary>
    ///The DiffProject class extend the DiffProjectBase abstract class,
    ///handle and mark the Project as an XML Document, maintain the project's data
    /// </summary>
    public class DiffProject : DiffProjectBase, IDisposable
    {
        /// <summary>
        /// Names of the XML sections used by the project. SchemaMapping and OwnerMapping both hold
        /// "OwnerMapping", so they refer to the same element. Only ProfileOld and
        /// SynchronizationWizardOld are referenced in this class, through RemoveSection.
        /// </summary>
        private class Keys
        {
            public const string AppVersion = "AppVersion";
            public const string DataMode = "DataMode";
            public const string ObjectTypesToLoad = "ObjectTypesToLoad";
            public const string OwnerFilter = "OwnerFilter";
            public const string OwnerMapping = "OwnerMapping";
            public const string PatternData = "PatternData";
            public const string Profile = "Profile";
            public const string ProfileOld = "CheckedProfile";
            public const string ReportOptions = "ReportOptions";
            public const string SchemaMapping = "OwnerMapping";
            public const string SyncDirection = "ComparisonDirection";
            public const string SynchronizationWizard = "SynchronizationWizard";
            public const string SynchronizationWizardOld = "SyncWizard";
            public const string TablesFilter = "TablesFilter";
            public const string UsingFilters = "UsingFilters";
            public const string ViewsFilter = "ViewsFilter";

            /// <summary>
            /// The private constructor means the class is only used for its constants.
            /// </summary>
            private Keys() { }
        }

        #region Delegates

        /// <summary>
        /// Method definition for the Generate Project Name method.
        /// </summary>
        public delegate string GenerateProjectName(ICoreProject coreProject);

        #endregion Delegates

        #region Constants

        /// <summary>
        /// Written as the Version attribute of Profile and compared in ReadProjectDocument to
        /// decide whether the old-format conversion must run.
        /// </summary>
        public const string CurrentVersion = "2";
        protected const string VERSION = "Version";

        #endregion Constants

        #region constructors

        public DiffProject(bool isDataMode)
        {
            IsDataMode = isDataMode;
        }

        #endregion 

        #region Private Methodes
        /// <summary>
        /// Appends ".axdd" when the chosen name does not already end with DataProjectExtension. For
        /// example, "Nightly" becomes "Nightly.axdd".
        /// </summary>
        private string CheckName(string fname)
        {
            if (!fname.EndsWith(DataProjectExtension)) fname += ".axdd";
            return fname;
        }

        /// <summary>
        /// Picks the label used to build a default project name. Script folders and source control
        /// give a fixed word, and a backup gives the first backup file's name without its
        /// extension, or an empty string when there are no files. Any other source gives the
        /// database name.
        /// </summary>
        private static string GetSourceName(DataDiffDatabaseInfo dbi)
        {
            if (dbi.DataDiffSourceType == DataDiffSourceType.ScriptFolder) return "ScriptFolder";
            if (dbi.DataDiffSourceType == DataDiffSourceType.SourceControl) return "SourceControl";
            if (dbi.DataDiffSourceType == DataDiffSourceType.Backup)
            {
                if(dbi.BackupInfo != null && dbi.BackupInfo.Count > 0)
                {
                    // The loop returns on its first pass, so only the first backup file counts.
                    foreach (DiffBackupFile backupFile in dbi.BackupInfo)
                    {
                        return Path.GetFileNameWithoutExtension(backupFile.FilePath);
                    }
                }

                return string.Empty;
            }

            return dbi.DatabaseName;
        }

        /// <summary>
        /// Get selected data object type
        /// </summary>
        public string GetCheckedAsXml(SqlObjClass objType)
        {
            // Returns the outer XML of the first ObjectsSelection child whose Type equals the
            // type's numeric value, written in invariant culture. If the underlying value is 8, it
            // matches Type="8". Returns empty when there is no match.
            if (Profile.SelectNodes("./ObjectsSelection") == null)
            {
                return string.Empty;
            }

            foreach (XmlNode node in Profile.SelectNodes("./ObjectsSelection"))
            {
                XmlAttribute attr = node.Attributes["Type"];
                if (attr != null && attr.Value == ((long)objType).ToString(CultureInfo.InvariantCulture))
                {
                    return node.OuterXml;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Get selected data object type
        /// </summary>
        public XmlNode GetCheckedAsXmlNode(SqlObjClass objType)
        {
            // Same lookup as GetCheckedAsXml, but returns the live node inside Profile, so changes
            // made to it change the project document.
            if (Profile.SelectNodes("./ObjectsSelection") == null)
            {
                return null;
            }

            foreach (XmlNode node in Profile.SelectNodes("./ObjectsSelection"))
            {
                XmlAttribute attr = node.Attributes["Type"];
                if (attr != null && attr.Value == ((long)objType).ToString(CultureInfo.InvariantCulture))
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>
        /// Read connection settings of a data source from logon info xml
        /// </summary>
        /// <param name="db">Database to fill</param>
        /// <param name="session">Logon info xml</param>
        private void ParseDataSource(DatabaseMetadataCatalog db, string session)
        {
            // A missing or non-numeric Index attribute makes Int32.Parse throw. Only a
            // CryptographicException is caught here, so that exception reaches the caller, and
            // ReadProjectDocument turns it into a ProjectException.
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(session);
                XmlElement xeLogOn = doc.DocumentElement;

                int index = Int32.Parse(xeLogOn.GetAttribute("Index"), CultureInfo.InvariantCulture);

                // The section applies when its Index equals the catalog's index, or when the
                // catalog is Master and the index is 1, or Target and the index is 2. A section
                // that matches none of these is ignored.
                if (db.Index.Equals(index) ||
                    (db.Index == ConnectionIndex.Master && index == 1) ||
                    (db.Index == ConnectionIndex.Target && index == 2))
                {
                    db.DatabaseInfo.ServerName = xeLogOn.GetAttribute("ServerName");
                    db.DatabaseInfo.Login = xeLogOn.GetAttribute("Login");
                    db.DatabaseInfo.DatabaseName = xeLogOn.GetAttribute("DatabaseName");
                    db.DatabaseInfo.SnapshotFilename = xeLogOn.GetAttribute("SnapshotName"); // data diff backup name
                    db.DatabaseInfo.StoreEncryptedPassword = xeLogOn.GetAttribute("StoreEncryptedPassword") == "1";
                    // When the TrustedConnection attribute is present it decides the setting
                    // directly. Without it, an empty Login is taken to mean a trusted connection.
                    if (xeLogOn.HasAttribute("TrustedConnection"))
                    {
                        db.DatabaseInfo.TrustedConnection = xeLogOn.GetAttribute("TrustedConnection") == "1";
                    }
                    else //keep for backward compability
                    {
                        db.DatabaseInfo.TrustedConnection = string.IsNullOrEmpty(db.DatabaseInfo.Login);
                    }
                    // A decrypt failure jumps to the catch below and skips every later attribute.
                    // Server and database names are already set at that point, so the warning can
                    // name them.
                    if (xeLogOn.HasAttribute("Password"))
                    {
                        db.DatabaseInfo.Password = Crypto.Decrypt(xeLogOn.GetAttribute("Password"));
                    }
                    if (xeLogOn.HasAttribute("AuthenticationMethod"))
                    {
                        // Parsing is case-insensitive. An unknown method name throws
                        // ArgumentException, which this method does not catch.
                        db.DatabaseInfo.AuthenticationMethod = (SqlAuthenticationMethod)Enum.Parse(typeof(SqlAuthenticationMethod), xeLogOn.GetAttribute("AuthenticationMethod"), true);
                    }
                    if (xeLogOn.HasAttribute("ClientId"))
                    {
                        db.DatabaseInfo.AzureInteractive.ClientId = xeLogOn.GetAttribute("ClientId");
                    }
                    if (xeLogOn.HasAttribute("RedirectUrl"))
                    {
                        db.DatabaseInfo.AzureInteractive.RedirectUrl = xeLogOn.GetAttribute("RedirectUrl");
                    }

                    // Timeouts must parse as unsigned integers. A bad value is logged and the
                    // previous timeout is kept, so one malformed attribute does not stop the rest
                    // of the section from loading.
                    if (xeLogOn.HasAttribute("Timeout"))
                    {
                        try
                        {
                            db.DatabaseInfo.Timeout = uint.Parse(xeLogOn.GetAttribute("Timeout"));
                        }
                        catch
                        {
                            Logger.Warning("Timeout value has incorrect format:{0}", xeLogOn.GetAttribute("Timeout"));
                        }
                    }

                    if (xeLogOn.HasAttribute("ExecutionTimeout"))
                    {
                        try
                        {
                            db.DatabaseInfo.ExecutionTimeout = uint.Parse(xeLogOn.GetAttribute("ExecutionTimeout"));
                        }
                        catch
                        {
                            Logger.Warning("ExecutionTimeout value has incorrect format:{0}", xeLogOn.GetAttribute("ExecutionTimeout"));
                        }

                    }


                    if (xeLogOn.HasAttribute("EncryptConnection"))
                    {
                        db.DatabaseInfo.Encrypt = xeLogOn.GetAttribute("EncryptConnection") == "1";
                    }
                }
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                // Warnings build up across both logon sections, one line per database whose
                // password could not be decrypted.
                warning += string.Format( CultureInfo.CurrentCulture, CommonStrings.CantDecryptPasswordFor +
                    Environment.NewLine, db.DatabaseInfo.ServerName, db.DatabaseInfo.DatabaseName);
            }
        }

        /// <summary>
        /// Only records the project, which later document filling can read through ProjectSource.
        /// </summary>
        private void PrepareToSave(ICoreProject project)
        {
            ProjectSource = project;
        }

        /// <summary>
        /// Removes the named direct child of the root, if it exists.
        /// </summary>
        private void RemoveSection(string keyName)
        {
            XmlElement xe = this.xe[keyName];
            if (xe != null) this.xe.RemoveChild(xe);
        }

        #endregion Private Methodes

        #region Variables

        /// <summary>
        /// Text collected by ParseDataSource when stored passwords cannot be decrypted.
        /// </summary>
        private string warning = string.Empty;

        #endregion Variables

        #region Properties

        public string AppVersion
        {
            get { return GetXmlElement("AppVersion").InnerXml; }
            set { GetXmlElement("AppVersion").InnerXml = value; }
        }

        /// <summary>
        /// Get application app version
        /// </summary>
        public static string FormatVersion2
        {
            // Builds Major.Minor.Build from the assembly of the code that called this getter, with
            // Minor padded to two digits and Build to four. Version 5.3.27 gives "5.03.0027".
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(System.Reflection.Assembly.GetCallingAssembly().GetName().Version.Major);
                sb.Append(".");
                sb.Append(System.Reflection.Assembly.GetCallingAssembly().GetName().Version.Minor.ToString("00"));
                sb.Append(".");
                sb.Append(System.Reflection.Assembly.GetCallingAssembly().GetName().Version.Build.ToString("0000"));
                return sb.ToString();
            }
        }

        /// ReportSettings
        /// <summary>
        /// Gets report settings.
        /// </summary>
        public ReportOptions ReportSettings { get; } = new ReportOptions();

        /// <summary>
        /// Reconciles two layouts: newer files keep UsingFilters under the root, while
        /// Profile-based files keep it inside Profile. A root-level element is always detached. It
        /// moves into Profile only when Profile has none of its own; otherwise it is dropped. The
        /// element returned always comes from Profile.
        /// </summary>
        private XmlElement GetUsingFiltersWithAccommodationToPrevVersion
        {
            get
            {
                // Find UsingFilters element 
                XmlNode usingFilters = null;

                foreach (XmlNode n in xe)
                {
                    if (n.Name == "UsingFilters")
                    {
                        usingFilters = n;
                        break;
                    }
                }

                // old version
                XmlNode usingFiltersOld = null;
                foreach (XmlNode n in Profile.ChildNodes)
                {
                    if (n.Name == "UsingFilters")
                    {
                        usingFiltersOld = n;
                        break;
                    }
                }

                if (usingFilters != null)
                {
                    xe.RemoveChild(usingFilters);

                    if (usingFiltersOld == null)
                    {
                        Profile.AppendChild(usingFilters);
                    }
                }

                return GetXmlElement(Profile, "UsingFilters");
            }
        }

        /// IsDataMode
        /// <summary>
        /// Indicates if project is data diff project
        /// </summary>
        public bool IsDataMode
        {
            get
            {
                // Stored as a DataMode attribute on the root. A missing attribute reads as false,
                // and a value that Convert.ToBoolean cannot parse throws FormatException.
                XmlAttribute attr = xe.Attributes["DataMode"];
                return attr != null && Convert.ToBoolean(attr.Value,
                    CultureInfo.InvariantCulture);
            }
            set { xe.SetAttribute("DataMode", value.ToString(CultureInfo.InvariantCulture)); }
        }

        /// <summary> Get synchronization wizard project options </summary>
        public SynchronizationWizardOptions SynchronizationWizardOptions { get; } = new SynchronizationWizardOptions();

        /// <summary>
        /// Raw XML of the first logon section, which ReadProjectDocument parses into Database1.
        /// </summary>
        protected string LogOnInfoXml
        {
            get { return GetXmlElement(XS_LOGON).InnerXml; }
            set { GetXmlElement(XS_LOGON).InnerXml = value; }
        }

        /// <summary>
        /// Raw XML of the second logon section, parsed into Database2.
        /// </summary>
        protected string LogOnInfoXml2
        {
            get { return GetXmlElement(XS_LOGON2).InnerXml; }
            set { GetXmlElement(XS_LOGON2).InnerXml = value; }
        }

        public static string LastSavedProject { get; set; }

        protected string ObjectTypesToLoad
        {
            get { return GetXmlElement(Profile, "ObjectTypesToLoad").InnerXml; }
            // Moves the element to the front of Profile and writes the value after a newline.
            // Every set repositions the element, even when it already existed.
            set
            {
                XmlElement eTypesToLoad = GetXmlElement(Profile, "ObjectTypesToLoad");
                Profile.PrependChild(eTypesToLoad);

                GetXmlElement(Profile, "ObjectTypesToLoad").InnerXml = Environment.NewLine +  value;
            }
        }

        /// <summary>
        /// Options XML that ReadProjectDocument loads into TP.Options.
        /// </summary>
        protected string OptionsXml
        {
            get { return GetXmlElement(XS_OPTIONS_PROFILE).InnerXml; }
            set { GetXmlElement(XS_OPTIONS_PROFILE).InnerXml = value; }
        }

        public string OwnerFilter
        {
            get { return GetXmlElement("OwnerFilter").InnerXml; }
            set { GetXmlElement("OwnerFilter").InnerXml = value; }
        }

        public string OwnerMapping
        {
            get { return GetXmlElement("OwnerMapping").InnerXml; }
            set { GetXmlElement("OwnerMapping").InnerXml = value; }
        }

        protected override string ProductName
        {
            get { return "SelsaRenDataDiff"; }
        }

        public virtual XmlElement Profile
        {
            get
            {
                // Every read stamps Version with CurrentVersion, so any access through this
                // property marks the profile as current format.
                var result = GetXmlElement("Profile");
                result.SetAttribute(VERSION, CurrentVersion);

                return result;
            }
            set
            {
                // Accepts both the current element name and the older CheckedProfile name. Any
                // other root name throws ProjectException.
                if (value.Name != "Profile" && value.Name != "CheckedProfile")
                {
                    throw new ProjectException(CommonStrings.ProfileHasInvalidFormat);
                }

                XmlElement profile = Profile;
                var attr = value.Attributes[VERSION];

                // Without a Version attribute, the value is treated as the old layout. There, each
                // object type has a child named after the enum member, which is converted into a
                // selection, and CompareAll="0" turns on that type's filter flag. Only types
                // listed in TP.Catalog.CollectionsByObjectClass are picked up.
                if (attr == null)
                {
                    foreach (SqlObjClass tp in TP.Catalog.CollectionsByObjectClass.Keys)
                    {
                        XmlElement type = value[tp.ToString()];
                        if (type != null)
                        {
                            SetProfileAsXml(tp, type.InnerXml);
                            SetUseFilter(tp, type.GetAttribute("CompareAll") == "0");
                        }
                    }

                    XmlElement objectTypesToLoad = value["ObjectTypesToLoad"];

                    if (objectTypesToLoad != null)
                    {
                        ObjectTypesToLoad = objectTypesToLoad.InnerXml;

                    }
                }
                else
                {
                    // With a Version attribute, the existing profile content is replaced wholesale
                    // by the incoming content.
                    profile.InnerXml = value.InnerXml;
                }
            }
        }

        public string ProfileAsXml
        {
            get
            {
                return Profile.OuterXml;
            }
            set
            {
                // Invalid XML throws XmlException before the profile changes. The parsed root is
                // then checked and converted by the Profile setter.
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(value);

                Profile = doc.DocumentElement;
            }
        }

        /// <summary> Location of the Diff/Data Project </summary>
        public override string ProjectFolder { get; set; }

        /// <summary>
        /// The project whose state is written into this document. It is set by Save, SaveAs,
        /// FillProjectDocument and SetProjectSource.
        /// </summary>
        internal ICoreProject ProjectSource { get; private set; }

        protected string ReportOptionsSection
        {
            get { return GetXmlElement("ReportOptions").InnerXml; }
            set { GetXmlElement("ReportOptions").InnerXml = value; }
        }

        protected string SchemaMappingSection
        {
            // Reads and writes the same "OwnerMapping" element as OwnerMapping.
            get { return GetXmlElement("OwnerMapping").InnerXml; }
            set { GetXmlElement("OwnerMapping").InnerXml = value; }
        }

        protected string SyncDirection
        {
            // Stores the ComparisonDirection enum as its integer text, which ReadProjectDocument
            // converts back.
            get { return GetXmlElement("ComparisonDirection").InnerXml; }
            set { GetXmlElement("ComparisonDirection").InnerXml = value; }
        }

        protected string SyncWizardSection
        {
            get { return GetXmlElement("SynchronizationWizard").InnerXml; }
            set { GetXmlElement("SynchronizationWizard").InnerXml = value; }
        }

        /// TablesFilterAsXml
        /// <summary>
        /// Access of xml section with tables filter settings.
        /// </summary>
        public XmlElement TablesFilterAsXml
        {
            get { return GetXmlElement("TablesFilter"); }
            // Only the inner XML is copied, so the stored element keeps its own name and
            // attributes.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                GetXmlElement("TablesFilter").InnerXml = value.InnerXml;
            }
        }

        /// UsingFilters
        /// <summary>
        /// Access of UsingFilters xml element
        /// </summary>
        public XmlElement UsingFilters
        {
            // Reading this property can restructure the document, because it goes through the
            // migration getter.
            get { return GetUsingFiltersWithAccommodationToPrevVersion; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // The migration getter runs again here, and only the target's children are
                // replaced. Its attributes, the per-type flags, stay as they are.
                GetUsingFiltersWithAccommodationToPrevVersion.InnerXml = value.InnerXml;
            }
        }

        public string UsingFiltersAsXml
        {
            get { return UsingFilters.OuterXml; }
            // Copies only the root attributes of the given XML, that is, the per-type flags. All
            // existing attributes are removed first, so an empty value clears every flag. Children
            // are not touched.
            set
            {
                XmlElement uf = UsingFilters;
                uf.RemoveAllAttributes();

                if (StrUtilsEx.HasLength(value))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(value);

                    foreach (XmlAttribute attr in doc.DocumentElement.Attributes)
                    {
                        uf.SetAttribute(attr.Name, attr.Value);
                    }
                }
            }
        }

        /// ViewsFilterAsXml
        /// <summary>
        /// Access of xml section with views filter settings.
        /// </summary>
        public XmlElement ViewsFilterAsXml
        {
            // Same contract as TablesFilterAsXml, for the "ViewsFilter" section.
            get { return GetXmlElement("ViewsFilter"); }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                GetXmlElement("ViewsFilter").InnerXml = value.InnerXml;
            }
        }

        #endregion 

        #region IDisposable Membres

        /// <summary>
        /// Standard dispose pattern. Dispose(bool) does nothing here, so SuppressFinalize is the
        /// only effect unless a derived class overrides it.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Membres

        #region Methodes

        /// ApplyChecks
        /// <summary>
        /// Appliy selected checkboxes to data/schema diff project
        /// </summary>
        /// <param name="project"></param>
        public void ApplyChecks(ICoreProject project)
        {
            // Sends every non-empty per-type selection in this profile to
            // project.Data.ApplyChecks, in catalog key order.
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            ICatalog catalog = project.Catalog;

            foreach (SqlObjClass tp in catalog.CollectionsByObjectClass.Keys)
            {
                string checkedAsXml = GetCheckedAsXml(tp);
                if (StrUtilsEx.HasLength(checkedAsXml))
                {
                    project.Data.ApplyChecks(checkedAsXml);
                }
            }
        }

        public void ApplyMappings(ICoreProject project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            // Loading-object settings are applied before the mappings. A profile that fails that
            // step stops here with a ProjectException.
            ApplyLoadingObjects(project);

            ICatalog catalog = project.Catalog;
           
             foreach (SqlObjClass tp in catalog.CollectionsByObjectClass.Keys)
             {
                 string checkedAsXml = GetCheckedAsXml(tp);
                 if (StrUtilsEx.HasLength(checkedAsXml))
                 {
                     project.Data.ApplyMappings(checkedAsXml);
                 }
             }
        }

        /// ApplyProfile
        /// <summary>
        /// Appliy current profile to diff/data project
        /// </summary>
        /// <param name="project"></param>
        public void ApplyProfile(ICoreProject project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            ApplyLoadingObjects(project);
            ICatalog catalog = project.Catalog;

            // In data mode every non-empty selection is assigned to the single
            // project.Data.CheckedAsXml property. Each assignment replaces the previous one, so
            // the last type in key order that has a selection is what remains.
            if (IsDataMode)
            {
                foreach (SqlObjClass tp in catalog.CollectionsByObjectClass.Keys)
                {
                    string checkedAsXml = GetCheckedAsXml(tp);
                    if (StrUtilsEx.HasLength(checkedAsXml))
                    {
                        project.Data.CheckedAsXml = checkedAsXml;
                    }
                }
            }
            else
            {
                // Outside data mode, each collection gets its own selection. A type with nothing
                // stored gets an empty string, which overwrites whatever it held before.
                foreach (SqlObjClass tp in catalog.CollectionsByObjectClass.Keys)
                {
                    IMatchedObjectsCollection mos = (IMatchedObjectsCollection)catalog.CollectionsByObjectClass[tp];
                    mos.CheckedAsXml = GetCheckedAsXml(tp);
                }
            }
        }

        /// ApplyUseFilters
        /// <summary>
        /// Applies the UsingFilters node to tables and views filters
        /// </summary>
        public void ApplyUseFilters()
        {
            // Both filter sections receive the full contents of UsingFilters. This is the reverse
            // of FillUseFilters, which joins the two sections together.
            TablesFilterAsXml.InnerXml = UsingFilters.InnerXml;
            ViewsFilterAsXml.InnerXml = UsingFilters.InnerXml;
        }

        public void ClearObjectsSelection()
        {
            // old version
            XmlElement profile = Profile;
            // Iterates backwards so that removing a node does not shift the nodes not yet visited.
            // Nodes with a Type attribute are selections.
            for (int i = profile.ChildNodes.Count - 1; i >= 0; i--)
            {
                XmlNode n = profile.ChildNodes[i];
                if (n.Attributes["Type"] != null || n.Name == "UsingFilters")
                {
                    profile.RemoveChild(n);
                }
            }

            // new version
            foreach (XmlNode n in xe.ChildNodes)
            {
             
                // Stops right after the removal, so enumeration does not continue over the changed
                // child list.
                if (n.Name == "UsingFilters")
                {
                    xe.RemoveChild(n);
                    break;
                }
            }
        }

        /// ClearProfileElements
        /// <summary>
        /// Clear profile elements of certaint type
        /// </summary>
        /// <param name="objType">Database object type</param>
        public void ClearProfileElements(SqlObjClass objType)
        {
            // old version
            foreach (XmlNode n in Profile.ChildNodes)
            {
                // Removes only the first matching selection and returns at once. That is enough
                // because SetProfileAsXml clears a type before adding it, so each type has at most
                // one entry.
                XmlAttribute attr = n.Attributes["Type"];
                if (attr != null)
                {
                    if (attr.Value == ((long)objType).ToString(CultureInfo.InvariantCulture))
                    {
                        Profile.RemoveChild(n);
                        return;
                    }
                }
            }
        }

        public virtual DiffProject Clone()
        {
            // Copies by serializing and reparsing. GetProjectAsXml also stamps Version and AppName
            // on this instance before the copy is taken.
            DiffProject result = new DiffProject(IsDataMode);
            result.SetProjectAsXml(GetProjectAsXml());

            return result;
        }

        /// FillCheckedProfile
        /// <summary>
        /// Fill checked profile.
        /// </summary>
        /// <param name="project">Data diff project source</param>
        public void FillCheckedProfile(ICoreProject project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            ICatalog catalog = project.Catalog;

            // Order matters: loading objects are written first, then the table and view filters
            // are merged into UsingFilters, and only then are selections stored.
            FillObjectTypesToLoad(project);

            FillUseFilters();

            if (catalog.Loaded)
            {
                foreach (SqlObjClass tp in catalog.CollectionsByObjectClass.Keys)
                {
                    IMatchedObjectsCollection mos = (IMatchedObjectsCollection)catalog.CollectionsByObjectClass[tp];

                    // Selections are stored only for tables when table data loading is on, and for
                    // views when view data loading is on. Every other object type is skipped.
                    // Nothing is stored if the catalog is not loaded.
                    if ((tp.Equals(SqlObjClass.Table) && project.Options.DataLoadingObjects.LoadDataTables) ||
                        (tp.Equals(SqlObjClass.View) && project.Options.DataLoadingObjects.LoadDataViews))
                    {
                        SetProfileAsXml(tp, mos.CheckedAsXml);
                    }
                }
            }
        }

        public void FillObjectTypesToLoad(ICoreProject project)
        {
            if(project == null)
            {
                throw new ArgumentNullException("project");
            }

            ObjectTypesToLoad = project.Options.DataLoadingObjects.AsXml;
        }

        /// FillProjectDocument
        /// <summary>
        /// Fill project document 
        /// </summary>
        /// <param name="sourceProject">Data diff project source</param>
        public void FillProjectDocument(ICoreProject sourceProject)
        {
            // Records the source project and stamps the running version before the overridable
            // fill step runs.
            ProjectSource = sourceProject;
            AppVersion = FormatVersion2;
            FillProjectDocument();
        }

        /// <summary>
        /// Does nothing here. Derived classes can override it to write the project's state into the
        /// document.
        /// </summary>
        public override void FillProjectDocument()
        {

        }

        public void FillUseFilters()
        {
            // Concatenates the children of both filter sections into UsingFilters, replacing its
            // previous children but keeping its flag attributes.
            UsingFilters.InnerXml = TablesFilterAsXml.InnerXml + ViewsFilterAsXml.InnerXml;
        }

        public static string GetNewProjectName(ICoreProject project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            DataDiffDatabaseInfo master = project.Database1.DatabaseInfo;
            DataDiffDatabaseInfo target = project.Database2.DatabaseInfo;

            // Builds the name from the two source labels. For example, "Sales " and "Archive" give
            // "Sales_Archive". If only one label is present it is used alone, trimmed, and if both
            // are empty the result is an empty string.
            string masterSourceName = GetSourceName(master);
            string targetSourceName = GetSourceName(target);

            if (!string.IsNullOrEmpty(masterSourceName))
            {
                return !string.IsNullOrEmpty(targetSourceName) ?
                    string.Format(CultureInfo.InvariantCulture, "{0}_{1}", masterSourceName.Trim(), targetSourceName.Trim()) :
                    masterSourceName.Trim();
            }
            else if (!string.IsNullOrEmpty(targetSourceName))
            {
                return targetSourceName.Trim();
            }

            return string.Empty;
        }

        public static string GetObjectSelection(ICoreProject project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            // Gathers the qualifying selections, one per line, using the same table and view rule
            // as FillCheckedProfile. SetObjectSelection can read this text back.
            StringBuilder profile = new StringBuilder();
            ICatalog catalog = project.Catalog;
            foreach (SqlObjClass tp in catalog.CollectionsByObjectClass.Keys)
            {
                IMatchedObjectsCollection mos = (IMatchedObjectsCollection)catalog.CollectionsByObjectClass[tp];

                if (tp.Equals(SqlObjClass.Table) && project.Options.DataLoadingObjects.LoadDataTables || 
                    tp.Equals(SqlObjClass.View) && project.Options.DataLoadingObjects.LoadDataViews)
                {
                    profile.AppendLine(mos.CheckedAsXml);
                }
            }

            return profile.ToString();
        }

        public bool GetUseFilter(SqlObjClass objType)
        {
            // The flag is an attribute named after the enum member, and only the value "1" counts
            // as enabled. A missing attribute counts as disabled.
            XmlAttribute attr = UsingFilters.Attributes[objType.ToString()];
            return attr != null && attr.Value == "1";
        }

        /// LoadProfile
        /// <summary>
        /// Load profile stored in path
        /// </summary>
        /// <param name="profilePath">Full profile path</param>
        public void LoadProfile(string profilePath, ICoreProject project)
        {
            // An empty path does nothing, and the project is not checked for null in that case.
            if (StrUtilsEx.HasLength(profilePath))
            {
                if(project == null)
                {
                    throw new ArgumentNullException("project");
                }
                // Order matters: the profile text is loaded, data objects are matched, the
                // selections are applied to the matched objects, and then the catalog is filled.
                ProfileAsXml = File.ReadAllText(profilePath);
                project.Data.MatchDataObjects();
                ApplyProfile(project);
                project.Data.FillCatalog();
            }
        }

        public override void New()
        {
            DataDiffDatabaseInfo dbi = new DataDiffDatabaseInfo();
            dbi.DatabaseName = String.Empty;

            Comments = String.Empty;
            Name = "New Project";

            // save previous selection unless it's first time new project is being created
            if (TP != null)
            {
                TP.Database1.DatabaseInfo.Clone(dbi);
                TP.Database2.DatabaseInfo.Clone(dbi);
            }

            // Both filter sections are emptied before the base class reset runs.
            TablesFilterAsXml.RemoveAll();
            ViewsFilterAsXml.RemoveAll();

            base.New();
        }

        public override bool ReadProjectDocument(bool firstTime)
        {
            // read data from old project 
            if (Version != CurrentVersion && !ReadFromOldProject()) return false;

            try
            {
                // On a later read, a missing project file gives false instead of an exception.
                if (!firstTime && !IsExists) return false;

                ParseDataSource(TP.Database1, LogOnInfoXml);
                ParseDataSource(TP.Database2, LogOnInfoXml2);

                // save the ignore options flag from profile
                bool ignoreOptions = TP.Options.CommonGeneral.IgnoreOptions;
                TP.Options.AsXmlString = OptionsXml;
                TP.Options.CommonGeneral.IgnoreOptions = ignoreOptions;
                SynchronizationWizardOptions.SetXml(SyncWizardSection);
                ReportSettings.SetXml(ReportOptionsSection);
                ApplyUseFilters();
                ApplyLoadingObjects(TP);
                try
                {
                    // A missing or non-numeric direction is ignored and the current direction is
                    // kept.
                    TP.ComparisonDirection = (ComparisonDirection)Convert.ToInt32(SyncDirection, CultureInfo.InvariantCulture);
                }
                catch { }

                return true;
            }
            catch (Exception)
            {
                throw new ProjectException(CommonStrings.WrongProjectStructure);
            }
        }

        /// Save
        /// <summary>
        /// Save Diff/Data Project
        /// </summary>
        public void Save(ICoreProject project)
        {
            // A project that has never been saved has no file name yet, so it goes through the
            // Save As dialog.
            if (IsNew)
            {
                SaveAs(project);
                return;
            }
            PrepareToSave(project);
            base.Save(FileName);
        }

        /// <summary>
        /// Fills the document from the project even when the path is empty. Only the Profile
        /// element is written to the file, formatted, as Unicode text.
        /// </summary>
        public void SaveProfile(string profilePath, ICoreProject project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            FillProjectDocument(project);

            if (StrUtilsEx.HasLength(profilePath))
            {
                 Commons.WriteFileUnicodeString(profilePath, XmlHelper.GetFormattedXml(Profile));
            }
        }
        /// <summary> Save Diff/Data Project as.. </summary>
        public void SaveAs(ICoreProject project)
        {
            // ProjectSource is set even if the dialog is cancelled. An empty result from the
            // dialog saves nothing.
            PrepareToSave(project);
            string fileName = DialogHelper.ShowSaveFileDialog(null,
                GuiStrings.FileSaveProjectAs, Filter,
                FileName, ProjectFolder);

            if (!String.IsNullOrEmpty(fileName))
            {
                fileName = CheckName(fileName);
                base.Save(fileName);
            }
        }

        public void SetObjectSelection(string selection)
        {
            if(selection == null)
            {
                return;
            }

            // The text can hold several top-level elements, so it is wrapped in a temporary root
            // before parsing. Each element with a Type attribute is stored under the type parsed
            // from that attribute.
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlElement root = doc.CreateElement("temp");
                root.InnerXml = selection;

                foreach (XmlNode child in root.ChildNodes)
                {
                    XmlElement element = child as XmlElement;
                    if (element != null && element.HasAttribute("Type"))
                    {
                        SqlObjClass type = (SqlObjClass)Convert.ToUInt64(child.Attributes["Type"].Value,
                            CultureInfo.InvariantCulture);
                        SetProfileAsXml(type, child.OuterXml);
                    }
                }
            }
            catch { }
        }

        /// SetProfileAsXml
        /// <summary>
        /// Set database object type profile
        /// </summary>
        /// <param name="objType">Database object type</param>
        /// <param name="checkedAsXml">Xml string of checked node</param>
        public void SetProfileAsXml(SqlObjClass objType, string checkedAsXml)
        {
            // Any existing entry for the type is removed first, so storing an empty string just
            // clears the type.
            ClearProfileElements(objType);
            if (StrUtilsEx.HasLength(checkedAsXml))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(checkedAsXml);

                // The parsed element belongs to a different XmlDocument and cannot be appended
                // directly, so a copy owned by m_doc is created and then added to Profile.
                XmlElement xeObjType = XmlHelper.GetCopyWithName(m_doc, doc.DocumentElement,
                    doc.DocumentElement.Name);

                Profile.AppendChild(xeObjType);
            }
        }

        /// SetProjectSource
        /// <summary>
        /// Set project source
        /// </summary>
        /// <param name="project">Data diff project source</param>
        public void SetProjectSource(ICoreProject project)
        {
            ProjectSource = project;
        }

        protected void ApplyLoadingObjects(ICoreProject project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }

            try
            {
                // Pushes the stored loading-object settings into the project's options. Any
                // failure is turned into a ProjectException saying the profile is not a data-mode
                // profile.
                project.Options.DataLoadingObjects.AsXml = ObjectTypesToLoad;
            }
            catch (Exception)
            {
                throw new ProjectException(CommonStrings.ThisIsNotDataModeProfile);
            } 
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        /// GetProjectAsXml
        /// <summary>
        /// Get project file as xml.
        /// </summary>
        protected override string GetProjectAsXml()
        {
            // Stamps the current format version and the product name before the
            // document is filled and returned.
            Version = CurrentVersion;
            AppName = ProductName;
            FillProjectDocument();

            // Returns the whole root element, including the logon, options and profile sections.
            return xe.OuterXml;
        }

        protected bool ReadFromOldProject()
        {
            // Uses the older project format to read the current document. A false result from
            // LoadFromXml means the document is not in that format either.
            DiffProject1 prevProfile = new DiffProject1(IsDataMode);

            if (prevProfile.LoadFromXml(m_doc.DocumentElement.OuterXml))
            {
                //read data from old project
                SynchronizationWizardOptions.SetXml(prevProfile.SyncWizard.GetAsXml());
                ProfileAsXml = prevProfile.CheckedProfileAsXml;

                // Filling the document from TP writes the current loading-object and filter state,
                // which the older data did not carry in this layout.
                FillProjectDocument(TP);

                //fill new profile again to create object selection from filters
                ProfileAsXml = prevProfile.CheckedProfileAsXml;

                // Once their content has been moved into the current sections, the old-format
                // sections are deleted.
                RemoveSection(Keys.ProfileOld);
                RemoveSection(Keys.SynchronizationWizardOld);

                return true;
            }

            return false;
        }

        protected void SetUseFilter(SqlObjClass objType, bool useFilter)
        {
            // Writes the flag read by GetUseFilter: an attribute named after the enum member with
            // the value "1" or "0". The Profile setter derives it from CompareAll="0" in old
            // profiles.
            UsingFilters.SetAttribute(objType.ToString(), useFilter ? "1" : "0");
        }

        #endregion Methodes
    }
}
