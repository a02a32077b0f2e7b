/*
 * Keeps a comparison project's settings as an XML document and moves them between that document
 * and a live project. FillProjectDocument reads the active project (CP) and writes logon data,
 * options, sync-wizard state and a checked-object profile into child elements of the root element.
 * ReadProjectDocument goes the other way, parsing those elements into TP and then applying the
 * profile with ApplyProfile. Every section is reached through GetXmlElement, which creates a
 * missing element on first access, so reading a section never yields null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using SelsaRen.Common.Db;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;
using SelsaRen.DataDiff.Engine;
using SelsaRen.DataDiff.Engine.Metadata;
using SelsaRen.DataDiff.Properties;
using System.Xml;
using System.Security.Cryptography;
using SelsaRen.Common.MsSQL;

namespace SelsaRen.DataDiff.Common
{
    /// <summary>
    /// Project document for data or structure comparison; IsDataMode is stored as an attribute on
    /// the root element, so it travels with the saved XML.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    internal class DiffProject0 : DiffProjectBase
    {
        #region Static elements of project document

        /// <summary>
        /// Element under the root that holds ObjectTypesToLoad plus one child per SqlObjClass,
        /// named by the enum value's ToString().
        /// </summary>
        private const string xsCheckedProfile = "CheckedProfile";
        private const string xsObjectsPatterns = "ObjectPatterns";
        private const string xsObjectTypesToLoad = "ObjectTypesToLoad";
        private const string xsOwnerFilter = "OwnerFilter";
        private const string xsOwnerMapping = "OwnerMapping";
        private const string xsSyncWizard = "SyncWizard";
        #endregion Static elements of project document

        /// <summary>
        /// Collects password-decryption messages from AssignDbXml instead of stopping the load.
        /// </summary>
        private string warning = string.Empty;



        internal SynchronizationWizardOptions SyncWizard { get; } = new SynchronizationWizardOptions();

        #region Members


        public DiffProject0(bool isDataMode)
        {
            IsDataMode = isDataMode;
        }

        public XmlElement CheckedProfile
        {
            get
            {
                return GetXmlElement(xsCheckedProfile);
            }
        }

        public string CheckedProfileAsXml
        {
            get
            {
                // OuterXml includes the CheckedProfile tag itself, not only its children.
                return CheckedProfile.OuterXml;
            }
        }

        public ICoreProject CP
        {
            get
            {
                return ProjectCoordinator.ActiveProject;
            }
        }

        internal bool IsDataMode
        {
            get
            {
                // A missing attribute reads as false, so a document without DataMode is treated as
                // structure mode.
                XmlAttribute isDataMode = xe.Attributes["DataMode"];
                return isDataMode != null && Convert.ToBoolean(isDataMode.Value, CultureInfo.InvariantCulture);
            }
            set
            {
                xe.SetAttribute("DataMode", value.ToString(CultureInfo.InvariantCulture));
            }
        }

        private string LogonInfo
        {
            get
            {
                return GetXmlElement(XS_LOGON).InnerXml;
            }

            set
            {
                GetXmlElement(XS_LOGON).InnerXml = value;
            }
        }

        private string LogonInfo2
        {
            get
            {
                return GetXmlElement(XS_LOGON2).InnerXml;
            }

            set
            {
                GetXmlElement(XS_LOGON2).InnerXml = value;
            }
        }

        private string ObjectTypesToLoad
        {
            get
            {
                return GetXmlElement(CheckedProfile, xsObjectTypesToLoad).InnerXml;
            }

            set
            {
                // A line break is prepended so the inner XML starts on its own line; the getter
                // returns that leading newline too.
                GetXmlElement(CheckedProfile, xsObjectTypesToLoad).InnerXml = Environment.NewLine + value;
            }
        }

        private string Options
        {
            get
            {
                return GetXmlElement(XS_OPTIONS_PROFILE).InnerXml;
            }

            set
            {
                GetXmlElement(XS_OPTIONS_PROFILE).InnerXml = value;
            }
        }

        private string WizardInfoSynchronization
        {
            get
            {
                return GetXmlElement(xsSyncWizard).InnerXml;
            }
            set
            {
                GetXmlElement(xsSyncWizard).InnerXml = value;
            }
        }
        public void ApplyProfile(ICoreProject proj)
        {
            try
            {
                // An empty stored list leaves the project's current loading-object settings
                // untouched.
                if (StrUtilsEx.HasLength(ObjectTypesToLoad))
                {
                    proj.Options.DataLoadingObjects.AsXml = ObjectTypesToLoad;
                }
                Engine.Model.ICatalog catalog = proj.Catalog;
                foreach (SqlObjClass key in catalog.CollectionsByObjectClass.Keys)
                {
                    Engine.Model.IMatchedObjectsCollection objectCollection = (Engine.Model.IMatchedObjectsCollection)catalog.CollectionsByObjectClass[key];
                    string checkedAsXml = GetCheckedAsXml(key);
                    // Object classes with no stored selection keep their current checked state
                    // rather than being cleared.
                    if (StrUtilsEx.HasLength(checkedAsXml))
                    {
                        objectCollection.CheckedAsXml = checkedAsXml;
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, including a cast or parse error, is reported only as a mode
                // mismatch, and the original exception is discarded.
                throw new Exception(string.Format(CultureInfo.CurrentCulture, "This isn’t {0} mode profile.", (IsDataMode ? "Data" : "Structure")));
            }
        }

        /// <summary>
        /// Reads from CP, the active project.
        /// </summary>
        public void FillCheckedProfile()
        {
            Engine.Model.ICatalog matchedMetaWrapper = CP.Catalog;
            ObjectTypesToLoad = CP.Options.DataLoadingObjects.AsXml;
            foreach (SqlObjClass key in matchedMetaWrapper.CollectionsByObjectClass.Keys)
            {
                Engine.Model.IMatchedObjectsCollection objectCollection = (Engine.Model.IMatchedObjectsCollection)matchedMetaWrapper.CollectionsByObjectClass[key];
                SetCheckedAsXml(key, objectCollection.CheckedAsXml);
            }
        }

        public override void FillProjectDocument()
        {
            // Settings are written before the checked profile, so the profile reflects the catalog
            // after options are stored.
            FillProjectDocumentBesidesCheckedProfile();
            FillCheckedProfile();
        }

        public void FillProjectDocumentBesidesCheckedProfile()
        {
            LogonInfo = CP.Database1.AsXml;
            LogonInfo2 = CP.Database2.AsXml;
            // Options are serialized before TreatListAsExclude is cleared, so the document keeps
            // the flag's earlier value while the live options end with false.
            Options = CP.Options.AsXmlString;
            WizardInfoSynchronization = SyncWizard.GetAsXml();
            CP.Options.CommonGeneral.TreatListAsExclude = false;
            // FillCheckedProfile writes this same element again when called from
            // FillProjectDocument.
            ObjectTypesToLoad = CP.Options.DataLoadingObjects.AsXml;
        }

        public string GetCheckedAsXml(SqlObjClass objType)
        {
            // Asking for a class with no stored element creates an empty one and returns an empty
            // string.
            return GetXmlElement(CheckedProfile, objType.ToString()).InnerXml;
        }
        public override void New()
        {
            DataDiffDatabaseInfo databaseInfo = new DataDiffDatabaseInfo();
            databaseInfo.DatabaseName = string.Empty;
            Comments = string.Empty;
            Name = string.Empty;

            // Both databases get a Clone call with the same fresh info whose database name is
            // empty, before base.New resets the file name and flags.
            TP.Database1.DatabaseInfo.Clone(databaseInfo);
            TP.Database2.DatabaseInfo.Clone(databaseInfo);
            base.New();
        }

        public override bool ReadProjectDocument(bool firstTime)
        {
            try
            {
                // On a re-read (firstTime false) of a project never saved or loaded, nothing is
                // applied and false tells the caller no configuration was read.
                if (!firstTime && !IsExists)
                {
                    return false;
                }
                // Databases and options are assigned before ApplyProfile, so the profile's object
                // types and checked items are applied over the options just loaded.
                AssignDbXml(TP.Database1, LogonInfo);
                AssignDbXml(TP.Database2, LogonInfo2);
                TP.Options.AsXmlString = Options;
                SyncWizard.SetXml(WizardInfoSynchronization);
                ApplyProfile(TP);
                return true;
            }
            catch (Exception)
            {
                // Every exception, including the mode message from ApplyProfile, is replaced by
                // this single message.
                throw new Exception("Wrong project structure");
            }
        }

        public void SetCheckedAsXml(SqlObjClass objType, string checkedAsXml)
        {
            // The stored text starts with a line break, matching the ObjectTypesToLoad setter.
            GetXmlElement(CheckedProfile, objType.ToString()).InnerXml = Environment.NewLine + checkedAsXml;
        }

        private void AssignDbXml(DatabaseMetadataCatalog db, string session)
        {
            try
            {
                db.ParseDataSource(session, false);
            }
            catch (CryptographicException)
            {
                warning += string.Format(CultureInfo.CurrentCulture, "Can't decrypt password for {0}.{1} \r\n", db.DatabaseInfo.ServerName, db.DatabaseInfo.DatabaseName);
            }
        }
        #endregion members
    }
}
