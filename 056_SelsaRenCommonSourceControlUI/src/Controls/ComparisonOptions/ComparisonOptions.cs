using System;
using System.Collections;
using System.Text;
using SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.OptionsFolder;
using System.Xml;
using SelsaRen.Common.SourceControl.UI.Properties;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions
{
    /// <summary>
    /// Comparison Options
    /// </summary>
    public class ComparisonOptions
    {
        /// <summary>
        /// Default Comparison Options
        /// </summary>
        public static ComparisonOptions DefaultComparisonOptions
        {
            // Shared instance created by the static initializer below. The setter replaces it for
            // every caller that reads it afterwards.
            get { return s_defaultComparisonOptions; }
            set{s_defaultComparisonOptions = value;}
        }
        
        // -------   Common General
        /// <summary>
        /// Comparison Options Common General
        /// </summary>
        public readonly OptionsCommonGeneral CommonGeneral = new OptionsCommonGeneral();
        /// <summary>
        /// Comparison Options Header Script
        /// </summary>
        public readonly OptionsHeaderScript HeaderScript = new OptionsHeaderScript();
        /// <summary>
        /// Comparison Options Common Output Script
        /// </summary>
        public readonly OptionsCommonOutputScript CommonOutputScript = new OptionsCommonOutputScript();
        /// <summary>
        /// Comparison Options Structure Comparison Ignored Others
        /// </summary>
        public readonly OptionsStructureComparisonIgnoredOthers StructureComparisonIgnoredOthers = new OptionsStructureComparisonIgnoredOthers();
        /// <summary>
        /// Comparison Options Structure Comparison Ignored Tables
        /// </summary>
        public readonly OptionsStructureComparisonIgnoredTables StructureComparisonIgnoredTables = new OptionsStructureComparisonIgnoredTables();
        /// <summary>
        /// Comparison Options Structure Synchronization
        /// </summary>
        public readonly OptionsStructureSynchronization StructureSynchronization = new OptionsStructureSynchronization();
        /// <summary>
        /// Comparison Options Structure Synchronization Owners
        /// </summary>
        public readonly OptionsStructureSynchronizationOwners StructureSynchronizationOwners = new OptionsStructureSynchronizationOwners();


        /// <summary>
        /// Every option group in lookup order. OptionExists, GetOption and SetDefaults all walk
        /// this list.
        /// </summary>
        private readonly ArrayList m_allOptions = new ArrayList();
        /// <summary>
        /// Only groups in this list take part in OptionsFromXml and OptionsToXml. The constructor
        /// adds every group from m_allOptions to it.
        /// </summary>
        private readonly ArrayList m_serializedOptions = new ArrayList();
        
        /// <summary>
        /// created comparison options
        /// </summary>
        public ComparisonOptions()
        {
            // The order matters: when two groups know the same name, GetOption returns the option
            // from the earlier group.
            m_allOptions.Add(CommonGeneral);
            m_allOptions.Add(HeaderScript);
            m_allOptions.Add(CommonOutputScript);
            m_allOptions.Add(StructureComparisonIgnoredOthers);
            m_allOptions.Add(StructureComparisonIgnoredTables);
            m_allOptions.Add(StructureSynchronization);
            m_allOptions.Add(StructureSynchronizationOwners);
            m_serializedOptions.AddRange(m_allOptions);
        }

# region Comparison Options constructs/desconstruct & serialization

        /// <summary>
        /// Destroy comparison options
        /// </summary>
        ~ComparisonOptions()
        {
            // A finalizer runs on the finalizer thread at a time the garbage collector chooses, so
            // nothing Save does may depend on UI state or on other objects still being alive.
            Save();
        }

        /// <summary>
        ///  Save comparison options
        /// </summary>
        public void Save()
        {
        }

        /// <summary>
        /// Option exists
        /// </summary>
        /// <param name="optionName">option name</param>
        /// <returns></returns>
        public bool OptionExists(string optionName)
        {
            // Linear scan over all groups. The name comparison is whatever each group's
            // OptionExists does.
            foreach (OptionGroup group in m_allOptions)
            {
                if(group.OptionExists(optionName))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Get Option
        /// </summary>
        /// <param name="optionName">option Name</param>
        /// <returns></returns>
        Option GetOption(string optionName)
        {
            // The first group that contains the name wins, and any later duplicate is never
            // reached.
            foreach (OptionGroup group in m_allOptions)
            {
                if (group.OptionExists(optionName))
                {
                    return group.GetOption(optionName);
                }
            }
            // Unknown names throw a plain Exception carrying the formatted name. Every SetOption
            // and GetOptionAs* overload surfaces it, as do the properties that look options up by
            // name.
            throw new Exception(string.Format(GuiStrings.OptionDoesNotExist, optionName));
        }

        /// <summary>
        /// set option string
        /// </summary>
        /// <param name="optionName">option name</param>
        /// <param name="optval">option value</param>
        public void SetOption(string optionName, string optval)
        {
            // Conversion from the string, bool or int form is left to the Option itself.
            GetOption(optionName).AsString = optval;
        }
        /// <summary>
        /// set option boolean
        /// </summary>
        /// <param name="optionName">option name</param>
        /// <param name="optval">option value</param>
        public void SetOption(string optionName, bool optval)
        {
            GetOption(optionName).AsBoolean = optval;
        }
        /// <summary>
        /// set option int
        /// </summary>
        /// <param name="optionName">option name</param>
        /// <param name="optval">option value</param>
        public void SetOption(string optionName, int optval)
        {
            GetOption(optionName).AsInteger = optval;
        }
        /// <summary>
        /// Get option string
        /// </summary>
        /// <param name="optionName">option name</param>
        /// <returns></returns>
        public string GetOptionAsString(string optionName)
        {
            return GetOption(optionName).AsString;
        }
        /// <summary>
        /// Get option boolean
        /// </summary>
        /// <param name="optionName">option name</param>
        /// <returns></returns>
        public bool GetOptionAsBoolean(string optionName)
        {
            return GetOption(optionName).AsBoolean;
        }
        /// <summary>
        /// get option integer
        /// </summary>
        /// <param name="optionName">option name</param>
        /// <returns></returns>
        public int GetOptionAsInteger(string optionName)
        {
            return GetOption(optionName).AsInteger;
        }

        
        
        /// <summary>
        /// Set defaults
        /// </summary>
        public void SetDefaults()
        {
            // Each group restores its own defaults. The static Author and Legal values are not
            // reset here.
            foreach (OptionGroup group in m_allOptions)
            {
                group.SetDefaults();
            }
        }
        /// <summary>
        /// As Xml
        /// </summary>
        public XmlDocument AsXml
        {
            get
            {
                // The getter always returns null and the setter discards its value. XML passes
                // through OptionsFromXml and OptionsToXml instead.
                return null;
            }
            set
            {
            }
        }
        /// <summary>
        /// Options from xml
        /// </summary>
        /// <param name="xmlOptions"></param>
        public void OptionsFromXml(string xmlOptions)
        {
            // The whole string goes to every serialized group, so each group has to pick out its
            // own part.
            foreach (OptionGroup group in m_serializedOptions)
            {
                group.AsXml = xmlOptions;
            }
        }
        /// <summary>
        /// Options to xml
        /// </summary>
        /// <returns></returns>
        public string OptionsToXml()
        {
            // Example: with no serialized groups the result is "<Options>\r\n</Options>\r\n".
            StringBuilder result = new StringBuilder();
            result.Append("<Options>\r\n");
            foreach (OptionGroup group in m_serializedOptions)
            {
                // Group fragments are appended in list order with no separator, so each fragment
                // must be complete XML on its own.
                result.Append(group.AsXml);
            }
            result.Append("</Options>\r\n");
            return result.ToString();
        }
        

#endregion

// -------------------------------------------------------------------------------------------------
// -------------------------------------------------------------------------------------------------
#region Common

        // ---------------------------------------------- Common tag
        /// <summary>
        /// Include Error
        /// </summary>
        public bool IncludeError
        {
            get { return CommonGeneral.IncludeError; }
            set { CommonGeneral.IncludeError = value; }
        }
        



        /// <summary>
        /// Static initializers run in textual order, so this instance is built while s_legal and
        /// s_author are still null. The constructor does not read them; code added there that reads
        /// Author or Legal would get null.
        /// </summary>
        private static ComparisonOptions s_defaultComparisonOptions = new ComparisonOptions();
        
        /// <summary>
        /// These two values are static, so every ComparisonOptions instance shares the same legal
        /// text and author.
        /// </summary>
        private static string s_legal=ControlStrings.InsertLegalTagDefault;
        private static string s_author = ControlStrings.InsertAuthorNameDefault;

        /// <summary>
        /// Author
        /// </summary>
        public string Author
        {
            // Backed by a static field, so setting Author on one instance changes it for all
            // instances and for AuthorAsStatic.
            get { return s_author; }
            set { AuthorAsStatic = value; }
        }

        /// <summary>
        /// Author as Static
        /// </summary>
        public static string AuthorAsStatic
        {
            get{return s_author;}
            set { s_author = value; }
        }

        /// <summary>
        /// Legal
        /// </summary>
        public string Legal
        {
            get { return s_legal; }
            set { LegalAsStatic = value;}
        }

        /// <summary>
        /// Legal as static
        /// </summary>
        public static string LegalAsStatic
        {
            get { return s_legal; }
            set { s_legal = value; }
        }
        

#endregion

// -------------------------------------------------------------------------------------------------
// -------------------------------------------------------------------------------------------------
#region   Header script
        // ---------------------------------------------- Header script
        /// <summary>
        /// Suppress script Header
        /// </summary>
        public bool SuppressScriptHeader
        {
            // Looked up by name through the group list rather than through a group field. The call
            // throws if no group defines this name.
            get { return GetOptionAsBoolean(@"SuppressScriptHeader"); }
            set { GetOption(@"SuppressScriptHeader").AsBoolean = value; }
        }
        /// <summary>
        /// Use author header
        /// </summary>
        public bool UseAuthorHeader
        {
            get { return HeaderScript.UseAuthorHeader; }
            set { HeaderScript.UseAuthorHeader = value; }
        }
        /// <summary>
        /// Header Data Time
        /// </summary>
        public bool HeaderDateTime
        {
            get { return HeaderScript.HeaderDateTime; }
            set { HeaderScript.HeaderDateTime = value; }
        }
        /// <summary>
        /// Use Legal Header
        /// </summary>
        public bool UseLegalHeader
        {
            get { return HeaderScript.UseLegalHeader; }
            set { HeaderScript.UseLegalHeader = value; }
        }

#endregion
// -------------------------------------------------------------------------------------------------
// -------------------------------------------------------------------------------------------------
#region Common output script
        // ---------------------------------------------- Common output script
        /// <summary>
        /// Suppress comments
        /// </summary>
        public bool SuppressComments
        {
            // Name-based like SuppressScriptHeader. A misspelled name fails only at run time, with
            // the GetOption exception.
            get { return GetOptionAsBoolean(@"SuppressComments"); }
            set { GetOption(@"SuppressComments").AsBoolean = value; }
        }
        /// <summary>
        /// Suppress print statements
        /// </summary>
        public bool SuppressPrintStatements
        {
            get { return GetOptionAsBoolean(@"SuppressPrintStatements"); }
            set { GetOption(@"SuppressPrintStatements").AsBoolean = value; }
        }

#endregion        
// -------------------------------------------------------------------------------------------------
// -------------------------------------------------------------------------------------------------
#region Structure comparison ignored Others options
        // ---------------------------------------------- Structure comparison ignored Others options
        /// <summary>
        /// Ignore permissions
        /// </summary>
        public bool IgnorePermissions
        {
            get { return StructureComparisonIgnoredOthers.IgnorePermissions; }
            set { StructureComparisonIgnoredOthers.IgnorePermissions = value; }
        }
        /// <summary>
        /// Ignore replication triggers
        /// </summary>
        public bool IgnoreReplicationTriggers
        {
            get { return StructureComparisonIgnoredOthers.IgnoreReplicationTriggers; }
            set { StructureComparisonIgnoredOthers.IgnoreReplicationTriggers = value; }
        }
        /// <summary>
        /// Ignore Authorization
        /// </summary>
        public bool IgnoreAuthorization
        {
            get { return StructureComparisonIgnoredOthers.IgnoreAuthorization; }
            set { StructureComparisonIgnoredOthers.IgnoreAuthorization = value; }
        }
        /// <summary>
        /// Ignore Bound Defaults And Rules
        /// </summary> 
        public bool IgnoreBoundDefaultsAndRules
        {
            // Sits in the Others region but reads and writes the tables group.
            get { return StructureComparisonIgnoredTables.IgnoreBoundDefaultsAndRules; }
            set { StructureComparisonIgnoredTables.IgnoreBoundDefaultsAndRules = value; }
        }
        /// <summary>
        /// Ignore Ansi Padding
        /// </summary> 
        public bool IgnoreAnsiPadding
        {
            // Also stored in the tables group, not the Others group.
            get { return StructureComparisonIgnoredTables.IgnoreAnsiPadding; }
            set { StructureComparisonIgnoredTables.IgnoreAnsiPadding = value; }
        }
        /// <summary>
        /// Ignore ANSI options
        /// </summary>
        public bool IgnoreANSIOptions
        {
            get { return StructureComparisonIgnoredOthers.IgnoreANSIOptions; }
            set { StructureComparisonIgnoredOthers.IgnoreANSIOptions = value; }
        }
        
        /// <summary>
        /// Ignore case in names
        /// </summary>
        public bool IgnoreCaseInNames
        {
            get { return StructureComparisonIgnoredOthers.IgnoreCaseInNames; }
            set { StructureComparisonIgnoredOthers.IgnoreCaseInNames = value; }
        }
        
        /// <summary>
        /// Ignore extended properties
        /// </summary>
        public bool IgnoreExtendedProperties
        {
            get { return StructureComparisonIgnoredOthers.IgnoreExtendedProperties; }
            set { StructureComparisonIgnoredOthers.IgnoreExtendedProperties = value; }
        }
        
        /// <summary>
        /// Ignore comments
        /// </summary>
        public bool IgnoreComments
        {
            get { return StructureComparisonIgnoredOthers.IgnoreComments; }
            set { StructureComparisonIgnoredOthers.IgnoreComments = value; }
        }
        /// <summary>
        /// Ignore system objects
        /// </summary>
        public bool IgnoreSystemObjects
        {
            get { return StructureComparisonIgnoredOthers.IgnoreSystemObjects; }
            set { StructureComparisonIgnoredOthers.IgnoreSystemObjects = value; }
        }
        /// <summary>
        /// Ignore dml triggers order
        /// </summary>
        public bool IgnoreDmlTriggersOrder
        {
            get { return StructureComparisonIgnoredOthers.IgnoreDmlTriggersOrder; }
            set { StructureComparisonIgnoredOthers.IgnoreDmlTriggersOrder = value; }
        }

        /// <summary>
        /// Ignore white spaces
        /// </summary>
        public bool IgnoreSpace
        {
            get { return StructureComparisonIgnoredOthers.IgnoreSpace; }
            set { StructureComparisonIgnoredOthers.IgnoreSpace = value; }
        }

        /// <summary>
        /// Ignore case
        /// </summary>
        public bool IgnoreCase
        {
            get { return StructureComparisonIgnoredOthers.IgnoreCase; }
            set { StructureComparisonIgnoredOthers.IgnoreCase = value; }
        }
        
        /// <summary>
        /// Ignore modules and routines with encryption
        /// </summary>
        public bool IgnoreWithEncryption
        {
            get { return StructureComparisonIgnoredOthers.IgnoreWithEncryption; }
            set { StructureComparisonIgnoredOthers.IgnoreWithEncryption = value; }
        }

#endregion

// -------------------------------------------------------------------------------------------------
// -------------------------------------------------------------------------------------------------
#region Structure comparison ignored tables options
        // ---------------------------------------------- Structure comparison ignored tables options
        /// <summary>
        /// Ignore lock escalation
        /// </summary>
        public bool IgnoreLockEscalation
        {
            get { return StructureComparisonIgnoredTables.IgnoreLockEscalation; }
            set { StructureComparisonIgnoredTables.IgnoreLockEscalation = value; }
        }
        /// <summary>
        /// Ignore collations
        /// </summary>
        public bool IgnoreCollations
        {
            get { return StructureComparisonIgnoredTables.IgnoreCollations; }
            set { StructureComparisonIgnoredTables.IgnoreCollations = value; }
        }
        /// <summary>
        /// Ignore column orders
        /// </summary>
        public bool IgnoreColumnOrders
        {
            get { return StructureComparisonIgnoredTables.IgnoreColumnOrders; }
            set { StructureComparisonIgnoredTables.IgnoreColumnOrders = value; }
        }
        
        /// <summary>
        /// Ignore constraints names
        /// </summary>
        public bool IgnoreConstraintNames
        {
            get { return StructureComparisonIgnoredTables.IgnoreConstraintNames; }
            set { StructureComparisonIgnoredTables.IgnoreConstraintNames = value; }
        }
        /// <summary>
        /// Ignore filegroups
        /// </summary>
        public bool IgnoreFileGroups
        {
            get { return StructureComparisonIgnoredTables.IgnoreFileGroups; }
            set { StructureComparisonIgnoredTables.IgnoreFileGroups = value; }
        }
        /// <summary>
        /// Ignore data compression
        /// </summary>
        public bool IgnoreDataCompression
        {
            get { return StructureComparisonIgnoredTables.IgnoreDataCompression; }
            set { StructureComparisonIgnoredTables.IgnoreDataCompression = value; }
        }
        /// <summary>
        /// Ignore Fillfactor
        /// </summary>
        public bool IgnoreFillfactor
        {
            get { return StructureComparisonIgnoredTables.IgnoreFillfactor; }
            set { StructureComparisonIgnoredTables.IgnoreFillfactor = value; }
        }
        /// <summary>
        /// Ignore foreign key actions
        /// </summary>
        public bool IgnoreForeignKeysActions
        {
            get { return StructureComparisonIgnoredTables.IgnoreForeignKeysActions; }
            set { StructureComparisonIgnoredTables.IgnoreForeignKeysActions = value; }
        }
        /// <summary>
        /// Ignore change tracking
        /// </summary>
        public bool IgnoreChangeTracking
        {
            get { return StructureComparisonIgnoredTables.IgnoreChangeTracking; }
            set { StructureComparisonIgnoredTables.IgnoreChangeTracking = value; }
        }
        /// <summary>
        /// Ignore foreign keys
        /// </summary>
        public bool IgnoreForeignKeys
        {
            get { return StructureComparisonIgnoredTables.IgnoreForeignKeys; }
            set { StructureComparisonIgnoredTables.IgnoreForeignKeys = value; }
        }
        /// <summary>
        /// Ignore fulltextindexes
        /// </summary>
        public bool IgnoreFullTextIndexes
        {
            get { return StructureComparisonIgnoredTables.IgnoreFullTextIndexes; }
            set { StructureComparisonIgnoredTables.IgnoreFullTextIndexes = value; }
        }
        /// <summary>
        /// Ignore indexes name
        /// </summary>
        public bool IgnoreIndexesName
        {
            get { return StructureComparisonIgnoredTables.IgnoreIndexesName; }
            set { StructureComparisonIgnoredTables.IgnoreIndexesName = value; }
        }
        /// <summary>
        /// Ignore indexes
        /// </summary>
        public bool IgnoreIndexes
        {
            get { return StructureComparisonIgnoredTables.IgnoreIndexes; }
            set { StructureComparisonIgnoredTables.IgnoreIndexes = value; }
        }
        /// <summary>
        /// Ignore primary keys
        /// </summary>
        public bool IgnorePrimaryKeys
        {
            get { return StructureComparisonIgnoredTables.IgnorePrimaryKeys; }
            set { StructureComparisonIgnoredTables.IgnorePrimaryKeys = value; }
        }

        /// <summary>
        /// Ignore secondary attributes
        /// </summary>
        public bool IgnoreSecondaryAttributes
        {
            get { return StructureComparisonIgnoredTables.IgnoreSecondaryAttributes; }
            set { StructureComparisonIgnoredTables.IgnoreSecondaryAttributes = value; }
        }
        /// <summary>
        /// Ignore system statistics
        /// </summary>
        public bool IgnoreSystemStatistics
        {
            // Always true and read-only, so no saved setting or SetDefaults call can change it.
            get { return true;}
        }

        /// <summary>
        /// Ignore statistics
        /// </summary>
        public bool IgnoreStatistics
        {
            get { return StructureComparisonIgnoredTables.IgnoreStatistics; }
            set { StructureComparisonIgnoredTables.IgnoreStatistics = value; }
        }
        /// <summary>
        /// Ignore uniques
        /// </summary> 
        public bool IgnoreUniques
        {
            get { return StructureComparisonIgnoredTables.IgnoreUniques; }
            set { StructureComparisonIgnoredTables.IgnoreUniques = value; }
        }
        /// <summary>
        /// Ignore user defined data types
        /// </summary>
        public bool IgnoreUserDefinedDataTypes
        {
            get { return StructureComparisonIgnoredTables.IgnoreUserDefinedDataTypes; }
            set { StructureComparisonIgnoredTables.IgnoreUserDefinedDataTypes = value; }
        }
        /// <summary>
        /// Ignore with no check
        /// </summary>
        public bool IgnoreWithNoCheck
        {
            get { return StructureComparisonIgnoredTables.IgnoreWithNoCheck; }
            set { StructureComparisonIgnoredTables.IgnoreWithNoCheck = value; }
        }

        /// <summary>
        /// Ignore index sort order
        /// </summary>
        public bool IgnoreIndexSortOrder
        {
            get { return StructureComparisonIgnoredTables.IgnoreIndexSortOrder; }
            set { StructureComparisonIgnoredTables.IgnoreIndexSortOrder = value; }
        }

        /// <summary>
        /// Ignore checks and defaults
        /// </summary>
        public bool IgnoreChecksAndDefaults
        {
            get { return StructureComparisonIgnoredTables.IgnoreChecksAndDefaults; }
            set { StructureComparisonIgnoredTables.IgnoreChecksAndDefaults = value; }
        }
        /// <summary>
        /// Ignore identity
        /// </summary>
        public bool IgnoreIdentity
        {
            get { return StructureComparisonIgnoredTables.IgnoreIdentity; }
            set { StructureComparisonIgnoredTables.IgnoreIdentity = value; }
        }
        /// <summary>
        /// Ignore identity seed and increment
        /// </summary>
        public bool IgnoreIdentitySeedAndIncrement
        {
            get { return StructureComparisonIgnoredTables.IgnoreIdentitySeedAndIncrement; }
            set { StructureComparisonIgnoredTables.IgnoreIdentitySeedAndIncrement = value; }
        }
        /// <summary>
        /// Ignore not for replication
        /// </summary>
        public bool IgnoreNotForReplication
        {
            get { return StructureComparisonIgnoredTables.IgnoreNotForReplication; }
            set { StructureComparisonIgnoredTables.IgnoreNotForReplication = value; }
        }
        /// <summary>
        /// Ignore ignore dup key
        /// </summary>
        public bool IgnoreIndexLock
        {
            get { return StructureComparisonIgnoredTables.IgnoreIndexLock; }
            set { StructureComparisonIgnoredTables.IgnoreIndexLock = value; }
        }

#endregion


// -------------------------------------------------------------------------------------------------
// -------------------------------------------------------------------------------------------------
#region Structure synchronization options
        // ---------------------------------------------- Structure synchronization options
        /// <summary>
        /// Include dependent objects
        /// </summary>
        public bool IncludeDependentObjects
        {
            get { return StructureSynchronization.IncludeDependentObjects; }
            set { StructureSynchronization.IncludeDependentObjects = value; }
        }
        /// <summary>
        /// Use drop create instead of alter
        /// </summary>
        public bool UseDropCreateInsteadOfAlter
        {
            get { return StructureSynchronization.UseDropCreateInsteadOfAlter; }
            set { StructureSynchronization.UseDropCreateInsteadOfAlter = value; }
        }
        /// <summary>
        /// Use drop create instead of alter tables
        /// </summary>
        public bool UseDropCreateInsteadOfAlterTables
        {
            get { return StructureSynchronization.UseDropCreateInsteadOfAlterTables; }
            set { StructureSynchronization.UseDropCreateInsteadOfAlterTables = value; }
        }
        /// <summary>
        /// Add with encryption
        /// </summary>
        public bool AddWithEncryption
        {
            get { return StructureSynchronization.AddWithEncryption; }
            set { StructureSynchronization.AddWithEncryption = value; }
        }
        /// <summary>
        /// Check for existence
        /// </summary>
        public bool CheckForExistence
        {
            get { return StructureSynchronization.CheckForExistence; }
            set { StructureSynchronization.CheckForExistence = value; }
        }
        /// <summary>
        /// Disable DLL triggers
        /// </summary>
        public bool DisableDdlTriggers
        {
            get { return StructureSynchronization.DisableDdlTriggers; }
            set { StructureSynchronization.DisableDdlTriggers = value; }
        }
        
        
#endregion


// -------------------------------------------------------------------------------------------------
// -------------------------------------------------------------------------------------------------
#region Structure synchronization options owners
        // ---------------------------------------------- Structure synchronization owners options
        /// <summary>
        /// Manage owners
        /// </summary>
        public bool ManageOwners
        {
            // Same value the owners panel writes from its Manage owners checkbox.
            get { return StructureSynchronizationOwners.ManageOwners;}
            set { StructureSynchronizationOwners.ManageOwners = value; }
        }
        /// <summary>
        /// Owners including type
        /// </summary>
        public IncludingOwners OwnersIncludingType
        {
            // The owners panel saves none when Include owners is chosen. The other values say
            // which owners are excluded.
            get { return StructureSynchronizationOwners.OwnersIncludingType; }
            set { StructureSynchronizationOwners.OwnersIncludingType = value; }
        }
#endregion
    }
}
