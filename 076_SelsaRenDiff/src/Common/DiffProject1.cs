/*
 * Reads and writes the current project file format for structure comparison, marked by Version
 * "1", and converts older files through DiffProject0. The XML sections are reached through
 * properties wrapping GetXmlElement. CheckedProfile keeps one node per object class, matched by
 * its numeric Type attribute, and UsingFilters keeps one "1"/"0" attribute per class. Saving goes
 * through PrepareToSave or FillProjectDocument(CoreProject), which set CP before
 * FillProjectDocument copies logons, options, selections and owner settings from it.
 * ReadProjectDocument loads the sections into Core.TempProject; LoadProfile and SaveProfile move
 * the CheckedProfile section alone to and from a separate file.
 */
using System;
using System.Xml;
using System.Text;
using SelsaRen.Common.Misc;
using SelsaRen.Diff.Engine;
using SelsaRen.Common.Scripting;
using System.Globalization;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Common.Db;

namespace SelsaRen.Diff.Common
{
    public class DiffProject1 : Project, IDisposable
    {
        #region consts
        /// <summary>
        /// Lets the host name a new project when it is first saved; PrepareToSave falls back to
        /// strings.NewProject when no handler is attached.
        /// </summary>
        public delegate string GenerateProjectName(CoreProject coreProject);
        public event GenerateProjectName OnGenerateProjectName;
        /// <summary>
        /// Accumulates a CantDecryptPasswordFor message for each logon AssignDbXml fails to
        /// decrypt.
        /// </summary>
        private string warning = string.Empty;

        public const string ExtStruct = "axds";
        static private string ProjectFilterStruct = string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.strings.ProjectFilterStruct, ExtStruct);

        /// <summary>
        /// The Version value "1" is written by FillProjectDocument and stamped on CheckedProfile.
        /// ReadProjectDocument treats any other project Version as the old format.
        /// </summary>
        const string VERSION = "Version";
        const string CURRENT_VERSION = "1";
        
        #endregion

        #region fields
        SynchronizationWizardOptions syncWizard = new SynchronizationWizardOptions();
        private readonly ReportOptions reportOptions = new ReportOptions();
        #endregion

        protected override string ProductName
        {
            get 
            {
                return "SelsaRenDiff";
            }
        }

        public static string GetProjectFilter()
        {
            return ProjectFilterStruct;
        }

        public override string CurrentExt
        {
            get { return ExtStruct; }
        }

        internal SynchronizationWizardOptions SyncWizard
        {
            get { return syncWizard; }
        }

        internal ReportOptions ReportSettings
        {
            get { return reportOptions; }
        }

        #region Property accesors
        string Options
        {
            set { GetXmlElement("Options").InnerXml = value; }
            get { return GetXmlElement("Options").InnerXml; }
        }
        string LogonInfo
        {
            set { GetXmlElement("Logon").InnerXml = value; }
            get { return GetXmlElement("Logon").InnerXml; }
        }
        string LogonInfo2
        {
            set { GetXmlElement("Logon2").InnerXml = value; }
            get { return GetXmlElement("Logon2").InnerXml; }
        }
        /// <summary>
        /// The getter returns the InnerXml of ObjectTypesToLoad inside CheckedProfile. The setter
        /// first moves that element to the front of CheckedProfile, then stores a newline plus the
        /// value.
        /// </summary>
        string ObjectTypesToLoad
        {
            set 
            {
                XmlElement element = GetXmlElement(CheckedProfile, Keys.ObjectTypesToLoad);

                // prepend element (which sets plain text value in XML) to make sure that it is properly parsed by additional reports
                CheckedProfile.PrependChild(element);

                GetXmlElement(CheckedProfile, Keys.ObjectTypesToLoad).InnerXml = Environment.NewLine + value; 
            }
            get { return GetXmlElement(CheckedProfile, Keys.ObjectTypesToLoad).InnerXml; }
        }
        /// <summary>
        /// Every read stamps Version="1" on the element, so any XML taken from this property,
        /// including CheckedProfileAsXml and saved profile files, carries the current version.
        /// </summary>
        public XmlElement CheckedProfile
        {
            get 
            {
                var result = GetXmlElement(Keys.CheckedProfile);
                result.SetAttribute(VERSION, CURRENT_VERSION);

                return result;
            }
            // The setter accepts only a root named CheckedProfile. Without a Version attribute,
            // the value is converted from the legacy layout. With Version "1", its inner XML
            // replaces the current content. Any other version leaves the profile unchanged.
            set
            {
                if (value.Name != Keys.CheckedProfile)
                {
                    throw new ProjectException(Properties.strings.ProfileHasInvalidFormat);
                }

                // Taken before the branches; this read also stamps the version on the project's
                // own node.
                XmlElement original = CheckedProfile;
                XmlAttribute versionAttribute = value.Attributes[VERSION];

                // empty version means "old" project file format, when type node name was used for different type configuration nodes
                if (versionAttribute == null)
                {
                    // Legacy conversion: each class with a child named type.ToString() gets its
                    // selection copied. A CompareAll attribute of "0" turns the class filter on; a
                    // missing attribute reads as empty and turns it off.
                    foreach (SqlObjClass type in TP.Catalog.CollectionsByObjectClass.Keys)
                    {
                        XmlElement element = value[type.ToString()];

                        if (element != null)
                        {
                            SetCheckedAsXml(type, element.InnerXml);
                            SetUseFilter(type, element.GetAttribute("CompareAll") == "0");
                        }
                    }

                    XmlElement objectTypesToLoad = value[Keys.ObjectTypesToLoad];

                    if(objectTypesToLoad != null)
                    {
                        ObjectTypesToLoad = objectTypesToLoad.InnerXml;
                    }
                }
                else if (versionAttribute.Value == CURRENT_VERSION)
                {
                    // assign project checked profile node content
                    original.InnerXml = value.InnerXml;
                }
            }
        }

        /// <summary>
        /// The setter parses the string with XmlResolver set to null, so no external DTDs or
        /// entities are fetched. It then passes the root through the CheckedProfile setter and its
        /// version rules.
        /// </summary>
        public string CheckedProfileAsXml
        {
            get { return CheckedProfile.OuterXml; }
            set 
            {
                var doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(value);
                CheckedProfile = doc.DocumentElement;
            }
        }

        /// <summary>
        /// Returns the OuterXml of the first child whose Type attribute equals the numeric value of
        /// objType. It returns an empty string when none matches.
        /// </summary>
        public string GetCheckedAsXml(SqlObjClass objType)
        {
            if(CheckedProfile.ChildNodes != null)
            {
                foreach (XmlNode node in CheckedProfile.ChildNodes)
                {
                    XmlAttribute type = node.Attributes["Type"];

                    if (type != null)
                    {
                        if (type.Value == ((long)objType).ToString(CultureInfo.CurrentCulture))
                        {
                            return node.OuterXml;
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Removes at most one existing node for the class; break stops the enumeration right after
        /// RemoveChild changes ChildNodes. A null or empty checkedAsXml therefore just deletes the
        /// class entry.
        /// </summary>
        public void SetCheckedAsXml(SqlObjClass objType, string checkedAsXml)
        {
            foreach (XmlNode node in CheckedProfile.ChildNodes)
            {
                XmlAttribute type = node.Attributes["Type"];

                if (type != null && type.Value == ((long)objType).ToString(CultureInfo.InvariantCulture))
                {
                    CheckedProfile.RemoveChild(node);
                    break;
                }
            }

            if (!string.IsNullOrEmpty(checkedAsXml))
            {
                XmlDocument checkedAsXmlDocument = new XmlDocument();
                checkedAsXmlDocument.XmlResolver = null;
                checkedAsXmlDocument.LoadXml(checkedAsXml);

                // The parsed root is rebuilt through doc with the same name, attributes and inner
                // XML, because AppendChild rejects a node owned by another XmlDocument such as
                // checkedAsXmlDocument.
                var clone = doc.CreateElement(checkedAsXmlDocument.DocumentElement.Name);
                foreach (XmlAttribute attribute in checkedAsXmlDocument.DocumentElement.Attributes)
                    clone.SetAttribute(attribute.Name, attribute.Value);

                clone.InnerXml = checkedAsXmlDocument.DocumentElement.InnerXml;

                CheckedProfile.AppendChild(clone);
            }
        }

        /// <summary>
        /// Writes the object types and filter flags, then selections only for loaded collections.
        /// Unloaded classes keep whatever node the profile already held.
        /// </summary>
        public void FillCheckedProfile()
        {
            ICatalog catalog = CP.Catalog;
            FillObjectTypesToLoad();
            FillUseFilters();
            foreach (SqlObjClass objClass in catalog.CollectionsByObjectClass.Keys)
            {
                IMatchedObjectsCollection collection = (IMatchedObjectsCollection)catalog.CollectionsByObjectClass[objClass];
                if (collection.Loaded)
                    SetCheckedAsXml(objClass, collection.CheckedAsXml);
            }
        }

        /// <summary>
        /// Unlike DiffProject0.ApplyProfile, an empty selection is passed to UpdateSelection as
        /// well, so a class with no stored node still gets an update call.
        /// </summary>
        public void ApplyCheckedProfile(CoreProject project)
        {
            ApplyLoadingObjects(project);
            ICatalog catalog = project.Catalog;

            foreach (SqlObjClass objClass in catalog.CollectionsByObjectClass.Keys)
            {
                IMatchedObjectsCollection collection = (IMatchedObjectsCollection)catalog.CollectionsByObjectClass[objClass];
                collection.UpdateSelection(GetCheckedAsXml(objClass), false);
            }
        }

        /// <summary>
        /// An XmlException from unparsable type XML is reported as a ProjectException saying the
        /// file is not a structure-mode profile.
        /// </summary>
        void ApplyLoadingObjects(CoreProject p)
        {
            try
            {
                p.Options.StructureLoadingObjects.AsXml = ObjectTypesToLoad;
            }
            catch (XmlException)
            {
                throw new ProjectException(Properties.strings.ThisIsNotStructModeProfile);
            }
        }

        public XmlElement UsingFilters
        {
            get { return GetXmlElement(Keys.UsingFilters); }
            set { GetXmlElement(Keys.UsingFilters).InnerXml = value.InnerXml; }
        }

        /// <summary>
        /// The setter first clears every attribute of UsingFilters, so a null or empty value
        /// switches every filter off. Otherwise it copies only the root's attributes; child content
        /// is ignored.
        /// </summary>
        public string UsingFiltersAsXml
        {
            get { return UsingFilters.OuterXml; }
            set 
            {
                XmlElement original = UsingFilters;
                original.RemoveAllAttributes();

                if (!string.IsNullOrEmpty(value))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(value);

                    foreach (XmlAttribute attribute in doc.DocumentElement.Attributes)
                        original.SetAttribute(attribute.Name, attribute.Value);
                }
            }
        }

        /// <summary>
        /// A missing attribute counts as false. For example, a class with no attribute ends up with
        /// CompareAll true after ApplyUseFilters.
        /// </summary>
        public bool GetUseFilter(SqlObjClass objType)
        {
            XmlAttribute attribute = UsingFilters.Attributes[objType.ToString()];
            return attribute != null && attribute.Value == "1";
        }

        public void SetUseFilter(SqlObjClass objType, bool useFilter)
        {
            UsingFilters.SetAttribute(objType.ToString(), useFilter ? "1" : "0");
        }

        /// <summary>
        /// CompareAll is the inverse of the stored flag: "1" means compare filtered objects only,
        /// and anything else means compare all.
        /// </summary>
        public void ApplyUseFilters(CoreProject project)
        {
            foreach(IMatchedObjectsCollection collection in project.Catalog.CollectionsByObjectClass.Values)
            {
                collection.CompareAll = !GetUseFilter(collection.ObjectClass);
            }
        }

        public void FillUseFilters()
        {
            foreach(IMatchedObjectsCollection collection in CP.Catalog.CollectionsByObjectClass.Values)
            {
                SetUseFilter(collection.ObjectClass, !collection.CompareAll);
            }
        }

        public string OwnerMapping
        {
            set { GetXmlElement(Keys.OwnerMapping).InnerXml = value; }
            get { return GetXmlElement(Keys.OwnerMapping).InnerXml; }
        }
        public string OwnerFilter
        {
            set { GetXmlElement(Keys.OwnerFilter).InnerXml = value; }
            get { return GetXmlElement(Keys.OwnerFilter).InnerXml; }
        }
        string SyncWizardSection
        {
            set { GetXmlElement(Keys.SyncWizard).InnerXml = value; }
            get { return GetXmlElement(Keys.SyncWizard).InnerXml; }
        }

        string ReportOptionsSection
        {
            set { GetXmlElement(Keys.ReportOptions).InnerXml = value; }
            get { return GetXmlElement(Keys.ReportOptions).InnerXml; }
        }

        public XmlElement ObjectPatterns
        {
            set
            {
                GetXmlElement(Keys.ObjectsPatterns).InnerXml = value.InnerXml;
            }
            get
            {
                return GetXmlElement(Keys.ObjectsPatterns);
            }
        }

        static private CoreProject TP
        {
            get { return Engine.Core.TempProject; }
        }

        /// <summary>
        /// Set by PrepareToSave and FillProjectDocument(CoreProject); FillProjectDocument() and
        /// FillObjectTypesToLoad read CP, so it must be assigned before they run.
        /// </summary>
        CoreProject projectSource;
        public CoreProject CP
        {
            get { return projectSource; }
            set { projectSource = value; }
        }
        #endregion

        #region Code methods
        /// <summary>
        /// Joins the database names of sides that are not snapshots with an underscore. For
        /// example, live databases Sales and SalesDev give "Sales_SalesDev". If only the second is
        /// live, the result is just its name; two snapshots give an empty string.
        /// </summary>
        public static string GetNewProjectName(CoreProject tp)
        {
            IDatabaseInfo d1 = tp.Database1.DatabaseInfo;
            IDatabaseInfo d2 = tp.Database2.DatabaseInfo;

            StringBuilder projectName = new StringBuilder();
            if (string.IsNullOrEmpty(d1.SnapshotFilename))
                projectName.Append(d1.DatabaseName);
            if (string.IsNullOrEmpty(d2.SnapshotFilename))
            {
                if (projectName.Length > 0)
                    projectName.Append('_');
                projectName.Append(d2.DatabaseName);
            }
            return projectName.ToString();
        }
        
        /// <summary>
        /// Only a project for which IsNew is true gets a generated name; an existing project keeps
        /// its name.
        /// </summary>
        public void PrepareToSave(CoreProject project)
        {
            projectSource = project;

            if (IsNew)
                this.Name =  OnGenerateProjectName != null
                    ? OnGenerateProjectName(project)
                    : Properties.strings.NewProject;
        }

        /// <summary>
        /// PrepareToSave runs first so CP already points at project when the base Save runs.
        /// </summary>
        public void Save(CoreProject project)
        {
            PrepareToSave(project);
            Save();
        }

        public void SaveAs(CoreProject project)
        {
            PrepareToSave(project);
            SaveAs();
        }

        /// <summary>
        /// Refreshes the whole project document from project, even when profilePath is empty. Only
        /// CheckedProfile, with its Version stamp, is written to the file as formatted Unicode XML.
        /// </summary>
        public void SaveProfile(string profilePath, CoreProject project)
        {
            FillProjectDocument(project);

            if (!string.IsNullOrEmpty(profilePath))
            {
                XmlDocument profileDocument = new XmlDocument();
                profileDocument.LoadXml(CheckedProfile.OuterXml);
                StrUtils.WriteFileUnicodeString(profilePath, StrUtils.GetFormattedXml(profileDocument));
            }
        }

        /// <summary>
        /// An empty path does nothing. Otherwise the file goes through the CheckedProfile version
        /// rules before the selections are applied to project.
        /// </summary>
        public void LoadProfile(string profilePath, CoreProject project)
        {
            if (!string.IsNullOrEmpty(profilePath))
            {
                CheckedProfileAsXml = System.IO.File.ReadAllText(profilePath);
                ApplyCheckedProfile(project);
            }
        }

        public void FillProjectDocument(CoreProject coreProject)
        {
            projectSource = coreProject;
            FillProjectDocument();
        }

        /// <summary>
        /// Version is set before the sections are written. FillCheckedProfile comes after Options
        /// and covers object types, filters and selections from CP.
        /// </summary>
        public override void FillProjectDocument()
        {
            Version = CURRENT_VERSION;
            this.LogonInfo = CP.Database1.AsXml;
            this.LogonInfo2 = CP.Database2.AsXml;
            this.Options = CP.Options.AsXmlString;
            FillCheckedProfile();
            this.OwnerMapping = CP.Structure.OwnersMap.AsXml;
            this.OwnerFilter = CP.Structure.OwnersFilter.AsXml;
            this.SyncWizardSection = SyncWizard.GetAsXml();
            this.ReportOptionsSection = ReportSettings.GetAsXml();
        }

        public void FillObjectTypesToLoad()
        {
            ObjectTypesToLoad = CP.Options.StructureLoadingObjects.AsXml;
        }

        void AssignDbXml(DatabaseMetadataCatalog db, string session)
        {
            try
            {
                db.AsXml = session;
            }
            catch(System.Security.Cryptography.CryptographicException)
            {
                warning += string.Format(CultureInfo.CurrentCulture,
                    Properties.strings.CantDecryptPasswordFor + System.Environment.NewLine, 
                    db.DatabaseInfo.ServerName, db.DatabaseInfo.DatabaseName);
            }
        }

        /// <summary>
        /// The file is reparsed as a DiffProject0 to copy its wizard settings and legacy profile.
        /// FillProjectDocument(TP) then rewrites every section in the current format, but its
        /// FillCheckedProfile overwrites the converted profile with TempProject's state. Assigning
        /// the old profile again afterwards restores it.
        /// </summary>
        void ReadFromOldProject()
        {
            DiffProject0 oldProject = new DiffProject0();
            oldProject.LoadFromXml(doc.DocumentElement.OuterXml);
            this.syncWizard = oldProject.SyncWizard;
            this.CheckedProfileAsXml = oldProject.CheckedProfileAsXml;
            this.FillProjectDocument(TP);
            this.CheckedProfileAsXml = oldProject.CheckedProfileAsXml;
        }

        /// <summary>
        /// Conversion runs before the IsExists check; when firstTime is false and the file does not
        /// exist, the method returns false.
        /// </summary>
        public override bool ReadProjectDocument(bool firstTime)
        {
            if (Version != "1")
            {
                ReadFromOldProject();
            }
            
            try
            {
                //not exists exception for Open Profile command
                if (!firstTime && !IsExists)
                    return false;

                AssignDbXml(TP.Database1, LogonInfo);
                AssignDbXml(TP.Database2, LogonInfo2);
                // Saved before Options replaces the whole option set, then put back, so the file
                // cannot change IgnoreOptions on TempProject.
                bool ignoreOptions = TP.Options.CommonGeneral.IgnoreOptions;
                TP.Options.AsXmlString = Options;
                //overwrite aqt options
                TP.Options.CommonGeneral.IgnoreOptions = ignoreOptions;
                TP.Structure.OwnersMap.AsXml = OwnerMapping;
                TP.Structure.OwnersFilter.AsXml = OwnerFilter;
                SyncWizard.SetXml(SyncWizardSection);
                ReportSettings.SetXml(ReportOptionsSection);
                // Only filter flags and object types are applied to TempProject here; the checked
                // selections are applied separately through ApplyCheckedProfile.
                ApplyUseFilters(TP);
                ApplyLoadingObjects(TP);
            }
            catch (XmlException)
            {
                throw new ProjectException(Properties.strings.WrongProjectStructure);
            }
            return true;
        }
        
        public override string Filter
        {
            get
            {
                return GetProjectFilter();
            }
        }

        /// <summary>
        /// Besides resetting the name, comments and both TempProject logons to a cleared
        /// CurrentSession, this also empties ObjectPatterns before base.New runs.
        /// </summary>
        public override void New()
        {
            IDatabaseInfo db = new CurrentSession();
            db.DatabaseName = string.Empty;
            Comments = string.Empty;
            Name = string.Empty;
            TP.Database1.DatabaseInfo.Clone(db);
            TP.Database2.DatabaseInfo.Clone(db);
            ObjectPatterns.RemoveAll();
            base.New();
        }
        #endregion

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Detaching the event handlers drops the references this object holds to them; there are
        /// no unmanaged resources to release.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                OnGenerateProjectName = null;
            }
        }

        #region Private consts
        /// <summary>
        /// Element names of the project document sections; the same names are used when reading and
        /// writing.
        /// </summary>
        private static class Keys
        {
            public const string CheckedProfile = "CheckedProfile";
            public const string UsingFilters = "UsingFilters";
            public const string ObjectTypesToLoad = "ObjectTypesToLoad";
            public const string OwnerMapping = "OwnerMapping";
            public const string OwnerFilter = "OwnerFilter";
            public const string SyncWizard = "SyncWizard";
            public const string ReportOptions = "ReportOptions";
            public const string ObjectsPatterns = "ObjectPatterns";
        }
        #endregion
    }
}
