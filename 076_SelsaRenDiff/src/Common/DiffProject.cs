/*
 * Stores a database comparison project as an XML document and moves its settings between that
 * document and a CoreProject. FillProjectDocument copies logon data, options, the object selection
 * profile, owner mapping, wizard, report and direction settings out of the project recorded by
 * SetProjectSource, Save or SaveAs into named sections. ReadProjectDocument reads the same
 * sections back into the shared temporary project TP. The Profile section holds one element per
 * object type, keyed by a numeric Type attribute, plus ObjectTypesToLoad and UsingFilters, and
 * several readers move older layouts into it as they go. Static Backup and Unbackup keep one
 * snapshot of a project's XML and flags, shared by all instances.
 */
using System;
using System.Text;
using System.IO;
using SelsaRen.Common.Misc;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Db;
using System.Xml;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using System.Globalization;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Common.Db;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Common
{
    /// <summary>
    /// Saving reads from projectSource, while loading writes into TP, so the two directions work on
    /// different CoreProject objects unless the caller passes TP itself.
    /// </summary>
    public class DiffProject : Project, IDisposable
    {
        // Delegate for generation project name
        public delegate string GenerateProjectName(CoreProject coreProject);

        /// <summary>
        /// Readonly and refreshed through SetXml rather than replaced, so a reference obtained from
        /// SynchronizationWizardOptions stays the live object after loading or New.
        /// </summary>
        readonly SynchronizationWizardOptions synchronizationWizardOptions = new SynchronizationWizardOptions();
        ReportOptions reportOptions = new ReportOptions();

        #region Constants

        /// <summary>
        /// Formatted once at type initialization with the current culture;
        /// StructureProjectExtension is a constant, so it is available here although it is declared
        /// below.
        /// </summary>
        private static string ProjectFilterStruct
            = string.Format(
                CultureInfo.CurrentCulture,
                Properties.strings.ProjectFilterStruct, StructureProjectExtension
            );

        // Project type: structure 
        public const string StructureProjectExtension = "axds";
        // To determine the name and version of the application, which has stored this project
        private const string VERSION = "Version";
        // Current version, only this version must be supported
        public const string CURRENT_VERSION = "2";
        /// <summary>
        /// Version written by FillProjectDocument and stamped on Profile; ReadProjectDocument reads
        /// this and CURRENT_VERSION directly, and AssignDbXml treats logon XML differently for the
        /// two.
        /// </summary>
        public const string NEW_VERSION = "3";
        
        // New sections in project files
        static class Keys
        {
            /// <summary>
            /// Old profile section key name. <seealso cref="Profile"/>
            /// </summary>
            public const string Profile = "Profile";

            /// <summary>
            /// Second root name that the Profile setter accepts, and the section ReadFromOldProject
            /// removes after migrating.
            /// </summary>
            public const string ProfileOld = "CheckedProfile";
            /// <summary>
            /// Name of the filter-flag element, which may sit under Profile or, in older files,
            /// directly under the root.
            /// </summary>
            public const string UsingFilters = "UsingFilters";
            /// <summary>
            /// Child of Profile that holds the loading-objects XML; its setter moves it to the
            /// front of Profile.
            /// </summary>
            public const string ObjectTypesToLoad = "ObjectTypesToLoad";
            /// <summary>
            /// Represents key that corresponds to <see cref="OwnerMapping"/>
            /// </summary>
            public const string OwnerMapping = "OwnerMapping";
            public const string OwnerFilter = "OwnerFilter";
            public const string SynchronizationWizard = "SynchronizationWizard";
            public const string SynchronizationWizardOld = "SyncWizard";
            public const string ReportOptions = "ReportOptions";
            public const string ObjectsPatterns = "ObjectPatterns";
            public const string SyncDirection = "ComparisonDirection";
            /// <summary>
            /// Filled from ProductInfo's formatted version each time the document is filled.
            /// </summary>
            public const string AppVersion = "AppVersion";
        }

        #endregion

        #region Protected properties

        /// <summary>
        /// Gets the product name
        /// </summary>
        protected override string ProductName
        {
            get
            {
                return "SelsaRenDiff";
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets project folder
        /// </summary>
        public override string ProjectFolder 
        {
            get
            {
                return projectFolder;
            }
            set
            {
                projectFolder = value;
            }
        }

        /// <summary>
        /// Get the filter list (separated by |).
        /// </summary>
        /// <returns>The filter list.</returns>
        public static string GetProjectFilter()
        {
            return ProjectFilterStruct;
        }

        /// <summary>
        /// Gets the extension of CurrentProject of files that are supported by this class.
        /// </summary>
        /// <value>The extension.</value>
        public override string CurrentExt
        {
            get
            {
                return StructureProjectExtension;
            }
        }

        /// <summary>
        /// Contains Synchronization Wizard options
        /// </summary>
        public SynchronizationWizardOptions SynchronizationWizardOptions
        {
            get { return synchronizationWizardOptions; }
        }

        /// <summary>
        /// Report options
        /// </summary>
        public ReportOptions ReportSettings
        {
            get
            {
                return reportOptions;
            }
        }

        /// <summary>
        /// Gets or sets options for structure only project(in xml format)    
        /// </summary>
        private string Options
        {
            get
            {
                // Holds the CoreProject option XML written by FillProjectDocument() and loaded
                // back into TP by ReadProjectDocument.
                return GetXmlElement("Options").InnerXml;
            }
            set
            {
                GetXmlElement("Options").InnerXml = value;
            }
        }

        /// <summary>
        /// Gets or sets last process date(processing means comparing and synchronization).
        /// </summary>
        /// <value>The time of last processing.</value>
        public DateTime Processed
        {
            get
            {
                // MinValue is returned when neither parse succeeds, for example when there is no
                // Processed attribute and ProcessedAsString gives an empty value.
                DateTime timeOfLastProcesing = DateTime.MinValue;
                try
                {
                    // The first attempt uses the current culture; the setter writes invariant
                    // text, so the second attempt reads files whose culture format differs from
                    // the reading machine's.
                    timeOfLastProcesing = DateTime.Parse(this.ProcessedAsString);
                }
                catch
                {
                    try
                    {
                        timeOfLastProcesing = DateTime.Parse(this.ProcessedAsString,
                            CultureInfo.InvariantCulture);
                    }
                    catch (ArgumentException)
                    {
                        // Invalid string format specified
                    }
                    catch (FormatException)
                    {
                        // Invalid character in date string
                    }
                }
                return timeOfLastProcesing;
            }
            set
            {
                // Written in invariant form so the getter's fallback can read it back whatever
                // culture is active.
                ProcessedAsString = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets or sets last processed (means compared ans synchronized) date of the project.
        /// </summary>
        public string ProcessedAsString
        {
            get
            {
                // When the attribute is absent, the Value of a new, unattached attribute is
                // returned, which is empty, and the document is left unchanged.
                return (xe.Attributes["Processed"] ?? doc.CreateAttribute("Processed")).Value;
            }
            set
            {
                xe.SetAttribute("Processed", value);
            }
        }

        /// <summary>
        /// Gets or sets the parameters of server
        /// </summary>
        /// <value>The parameters in xml format.</value>
        private string LogonInfo
        {
            get
            {
                // Logon holds Database1's XML and Logon2 holds Database2's; AssignDbXml reads both
                // back in the way Version selects.
                return GetXmlElement("Logon").InnerXml;
            }
            set
            {
                GetXmlElement("Logon").InnerXml = value;
            }
        }
        private string LogonInfo2
        {
            get
            {
                return GetXmlElement("Logon2").InnerXml;
            }
            set
            {
                GetXmlElement("Logon2").InnerXml = value;
            }
        }

        /// <summary>
        /// Represent select ObjectTypesToLoad
        /// </summary>
        private string ObjectTypesToLoad
        {
            get
            {
                return GetXmlElement(Profile, Keys.ObjectTypesToLoad).InnerXml;
            }
            set
            {
                // PrependChild moves the existing element to be Profile's first child, and then
                // its content is replaced with a leading line break followed by value.
                XmlElement ele = GetXmlElement(Profile, Keys.ObjectTypesToLoad);
                Profile.PrependChild(ele);
                GetXmlElement(Profile, Keys.ObjectTypesToLoad).InnerXml = Environment.NewLine + value;
            }
        }

        /// <summary>
        /// Gets or sets profile
        /// </summary>
        public XmlElement Profile
        {
            get
            {
                // Every read stamps the NEW_VERSION attribute, so XML obtained through
                // ProfileAsXml or SaveProfile always carries Version and later goes through the
                // copy branch of the setter.
                var prof = GetXmlElement(Keys.Profile);
                prof.SetAttribute("Version", NEW_VERSION);
                return prof;
            }
            set
            {
                // Only elements named Profile or CheckedProfile are accepted; anything else raises
                // ProjectException before the document is touched.
                if (
                    value.Name != Keys.Profile &&
                    value.Name != Keys.ProfileOld
                    )
                {
                    throw new ProjectException(Properties.strings.ProfileHasInvalidFormat);
                }
                XmlElement prof = Profile;
                // No Version attribute marks the older layout, where each type is a child named
                // after its SqlObjClass value and CompareAll "0" turns that type's filter on; only
                // types in TP's catalog are read. A versioned element instead replaces Profile's
                // children with its own, and its own attributes are not copied.
                if (value.Attributes[VERSION] == null)
                {
                    foreach (SqlObjClass type in TP.Catalog.CollectionsByObjectClass.Keys)
                    {
                        XmlElement e = value[type.ToString()];
                        if (e != null)
                        {
                            // Standard types
                            SetProfileAsXml(type, e.InnerXml);
                            SetUseFilter(type, e.GetAttribute("CompareAll") == "0");
                        }
                    }
                    XmlElement ele = value[Keys.ObjectTypesToLoad];
                    if (ele != null)
                    {
                        ObjectTypesToLoad = ele.InnerXml;
                    }
                }
                else
                {
                    // Backup project
                    prof.InnerXml = value.InnerXml;
                }
            }
        }

        /// <summary>
        /// Gets or sets profile section as xml
        /// </summary>
        public string ProfileAsXml
        {
            get
            {
                return Profile.OuterXml;
            }
            set
            {
                // Parsing into a separate document lets the Profile setter check the root name;
                // malformed text raises an exception from LoadXml before anything changes.
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(value);
                Profile = doc.DocumentElement;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns checked objects collection.
        /// </summary>
        /// <param name="objType">Type of object.</param>
        /// <returns>The specified object type's collection in Xml format, if the specifying object is checked; otherwise an empty string.</returns>
        public string GetCheckedAsXml(SqlObjClass objType)
        {
            // Matches the Type attribute against the enum's numeric value as text, so a type whose
            // value is 8 matches Type="8"; the first match wins, and an absent type gives an empty
            // string, which ApplyLoadingObjects reads as no selection.
            if (Profile.ChildNodes != null)
            {
                foreach (XmlNode node in Profile.ChildNodes)
                {
                    XmlAttribute type = node.Attributes["Type"];
                    if (type != null)
                    {
                        if (type.Value == ((long)objType).ToString())
                        {
                            return node.OuterXml;
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns checked objects collection.
        /// </summary>
        /// <param name="objType">Type of xml node.</param>
		/// <returns>The specified object type's collection in Xml node, if the specifying object is checked; otherwise null.</returns>
        public XmlNode GetCheckedAsXmlNode(SqlObjClass objType)
        {
            // Same lookup as GetCheckedAsXml, but returns the node itself so callers can read
            // attributes such as CompareAll; null when there is no match.
            if (Profile.ChildNodes != null)
            {
                foreach (XmlNode node in Profile.ChildNodes)
                {
                    XmlAttribute type = node.Attributes["Type"];
                    if (type != null)
                    {
                        if (type.Value == ((long)objType).ToString())
                        {
                            return node;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Removes the checked objects collection of a specified object type from the profile.
        /// </summary>
        /// <param name="objType">Type of object.</param>
        public void ClearProfileElements(SqlObjClass objType)
        {
            // Returning right after RemoveChild limits removal to the first match and leaves the
            // loop before the changed ChildNodes collection is enumerated further.
            foreach (XmlNode child in Profile.ChildNodes)
            {
                XmlAttribute type = child.Attributes["Type"];
                if (type != null)
                {
                    if (type.Value == ((long)objType).ToString())
                    {
                        Profile.RemoveChild(child);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Sets checked objects collection for a specified object type.
        /// </summary>
        /// <param name="objType">Type of object.</param>
        /// <param name="checkedAsXml">The object type's checked objects collection in Xml format.</param>
        public void SetProfileAsXml(SqlObjClass objType, string checkedAsXml)
        {
            // The type's previous entry is removed first, so repeated calls replace it instead of
            // adding to it; a null or empty string only clears.
            ClearProfileElements(objType);
            if (!string.IsNullOrEmpty(checkedAsXml))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(checkedAsXml);
                // The parsed element belongs to a separate document, so a copy built against this
                // project's doc is appended; AppendChild rejects a node owned by another document.
                XmlElement x = XmlHelper.GetCopyWithName(this.doc, doc.DocumentElement, doc.DocumentElement.Name);
                Profile.AppendChild(x);
            }
        }

        /// <summary>
        /// Clears objects selection.
        /// </summary>
        public void ClearObjectsSelection()
        {
            // The profile's children are walked backwards, so every typed node and the
            // UsingFilters node are removed in one call.
            XmlElement profile = Profile;
            for (int i = profile.ChildNodes.Count - 1; i >= 0; i--)
            {
                XmlNode node = profile.ChildNodes[i];
                if (node.Attributes["Type"] != null || node.Name == "UsingFilters")
                {
                    profile.RemoveChild(node);
                }
            }
            // Older files may keep UsingFilters directly under the root; the loop stops after
            // removing it so the changed collection is not enumerated further.
            foreach (XmlNode node in xe.ChildNodes)
            {
                if (node.Name == "UsingFilters")
                {
                    xe.RemoveChild(node);
                    break;
                }
            }
        }

        /// <summary>
        /// Fills the checked profile collection.
        /// </summary>
        public void FillCheckedProfile(CoreProject project)
        {
            // ObjectTypesToLoad and the filter flags are written before the per-type elements, so
            // they always reflect the same project state as the selection.
            ICatalog cat = project.Catalog;

            // DFC-Option
            FillObjectTypesToLoad(project);
            FillUseFilters(project);

            // Fill checked profile using methods that are overriden for advanced objects
            foreach (SqlObjClass type in cat.CollectionsByObjectClass.Keys)
            {
                IMatchedObjectsCollection c = (IMatchedObjectsCollection)cat.CollectionsByObjectClass[type];

                // Loaded = true: the object type collection is not empty 
                if (c.Loaded || type == SqlObjClass.Assembly)
                {
                    // Assembly is saved even when its collection is not loaded, so its selection
                    // survives a save; other unloaded types keep no element.
                    SetProfileAsXml(type, c.CheckedAsXml);
                }
            }
        }

        /// <summary>
        /// Retrieve contents of the section 'Profile'
        /// </summary>
        public string GetObjectSelection(CoreProject project)
        {
            // Produces one CheckedAsXml fragment per loaded type, each on its own line, which
            // SetObjectSelection can read back; unlike FillCheckedProfile, an unloaded Assembly is
            // left out.
            StringBuilder s = new StringBuilder();
            ICatalog cat = project.Catalog;
            // Fill checked profile using methods that are overriden for advanced objects
            foreach (SqlObjClass type in cat.CollectionsByObjectClass.Keys)
            {
                IMatchedObjectsCollection c =
                    (IMatchedObjectsCollection)cat.CollectionsByObjectClass[type];

                // Loaded = true: the object type collection is not empty 
                if (c.Loaded)
                {
                    s.AppendLine(c.CheckedAsXml);
                }
            }
            return s.ToString();
        }

        /// <summary>
        /// Assigns contents of the <see cref="Profile"/>
        /// </summary>
        /// <param name="selection">The selection options in Xml format.</param>
        public void SetObjectSelection(string selection)
        {
            // A null selection leaves the profile unchanged.
            if (selection == null)
                return;
            XmlDocument root = new XmlDocument();
            // Wrapping in a temporary element lets the selection hold several top-level elements,
            // which a document root alone would not allow.
            XmlElement temp = root.CreateElement("temp");
            temp.InnerXml = selection;
            foreach (XmlNode child in temp.ChildNodes)
            {
                if (
                    child is XmlElement && 
                    (child as XmlElement).HasAttribute("Type")
                    )
                {
                    // Type is parsed as an unsigned 64-bit number and cast to SqlObjClass;
                    // elements without Type are skipped, and a non-numeric Type raises
                    // FormatException.
                    SqlObjClass objType =
                        (SqlObjClass)Convert.ToUInt64(child.Attributes["Type"].Value);
                    SetProfileAsXml(objType, child.OuterXml);
                }
            }
        }

        /// <summary>
        /// Sets a selection of objects in a comparison tree. A selection is set based on a profile.
        /// </summary>
        /// <param name="project">The project instance.</param>
        public void ApplyProfile(CoreProject project)
        {
            // Loading settings and CompareAll flags are applied before selections; each collection
            // then receives its type's profile XML, or an empty string when the profile has none.
            ApplyLoadingObjects(project);

            ICatalog cat = project.Catalog;
            // Fill checked profile using methods that are overriden for advanced objects
            foreach (SqlObjClass type in cat.CollectionsByObjectClass.Keys)
            {
                IMatchedObjectsCollection c = (IMatchedObjectsCollection)cat.CollectionsByObjectClass[type];
                c.UpdateSelection(GetCheckedAsXml(type), false);
            }
        }

        /// <summary>
        /// Sets the comparison date.
        /// </summary>
        public void UpdateComparedDate()
        {
            // The date is set in memory first; for a project already on disk a separate
            // SampleProject loads the file, takes only this date and saves, so this call writes
            // none of this instance's other changes.
            Processed = DateTime.Now;

            // Update last comparison date in project file
            if (!IsNew)
            {
                SampleProject sampleProject = new SampleProject
                {
                    HandleException = false,
                    SuppressException = true
                };

                sampleProject.LoadFromFile(FileName);
                sampleProject.Processed = this.Processed;
                sampleProject.Save();
            }
        }

        /// <summary>
        /// Set on/off loading of objects
        /// </summary>
        /// <param name="p"></param>
        private void ApplyLoadingObjects(CoreProject p)
        {
            try
            {
                // Every collection starts with CompareAll true, and the branches below override
                // it.
                p.Options.StructureLoadingObjects.AsXml = ObjectTypesToLoad;
                foreach (IMatchedObjectsCollection c in p.Catalog.CollectionsByObjectClass.Values)
                    c.CompareAll = true;

                // A UsingFilters element under the root or under Profile takes precedence:
                // CompareAll becomes the inverse of the stored flag, so a type marked "1" is
                // compared by its selection, and a missing flag means compare all.
                if (xe["UsingFilters"] != null || Profile["UsingFilters"] != null)
                {
                    foreach (IMatchedObjectsCollection c in p.Catalog.CollectionsByObjectClass.Values)
                    {
                        c.CompareAll = !GetUseFilter(c.ObjectClass);
                    }
                }
                else
                {
                    // Without UsingFilters, each type's CompareAll comes from the CompareAll
                    // attribute on its profile node; "0" gives Convert.ToInt16 0 and so false,
                    // while any non-zero number gives true.
                    foreach (SqlObjClass type in p.Catalog.CollectionsByObjectClass.Keys)
                    {
                        IMatchedObjectsCollection c = (IMatchedObjectsCollection)p.Catalog.CollectionsByObjectClass[type];
                        string ss = GetCheckedAsXml(type);
                        bool fl = false;
                        try
                        {
                            XmlNode node = GetCheckedAsXmlNode(type);
                            if (node != null)
                            {
                                XmlAttribute a = node.Attributes["CompareAll"];
                                if (a != null)
                                {
                                    c.CompareAll =
                                        Convert.ToBoolean(
                                            Convert.ToInt16(a.Value));
                                    fl = true;
                                }
                            }
                        }
                        catch
                        {
                        }
                        // When the attribute is absent or unreadable, CompareAll is true only if
                        // the profile has no element for the type, so a type with a saved
                        // selection is compared by that selection.
                        if (!fl)
                        {
                            c.CompareAll = (ss == string.Empty);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // If the DFC-option, which corresponds to an object type, does 
                // not exist, then it means that project is structure only.
                throw new ProjectException(Properties.strings.ThisIsNotStructModeProfile);
            }
        }

        /// <summary>
        /// Reading moves an old root-level UsingFilters into Profile first; setting copies only the
        /// given element's children into that element, not its attributes.
        /// </summary>
        public XmlElement UsingFilters
        {
            get { return GetUsingFiltersWithAccommodationToPrevVersion; }
            set { GetUsingFiltersWithAccommodationToPrevVersion.InnerXml = value.InnerXml; }
        }

        /// <summary>
        /// Obsolete
        /// </summary>
        private XmlElement GetUsingFiltersWithAccommodationToPrevVersion
        {
            get
            {
                // Looks for UsingFilters both directly under the root, as older files have it, and
                // under Profile.
                XmlNode oldUsingFilters = null;
                foreach (XmlNode node in xe)
                {
                    if (node.Name == "UsingFilters")
                    {
                        oldUsingFilters = node;
                        break;
                    }
                }
                XmlNode newUsingFilters = null;
                foreach (XmlNode node in Profile.ChildNodes)
                {
                    if (node.Name == "UsingFilters")
                    {
                        newUsingFilters = node;
                        break;
                    }
                }
                // The root-level element is always removed; it moves into Profile only when
                // Profile has none, otherwise the Profile copy is kept and the old content is
                // dropped.
                if (oldUsingFilters != null)
                {
                    xe.RemoveChild(oldUsingFilters);
                    if (newUsingFilters == null)
                    {
                        Profile.AppendChild(oldUsingFilters);
                    }
                }
                return GetXmlElement(Profile,"UsingFilters");
            }
        }
        
        /// <summary>
        /// Obsolete
        /// </summary>
        public string UsingFiltersAsXml
        {
            get
            {
                return UsingFilters.OuterXml;
            }
            set
            {
                // Existing flags are cleared first, so a flag missing from value reads as off in
                // GetUseFilter; only value's root attributes are copied, and its children are
                // ignored.
                XmlElement uf = UsingFilters;
                uf.RemoveAllAttributes();
                if (!string.IsNullOrEmpty(value))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(value);
                    foreach (XmlAttribute a in doc.DocumentElement.Attributes)
                    {
                        uf.SetAttribute(a.Name, a.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Obsolete
        /// </summary>
        public bool GetUseFilter(SqlObjClass objType)
        {
            // Each flag is an attribute named after the type's enum name; only the value "1" means
            // the filter is on, and a missing attribute means off.
            XmlAttribute attr = UsingFilters.Attributes[objType.ToString()];
            return (attr != null && attr.Value == "1");
        }
        
        /// <summary>
        /// Sets a filter either on or off for a given object type
        /// </summary>
        /// <param name="objType">object type</param>
        /// <param name="useFilter">on or off</param>
        internal void SetUseFilter(SqlObjClass objType, bool useFilter)
        {
            // Writes "1" or "0", matching the "1" test in GetUseFilter.
            UsingFilters.SetAttribute(objType.ToString(), (useFilter) ? "1" : "0");
        }

        /// <summary>
        /// Obsolete
        /// </summary>
        public void ApplyUseFilters(CoreProject project)
        {
            // Inverse of FillUseFilters: a type whose filter flag is on does not compare all
            // objects.
            foreach (IMatchedObjectsCollection c in project.Catalog.CollectionsByObjectClass.Values)
                c.CompareAll = !GetUseFilter(c.ObjectClass);
        }

        /// <summary>
        /// Obsolete
        /// </summary>
        public void FillUseFilters(CoreProject project)
        {
            foreach (IMatchedObjectsCollection c in project.Catalog.CollectionsByObjectClass.Values)
                SetUseFilter(c.ObjectClass, !c.CompareAll);
        }


        #endregion

        #region Private Properties
        /// <summary>
        /// Mirrors the project's OwnersMap XML; FillProjectDocument() writes it and
        /// ReadProjectDocument loads it into TP.
        /// </summary>
        public string OwnerMapping
        {
            get
            {
                return GetXmlElement(Keys.OwnerMapping).InnerXml;
            }
            set
            {
                GetXmlElement(Keys.OwnerMapping).InnerXml = value;
            }
        }

        /// <summary>
        /// Mirrors the project's OwnersFilter XML, written and read in the same way as
        /// OwnerMapping.
        /// </summary>
        public string OwnerFilter
        {
            get
            {
                return GetXmlElement(Keys.OwnerFilter).InnerXml;
            }
            set
            {
                GetXmlElement(Keys.OwnerFilter).InnerXml = value;
            }
        }

        private string SyncWizardSection
        {
            get
            {
                return GetXmlElement(Keys.SynchronizationWizard).InnerXml;
            }
            set
            {
                GetXmlElement(Keys.SynchronizationWizard).InnerXml = value;
            }
        }

        private string ReportOptionsSection
        {
            get
            {
                return GetXmlElement(Keys.ReportOptions).InnerXml;
            }
            set
            {
                GetXmlElement(Keys.ReportOptions).InnerXml = value;
            }
        }
        
        /// <summary>
        /// Holds ComparisonDirection as its integer value in text; ReadProjectDocument ignores text
        /// that does not convert.
        /// </summary>
        private string SyncDirection
        {
            get
            {
                return GetXmlElement(Keys.SyncDirection).InnerXml;
            }
            set
            {
                GetXmlElement(Keys.SyncDirection).InnerXml = value;
            }
        }

        /// <summary>
        /// Represents SelsaRen Diff App Version in project.
        /// </summary>
        public string AppVersion
        {
            get
            {
                return GetXmlElement(Keys.AppVersion).InnerXml;
            }
            set
            {
                GetXmlElement(Keys.AppVersion).InnerXml = value;
            }
        }

        /// <summary>
        /// Patterns for objects to match
        /// </summary>
        public XmlElement ObjectPatterns
        {
            get
            {
                return GetXmlElement(Keys.ObjectsPatterns);
            }
            set
            {
                GetXmlElement(Keys.ObjectsPatterns).InnerXml = value.InnerXml;
            }
        }

        /// <summary>
        /// Each read returns Core.TempProject, so ReadProjectDocument, ReadFromOldProject, New and
        /// the old-layout Profile setter all work on that one shared project.
        /// </summary>
        private static CoreProject TP
        {
            get { return Core.TempProject; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Clone project. None hadling of cirtain load exceptions can affect
        /// this operation
        /// </summary>
        /// <returns></returns>
        public DiffProject Clone()
        {
            // The copy is made by serializing to XML and loading it into a fresh instance, so only
            // state held in the document carries over; projectSource is not set on the copy.
            DiffProject d = new DiffProject();
            d.SetProjectAsXml(GetProjectAsXml());
            return d;
        }

        /// <summary>
        /// Project that FillProjectDocument() reads from; set by SetProjectSource and by the
        /// methods that call it.
        /// </summary>
        private CoreProject projectSource;
        /// <summary>
        /// Collects one line for each logon whose password could not be decrypted while loading.
        /// </summary>
        private string warning = string.Empty;
        private string projectFolder;

        public void SetProjectSource(CoreProject project)
        {
            projectSource = project;
        }

        public static string GetNewProjectName(CoreProject tp)
        {
            IDatabaseInfo i1 = tp.Database1.DatabaseInfo;
            IDatabaseInfo i2 = tp.Database2.DatabaseInfo;
            StringBuilder s = new StringBuilder();
            // A database read from a snapshot file adds no name: databases A and B give "A_B", a
            // snapshot on the first side gives "B", and snapshots on both sides give an empty
            // name.
            if (String.IsNullOrEmpty(i1.SnapshotFilename))
            {
                s.Append(i1.DatabaseName);
            }
            if (String.IsNullOrEmpty(i2.SnapshotFilename))
            {
                if (s.Length > 0)
                {
                    s.Append('_');
                }
                s.Append(i2.DatabaseName);
            }
            return s.ToString();
        }

        private void PrepareToSave(CoreProject project)
        {
            // FillProjectDocument() reads projectSource, so the project to save from must be
            // recorded before anything fills the document.
            SetProjectSource(project);
        }

        /// <summary>
        /// Saves project
        /// </summary>
        public void Save(CoreProject project)
        {
            PrepareToSave(project);
            Save();
        }

        /// <summary>
        /// Save as project
        /// </summary>
        public void SaveAs(CoreProject project)
        {
            PrepareToSave(project);
            SaveAs();
        }

        /// <summary>
        /// Saves the profile.
        /// </summary>
        /// <param name="profilePath">path to the profile file.</param>
        public void SaveProfile(string profilePath, CoreProject project)
        {
            // Refills whole profile
            FillProjectDocument(project);
            // The whole document is refilled even when profilePath is empty; only the Profile
            // element is then written to the file, formatted.
            if (!String.IsNullOrEmpty(profilePath))
            {
                XmlDocument profileDocument = new XmlDocument();
                // Profile is loaded into its own document so it can be formatted and written as a
                // standalone file.
                profileDocument.LoadXml(Profile.OuterXml);
                string outerXml = StrUtils.GetFormattedXml(profileDocument);
                StrUtils.WriteFileUnicodeString(profilePath, outerXml);
            }
        }

        /// <summary>
        /// Load profile
        /// </summary>
        /// <param name="profilePath"></param>
        public void LoadProfile(string profilePath, CoreProject project)
        {
            if (!String.IsNullOrEmpty(profilePath))
            {
                // The file passes through ProfileAsXml, which checks the root name, and the result
                // is applied to project at once; an empty path does nothing.
                ProfileAsXml = File.ReadAllText(profilePath);
                ApplyProfile(project);
            }
        }

        /// <summary>
        /// Fills the project document.
        /// </summary>
        public void FillProjectDocument(CoreProject sourceProject)
        {
            // Also records the source for later calls to the parameterless overload and to Backup.
            projectSource = sourceProject;
            FillProjectDocument();
        }

        /// <summary>
        /// Fills the project document.
        /// </summary>
        public override void FillProjectDocument()
        {
            // Marks the document as NEW_VERSION, which later makes AssignDbXml use
            // ParseDatabaseInfoXml for the logon sections.
            Version = NEW_VERSION;
            AppName = "SelsaRen Diff";
            AppVersion = ProductInfo.Instance.FormatVersion;

            // projectSource must already be set through SetProjectSource, Save, SaveAs or the
            // other overload, because it is dereferenced straight away.
            CoreProject ss = projectSource;

            LogonInfo = ss.Database1.AsXml;
            LogonInfo2 = ss.Database2.AsXml;
            Options = ss.Options.AsXmlString;

            // DFC-Option
            FillCheckedProfile(ss);

            OwnerMapping = ss.Structure.OwnersMap.AsXml;
            OwnerFilter = ss.Structure.OwnersFilter.AsXml;
            SyncWizardSection =
                SynchronizationWizardOptions.GetAsXml();
            ReportOptionsSection = ReportSettings.GetAsXml();
            // Stored as the enum's integer so ReadProjectDocument can convert it back with
            // Convert.ToInt32.
            SyncDirection = ((int)ss.ComparisonDirection).ToString();
        }

        /// <summary>
        /// Fills the objects to load.
        /// </summary>
        /// <param name="project">The project instance to load specific objects.</param>
        public void FillObjectTypesToLoad(CoreProject project)
        {
            // Goes through the ObjectTypesToLoad setter, which also places the element first in
            // Profile.
            ObjectTypesToLoad = project.Options.StructureLoadingObjects.AsXml;
        }

        #endregion

        #region Private Methods

        private void AssignDbXml(DatabaseMetadataCatalog db, string session)
        {
            try
            {
                // Files of version "2" are read through AsXml; every other version, including
                // NEW_VERSION and migrated files, goes through ParseDatabaseInfoXml.
                if (Version == CURRENT_VERSION)
                {
                    db.AsXml = session;
                }
                else
                {
                    db.ParseDatabaseInfoXml(session);
                }
            }
            catch (System.Security.Cryptography.CryptographicException)
            {
                // A password that cannot be decrypted does not stop loading; a line naming the
                // server and database is appended to warning instead.
                warning +=
                    string.Format(
                        Properties.strings.CantDecryptPasswordFor + Environment.NewLine,
                        db.DatabaseInfo.ServerName, db.DatabaseInfo.DatabaseName);
            }
        }
        /// <summary>
        /// Loads from old format
        /// </summary>
        /// <returns></returns>
        private bool ReadFromOldProject()
        {
            // Version 3.1 and below
            DiffProject1 pr = new DiffProject1();
            // DiffProject1 parses the whole current document in the older layout, and success lets
            // its wizard options and checked profile seed this project.
            if (pr.LoadFromXml(doc.DocumentElement.OuterXml))
            {
                synchronizationWizardOptions.SetXml(pr.SyncWizard.GetAsXml());
                ProfileAsXml = pr.CheckedProfileAsXml;
                // FillProjectDocument(TP) rebuilds every section from TP and overwrites the
                // profile with TP's selection, so the old profile is assigned again afterwards; it
                // also sets Version to NEW_VERSION for the rest of loading.
                FillProjectDocument(TP);
                ProfileAsXml = pr.CheckedProfileAsXml;
                // The old-layout sections are dropped so the migrated document keeps only the
                // current ones.
                RemoveSection("CheckedProfile");
                RemoveSection("SyncWizard");
                return true;
            }
            return false;
        }

        private void RemoveSection(string keyName)
        {
            XmlElement e = xe[keyName];
            if (e != null)
            {
                xe.RemoveChild(e);
            }
        }

        /// <summary>
        /// Reads the project document.
        /// </summary>
        /// <returns>True or false.</returns>
        public override bool ReadProjectDocument(bool firstTime)
        {
            // Documents of version "2" or "3" are read directly; any other version is first
            // migrated by ReadFromOldProject, and a failed migration returns false.
            if (Version != NEW_VERSION && Version != CURRENT_VERSION && !ReadFromOldProject())
            {
                return false;
            }
            try
            {
                // Outside the first load, a project that does not exist returns false without
                // reading anything.
                if ((firstTime == false) && IsExists == false)
                    return false;

                AssignDbXml(TP.Database1, LogonInfo);
                AssignDbXml(TP.Database2, LogonInfo2);
                // IgnoreOptions is saved before and restored after loading Options, so the stored
                // options never change that one setting in TP.
                bool ignoreOptions = TP.Options.CommonGeneral.IgnoreOptions;
                TP.Options.AsXmlString = Options;
                TP.Options.CommonGeneral.IgnoreOptions = ignoreOptions;
                TP.Structure.OwnersMap.AsXml = OwnerMapping;
                TP.Structure.OwnersFilter.AsXml = OwnerFilter;
                SynchronizationWizardOptions.SetXml(SyncWizardSection);
                ReportSettings.SetXml(ReportOptionsSection);

                // ApplyUseFilters sets CompareAll, and ApplyLoadingObjects then resets and sets it
                // again from UsingFilters or the profile, so the second call decides the final
                // flags.
                ApplyUseFilters(TP);
                ApplyLoadingObjects(TP);

                try
                {
                    // Text that is not a number, or exceeds the Int32 range, leaves TP's current
                    // direction unchanged.
                    TP.ComparisonDirection = (ComparisonDirection)Convert.ToInt32(SyncDirection);
                }
                catch (FormatException)
                {
                }
                catch (OverflowException)
                {
                }
                return true;
            }
            catch (Exception)
            {
                // Any other failure, including the ProjectException raised by ApplyLoadingObjects,
                // is reported as WrongProjectStructure.
                throw new ProjectException(Properties.strings.WrongProjectStructure);
            }

        }

        /// <summary>
        /// Gets the project filter.
        /// </summary>
        /// <value>The project filter.</value>
        public override string Filter
        {
            get
            {
                return GetProjectFilter();
            }
        }

        #endregion

        #region Override methods

        /// <summary>
        /// Clears project data, prepares new project.
        /// </summary>
        public override void New()
        {
            // Both databases' info is reset from a fresh session whose DatabaseName is empty.
            DiffSession session = new DiffSession();
            session.DatabaseName = string.Empty;
            Comments = string.Empty;
            Name = "New Project";
            TP.Database1.DatabaseInfo.Clone(session);
            TP.Database2.DatabaseInfo.Clone(session);
            ObjectPatterns.RemoveAll();

            // User settings
            SynchronizationWizardOptions tempWizardOptions = new SynchronizationWizardOptions();
            // Wizard options are reset by loading a default instance's XML into the same readonly
            // object.
            SynchronizationWizardOptions.SetXml(tempWizardOptions.GetAsXml());

            TP.Structure.OwnersFilter.Filter.Clear();
            TP.Structure.OwnersMap.OwnersMap.Clear();
            TP.Structure.OwnersMap.OwnersMap.Clear();
            // Options are reset by round-tripping the default options through XML.
            TP.Options.OptionsFromXml(SelsaRen.Diff.Engine.Options.Options.DefaultOptions.OptionsToXml());
            TP.ComparisonDirection = ComparisonDirection.FromMasterToTarget;

            // The object selection and filter flags are cleared before base.New() runs.
            ClearObjectsSelection();
            base.New();
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
        }

        #endregion

        #region Fields

        #region Backup Fields

        /// <summary>
        /// Storing state
        /// </summary>
        struct StoredState
        {
            public bool IsExists;
            public bool IsNew;
            public bool IsDirty;
            public string FileName;
            public string xmlContent;
        }

        /// <summary>
        /// One static slot shared by all DiffProject instances, so a second Backup overwrites the
        /// first before any Unbackup.
        /// </summary>
        static StoredState storedState;

        /// <summary>
        /// Gets xml document.
        /// </summary>
        internal XmlDocument Doc
        {
            // Lets Backup serialize the underlying document.
            get
            {
                return doc;
            }
        }

        /// <summary>
        /// Save state before load
        /// </summary>
        /// <param name="pr"></param>
        public static void Backup(DiffProject pr)
        {
            storedState.IsExists = pr.IsExists;
            storedState.IsNew = pr.IsNew;
            storedState.IsDirty = pr.IsDirty;
            storedState.FileName = pr.FileName;
            StringWriter sw = new StringWriter(new StringBuilder());
            // Only an existing project has its document refilled and serialized, and that refill
            // reads projectSource, so it must be set; otherwise an empty string is stored and
            // Unbackup does not reload it.
            if (pr.IsExists)
            {
                pr.FillProjectDocument();
                pr.Doc.Save(sw);
                storedState.xmlContent = sw.ToString();
            }
            else
            {
                storedState.xmlContent = string.Empty;
            }
        }

        /// <summary>
        /// Restore loaded project
        /// </summary>
        /// <param name="pr"></param>
        public static void Unbackup(DiffProject pr)
        {
            if (storedState.IsExists)
            {
                // The XML is reloaded only if the project existed; the flags and file name are
                // assigned afterwards, so the stored values are the final ones.
                pr.LoadFromXml(storedState.xmlContent);
            }
            pr.IsExists = storedState.IsExists;
            pr.IsNew = storedState.IsNew;
            pr.IsDirty = storedState.IsDirty;
            pr.FileName = storedState.FileName;
        }

        #endregion
        #endregion
    }
}
