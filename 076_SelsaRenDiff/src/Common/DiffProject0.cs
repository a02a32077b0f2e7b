/*
 * Reads and writes the older project file layout, where each object class's checked selection is
 * stored in a child of CheckedProfile named after the class. Each string property maps one named
 * section to the InnerXml of an element fetched through GetXmlElement. FillProjectDocument
 * serializes Core.StructureProject into those sections. ReadProjectDocument goes the other way: it
 * loads logons, options, owner settings and wizard settings into Core.TempProject, then applies
 * the stored object types and selections through ApplyProfile. DiffProject1.ReadFromOldProject
 * uses this class to convert such files.
 */
using System;
using SelsaRen.Common.Misc;
using SelsaRen.Diff.Engine;
using System.Xml;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Common.Scripting;
using System.Globalization;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Db;

namespace SelsaRen.Diff.Common
{
    class DiffProject0: Project
    {
        /// <summary>
        /// Collects one CantDecryptPasswordFor message per logon that AssignDbXml could not
        /// decrypt; in this class it is only ever appended to.
        /// </summary>
        private string warning = string.Empty;
        #region consts
        /// <summary>
        /// Built once at type initialization with the current culture, inserting
        /// DiffProject1.ExtStruct, so this legacy reader offers the same extension filter as the
        /// current project class.
        /// </summary>
        static internal string ProjectFilterStruct =
            string.Format(System.Globalization.CultureInfo.CurrentCulture, strings.ProjectFilterStruct, DiffProject1.ExtStruct);
        const string xsCheckedProfile = "CheckedProfile";
        const string xsObjectTypesToLoad = "ObjectTypesToLoad";
        const string xsOwnerMapping = "OwnerMapping";
        const string xsOwnerFilter = "OwnerFilter";
        const string xsSyncWizard = "SyncWizard";
        const string xsObjectsPatterns = "ObjectPatterns";
        #endregion

        public override string CurrentExt
        {
            get { return DiffProject1.ExtStruct; }
        }

        public static string GetProjectFilter()
        {
            return ProjectFilterStruct;
        }

        #region fields
        SynchronizationWizardOptions syncWizard = new SynchronizationWizardOptions();
        internal SynchronizationWizardOptions SyncWizard
        {
            get { return syncWizard; }
        }
        #endregion

        #region Property accesors
        /// <summary>
        /// Options, LogonInfo and LogonInfo2 pass raw XML strings to and from the InnerXml of the
        /// Options, Logon and Logon2 sections.
        /// </summary>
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
        /// Lives inside CheckedProfile rather than at the top level; the setter prefixes a newline
        /// before the stored XML.
        /// </summary>
        string ObjectTypesToLoad
        {
            set { GetXmlElement(CheckedProfile, xsObjectTypesToLoad).InnerXml = Environment.NewLine + value; }
            get { return GetXmlElement(CheckedProfile, xsObjectTypesToLoad).InnerXml; }
        }
        public XmlElement CheckedProfile
        {
            get { return GetXmlElement(xsCheckedProfile); }
        }
        public string CheckedProfileAsXml
        {
            get { return CheckedProfile.OuterXml; }
        }
        public string OwnerMapping
        {
            set { GetXmlElement(xsOwnerMapping).InnerXml = value; }
            get { return GetXmlElement(xsOwnerMapping).InnerXml; }
        }
        public string OwnerFilter
        {
            set { GetXmlElement(xsOwnerFilter).InnerXml = value; }
            get { return GetXmlElement(xsOwnerFilter).InnerXml; }
        }
        /// <summary>
        /// Legacy lookup: the selection for a class is the InnerXml of the CheckedProfile child
        /// named objType.ToString(), not a node found by a Type attribute as in DiffProject1.
        /// </summary>
        public string GetCheckedAsXml(SqlObjClass objType)
        {
            return GetXmlElement(CheckedProfile, objType.ToString()).InnerXml;
        }

        /// <summary>
        /// Replaces the named child's content with a leading newline plus checkedAsXml, so an empty
        /// input still leaves a newline in that node.
        /// </summary>
        public void SetCheckedAsXml(SqlObjClass objType, string checkedAsXml)
        {
            GetXmlElement(CheckedProfile, objType.ToString()).InnerXml = Environment.NewLine + checkedAsXml;
        }

        string WizardInfoSynchronization
        {
            set { GetXmlElement(xsSyncWizard).InnerXml = value; }
            get { return GetXmlElement(xsSyncWizard).InnerXml; }
        }

        /// <summary>
        /// Reading targets the static Core.TempProject, while writing takes its data from
        /// Core.StructureProject through CP.
        /// </summary>
        static private CoreProject TP
        {
            get { return Core.TempProject; }
        }

        public static CoreProject CP
        {
            get { return Core.StructureProject; }
        }
        #endregion

        #region Code methods
        public override void FillProjectDocument()
        {
            FillProjectDocumentBesidesCheckedProfile();
            FillCheckedProfile();
        }

        /// <summary>
        /// Serializes every section except the per-class selections; these values come from the
        /// live structure project, so they reflect its current state.
        /// </summary>
        public void FillProjectDocumentBesidesCheckedProfile()
        {
            LogonInfo = CP.Database1.AsXml;
            LogonInfo2 = CP.Database2.AsXml;
            Options = CP.Options.AsXmlString;
            OwnerMapping = CP.Structure.OwnersMap.AsXml;
            OwnerFilter = CP.Structure.OwnersFilter.AsXml;
            WizardInfoSynchronization = SyncWizard.GetAsXml();
            //this is added to prevent list as exclude in process of generating the new
            CP.Options.CommonGeneral.TreatListAsExclude = false;
            ObjectTypesToLoad = CP.Options.StructureLoadingObjects.AsXml;
        }

        /// <summary>
        /// Writes a selection for every collection in the catalog, loaded or not, and rewrites
        /// ObjectTypesToLoad with the same value as the method above.
        /// </summary>
        public void FillCheckedProfile()
        {
            ICatalog catalog = CP.Catalog;
            ObjectTypesToLoad = CP.Options.StructureLoadingObjects.AsXml;
            foreach (SqlObjClass objClass in catalog.CollectionsByObjectClass.Keys)
            {
                IMatchedObjectsCollection collection = (IMatchedObjectsCollection)catalog.CollectionsByObjectClass[objClass];
                SetCheckedAsXml(objClass, collection.CheckedAsXml);
            }
        }

        /// <summary>
        /// A CryptographicException from the logon XML is turned into a warning line with the
        /// server and database names, so the remaining sections still load with that logon left as
        /// the setter left it.
        /// </summary>
        void AssignDbXml(DatabaseMetadataCatalog db, string session)
        {
            try
            {
                db.AsXml = session;
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                warning += string.Format(System.Globalization.CultureInfo.CurrentCulture, strings.CantDecryptPasswordFor + " \r\n", db.DatabaseInfo.ServerName, db.DatabaseInfo.DatabaseName);
            }
        }
        
        /// <summary>
        /// When firstTime is false and IsExists is false, returns false before touching
        /// TempProject; otherwise it loads every section and returns true.
        /// </summary>
        public override bool ReadProjectDocument(bool firstTime)
        {
            try
            {
                //not exists exception for Open Profile command
                if (!firstTime && !IsExists)
                    return false;

                AssignDbXml(TP.Database1, LogonInfo);
                AssignDbXml(TP.Database2, LogonInfo2);

                TP.Options.AsXmlString = Options;
                TP.Structure.OwnersMap.AsXml = OwnerMapping;
                TP.Structure.OwnersFilter.AsXml = OwnerFilter;
                SyncWizard.SetXml(WizardInfoSynchronization);
                ApplyProfile(TP);
            }
            catch (XmlException)
            {
                // Only XmlException is translated here; the plain Exception thrown by ApplyProfile
                // passes through unchanged.
                throw new Exception(strings.WrongProjectStructure);
            }
            return true;
        }

        /// <summary>
        /// Pushes the stored object types and per-class selections into p; an empty stored value
        /// leaves that option or selection untouched.
        /// </summary>
        public void ApplyProfile(CoreProject p)
        {
            try
            {
                if (ObjectTypesToLoad != string.Empty)
                {
                    p.Options.StructureLoadingObjects.AsXml = ObjectTypesToLoad;
                }

                ICatalog catalog = p.Catalog;
                foreach (SqlObjClass objClass in catalog.CollectionsByObjectClass.Keys)
                {
                    IMatchedObjectsCollection collection = (IMatchedObjectsCollection)catalog.CollectionsByObjectClass[objClass];
                    string checkedAsXml = GetCheckedAsXml(objClass);
                    if (checkedAsXml != string.Empty)
                    {
                        // The second argument is passed as false; what it controls lies inside
                        // UpdateSelection.
                        collection.UpdateSelection(checkedAsXml, false);
                    }
                }
            }
            catch (XmlException)
            {
                // Reports a file that parses but does not fit the structure-mode profile shape.
                throw new Exception(strings.ThisIsNotStructModeProfile);
            }
        }

        public override string Filter
        {
            get
            {
                return GetProjectFilter();
            }
        }

        /// <summary>
        /// Both TempProject databases are cloned from one fresh CurrentSession whose DatabaseName
        /// is cleared, and the name and comments are reset before base.New runs.
        /// </summary>
        public override void New()
        {
            IDatabaseInfo db = new CurrentSession();
            db.DatabaseName = string.Empty;
            this.Comments = string.Empty;
            this.Name = string.Empty;
            TP.Database1.DatabaseInfo.Clone(db);
            TP.Database2.DatabaseInfo.Clone(db);

            base.New();
        }

        #endregion
    }
}
