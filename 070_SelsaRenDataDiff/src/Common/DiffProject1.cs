/*
 * Stores a data-diff project as an XML document and reads it back. Filling copies connection
 * details, options, per-class use-filter flags, checked-object selections, sync-wizard settings
 * and report settings from CP into named sections. Reading loads those sections into TP.
 * FillProjectDocument(ICoreProject) has to assign CP before the parameterless fill runs, because
 * every fill step reads CP. A document whose Version is not "1" is first converted through
 * DiffProject0 and then read. Password decryption failures are gathered into a warning string
 * instead of being thrown.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Data;
using System.Globalization;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.DataDiff.Engine;
using SelsaRen.DataDiff.Engine.Metadata;
using SelsaRen.DataDiff.Engine.Model;
using SelsaRen.DataDiff.Properties;
using System.Xml;

namespace SelsaRen.DataDiff.Common
{
    internal class DiffProject1 : DiffProjectBase, IDisposable
    {
		#region Public Delegates

		/// <summary>
		/// Delegate for returning generated project name.
		/// </summary>
		/// <param name="coreProject"> Instance of the project. </param>
		/// <returns> Generated project name. </returns>
		public delegate string GenerateProjectName(ICoreProject coreProject);

		#endregion


	    #region Constructors

        /// <summary>
        /// The mode goes through IsDataMode into the document rather than a field, so it is saved
        /// and reloaded with the project.
        /// </summary>
        public DiffProject1(bool isDataMode)
        {
            IsDataMode = isDataMode;
        }

        #endregion


		#region Public Members
		internal ReportOptions ReportSettings { get; } = new ReportOptions();

		internal SynchronizationWizardOptions SyncWizard { get; private set; } = new SynchronizationWizardOptions();

		public XmlElement CheckedProfile
        {
            get
            {
                // Every read stamps Version="1" on the element, so any profile obtained here,
                // including through CheckedProfileAsXml, is tagged as current.
                XmlElement retVal = GetXmlElement(Keys.CheckedProfile);
                retVal.SetAttribute(VERSION, CURRENT_VERSION);
                return retVal;
            }
            set
            {
                if (value.Name != Keys.CheckedProfile)
                {
                    throw new ProjectException(CommonStrings.ProfileHasInvalidFormat);
                }
                XmlElement checkedProfile = CheckedProfile;
                XmlAttribute version = value.Attributes[VERSION];
                // With no Version attribute the value is in the legacy layout: one child per
                // object class, named after the SqlObjClass, where CompareAll="0" means the filter
                // is in use.
                if (version == null)
                {
                    XmlElement node;
                    foreach (SqlObjClass objClass in TP.Catalog.CollectionsByObjectClass.Keys)
                    {
                        node = value[objClass.ToString()];
                        if (node != null)
                        {
                            SetCheckedAsXml(objClass, node.InnerXml);
                            SetUseFilter(objClass, node.GetAttribute("CompareAll") == "0");
                        }
                    }
                    node = value[Keys.ObjectTypesToLoad];
                    if (node != null)
                        ObjectTypesToLoad = node.InnerXml;
                }
                else if (version.Value == CURRENT_VERSION)
                {                    
                    // A current-version profile replaces the whole inner XML. A Version other than
                    // "1" matches neither branch and leaves the profile unchanged.
                    checkedProfile.InnerXml = value.InnerXml;
                }
            }
        }

        public string CheckedProfileAsXml
        {
            get
            {                
                    return CheckedProfile.OuterXml;                
            }
            set
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(value);
                // Passes through the CheckedProfile setter, so the root name is checked and legacy
                // profiles are converted.
                CheckedProfile = doc.DocumentElement;
            }
        }

        public ICoreProject CP { get; private set; }

        public bool IsDataMode
        {
            get 
            {
                XmlAttribute isDataMode = xe.Attributes[Keys.DataMode];
                // A missing attribute means false. Text other than True/False makes
                // Convert.ToBoolean throw.
                return  isDataMode != null && Convert.ToBoolean(isDataMode.Value, CultureInfo.InvariantCulture);
            }
            set
            {
                // bool.ToString gives "True" or "False", which the getter parses back.
                xe.SetAttribute(Keys.DataMode, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        private string LogOnInfo
        {
            get { return GetXmlElement(XS_LOGON).InnerXml; }
            set { GetXmlElement(XS_LOGON).InnerXml = value;}
        }

        private string LogOnInfo2
        {
            get { return GetXmlElement(XS_LOGON2).InnerXml; }
            set { GetXmlElement(XS_LOGON2).InnerXml = value; }
        }

        public XmlElement ObjectPatterns {
            get { return GetXmlElement(Keys.ObjectsPatterns); }
        }

        private string ObjectTypesToLoad
        {
            // This section sits inside CheckedProfile rather than at the top level, so it is saved
            // and restored together with the checked selections.
            get { return GetXmlElement(CheckedProfile, Keys.ObjectTypesToLoad).InnerXml; }
            set 
            {
                XmlElement elem = GetXmlElement(CheckedProfile, Keys.ObjectTypesToLoad);
                // PrependChild moves the element to the front, so SetCheckedAsXml's Type scan and
                // appends never put it behind the class elements.
                CheckedProfile.PrependChild(elem);
                // A leading newline is added before the stored XML. The getter returns it with
                // that newline.
                GetXmlElement(CheckedProfile, Keys.ObjectTypesToLoad).InnerXml = Environment.NewLine + value;
            }
        }

        private string Options
        {
            get { return GetXmlElement(XS_OPTIONS_PROFILE).InnerXml; }
            set { GetXmlElement(XS_OPTIONS_PROFILE).InnerXml = value; }
        }

        protected override string ProductName
        {
            get { return "SelsaRenDiff"; }
        }

        private string ReportOptionsSection
        {
            get { return GetXmlElement(Keys.ReportOptions).InnerXml; }
            set { GetXmlElement(Keys.ReportOptions).InnerXml = value; }
        }

        private string SyncWizardSection
        {
            get { return GetXmlElement(Keys.SyncWizard).InnerXml; }
            set { GetXmlElement(Keys.SyncWizard).InnerXml = value; }
        }

        public XmlElement UsingFilters {
            get { return GetXmlElement(Keys.UsingFilters); }
        }

        public void Dispose() 
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue 
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        public void ApplyUseFilters(ICoreProject proj)
        {
            foreach (IMatchedObjectsCollection moc in proj.Catalog.CollectionsByObjectClass.Values)
            {
                // The flags are inverted: a stored "1" means filtering is on, so CompareAll
                // becomes false.
                moc.CompareAll = !GetUseFilter(moc.ObjectClass);
            }
        }

        public void FillCheckedProfile()
        {
            var catalog = CP.Catalog;
            FillObjectTypesToLoad();
            FillUseFilters();
            foreach (SqlObjClass objClass in catalog.CollectionsByObjectClass.Keys)
            {
                IMatchedObjectsCollection moc = (IMatchedObjectsCollection) catalog.CollectionsByObjectClass[objClass];
                // && binds tighter than ||, so only tables (when LoadDataTables is set) and views
                // (when LoadDataViews is set) have their selections written. Other classes keep
                // whatever profile entries they already have.
                if ( objClass.Equals(SqlObjClass.Table) && CP.Options.DataLoadingObjects.LoadDataTables ||
                     objClass.Equals(SqlObjClass.View) && CP.Options.DataLoadingObjects.LoadDataViews)
                {
                    SetCheckedAsXml(objClass, moc.CheckedAsXml);
                }
            }
        }

        public void FillObjectTypesToLoad()
        {
            ObjectTypesToLoad = CP.Options.DataLoadingObjects.AsXml;
        }

        public void FillProjectDocument(ICoreProject coreProject)
        {
            CP = coreProject;
            FillProjectDocument();
        }

        public override void FillProjectDocument()
        {
            // Version is set first so that a later ReadProjectDocument on this document skips
            // old-format conversion.
            Version = CURRENT_VERSION;

            LogOnInfo = CP.Database1.AsXml;
            LogOnInfo2 = CP.Database2.AsXml;
            Options = CP.Options.AsXmlString;
            FillCheckedProfile();
            SyncWizardSection = SyncWizard.GetAsXml();
            ReportOptionsSection = ReportSettings.GetAsXml();
        }

        public void FillUseFilters()
        {
            foreach (IMatchedObjectsCollection moc in CP.Catalog.CollectionsByObjectClass.Values)
        	{
                SetUseFilter(moc.ObjectClass, !moc.CompareAll);
        	}
        }

        public bool GetUseFilter(SqlObjClass objType)
        {
            XmlAttribute useFilter = UsingFilters.Attributes[objType.ToString()];
            // Only the exact value "1" counts. An absent attribute gives false, which
            // ApplyUseFilters turns into CompareAll = true.
            return useFilter != null && useFilter.Value == "1";
        }

        public override void New()
        {
            BaseConnectionInfo bci2 = new MsSQLConnectionInfo();
			// One blank connection with an empty database name is cloned into both database slots.
			bci2.DatabaseName = string.Empty;
            Comments = string.Empty;
            Name = string.Empty;
            TP.Database1.DatabaseInfo.Clone((DataDiffDatabaseInfo)bci2);
            TP.Database2.DatabaseInfo.Clone((DataDiffDatabaseInfo)bci2);
            ObjectPatterns.RemoveAll();
            base.New();
        }

        public override bool ReadProjectDocument(bool firstTime)
        {
            // Conversion runs outside the try, so its exceptions are not rewrapped as
            // WrongProjectStructure.
            if (Version != CURRENT_VERSION)
            {
                ReadFromOldProject();
            }
            try
            {
                // When this is not the first load and IsExists is false, nothing is read and false
                // is returned.
                if (!firstTime && !IsExists)
                    return false;
                AssignDbXml(TP.Database1, LogOnInfo);
                AssignDbXml(TP.Database2, LogOnInfo2);
                // IgnoreOptions is saved before the options are overwritten and then restored, so
                // the loaded options cannot change it.
                bool ignoreAllOptions = TP.Options.CommonGeneral.IgnoreOptions;
                TP.Options.AsXmlString = Options;
                TP.Options.CommonGeneral.IgnoreOptions = ignoreAllOptions;
                SyncWizard.SetXml(SyncWizardSection);
                ReportSettings.SetXml(ReportOptionsSection);
                ApplyUseFilters(TP);
                ApplyLoadingObjects(TP);
                return true;
            }
            catch (Exception)
            {
                throw new ProjectException(CommonStrings.WrongProjectStructure);
            }
        }

        public void SetCheckedAsXml(SqlObjClass objType, string checkedAsXml)
        {
            // Removes the first child whose Type attribute matches the enum's numeric value. For
            // example, an enum value of 3 matches Type="3". The break ends the loop right after
            // the removal, and only one match is removed.
            foreach (XmlNode node in CheckedProfile.ChildNodes)
            {
                XmlAttribute attr = node.Attributes["Type"];
                if (attr != null && attr.Value == ((long)objType).ToString(CultureInfo.InvariantCulture))
                {
                    CheckedProfile.RemoveChild(node);
                    break;
                }
            }
            // An empty string only removes the old selection, which clears the saved selection for
            // that class.
            if (checkedAsXml.HasLength())
            {
				XmlDocument doc = new XmlDocument();
                doc.LoadXml(checkedAsXml);
                // The element is rebuilt in m_doc with its attributes and inner XML copied,
                // because a node from the temporary XmlDocument cannot be appended to m_doc
                // directly.
                XmlElement elem = m_doc.CreateElement(doc.DocumentElement.Name);
                foreach (XmlAttribute obj in doc.DocumentElement.Attributes)
                {
                    elem.SetAttribute(obj.Name, obj.Value);
                }
                elem.InnerXml = doc.DocumentElement.InnerXml;
                CheckedProfile.AppendChild(elem);
            }
        }

        public void SetUseFilter(SqlObjClass objType, bool useFilter)
        {
            // The attribute name is the enum name, for example Table="1". This is the same key
            // GetUseFilter looks up.
            UsingFilters.SetAttribute(objType.ToString(), useFilter ? "1" : "0");
        }

		protected virtual void Dispose(bool disposing) 
		{ 
		}
		#endregion

		#region Private

        private void ApplyLoadingObjects(ICoreProject proj) {
	        try
	        {
		        // A profile whose ObjectTypesToLoad content cannot be parsed is reported as not
		        // being a data-mode profile.
		        proj.Options.DataLoadingObjects.AsXml = ObjectTypesToLoad;
			}
			catch (Exception)
	        {  
                throw new ProjectException(CommonStrings.ThisIsNotDataModeProfile);
            }
        }

        private void AssignDbXml(DatabaseMetadataCatalog db, string session)
        {
            try
            {
                // A CryptographicException adds a warning line naming the server and database and
                // loading continues. Any other exception propagates to ReadProjectDocument.
                db.ParseDataSource(session, false);
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                warning += string.Format(CultureInfo.CurrentCulture, CommonStrings.CantDecryptPasswordFor + Environment.NewLine,
                    db.DatabaseInfo.ServerName, db.DatabaseInfo.DatabaseName);
            }
        }

        private string warning = string.Empty;

        /// <summary>
        /// Eliminates the visibility of inappropriate namespace
        /// </summary>
        private static class Keys 
        {
            public const string CheckedProfile = "CheckedProfile";
            public const string DataMode = "DataMode";
            public const string ObjectsPatterns = "ObjectPatterns";
            public const string ObjectTypesToLoad = "ObjectTypesToLoad";
            public const string OwnerFilter = "OwnerFilter";
            public const string OwnerMapping = "OwnerMapping";
            public const string ReportOptions = "ReportOptions";
            public const string SyncWizard = "SyncWizard";
            public const string UsingFilters = "UsingFilters";
        }

        private void ReadFromOldProject()
        {
			DiffProject0 oldProject = new DiffProject0(IsDataMode);
            // The old-format reader parses the whole current document, so its sync-wizard settings
            // and checked profile can be reused.
            oldProject.LoadFromXml(m_doc.DocumentElement.OuterXml);
            SyncWizard = oldProject.SyncWizard;
            // The old profile is applied once before the fill so that ObjectTypesToLoad and the
            // use filters taken from it are in place when FillProjectDocument writes them.
            CheckedProfileAsXml = oldProject.CheckedProfileAsXml;
            // Converts the old xml in new format and sets values from old one
            FillProjectDocument(TP);
            // Copies the CheckedProfile as it was than
            CheckedProfileAsXml = oldProject.CheckedProfileAsXml;
        }

        /// <summary>
        /// Compared with both the document Version and the CheckedProfile Version attribute to
        /// choose between conversion and direct reading.
        /// </summary>
        private const string CURRENT_VERSION = "1";
        private const string VERSION = "Version";

        #endregion
    }
}
