/*
 * Keeps the database objects parsed from SQL scripts, filing each one into a per-kind list and
 * into several search indexes, and answers lookups by name, schema, parent or id. AddDataObject
 * checks most objects with HasDuplicate, then registers them with MetadataSource and the search
 * collections, and finally picks a list by runtime type. RemoveDataObject follows the same routing
 * to undo an add. The constructor seeds system objects from embedded tab-separated resources.
 * m_data gathers the lists so that ResolvedLink and GetDependentObjects can walk them in one pass.
 * The system type names, type synonyms and event groups are static tables, built lazily and shared
 * by all instances.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using SelsaRen.Common.ScriptMetadata.Internal.Search;
using Rule = SelsaRen.Common.ScriptMetadata.Internal.Objects.Rule;
using SqlObject = SelsaRen.Common.ScriptMetadata.Internal.Objects.SqlObject;

namespace SelsaRen.Common.ScriptMetadata.Internal
{
    /// <summary>
    /// Each instance owns its own lists and search indexes, and all of them are filled through
    /// AddDataObject. The properties below return groups of these live lists, so a caller iterating
    /// them sees later adds and removes.
    /// </summary>
    internal class DataObjectsStore
    {
        /// <summary>
        /// This index is built by PreparePrincipalsById from m_users on the first FindPrincipalById
        /// call. AddDataObject and RemoveDataObject never touch it, so it reflects m_users as they
        /// stood at that first call.
        /// </summary>
        private ObjectsByIdList m_principalsById;
        /// <summary>
        /// Each List field holds one kind of object that AddDataObject routes to it. Initialize
        /// registers most of these lists in m_data, and the properties below expose them wrapped in
        /// arrays.
        /// </summary>
        private readonly List<DataObject> m_assemblies = new List<DataObject>();
        private readonly List<DataObject> m_assembliesFiles = new List<DataObject>();
        private readonly List<DataObject> m_assemblyModules = new List<DataObject>();
        private readonly List<DataObject> m_asymmetricKeys = new List<DataObject>();
        private readonly List<DataObject> m_authorizations = new List<DataObject>();
        private readonly List<DataObject> m_binds = new List<DataObject>();
        private readonly List<DataObject> m_cdcColumns = new List<DataObject>();
        private readonly List<DataObject> m_cdcTables = new List<DataObject>();
        private readonly List<DataObject> m_certificates = new List<DataObject>();
        private readonly List<DataObject> m_checkConstraints = new List<DataObject>();
        private readonly List<DataObject> m_contracts = new List<DataObject>();
        private readonly List<DataObject> m_contractsMessageUsages = new List<DataObject>();
        private readonly List<DataObject> m_credentials = new List<DataObject>();
        private readonly List<DataObject> m_databaseScopedCredentials = new List<DataObject>();
        private readonly List<DataObject> m_dataSpaces = new List<DataObject>();
        private readonly List<DataObject> m_defaultConstraints = new List<DataObject>();
        private readonly List<DataObject> m_encryptedObjectsBodies = new List<DataObject>();
        private readonly List<DataObject> m_eventNotifications = new List<DataObject>();
        private readonly List<DataObject> m_eventTypesForNotifications = new List<DataObject>();
        /// <summary>
        /// Holds extended properties under keys from KeyHelper.GetExObjectKey. Only the ExProperty
        /// branch of AddDataObject adds to it, and FindExtendedProperty is its only reader.
        /// </summary>
        private readonly SearchCollection m_exObjectCollection = new SearchCollection();
        private readonly List<DataObject> m_extendedProperties = new List<DataObject>();
        private readonly List<DataObject> m_externalDataSources = new List<DataObject>();
        private readonly List<DataObject> m_externalFileFormats = new List<DataObject>();
        private readonly List<DataObject> m_externalResourcePoolAffinities = new List<DataObject>();
        private readonly List<DataObject> m_externalResourcePools = new List<DataObject>();
        private readonly List<DataObject> m_filegroups = new List<DataObject>();
        private readonly List<DataObject> m_files = new List<DataObject>();
        private readonly List<DataObject> m_foreignKeysColumns = new List<DataObject>();
        private readonly List<DataObject> m_fullTextCatalogs = new List<DataObject>();
        private readonly List<DataObject> m_fullTextIndexes = new List<DataObject>();
        private readonly List<DataObject> m_fullTextIndexesColumns = new List<DataObject>();
        private readonly List<DataObject> m_fulltextStopList = new List<DataObject>();
        private readonly List<DataObject> m_fulltextStopWords = new List<DataObject>();
        private readonly List<DataObject> m_functionOrderColumns = new List<DataObject>();
        private readonly List<DataObject> m_indexes = new List<DataObject>();
        private readonly List<DataObject> m_indexesKeys = new List<DataObject>();
        private readonly List<DataObject> m_internalPartitionSchemas = new List<DataObject>();
        private readonly List<DataObject> m_internalStatistics = new List<DataObject>();
        private readonly List<DataObject> m_messageTypes = new List<DataObject>();
        private readonly List<DataObject> m_numberedProcedures = new List<DataObject>();
        /// <summary>
        /// This is the main name index, read by FindObject, FindAllObjects and HasDuplicate.
        /// AddDataObject adds every SqlObject here, and many kind branches add an entry too.
        /// InitializeTypes adds a further entry for each system type.
        /// </summary>
        private readonly SearchCollection m_objectCollection = new SearchCollection();
        /// <summary>
        /// Only TempBindObject entries go here, keyed by KeyHelper.GetObjectNamedItem.
        /// FindObjectNamed searches it with a case rule taken from MetadataSource.Description.
        /// </summary>
        private readonly SearchCollection m_objectNamedCollection = new SearchCollection();
        private readonly List<DataObject> m_objectsBodies = new List<DataObject>();
        /// <summary>
        /// Indexes tables, views, table types, constraints, index constraints, bodies, CLR bodies,
        /// triggers, synonyms and queues by Id. FindObjectById and the name-by-id helpers read it.
        /// </summary>
        private readonly ObjectsByIdList m_objectsById = new ObjectsByIdList();
        private readonly List<DataObject> m_parameters = new List<DataObject>();
        /// <summary>
        /// Holds IParentedNameObject entries whose ParentName was non-null when added.
        /// FindSubObject and FindAllSubObjects search it by parent name, optionally comparing the
        /// parent's schema.
        /// </summary>
        private readonly SearchCollection m_parentedNameCollection = new SearchCollection();
        /// <summary>
        /// Holds ISubObject and ISub2Object entries keyed by type and one or two parent ids.
        /// FindAllSubObjects(type, parentId[, parentId2]) reads it.
        /// </summary>
        private readonly SearchCollection m_parentedObjectCollection = new SearchCollection();
        private readonly List<DataObject> m_partitionColumns = new List<DataObject>();
        private readonly List<DataObject> m_partitionFunctions = new List<DataObject>();
        private readonly List<DataObject> m_partitionFunctionsValues = new List<DataObject>();
        private readonly List<DataObject> m_partitions = new List<DataObject>();
        private readonly List<DataObject> m_partitionsSchemas = new List<DataObject>();
        /// <summary>
        /// Permissions are kept sorted so that FindItem with PermissionComparer can locate an
        /// equivalent record. AddPermission, the Permission branch of RemoveDataObject and
        /// ExecRevokeAll are the only code here that change it.
        /// </summary>
        private readonly SortedCollection<DataObject> m_permissions = new SortedCollection<DataObject>();
        private readonly List<DataObject> m_queues = new List<DataObject>();
        private readonly List<DataObject> m_references = new List<DataObject>();
        private readonly List<DataObject> m_remoteServiceBindings = new List<DataObject>();
        private readonly List<DataObject> m_roleMembers = new List<DataObject>();
        private readonly List<DataObject> m_routes = new List<DataObject>();
        private readonly List<DataObject> m_schemas = new List<DataObject>();
        private readonly List<DataObject> m_searchProperties = new List<DataObject>();
        private readonly List<DataObject> m_searchPropertyList = new List<DataObject>();
        private readonly List<DataObject> m_securityPolicies = new List<DataObject>();
        private readonly List<DataObject> m_securityPolicyPredicates = new List<DataObject>();
        private readonly List<DataObject> m_sequences = new List<DataObject>();
        private readonly List<DataObject> m_services = new List<DataObject>();
        private readonly List<DataObject> m_servicesContractUsages = new List<DataObject>();
        private readonly List<DataObject> m_statistics = new List<DataObject>();
        /// <summary>
        /// Holds ISubObject entries keyed by type, parent id and name, for FindSubObject(type,
        /// parentId, name) and the ISubObject check in HasDuplicate.
        /// </summary>
        private readonly SearchCollection m_subObjectCollection = new SearchCollection();
        private readonly List<DataObject> m_symmetricKeys = new List<DataObject>();
        private readonly List<DataObject> m_synonyms = new List<DataObject>();
        /// <summary>
        /// Holds only Table and View objects, so FindTableOrViewById cannot return another kind
        /// that happens to share an id.
        /// </summary>
        private readonly ObjectsByIdList m_tableAndViewById = new ObjectsByIdList();
        private readonly List<DataObject> m_tableColumns = new List<DataObject>();
        private readonly List<DataObject> m_tables = new List<DataObject>();
        private readonly List<DataObject> m_tableTypes = new List<DataObject>();
        private readonly List<DataObject> m_triggerEvents = new List<DataObject>();
        private readonly List<DataObject> m_triggerOrderObjects = new List<DataObject>();
        private readonly List<DataObject> m_triggers = new List<DataObject>();
        private readonly List<DataObject> m_types = new List<DataObject>();
        private readonly List<DataObject> m_users = new List<DataObject>();
        private readonly List<DataObject> m_views = new List<DataObject>();
        private readonly List<DataObject> m_xmlIndexes = new List<DataObject>();
        private readonly List<DataObject> m_xmlIndexNamespaces = new List<DataObject>();
        private readonly List<DataObject> m_xmlIndexPaths = new List<DataObject>();
        private readonly List<DataObject> m_xmlSchemaCollections = new List<DataObject>();
        /// <summary>
        /// Fills in the schema for lookups that give none, in FindObjectWithDefaultSchema and the
        /// *WithDefaultParentSchema methods.
        /// </summary>
        private string m_defaultSchemaName = "dbo";

        /// <summary>
        /// This comparer is case-insensitive under the current culture. It sorts s_systemTypes,
        /// searches it in IsSystemType and keys s_typeSynonyms, so "INT" and "int" are treated
        /// alike. Sort and BinarySearch must use the same comparer, or the search can miss entries.
        /// </summary>
        private static readonly StringComparer s_systemTypeComparer = StringComparer.Create(System.Globalization.CultureInfo.CurrentCulture, true);
        /// <summary>
        /// Filled once by InitializeTypeSynonyms on first access through TypeSynonyms.
        /// </summary>
        private static readonly Dictionary<string, string> s_typeSynonyms = new Dictionary<string, string>(s_systemTypeComparer);
        /// <summary>
        /// Filled and sorted once by InitializeSystemTypes on first access through SystemTypes.
        /// </summary>
        private static readonly List<string> s_systemTypes = new List<string>();

        /// <summary>
        /// MetadataSource must be assigned before Initialize runs. Seeding calls AddDataObject,
        /// which calls MetadataSource.AddObjectIndex, and InitializeTypes reads
        /// MetadataSource.Description.
        /// </summary>
        internal DataObjectsStore(MetadataSource metadataSource)
        {
            MetadataSource = metadataSource;
            ObjectUsageStore = new ObjectUsageStore(this);
            Initialize();
        }

        internal IEnumerable<IEnumerable<DataObject>> Assemblies
        {
            // Like most properties below, this builds a new one-element array on each call around
            // the live list; the list itself is not copied.
            get { return (new[] { m_assemblies }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> AssembliesFiles
        {
            get { return (new[] { m_assembliesFiles }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> AssemblyModules
        {
            // Groups plain modules, object bodies, DDL triggers and DML triggers, so a caller
            // walking "assembly modules" also visits every body-bearing object kind.
            get { return (new[] { m_assemblyModules, m_objectsBodies, DdlTriggers, m_triggers}); }
        }

        internal IEnumerable<IEnumerable<DataObject>> AsymmetricKeys
        {
            get { return (new[] { m_asymmetricKeys }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> CdcColumns
        {
            get { return (new[] { m_cdcColumns }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> CdcTables
        {
            get { return (new[] { m_cdcTables }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> Certificates
        {
            get { return (new[] { m_certificates }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> CheckConstraints
        {
            get { return (new[] { m_checkConstraints }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> Contracts
        {
            get { return (new[] { m_contracts }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> ContractsMessageUsages
        {
            get { return (new[] { m_contractsMessageUsages }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> Credentials
        {
            get { return (new[] { m_credentials }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> DatabaseScopedCredentials
        {
            get { return (new[] { m_databaseScopedCredentials }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> DataSpaces
        {
            // Combines filegroups with user partition schemes. The PartitionsSchemas property
            // returns the internal partition schemas instead.
            get { return (new[] { m_filegroups, m_partitionsSchemas }); }
        }

        /// <summary>
        /// Initialize fills this with the kind lists in a fixed order, and ResolvedLink and
        /// GetDependentObjects walk it in that order. Lists not registered here, such as
        /// m_xmlIndexPaths and m_xmlIndexNamespaces, are skipped by both walks. The capacity of 50
        /// is only a starting size.
        /// </summary>
        private readonly List<IEnumerable<DataObject>> m_data = new List<IEnumerable<DataObject>>(50);

        /// <summary>
        /// Holds both DDLTrigger and DDLCLRTrigger objects. It is a public list, so outside code
        /// can change it without going through AddDataObject or the search indexes.
        /// </summary>
        public List<DataObject> DdlTriggers { get; } = new List<DataObject>();

        internal IEnumerable<IEnumerable<DataObject>> DdlTrigger
        {
            // This wraps DdlTriggers in the same array shape as the other group properties.
            get { return (new[] { DdlTriggers }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> DefaultConstraints
        {
            get { return (new[] { m_defaultConstraints }); }
        }

        /// <summary>
        /// Ensures default schema name is never empty or null by falling back to
        /// dbo in that scenario
        /// </summary>
        internal string DefaultSchemaName 
        {
            get => m_defaultSchemaName;
            // ResetDefaultSchemaName writes the field directly and so bypasses this setter.
            set => m_defaultSchemaName = string.IsNullOrEmpty(value) ? "dbo" : value;
        }

        internal IEnumerable<IEnumerable<DataObject>> EncryptedObjectsBodies
        {
            get { return (new[] { m_encryptedObjectsBodies }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> EventNotifications
        {
            get { return (new[] { m_eventNotifications }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> EventTypesForNotifications
        {
            get { return (new[] { m_eventTypesForNotifications }); }
        }

        /// <summary>
        /// Keys use the default ordinal, case-sensitive comparer, and no member of this class reads
        /// or writes the entries.
        /// </summary>
        internal Dictionary<string, string> Variables { get; } = new Dictionary<string, string>();

        internal IEnumerable<IEnumerable<DataObject>> ExtendedProperties
        {
            get { return (new[] { m_extendedProperties }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> ExternalDataSources
        {
            get { return (new[] { m_externalDataSources }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> ExternalFileFormats
        {
            get { return (new[] { m_externalFileFormats }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> ExternalResourcePoolAffinities
        {
            get { return (new[] { m_externalResourcePoolAffinities }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> ExternalResourcePools
        {
            get { return (new[] { m_externalResourcePools }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> Filegroups
        {
            get { return (new[] { m_filegroups }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> Files
        {
            get { return (new[] { m_files }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> ForeignKeysColumns
        {
            get { return (new[] { m_foreignKeysColumns }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> FullTextCatalogs
        {
            get { return (new[] { m_fullTextCatalogs }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> FullTextIndexes
        {
            get { return (new[] { m_fullTextIndexes }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> FullTextIndexesColumns
        {
            get { return (new[] { m_fullTextIndexesColumns }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> FulltextStopList
        {
            get { return (new[] { m_fulltextStopList }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> FulltextStopWords
        {
            get { return (new[] { m_fulltextStopWords }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> FunctionOrderColumns
        {
            get { return (new[] { m_functionOrderColumns }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> Indexes
        {
            get { return (new[] { m_indexes }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> IndexesKeys
        {
            get { return (new[] { m_indexesKeys }); }
        }

        /// <summary>
        /// The three session settings are stored as 1 or 0 and start as on. Each bool property maps
        /// true to 1 and false to 0, and the getter reports true only for 1.
        /// </summary>
        private int m_isAnsiNullsOn = 1;

        private int m_isAnsiPaddingOn = 1;

        private int m_isQuotedIdentifiersOn = 1;

        internal bool IsAnsiNullsOn
        {
            get { return (m_isAnsiNullsOn == 1); }
            set { m_isAnsiNullsOn = (value) ? 1 : 0; }
        }

        internal bool IsAnsiPaddingOn
        {
            get { return (m_isAnsiPaddingOn == 1); }
            set { m_isAnsiPaddingOn = (value) ? 1 : 0; }
        }

        internal bool IsQuotedIdentifiersOn
        {
            get { return (m_isQuotedIdentifiersOn == 1); }
            set { m_isQuotedIdentifiersOn = (value) ? 1 : 0; }
        }

        /// <summary>
        /// Set by InitializeTriggerEventGroups only when it actually loads, so it stays at the
        /// version of the first load while the shared dictionary remains non-empty.
        /// </summary>
        internal static int LastLoadedVersionOfEventGroup { get; private set; }

        /// <summary>
        /// AddDataObject sets this before its duplicate check. An IBodyContent rejected as a
        /// duplicate therefore still becomes the latest body. Any added object that is not
        /// IBodyContent resets it to null, except the three kinds that return early.
        /// </summary>
        internal IBodyContent LatestBodyObject { get; set; }

        internal IEnumerable<IEnumerable<DataObject>> MessageTypes
        {
            get { return (new[] { m_messageTypes }); }
        }

        public MetadataSource MetadataSource { get; }

        internal IEnumerable<IEnumerable<DataObject>> NumberedProcedures
        {
            get { return (new[] { m_numberedProcedures }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> Objects
        {
            // Spans 13 lists, meaning the schema-scoped objects that are indexed by id or by name.
            get { return (new[] { m_objectsBodies, m_checkConstraints, m_assemblyModules, DdlTriggers, m_defaultConstraints, m_indexes, m_queues, m_synonyms, m_tables, m_tableTypes, m_triggers, m_views, m_sequences }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> ObjectsBodies
        {
            // Groups the objects that carry a body: procedures, rules, defaults and generic
            // bodies, along with views and triggers.
            get { return (new[] { m_objectsBodies, m_views, m_triggers }); }
        }

        /// <summary>
        /// Gets the object usage store.
        /// </summary>
        /// <value>
        /// The object usage store.
        /// </value>
        public ObjectUsageStore ObjectUsageStore { get; }


        internal IEnumerable<IEnumerable<DataObject>> Parameters
        {
            get { return (new[] { m_parameters }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> PartitionColumns
        {
            get { return (new[] { m_partitionColumns }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> PartitionFunctions
        {
            get { return (new[] { m_partitionFunctions }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> PartitionFunctionsValues
        {
            get { return (new[] { m_partitionFunctionsValues }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> Partitions
        {
            get { return (new[] { m_partitions }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> PartitionsSchemas
        {
            // Returns m_internalPartitionSchemas, which AddDataObject fills with
            // InternalPartitionSchema objects. User PartitionScheme objects are reached through
            // DataSpaces.
            get { return (new[] { m_internalPartitionSchemas }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> Permissions
        {
            get { return (new[] { m_permissions }); }
        }

        /// <summary>
        /// No member of this class reads or writes this flag; it is only carried for callers.
        /// </summary>
        internal bool PreviousGo { get; set; }

        internal IEnumerable<IEnumerable<DataObject>> Queues
        {
            get { return (new[] { m_queues }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> References
        {
            get { return (new[] { m_references }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> RemoteServiceBindings
        {
            get { return (new[] { m_remoteServiceBindings }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> RoleMembers
        {
            get { return (new[] { m_roleMembers }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> Routes
        {
            get { return (new[] { m_routes }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> Schemas
        {
            get { return (new[] { m_schemas }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> SearchProperties
        {
            get { return (new[] { m_searchProperties }); }
        }
        
        internal IEnumerable<IEnumerable<DataObject>> SearchPropertyList
        {
            get { return (new[] { m_searchPropertyList }); }
        }
        
        internal IEnumerable<IEnumerable<DataObject>> SecurityPolicies
        {
            get { return (new[] { m_securityPolicies }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> SecurityPolicyPredicates
        {
            get { return (new[] { m_securityPolicyPredicates }); }
        }
        
        public IEnumerable<IEnumerable<DataObject>> Sequences
        {
            get { return (new[] { m_sequences }); }
        }
        
        internal IEnumerable<IEnumerable<DataObject>> Services
        {
            get { return (new[] { m_services }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> ServicesContractUsages
        {
            get { return (new[] { m_servicesContractUsages }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> Statistics
        {
            // Returns only InternalStatistic objects. Statistics objects in m_statistics are
            // reached through m_data and ExportToMetadataSource.
            get { return (new[] { m_internalStatistics }); }
        }
        
        internal IEnumerable<IEnumerable<DataObject>> Subobjects
        {
            // Groups the kinds that belong to a parent table or view: check constraints, triggers,
            // default constraints, foreign keys and indexes.
            get { return (new[] { m_checkConstraints, m_triggers, m_defaultConstraints, m_references, m_indexes }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> SymmetricKeys
        {
            get { return (new[] { m_symmetricKeys }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> Synonyms
        {
            get { return (new[] { m_synonyms }); }
        }

        private static List<string> SystemTypes
        {
            // The lock makes sure the one-time fill runs once when several stores start at once.
            // After the fill the list is only read, so returning it outside the lock does not race
            // with the fill.
            get
            {
                lock(s_systemTypes)
                {
                    if(s_systemTypes.Count == 0)
                        InitializeSystemTypes();
                }
                return s_systemTypes;
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> Tables
        {
            get { return (new[] { m_tables }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> TablesColumns
        {
            get { return (new[] { m_tableColumns }); }
        }

        private static Dictionary<string, string> TypeSynonyms
        {
            // The pattern matches SystemTypes: a fill under a lock on first access, with read-only
            // use afterward.
            get
            {
                lock(s_typeSynonyms)
                {
                    if(s_typeSynonyms.Count == 0)
                        InitializeTypeSynonyms();
                }
                return s_typeSynonyms;
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> TriggerEvents
        {
            get { return (new[] { m_triggerEvents }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> Triggers
        {
            get { return (new[] { m_triggers }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> Types
        {
            get { return (new[] { m_types }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> Users
        {
            get { return (new[] { m_users }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> Views
        {
            get { return (new[] { m_views }); }
        }

        internal IEnumerable<IEnumerable<DataObject>> XmlIndexes
        {
            get { return (new[] { m_xmlIndexes }); }
        }
        
        internal IEnumerable<IEnumerable<DataObject>> XmlIndexNamespaces
        {
            get { return (new[] { m_xmlIndexNamespaces }); }
        }
        
        internal IEnumerable<IEnumerable<DataObject>> XmlIndexPaths
        {
            get { return (new[] { m_xmlIndexPaths }); }
        }
        
        internal IEnumerable<IEnumerable<DataObject>> XmlSchemaCollections
        {
            get { return (new[] { m_xmlSchemaCollections }); }
        }

        internal static void InitializeEventNotificationEventTypes(Dictionary<string, int> eventTypes)
        {
            // Each line has the form "id<TAB>name" and is added under its name. Nothing returns
            // early when entries exist already, so the dictionary must start empty, or Add throws
            // ArgumentException at the first repeated name.
            var reader = new StreamReader(Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.EventNotificationEventTypes"));
            while(!reader.EndOfStream)
            {
                var sa = reader.ReadLine().Split('\t');
                eventTypes.Add(sa[1], Int32.Parse(sa[0]));
            }
            reader.Close();
        }

        internal static void InitializeLanguages(Dictionary<string, int> languages)
        {
            // The resource comes from the assembly holding GeneratingHelper. If the resource is
            // absent, the dictionary is left unchanged and nothing throws.
            var langStream = Assembly.GetAssembly(typeof(GeneratingHelper)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.FulltextLanguages");
            if (langStream == null)
                return;
            var reader = new StreamReader(langStream);
            while(!reader.EndOfStream)
            {
                var sa = reader.ReadLine().Split('\t');
                languages.Add(sa[1], Int32.Parse(sa[0]));
            }
            reader.Close();
        }

        /// <summary>
        /// Parses a block format: a header "id name" split on tab or space, then comma-separated
        /// event type lines, with a blank line closing the group. For example, "7 GROUP_A", "EVT_1,
        /// EVT_2", "" yields group 7 named GROUP_A with EVT_1 and EVT_2. Lines starting with '#'
        /// are skipped everywhere. A dictionary that already has entries is kept as is, even if
        /// another version is requested.
        /// </summary>
        internal static void InitializeTriggerEventGroups(Dictionary<string, TriggerEventGroup> eventGroups, int version)
        {
            if(eventGroups.Count > 0)
                return;
            Stream stream;
            // Versions 120, 130 and 140 share one resource and 110 has its own. Any other value,
            // including 0, falls back to the base resource.
            switch (version)
            {
                case 120:
                case 130:
                case 140:
                    stream = Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.EventGroups2014");
                    break;
                case 110:
                    stream = Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.EventGroups2012");
                    break;
                default:
                    stream = Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.EventGroups");
                    break;
            }
            // The version is recorded before parsing, so it changes even if parsing then throws.
            LastLoadedVersionOfEventGroup = version;
            TriggerEventGroup eventGroup = null;
            var reader = new StreamReader(stream);
            while(!reader.EndOfStream)
            {
                string line = reader.ReadLine();
                if(!string.IsNullOrEmpty(line) && line[0] == '#')
                    continue;
                // With no open group, the line must be a header. A header whose id is missing,
                // unparseable or 0 opens no group, so the next line is again read as a header.
                if(eventGroup == null)
                {
                    // A blank line outside a group splits into a single empty item, fails the
                    // length check and is skipped.
                    string[] sa = line.Trim().Split(new[] { '\t', ' ' });
                    if(sa != null && sa.Length >= 2)
                    {
                        int id = 0;
                        Int32.TryParse(sa[0], out id);
                        if(id != 0)
                        {
                            eventGroup = new TriggerEventGroup(id, sa[1]);
                            // Group names are dictionary keys, so a name repeated in the resource
                            // makes Add throw.
                            eventGroups.Add(sa[1], eventGroup);
                        }
                    }
                }
                else if(string.IsNullOrEmpty(line))
                    eventGroup = null;
                else
                {
                    // RemoveEmptyEntries and Trim make "A, ,B" add only A and B.
                    string[] sa = line.Trim().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach(string s in sa)
                        eventGroup.AddEventType(s.Trim());
                }
            }
            reader.Close();
        }

        /// <summary>
        /// This loads event types once: a dictionary that is already filled is left untouched. Each
        /// line other than a '#' comment must hold "id&lt;TAB&gt;name", because sa[1] is read
        /// directly.
        /// </summary>
        internal static void InitializeTriggerEvents(Dictionary<string, int> eventTypes)
        {
            if(eventTypes.Count > 0)
                return;
            var reader = new StreamReader(Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.EventTypes"));
            while(!reader.EndOfStream)
            {
                string line = reader.ReadLine();
                if(!string.IsNullOrEmpty(line) && line[0] == '#')
                    continue;
                var sa = line.Split('\t');
                eventTypes.Add(sa[1], Int32.Parse(sa[0]));
            }
            reader.Close();
        }

        /// <summary>
        /// The lookup is a binary search over the sorted list using the same case-insensitive
        /// comparer, so "NVARCHAR" and "nvarchar" both return true. Only the 34 fixed names count;
        /// user or alias types never do.
        /// </summary>
        internal static bool IsSystemType(string typeName)
        {
            int i = SystemTypes.BinarySearch(typeName, s_systemTypeComparer);
            return i >= 0;
        }

        /// <summary>
        /// Returns false only when HasDuplicate rejects the object, after reporting it through
        /// SaveError. A null object and every accepted object return true. Once past the duplicate
        /// check, the object is registered with MetadataSource and the search indexes before any
        /// kind branch runs, so even a kind with no branch below is still searchable.
        /// </summary>
        public bool AddDataObject(DataObject dataObject)
        {
            if(dataObject == null)
                return true;
            // These three kinds return at once. They skip the duplicate check,
            // MetadataSource.AddObjectIndex, the search indexes and the LatestBodyObject update.
            if (dataObject is InternalPartitionSchema)
            {
                m_internalPartitionSchemas.Add(dataObject);
                return true;
            }
            if (dataObject is PartitionFunctionValue)
            {
                m_partitionFunctionsValues.Add(dataObject);
                return true;
            }
            if (dataObject is InternalStatistic)
            {
                m_internalStatistics.Add(dataObject);
                return true;
            }
            
            if (dataObject is IBodyContent)
                LatestBodyObject = dataObject as IBodyContent;
            else
                LatestBodyObject = null;
            
            // A rejected duplicate is stored nowhere and indexed nowhere; only the error message
            // records it.
            bool hasDuplicate = HasDuplicate(dataObject);
            if(hasDuplicate)
            {
                //  ignore duplicate object
                SaveError(string.Format("Object {0} {1} is ignored: object already exists.", dataObject.ObjectClass,
                    dataObject));
                return false;
            }

            // This happens before the search indexes and the kind branches, for every object that
            // passes the duplicate check.
            MetadataSource.AddObjectIndex(dataObject);

            if(dataObject is SqlObject)
            {
                var sqlObject = dataObject as SqlObject;
                m_objectCollection.Add(KeyHelper.GetObjectItem(sqlObject));
            }

            // A sub-object can be found both by parent id plus name and by parent id alone. If a
            // type implements both ISubObject and ISub2Object, this method adds two parented
            // entries, whereas AddToSearch adds one.
            if(dataObject is ISubObject)
            {
                m_subObjectCollection.Add(KeyHelper.GetSubObjectItem(dataObject));
                m_parentedObjectCollection.Add(KeyHelper.GetParentedObjectItem(dataObject));
            }
            if(dataObject is ISub2Object)
                m_parentedObjectCollection.Add(KeyHelper.GetParentedObjectItem(dataObject));

            var item = dataObject as IParentedNameObject;
            {
                // Parented-name lookups need a parent name. Objects whose ParentName is null are
                // not indexed by it.
                if (item != null && item.ParentName != null)
                    m_parentedNameCollection.Add(KeyHelper.GetParentedNameItem(dataObject, MetadataSource));
            }

            // Each branch returns, so the first type test that matches decides the list. Moving a
            // base type's test above a derived type's test would send the derived objects to the
            // base type's list.
            if(dataObject is SqlType)
            {
                m_types.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is Sequence)
            {
                m_sequences.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            // Table types are indexed by id but get no extra m_objectCollection entry here; they
            // rely on the SqlObject step above if they are SqlObjects.
            if(dataObject is TableType)
            {
                m_tableTypes.Add(dataObject);
                m_objectsById.Add(dataObject);
                return true;
            }

            if(dataObject is Table)
            {
                m_tables.Add(dataObject);
                m_tableAndViewById.Add(dataObject);
                m_objectsById.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is TableColumn)
            {
                m_tableColumns.Add(dataObject);
                return true;
            }

            if(dataObject is Schema)
            {
                m_schemas.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is CheckConstraint)
            {
                m_checkConstraints.Add(dataObject);
                m_objectsById.Add(dataObject);
                return true;
            }

            if(dataObject is DefaultConstraint)
            {
                m_defaultConstraints.Add(dataObject);
                m_objectsById.Add(dataObject);
                return true;
            }

            if(dataObject is IndexConstraint)
            {
                m_indexes.Add(dataObject);
                m_objectsById.Add(dataObject);
                return true;
            }

            if(dataObject is IndexColumn)
            {
                m_indexesKeys.Add(dataObject);
                return true;
            }

            if(dataObject is XmlIndex)
            {
                m_xmlIndexes.Add(dataObject);
                return true;
            }

            if(dataObject is XmlSchemaCollection)
            {
                m_xmlSchemaCollections.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            // Rules, defaults and procedures share m_objectsBodies with generic BodyObject
            // entries, which are tested much later so these specific kinds match first.
            if(dataObject is Rule || dataObject is Default || dataObject is Procedure)
            {
                m_objectsBodies.Add(dataObject);
                m_objectsById.Add(dataObject);
                return true;
            }

            if(dataObject is View)
            {
                m_views.Add(dataObject);
                m_objectsById.Add(dataObject);
                m_tableAndViewById.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is SymmetricKey)
            {
                m_symmetricKeys.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is AsymmetricKey)
            {
                m_asymmetricKeys.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is Synonym)
            {
                m_synonyms.Add(dataObject);
                m_objectsById.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is Credential)
            {
                m_credentials.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is Certificate)
            {
                m_certificates.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is ScriptAssembly)
            {
                m_assemblies.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is AssemblyFile)
            {
                m_assembliesFiles.Add(dataObject);
                return true;
            }

            if(dataObject is ForeignKey)
            {
                m_references.Add(dataObject);
                return true;
            }

            if(dataObject is ForeignKeyColumn)
            {
                m_foreignKeysColumns.Add(dataObject);
                return true;
            }

            if(dataObject is FileGroup)
            {
                m_filegroups.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is Statistics)
            {
                m_statistics.Add(dataObject);
                return true;
            }

            if(dataObject is Parameter)
            {
                m_parameters.Add(dataObject);
                return true;
            }

            if(dataObject is NumberedProcedure)
            {
                m_numberedProcedures.Add(dataObject);
                return true;
            }

            if(dataObject is OrderColumn)
            {
                m_functionOrderColumns.Add(dataObject);
                return true;
            }

            // This test comes before the DDL trigger test, so any DDL trigger type that also
            // implements ITrigger lands in m_triggers, not in DdlTriggers.
            if(dataObject is ITrigger)
            {
                m_triggers.Add(dataObject);
                m_objectsById.Add(dataObject);
                return true;
            }

            if(dataObject is DDLTrigger || dataObject is DDLCLRTrigger)
            {
                DdlTriggers.Add(dataObject);
                return true;
            }

            if(dataObject is FulltextCatalog)
            {
                m_fullTextCatalogs.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is FulltextIndex)
            {
                m_fullTextIndexes.Add(dataObject);
                return true;
            }

            if(dataObject is FulltextIndexColumn)
            {
                m_fullTextIndexesColumns.Add(dataObject);
                return true;
            }

            if(dataObject is Principal)
            {
                m_users.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is TriggerEvent)
            {
                m_triggerEvents.Add(dataObject);
                return true;
            }

            if(dataObject is MessageType)
            {
                m_messageTypes.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is EventTypesForNotification)
            {
                m_eventTypesForNotifications.Add(dataObject);
                return true;
            }

            if(dataObject is Route)
            {
                m_routes.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is Contract)
            {
                m_contracts.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is Queue)
            {
                m_queues.Add(dataObject);
                m_objectsById.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is ContractsMessageUsage)
            {
                m_contractsMessageUsages.Add(dataObject);
                return true;
            }

            if(dataObject is PartitionFunction)
            {
                m_partitionFunctions.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is PartitionScheme)
            {
                m_partitionsSchemas.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is RemoteServiceBinding)
            {
                m_remoteServiceBindings.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is Service)
            {
                m_services.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is EventNotification)
            {
                m_eventNotifications.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is ExProperty)
            {
                m_extendedProperties.Add(dataObject);
                m_exObjectCollection.Add(KeyHelper.GetExObjectItem(dataObject));
                return true;
            }

            // Permissions are neither indexed by id nor kept in a plain list. AddPermission either
            // merges the new record or replaces an equivalent one.
            if(dataObject is Permission)
            {
                AddPermission(dataObject);
                return true;
            }

            if(dataObject is FulltextStopList)
            {
                m_fulltextStopList.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is FulltextStopWord)
            {
                m_fulltextStopWords.Add(dataObject);
                return true;
            }

            if(dataObject is ServiceContractUsage)
            {
                m_servicesContractUsages.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is Partition)
            {
                m_partitions.Add(dataObject);
                return true;
            }

            if(dataObject is PartitionColumn)
            {
                m_partitionColumns.Add(dataObject);
                return true;
            }

            if(dataObject is RoleMember)
            {
                m_roleMembers.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            // Placed after the specific body kinds, so it catches only the BodyObject instances
            // that no earlier branch matched.
            if(dataObject is BodyObject)
            {
                m_objectsBodies.Add(dataObject);
                m_objectsById.Add(dataObject);
                return true;
            }

            if(dataObject is ClrBody)
            {
                m_assemblyModules.Add(dataObject);
                m_objectsById.Add(dataObject);
                return true;
            }

            // Bind records are the only objects put into m_objectNamedCollection.
            if(dataObject is TempBindObject)
            {
                m_binds.Add(dataObject);
                m_objectNamedCollection.Add(KeyHelper.GetObjectNamedItem(dataObject));
                return true;
            }

            if(dataObject is TempTriggerOrderObject)
            {
                m_triggerOrderObjects.Add(dataObject);
                return true;
            }

            if(dataObject is Authorization)
            {
                m_authorizations.Add(dataObject);
                return true;
            }

            if(dataObject is CdcTable)
            {
                m_cdcTables.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is CdcColumn)
            {
                m_cdcColumns.Add(dataObject);
                return true;
            }

            if(dataObject is SearchPropertyList)
            {
                m_searchPropertyList.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if(dataObject is SearchProperty)
            {
                m_searchProperties.Add(dataObject);
                return true;
            }
            
            if(dataObject is ExternalDataSource)
            {
                m_externalDataSources.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;    
            }
            
            if(dataObject is ExternalFileFormat)
            {
                m_externalFileFormats.Add(dataObject);
                m_objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;    
            }

            // These tests look at the wrapped Data, not at the object's own type. The tests are
            // independent ifs, so an object whose Data matches several of them is added to each
            // matching list. Sql2017XmlIndex entries share m_xmlIndexes with XmlIndex objects.
            if (dataObject is BaseScriptObject)
            {
                BaseScriptObject bso = dataObject as BaseScriptObject;
                if (bso.Data is Sql2016SecurityPolicy)
                    m_securityPolicies.Add(dataObject);
                if (bso.Data is Sql2016SecurityPolicyPredicate)
                    m_securityPolicyPredicates.Add(dataObject);
                if (bso.Data is Sql2016DatabaseScopedCredential)
                    m_databaseScopedCredentials.Add(dataObject);
                if (bso.Data is Sql2016ExternalResourcePool)
                    m_externalResourcePools.Add(dataObject);
                if (bso.Data is Sql2016ExternalResourcePoolAffinity)
                    m_externalResourcePoolAffinities.Add(dataObject);
                if (bso.Data is Sql2017XmlIndex)
                    m_xmlIndexes.Add(dataObject);
                if (bso.Data is Sql2017XmlIndexPath)
                    m_xmlIndexPaths.Add(dataObject);
                if (bso.Data is Sql2017XmlIndexNamespace)
                    m_xmlIndexNamespaces.Add(dataObject);
                
            }

            // An object that reaches this point without any match is still indexed and reported to
            // MetadataSource. It sits in no list, though, so m_data walks never visit it.
            return true;
        }

        /// <summary>
        /// Mirrors AddDataObject's routing, removing from the search indexes first and then from
        /// the list of the first matching kind. Removing an object that is absent from a List is a
        /// no-op. MetadataSource.AddObjectIndex has no counterpart here. The three kinds that
        /// AddDataObject handles first have no dedicated branch, so their lists are not changed
        /// here.
        /// </summary>
        public void RemoveDataObject(DataObject dataObject)
        {
            if (dataObject == null)
                return;
            if(dataObject is SqlObject)
            {
                var sqlObject = dataObject as SqlObject;
                m_objectCollection.Remove(KeyHelper.GetObjectItem(sqlObject));
            }

            if(dataObject is ISubObject)
            {
                m_subObjectCollection.Remove(KeyHelper.GetSubObjectItem(dataObject));
                m_parentedObjectCollection.Remove(KeyHelper.GetParentedObjectItem(dataObject));
            }
            if(dataObject is ISub2Object)
                m_parentedObjectCollection.Remove(KeyHelper.GetParentedObjectItem(dataObject));
            // Unlike the add path, this runs whether or not ParentName is null.
            if(dataObject is IParentedNameObject)
                m_parentedNameCollection.Remove(KeyHelper.GetParentedNameItem(dataObject, MetadataSource));

            if(dataObject is SqlType)
            {
                m_types.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is Sequence)
            {
                m_sequences.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is TableType)
            {
                m_tableTypes.Remove(dataObject);
                m_objectsById.Remove(dataObject);
                return;
            }
            if(dataObject is Table)
            {
                m_tables.Remove(dataObject);
                m_tableAndViewById.Remove(dataObject);
                m_objectsById.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is TableColumn)
            {
                m_tableColumns.Remove(dataObject);
                return;
            }
            if(dataObject is Schema)
            {
                m_schemas.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is CheckConstraint)
            {
                m_checkConstraints.Remove(dataObject);
                m_objectsById.Remove(dataObject);
                return;
            }
            if(dataObject is DefaultConstraint)
            {
                m_defaultConstraints.Remove(dataObject);
                m_objectsById.Remove(dataObject);
                return;
            }
            if(dataObject is IndexConstraint)
            {
                m_indexes.Remove(dataObject);
                m_objectsById.Remove(dataObject);
                // Removing an index also drops its key columns from m_indexesKeys, matched by
                // parent table id and index id.
                RemoveIndexKeys((dataObject as IndexConstraint).ParentTableId, (dataObject as IndexConstraint).IndexId);
                return;
            }
            if(dataObject is IndexColumn)
            {
                m_indexesKeys.Remove(dataObject);
                return;
            }
            if (dataObject is XmlIndex)
            {
                m_xmlIndexes.Remove(dataObject);
                return;
            }
            if(dataObject is XmlSchemaCollection)
            {
                m_xmlSchemaCollections.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is Rule || dataObject is Default || dataObject is Procedure)
            {
                m_objectsBodies.Remove(dataObject);
                m_objectsById.Remove(dataObject);
                return;
            }
            if(dataObject is View)
            {
                m_views.Remove(dataObject);
                m_tableAndViewById.Remove(dataObject);
                m_objectsById.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is SymmetricKey)
            {
                m_symmetricKeys.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is AsymmetricKey)
            {
                m_asymmetricKeys.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is Synonym)
            {
                m_synonyms.Remove(dataObject);
                m_objectsById.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is Credential)
            {
                m_credentials.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is Certificate)
            {
                m_certificates.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is ScriptAssembly)
            {
                m_assemblies.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is AssemblyFile)
            {
                m_assembliesFiles.Remove(dataObject);
                return;
            }
            if(dataObject is ForeignKey)
            {
                m_references.Remove(dataObject);
                return;
            }
            if(dataObject is ForeignKeyColumn)
            {
                m_foreignKeysColumns.Remove(dataObject);
                return;
            }
            if(dataObject is FileGroup)
            {
                m_filegroups.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is Statistics)
            {
                m_statistics.Remove(dataObject);
                return;
            }
            if(dataObject is Parameter)
            {
                m_parameters.Remove(dataObject);
                return;
            }
            if(dataObject is NumberedProcedure)
            {
                m_numberedProcedures.Remove(dataObject);
                return;
            }
            if(dataObject is OrderColumn)
            {
                m_functionOrderColumns.Remove(dataObject);
                return;
            }
            if(dataObject is ITrigger)
            {
                m_triggers.Remove(dataObject);
                m_objectsById.Remove(dataObject);
                return;
            }
            if(dataObject is DDLTrigger || dataObject is DDLCLRTrigger)
            {
                DdlTriggers.Remove(dataObject);
                return;
            }
            if(dataObject is FulltextCatalog)
            {
                m_fullTextCatalogs.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is FulltextIndex)
            {
                m_fullTextIndexes.Remove(dataObject);
                return;
            }
            if(dataObject is FulltextIndexColumn)
            {
                m_fullTextIndexesColumns.Remove(dataObject);
                return;
            }
            if(dataObject is Principal)
            {
                m_users.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is TriggerEvent)
            {
                m_triggerEvents.Remove(dataObject);
                return;
            }
            if(dataObject is MessageType)
            {
                m_messageTypes.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is EventTypesForNotification)
            {
                m_eventTypesForNotifications.Remove(dataObject);
                return;
            }
            if(dataObject is Route)
            {
                m_routes.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is Contract)
            {
                m_contracts.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is Queue)
            {
                m_queues.Remove(dataObject);
                m_objectsById.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is ContractsMessageUsage)
            {
                m_contractsMessageUsages.Remove(dataObject);
                return;
            }
            if(dataObject is PartitionFunction)
            {
                m_partitionFunctions.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is PartitionScheme)
            {
                m_partitionsSchemas.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is RemoteServiceBinding)
            {
                m_remoteServiceBindings.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is Service)
            {
                m_services.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is EventNotification)
            {
                m_eventNotifications.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is ExProperty)
            {
                m_extendedProperties.Remove(dataObject);
                m_exObjectCollection.Remove(KeyHelper.GetExObjectItem(dataObject));
                return;
            }
            if(dataObject is Permission)
            {
                // A REVOKE brings a new record, so the stored one that matches it is removed.
                (dataObject as Permission).EvaluateHashCode();
                // Only the first equivalent record found is removed. If none matches, the store
                // stays the same.
                var p = m_permissions.FindItem(dataObject, PermissionComparer.Instance);
                if(p != null)
                    m_permissions.Remove(p);
                return;
            }
            if(dataObject is FulltextStopList)
            {
                m_fulltextStopList.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is FulltextStopWord)
            {
                m_fulltextStopWords.Remove(dataObject);
                return;
            }
            if(dataObject is ServiceContractUsage)
            {
                m_servicesContractUsages.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is Partition)
            {
                m_partitions.Remove(dataObject);
                return;
            }
            if(dataObject is PartitionColumn)
            {
                m_partitionColumns.Remove(dataObject);
                return;
            }
            if(dataObject is RoleMember)
            {
                m_roleMembers.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is BodyObject)
            {
                m_objectsBodies.Remove(dataObject);
                m_objectsById.Remove(dataObject);
                return;
            }
            if(dataObject is ClrBody)
            {
                m_assemblyModules.Remove(dataObject);
                m_objectsById.Remove(dataObject);
                return;
            }
            if(dataObject is TempBindObject)
            {
                m_binds.Remove(dataObject);
                m_objectNamedCollection.Remove(KeyHelper.GetObjectNamedItem(dataObject));
                return;
            }
            if(dataObject is Authorization)
            {
                m_authorizations.Remove(dataObject);
                return;
            }
            if(dataObject is TempTriggerOrderObject)
            {
                m_triggerOrderObjects.Remove(dataObject);
                return;
            }
            if(dataObject is CdcTable)
            {
                m_cdcTables.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is CdcColumn)
            {
                m_cdcColumns.Remove(dataObject);
                return;
            }
            if(dataObject is SearchPropertyList)
            {
                m_searchPropertyList.Remove(dataObject);
                m_objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if(dataObject is SearchProperty)
            {
                m_searchProperties.Remove(dataObject);
                return;
            }

            // This mirrors the Data-based routing of AddDataObject, so an object is removed from
            // every list whose test its Data matches.
            if (dataObject is BaseScriptObject item)
            {
                if (item.Data is Sql2016SecurityPolicy)
                    m_securityPolicies.Remove(item);
                if (item.Data is Sql2016SecurityPolicyPredicate)
                    m_securityPolicyPredicates.Remove(item);
                if (item.Data is Sql2016DatabaseScopedCredential)
                    m_databaseScopedCredentials.Remove(item);
                if (item.Data is Sql2016ExternalResourcePool)
                    m_externalResourcePools.Remove(item);
                if (item.Data is Sql2016ExternalResourcePoolAffinity)
                    m_externalResourcePoolAffinities.Remove(item);
                if (item.Data is Sql2017XmlIndex)
                    m_xmlIndexes.Remove(item);
                if (item.Data is Sql2017XmlIndexPath)
                    m_xmlIndexPaths.Remove(item);
                if (item.Data is Sql2017XmlIndexNamespace)
                    m_xmlIndexNamespaces.Remove(item);
            }
        }

        /// <summary>
        /// For the name "default" (in any letter case), returns the first filegroup already flagged
        /// IsDefault, of any data space type. With no such group, or for any other name, it always
        /// builds a new filegroup with a freshly generated id. The new object is returned even if
        /// AddDataObject rejects it as a duplicate name, in which case it is stored nowhere.
        /// </summary>
        internal FileGroup AddFileGroup(string name, bool isStream)
        {
            if(name.Equals("default", StringComparison.InvariantCultureIgnoreCase))
            {
                foreach(FileGroup fg in m_filegroups)
                {
                    if(fg.IsDefault)
                        return fg;
                }
            }
            var filegroup = new FileGroup(this)
            {
                Id = GeneratingHelper.GetNextId(SqlTypes.FileGroup),
                Name = name
            };
            // "FD" marks a filestream group; GetDefaultFilestream and SetDefaultFilestream look
            // for this value. Otherwise DataSpaceType is left as FileGroup sets it.
            if(isStream)
                filegroup.DataSpaceType = "FD";
            AddDataObject(filegroup);
            return filegroup;
        }

        /// <summary>
        /// Indexes an object again without touching the kind lists, for example after its name or
        /// parent changes. It is the counterpart of RemoveFromSearch. The else-if adds a single
        /// parented entry when a type is both ISubObject and ISub2Object. This method does not
        /// check for a null ParentName.
        /// </summary>
        internal void AddToSearch(DataObject dataObject)
        {
            var sqlObject = dataObject as SqlObject;
            if (sqlObject != null)
            {
                m_objectCollection.Add(KeyHelper.GetObjectItem(sqlObject));
            }
            
            if (dataObject is ISubObject)
            {
                m_subObjectCollection.Add(KeyHelper.GetSubObjectItem(dataObject));
                m_parentedObjectCollection.Add(KeyHelper.GetParentedObjectItem(dataObject));
            }
            else if (dataObject is ISub2Object)
                m_parentedObjectCollection.Add(KeyHelper.GetParentedObjectItem(dataObject));

            if (dataObject is IParentedNameObject)
                m_parentedNameCollection.Add(KeyHelper.GetParentedNameItem(dataObject, MetadataSource));
        }

        /// <summary>
        /// Removes every permission whose object id, class, grantor name and grantee name all
        /// match; the name comparisons are ordinal and case-sensitive. The loop runs over a
        /// snapshot array because removing from m_permissions while enumerating it directly would
        /// break the enumeration.
        /// </summary>
        internal void ExecRevokeAll(int objectId, Permission.ClassType classType, string grantorName, string granteeName)
        {
            var dataObjects = new DataObject[m_permissions.Count];
            m_permissions.CopyTo(dataObjects);
            foreach(Permission permission in dataObjects)
            {
                bool isSameObject = permission.ObjectId == objectId;
                bool isSameClass = permission.Class == classType;
                bool isSameGrantor = permission.GrantorName == grantorName;
                bool isSameGrantee = permission.GranteeName == granteeName;
                if(isSameObject && isSameClass && isSameGrantor && isSameGrantee)
                    m_permissions.Remove(permission);
            }
        }

        /// <summary>
        /// Only partition schemes, partition functions and statistics write themselves back into
        /// MetadataSource; no other kind is exported here.
        /// </summary>
        internal void ExportToMetadataSource()
        {
            foreach(var partitionScheme in m_partitionsSchemas)
                partitionScheme.SaveData(MetadataSource);
            foreach(var partitionFunction in m_partitionFunctions)
                partitionFunction.SaveData(MetadataSource);
            foreach(var statistics in m_statistics)
                statistics.SaveData(MetadataSource);
        }

        /// <summary>
        /// The key has a null schema and the comparer is built with false. The three-argument
        /// overload passes the schema and builds the comparer with true.
        /// </summary>
        internal List<DataObject> FindAllObjects(SqlTypes type, string name)
        {
            ObjectComparer comparer = new ObjectComparer(false);
            return m_objectCollection.FindAll(KeyHelper.GetObjectKey(type, null, name, MetadataSource), comparer);
        }

        internal List<DataObject> FindAllObjects(SqlTypes type, string schema, string name)
        {
            ObjectComparer comparer = new ObjectComparer(true);
            return m_objectCollection.FindAll(KeyHelper.GetObjectKey(type, schema, name, MetadataSource), comparer);
        }

        /// <summary>
        /// Uses the parented-object index, so this finds ISubObject and ISub2Object entries by
        /// parent id, not by name.
        /// </summary>
        internal List<DataObject> FindAllSubObjects(SqlTypes type, int parentId)
        {
            ParentedComparer comparer = new ParentedComparer();
            return m_parentedObjectCollection.FindAll(KeyHelper.GetParentedObjectKey(type, parentId), comparer);
        }

        internal List<DataObject> FindAllSubObjects(SqlTypes type, int parentId, int parentId2)
        {
            ParentedComparer comparer = new ParentedComparer();
            return m_parentedObjectCollection.FindAll(KeyHelper.GetParentedObjectKey(type, parentId, parentId2), comparer);
        }

        /// <summary>
        /// Builds the comparer with a second argument of false. The default-schema variant below
        /// and FindSubObject use the one-argument constructor.
        /// </summary>
        internal List<DataObject> FindAllSubObjects(SqlTypes type, ObjectName parentName, bool compareSchema)
        {
            var comparer = new ParentedNameComparer(compareSchema, false);
            return m_parentedNameCollection.FindAll(KeyHelper.GetParentedNameKey(type, parentName, MetadataSource), comparer);
        }

        /// <summary>
        /// An empty or null parent schema is replaced with the current default schema before the
        /// key is built, so "T" is searched as "dbo.T" under the initial setting.
        /// </summary>
        internal List<DataObject> FindAllSubObjectsWithDefaultParentSchema(SqlTypes type, ObjectName parentName, bool compareSchema)
        {
            if(string.IsNullOrEmpty(parentName.SchemaName))
                parentName.SchemaName = m_defaultSchemaName;
            var comparer = new ParentedNameComparer(compareSchema);
            return m_parentedNameCollection.FindAll(KeyHelper.GetParentedNameKey(type, parentName, MetadataSource), comparer);
        }

        internal DataObject FindExtendedProperty(string name, string level0ObjectName, string level0ObjectType, string level1ObjectName, string level1ObjectType, string level2ObjectName, string level2ObjectType)
        {
            ExtendedPropertyComparer comparer = new ExtendedPropertyComparer();
            // The key uses all three levels of object names and types plus MetadataSource's case
            // rule, so the same property name on different targets gives different keys.
            return m_exObjectCollection.Find(KeyHelper.GetExObjectKey(name, level0ObjectName, level0ObjectType, level1ObjectName, level1ObjectType, level2ObjectName, level2ObjectType, MetadataSource.Description.IsCaseInsensitive), comparer);
        }

        /// <summary>
        /// Data type names are normalized first. For example, FindObject(DataType, null, "INTEGER")
        /// becomes "integer" through the case-insensitive synonym table, then "int", which is a
        /// system type, so the lookup uses name "int" and schema "sys".
        /// </summary>
        internal DataObject FindObject(SqlTypes type, string schema, string name)
        {
            CorrectSchemaAndNameForDataType(type, ref schema, ref name);
            var comparer = new ObjectComparer(true);
            return m_objectCollection.Find(KeyHelper.GetObjectKey(type, schema, name, MetadataSource), comparer);
        }

        /// <summary>
        /// No data type correction happens in this overload, so a synonym such as "integer" is
        /// searched as written.
        /// </summary>
        internal DataObject FindObject(SqlTypes type, string name)
        {
            var comparer = new ObjectComparer(false);
            return m_objectCollection.Find(KeyHelper.GetObjectKey(type, null, name, MetadataSource), comparer);
        }

        internal DataObject FindObjectById(int id)
        {
            return m_objectsById.GetObject(id);
        }

        /// <summary>
        /// Ids of zero or less give an empty string without a lookup, and an unknown id also gives
        /// an empty string, never null.
        /// </summary>
        internal string FindObjectNameById(int id)
        {
            if (id <= 0)
                return string.Empty;
            var obj = FindObjectById(id);
            if (obj == null)
                return string.Empty;
            return obj.Name;
        }

        internal DataObject FindObjectNamed(ObjectName name)
        {
            var comparer = new ObjectNamedComparer();
            return m_objectNamedCollection.Find(KeyHelper.GetObjectNamedKey(name, MetadataSource.Description.IsCaseInsensitive), comparer);
        }

        /// <summary>
        /// Returns an empty string for ids of zero or less, for unknown ids, and for objects that
        /// have no schema.
        /// </summary>
        internal string FindObjectSchemaNameById(int id)
        {
            if (id <= 0)
                return string.Empty;
            var obj = FindObjectById(id) as ISchemaObject;
            if (obj == null)
                return string.Empty;
            return obj.SchemaName;
        }

        /// <summary>
        /// The correction runs before the default schema is applied, so "varchar" with no schema
        /// resolves under "sys". A user type "Money2" with no schema resolves under
        /// DefaultSchemaName. FindObject runs the correction again, which leaves corrected values
        /// unchanged.
        /// </summary>
        internal DataObject FindObjectWithDefaultSchema(SqlTypes type, string schema, string name)
        {
            CorrectSchemaAndNameForDataType(type, ref schema, ref name);
            if(string.IsNullOrEmpty(schema))
                schema = DefaultSchemaName;
            return FindObject(type, schema, name);
        }

        /// <summary>
        /// The id index is built on first use and then reused, so principals added afterward are
        /// not found here. FindUserNameById scans m_users directly instead.
        /// </summary>
        internal DataObject FindPrincipalById(int id)
        {
            PreparePrincipalsById();
            return m_principalsById.GetObject(id);
        }

        internal string FindPrincipalNameById(int id)
        {
            if (id <= 0)
                return string.Empty;
            var obj = FindPrincipalById(id);
            if (obj == null)
                return string.Empty;
            return obj.Name;
        }

        internal DataObject FindSubObject(SqlTypes type, int parentId, string name)
        {
            SubObjectComparer comparer = new SubObjectComparer();
            return m_subObjectCollection.Find(KeyHelper.GetSubObjectKey(type, parentId, name, MetadataSource), comparer);
        }


        internal DataObject FindSubObject(SqlTypes type, ObjectName parentName, string name, bool compareSchema)
        {
            ParentedNameComparer comparer = new ParentedNameComparer(compareSchema);
            return m_parentedNameCollection.Find(KeyHelper.GetParentedNameKey(type, parentName, name, MetadataSource), comparer);
        }

        /// <summary>
        /// Fills a missing parent schema with the default schema, then delegates to the name-based
        /// FindSubObject.
        /// </summary>
        internal DataObject FindSubObjectWithDefaultParentSchema(SqlTypes type, ObjectName parentName, string name, bool compareSchema)
        {
            if(string.IsNullOrEmpty(parentName.SchemaName))
                parentName.SchemaName = m_defaultSchemaName;
            return FindSubObject(type, parentName, name, compareSchema);
        }

        /// <summary>
        /// Returns null for any id that is not a table or a view, even if m_objectsById holds an
        /// object under that id.
        /// </summary>
        internal DataObject FindTableOrViewById(int id)
        {
            return m_tableAndViewById.GetObject(id);
        }

        /// <summary>
        /// A linear scan of the live m_users list, so unlike FindPrincipalNameById it sees
        /// principals added after the id index was built. It returns the first match, or an empty
        /// string for ids of zero or less or an unknown id.
        /// </summary>
        internal string FindUserNameById(int id)
        {
            if(id <= 0)
                return string.Empty;
            foreach(Principal p in m_users)
            {
                if(p.Id == id)
                    return p.Name;
            }
            return string.Empty;
        }

        internal DataObject GetDefaultFilegroup()
        {
            // "FG" picks ordinary filegroups only; a default filestream group ("FD") is returned
            // by GetDefaultFilestream instead.
            foreach(FileGroup filegroup in m_filegroups)
            {
                if(filegroup.IsDefault && filegroup.DataSpaceType == "FG")
                    return filegroup;
            }
            return null;
        }

        internal DataObject GetDefaultFilestream()
        {
            foreach(FileGroup filegroup in m_filegroups)
            {
                if(filegroup.IsDefault && filegroup.DataSpaceType == "FD")
                    return filegroup;
            }
            return null;
        }

        /// <summary>
        /// The list is searched backward, so when several catalogs claim IsDefault, the one
        /// declared most recently wins over seeded or earlier ones.
        /// </summary>
        internal DataObject GetDefaultFullTextCatalog()
        {
            for(int i = m_fullTextCatalogs.Count - 1; i >= 0; --i) // start from the last added item
            {
                FulltextCatalog c = m_fullTextCatalogs[i] as FulltextCatalog;
                if(c != null && c.IsDefault)
                    return c;
            }
            return null;
        }

        internal int GetDefaultFullTextLanguageId()
        {
            // The same constant is returned no matter what the store holds.
            return 1033;
        }

        /// <summary>
        /// Gathers the dependents of every object in every list registered in m_data, in the order
        /// Initialize registered those lists. The result can hold repeats if several objects report
        /// the same dependent.
        /// </summary>
        internal IEnumerable<DependentObject> GetDependentObjects()
        {
            List<DependentObject> list = new List<DependentObject>();
            foreach(IEnumerable<DataObject> allist in m_data)
            {
                foreach(DataObject o in allist)
                    list.AddRange(o.GetDependentObjects());
            }
            return list;
        }

        /// <summary>
        /// Uses the name-only FindObject, which applies no schema and no data type correction.
        /// defaulValue comes back when nothing matches.
        /// </summary>
        internal int GetObjectIdByName(SqlTypes type, string name, int defaulValue)
        {
            DataObject obj = FindObject(type, name);
            if(obj != null)
                return obj.Id;
            return defaulValue;
        }

        /// <summary>
        /// Checks run in a fixed order and the first applicable one decides. Triggers count as
        /// duplicates only if an object with the same schema, name and ObjectClass exists. Other
        /// schema objects clash with any object of that schema and name. Event notifications,
        /// principals, data spaces and unique-name kinds have their own lookups. Parented objects
        /// then numbered procedures and sub-objects follow. Kinds flagged IgnoreDuplicateObjects
        /// never count as duplicates past that point.
        /// </summary>
        internal bool HasDuplicate(DataObject dataObject)
        {
            if((dataObject.ObjectClass & SqlTypes.Trigger) > 0 || (dataObject.ObjectClass & SqlTypes.DdlTrigger) > 0)
            {
                if(dataObject is SqlObject)
                {
                    SqlObject sqlObject = dataObject as SqlObject;
                    // Finding a non-trigger with the same schema and name does not count; only a
                    // match with the same ObjectClass does.
                    var list = FindAllObjects(SqlTypes.Object, sqlObject.SchemaName, sqlObject.Name);
                    foreach(var o in list)
                    {
                        if(sqlObject.ObjectClass == o.ObjectClass)
                            return true;
                    }
                    return false;
                }
            }
            if((SqlTypes.Object & dataObject.ObjectClass) > 0)
            {
                SqlObject sqlObject = dataObject as SqlObject;
                if(sqlObject != null)
                    return FindObject(SqlTypes.Object, sqlObject.SchemaName, sqlObject.Name) != null;
            }
            if((SqlTypes.EventNotification & dataObject.ObjectClass) > 0)
            {
                // Database-level notifications, with ParentClass 0, clash only with others of
                // ParentClass 0 and the same name. Scoped ones are looked up under their parent,
                // with the default schema filled in.
                EventNotification eventNotification = (EventNotification)dataObject;
                if(eventNotification.ParentClass == 0)
                {
                    var list = FindAllObjects(SqlTypes.EventNotification, eventNotification.Name);
                    foreach(EventNotification en in list)
                    {
                        if(en.ParentClass == 0)
                            return true;
                    }
                }
                else
                    return FindSubObjectWithDefaultParentSchema(SqlTypes.EventNotification, eventNotification.ParentName, eventNotification.Name, true) != null;
                return false;
            }
            if((SqlTypes.Principal & dataObject.ObjectClass) > 0)
                return FindObject(SqlTypes.Principal, dataObject.Name) != null;
            if((SqlTypes.DataSpace & dataObject.ObjectClass) > 0)
                return FindObject(SqlTypes.DataSpace, dataObject.Name) != null;
            if((SqlTypes.UniqueNameObject & dataObject.ObjectClass) > 0)
            {
                if(dataObject is ISchemaObject)
                    return FindObject(dataObject.ObjectClass, (dataObject as ISchemaObject).SchemaName, dataObject.Name) != null;
                return FindObject(dataObject.ObjectClass, dataObject.Name) != null;
            }
            // A match returns true, while no match falls through to the later checks instead of
            // returning false.
            if(dataObject is IParentedNameObject)
            {
                IParentedNameObject parentedNameObject = dataObject as IParentedNameObject;
                if(FindSubObjectWithDefaultParentSchema(dataObject.ObjectClass, parentedNameObject.ParentName, dataObject.Name, true) != null)
                    return true;
            }
            if((SqlTypes.IgnoreDuplicateObjects & dataObject.ObjectClass) > 0)
                return false;
            // Numbered procedures under one parent may share a name; only the same Number counts
            // as a duplicate. For example, numbers 1 and 2 both coexist, while a second number 1
            // is rejected.
            if(dataObject is NumberedProcedure)
            {
                NumberedProcedure np = dataObject as NumberedProcedure;
                var list = FindAllSubObjects(dataObject.ObjectClass, np.ParentId);
                foreach(NumberedProcedure pr in list)
                {
                    if(np.Number == pr.Number)
                        return true;
                }
                return false;
            }
            // Parented-name objects were already checked above by parent name, so this id-based
            // check covers only the other sub-objects.
            if(dataObject is ISubObject && !(dataObject is IParentedNameObject))
            {
                ISubObject subObject = dataObject as ISubObject;
                if(FindSubObject(dataObject.ObjectClass, subObject.ParentId, dataObject.Name) != null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Undoes AddToSearch and the indexing step of AddDataObject, leaving the kind lists and
        /// MetadataSource untouched.
        /// </summary>
        internal void RemoveFromSearch(DataObject dataObject)
        {
            if(dataObject is SqlObject)
            {
                var sqlObject = dataObject as SqlObject;
                m_objectCollection.Remove(KeyHelper.GetObjectItem(sqlObject));
            }

            if(dataObject is ISubObject)
            {
                m_subObjectCollection.Remove(KeyHelper.GetSubObjectItem(dataObject));
                m_parentedObjectCollection.Remove(KeyHelper.GetParentedObjectItem(dataObject));
            }
            if(dataObject is ISub2Object)
                m_parentedObjectCollection.Remove(KeyHelper.GetParentedObjectItem(dataObject));
            if (dataObject is IParentedNameObject)
                m_parentedNameCollection.Remove(KeyHelper.GetParentedNameItem(dataObject, MetadataSource));
        }

        internal void RemoveIndexKeys(int parentTableId, int indexId)
        {
            // The index moves forward only when nothing was removed, because RemoveAt shifts the
            // next item into the current slot. For example, with keys A(t1,i1), B(t1,i1), C(t1,i2)
            // and the request (t1,i1), A and B are both removed at position 0, then C stays.
            for (var i = 0; i < m_indexesKeys.Count;)
            {
                var ik = m_indexesKeys[i] as IndexColumn;
                if (ik != null && ik.ParentTableId == parentTableId && ik.IndexId == indexId)
                    m_indexesKeys.RemoveAt(i);
                else
                    ++i;
            }
        }

        internal void ResetDefaultSchemaName()
        {
            // Writes the field directly; the result matches the property setter's fallback.
            m_defaultSchemaName = "dbo";
        }

        internal void ResolvedLink()
        {
            // Lists are resolved in m_data order, so users, filegroups, schemas and types resolve
            // before tables, views and bodies. An object whose ResolveLinks returns false is
            // removed from the store. Objects resolved earlier are not revisited when something
            // they point to is removed later.
            foreach(IEnumerable<DataObject> list in m_data)
            {
                // Iterates a copy because RemoveDataObject may remove the item from the very list
                // being walked.
                foreach(var item in new List<DataObject>(list))
                {
                    // A null entry yields false, but RemoveDataObject ignores null, so null
                    // entries stay in the list.
                    var ok = item?.ResolveLinks() ?? false; // resolve it (bind to other objects), and if action return false, remove object
                    if (!ok)
                        RemoveDataObject(item);
                }
            }
        }
        
        internal void SaveError(string format, params object[] args)
        {
            // Formats with the current culture before passing the text on. AddDataObject calls the
            // single-string overload with text it has already formatted itself.
            SaveError(string.Format(System.Globalization.CultureInfo.CurrentCulture, format, args));
        }

        internal void SaveError(string error)
        {
            // Without an OnParseError handler, errors are dropped silently.
            if (MetadataSource.OnParseError == null)
                return;
            try
            {
                // The script name is prefixed only when the flag is set and a script name is
                // known, for example "Script 'a.sql': Object ... is ignored".
                if (MetadataSource.IncludeScriptFilenameInError && !string.IsNullOrEmpty(MetadataSource.CurrentScriptName))
                    error = $"Script '{MetadataSource.CurrentScriptName}': {error}";
                MetadataSource.OnParseError(error);
            }
            catch(ArgumentNullException ane)
            {
                MetadataSource.OnParseError(ane.Message);
            }
            catch(FormatException fe)
            {
                MetadataSource.OnParseError(fe.Message);
            }
        }

        /// <summary>
        /// Acts only if an ordinary ("FG") filegroup with this exact, case-sensitive name exists;
        /// otherwise every default flag stays as it is. When it acts, it clears the default on all
        /// "FG" groups and sets it on the named ones, leaving "FD" groups untouched.
        /// </summary>
        internal void SetDefaultFilegroup(string filegroupName)
        {
            bool hasFilestream = false;
            foreach(FileGroup filegroup in m_filegroups)
            {
                if(filegroup.Name == filegroupName && filegroup.DataSpaceType == "FG")
                    hasFilestream = true;
            }
            if(!hasFilestream)
                return;
            foreach(FileGroup filegroup in m_filegroups)
            {
                if(filegroup.DataSpaceType != "FG")
                    continue;
                if(filegroup.IsDefault)
                    filegroup.IsDefault = false;
                if(filegroup.Name == filegroupName)
                    filegroup.IsDefault = true;
            }
        }

        /// <summary>
        /// This is the "FD" counterpart of SetDefaultFilegroup. An unknown name changes nothing,
        /// and ordinary filegroups keep their flags.
        /// </summary>
        internal void SetDefaultFilestream(string filegroupName)
        {
            bool hasFilestream = false;
            foreach(FileGroup filegroup in m_filegroups)
            {
                if(filegroup.Name == filegroupName && filegroup.DataSpaceType == "FD")
                    hasFilestream = true;
            }

            if(hasFilestream)
            {
                foreach(FileGroup filegroup in m_filegroups)
                {
                    if (filegroup.DataSpaceType != "FD")
                        continue;
                    if(filegroup.IsDefault)
                        filegroup.IsDefault = false;
                    if(filegroup.Name == filegroupName)
                        filegroup.IsDefault = true;
                }
            }
        }

        /// <summary>
        /// The hash is recomputed before FindItem so that PermissionComparer sees the current field
        /// values. An equivalent stored record with the same State is kept, and the new object is
        /// dropped. One with a different State is replaced by the new object. With no equivalent
        /// record, the new one is simply added.
        /// </summary>
        private void AddPermission(DataObject permission)
        {
            (permission as Permission).EvaluateHashCode();
            var p = m_permissions.FindItem(permission, PermissionComparer.Instance);
            if(p != null)
            {
                if((p as Permission).State != (permission as Permission).State)
                {
                    m_permissions.Remove(p);
                    m_permissions.Add(permission);
                }
            }
            else
                m_permissions.Add(permission);
        }

        /// <summary>
        /// Acts only for lookups of a DataType kind whose schema is empty or "sys" in any case. Any
        /// other schema, such as "dbo.int", is left alone. A synonym is translated first, and a
        /// resulting system type name is lowercased and moved into schema "sys".
        /// </summary>
        private static void CorrectSchemaAndNameForDataType(SqlTypes type, ref string schema, ref string name)
        {
            if((type & SqlTypes.DataType) > 0)
            {
                if(string.IsNullOrEmpty(schema) || s_systemTypeComparer.Compare(schema, "sys") == 0)
                {
                    TranslateTypeSynonym(ref name);
                    if(IsSystemType(name))
                    {
                        name = name.ToLower();
                        schema = "sys";
                    }
                }
            }
        }

        /// <summary>
        /// The order of m_data here fixes the order in which ResolvedLink and GetDependentObjects
        /// visit kinds. The seeding calls below go through AddDataObject, so system objects are
        /// indexed and duplicate-checked like parsed ones.
        /// </summary>
        private void Initialize()
        {
            m_data.Add(m_binds);
            m_data.Add(m_authorizations);
            m_data.Add(m_triggerOrderObjects);
            m_data.Add(m_users);
            m_data.Add(m_filegroups);
            m_data.Add(m_schemas);
            m_data.Add(m_assemblies);
            m_data.Add(m_assembliesFiles);
            m_data.Add(m_xmlSchemaCollections);
            m_data.Add(m_types);
            m_data.Add(m_tableTypes);
            m_data.Add(m_tableColumns);
            m_data.Add(m_tables);
            m_data.Add(m_views);
            m_data.Add(m_triggers);
            m_data.Add(m_statistics);
            m_data.Add(m_internalStatistics);
            m_data.Add(m_parameters);
            m_data.Add(m_objectsBodies);
            m_data.Add(m_encryptedObjectsBodies);
            m_data.Add(m_assemblyModules);
            m_data.Add(m_roleMembers);
            m_data.Add(m_checkConstraints);
            m_data.Add(m_defaultConstraints);
            m_data.Add(m_indexes);
            m_data.Add(m_indexesKeys);
            m_data.Add(m_references);
            m_data.Add(m_synonyms);
            m_data.Add(m_fullTextCatalogs);
            m_data.Add(m_partitionFunctions);
            m_data.Add(m_partitionFunctionsValues);
            m_data.Add(DdlTriggers);
            m_data.Add(m_messageTypes);
            m_data.Add(m_credentials);
            m_data.Add(m_contracts);
            m_data.Add(m_contractsMessageUsages);
            m_data.Add(m_queues);
            m_data.Add(m_eventNotifications);
            m_data.Add(m_eventTypesForNotifications);
            m_data.Add(m_services);
            m_data.Add(m_servicesContractUsages);
            m_data.Add(m_remoteServiceBindings);
            m_data.Add(m_certificates);

            m_data.Add(m_asymmetricKeys);
            m_data.Add(m_symmetricKeys);
            m_data.Add(m_routes);
            m_data.Add(m_dataSpaces);
            m_data.Add(m_partitionsSchemas);
            m_data.Add(m_internalPartitionSchemas);
            m_data.Add(m_numberedProcedures);
            m_data.Add(m_xmlIndexes);
            m_data.Add(m_fullTextIndexes);
            m_data.Add(m_fullTextIndexesColumns);
            m_data.Add(m_partitionColumns);
            m_data.Add(m_foreignKeysColumns);
            m_data.Add(m_triggerEvents);
            m_data.Add(m_partitions);
            m_data.Add(m_functionOrderColumns);
            m_data.Add(m_fulltextStopList);
            m_data.Add(m_fulltextStopWords);
            m_data.Add(m_permissions);
            m_data.Add(m_extendedProperties);
            m_data.Add(m_cdcTables);
            m_data.Add(m_cdcColumns);
            m_data.Add(m_sequences);
            m_data.Add(m_searchPropertyList);
            m_data.Add(m_searchProperties);
            m_data.Add(m_externalDataSources);
            m_data.Add(m_externalFileFormats);
            m_data.Add(m_securityPolicies);
            m_data.Add(m_securityPolicyPredicates);
            m_data.Add(m_externalResourcePools);
            m_data.Add(m_externalResourcePoolAffinities);
            m_data.Add(m_databaseScopedCredentials);

            InitializeAssemblies();
            InitializeTypes();
            InitializeSchema();
            InitializeFilegroups();
            InitializePrincipals();
            InitializeMessageTypes();
            InitializeServices();
            InitializeContracts();
            InitializeContractMessageUsages();
            InitializeQueues(); // must be after initialize schemas and types
        }

        private void InitializeAssemblies()
        {
            // This seeds a single built-in assembly with Id 1, marked as not user-defined. It is
            // added like any parsed assembly, so a script that declares the same name is rejected
            // as a duplicate.
            var assembly = new ScriptAssembly(this);
            assembly.Id = 1;
            assembly.Name = "Microsoft.SqlServer.Types";
            assembly.PrincipalId = 4;
            assembly.PermissionSet = ScriptAssembly.PermissionSetType.UnsafeAccess;
            assembly.IsVisible = true;
            assembly.ClrName = "microsoft.sqlserver.types, version=11.0.0.0, culture=neutral, publickeytoken=89845dcd8080cc91, processorarchitecture=msil";
            assembly.AssemblyFileName = "microsoft.sqlserver.types.dll";
            assembly.IsUserDefined = 0;
            AddDataObject(assembly);
        }

        private void InitializeContractMessageUsages()
        {
            // Each line needs at least four tab-separated integer columns. The Name is set to the
            // text of the first column, so lookups by name use that id text.
            var reader = new StreamReader(Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.ContractMessageUsages"));
            while(!reader.EndOfStream)
            {
                string[] sa = reader.ReadLine().Split('\t');
                var cmu = new ContractsMessageUsage(this);
                cmu.Id = Int32.Parse(sa[0]);
                cmu.Name = sa[0];
                cmu.MessageTypeId = Int32.Parse(sa[1]);
                cmu.IsSentByInitiator = (Int32.Parse(sa[2]) == 1);
                cmu.IsSentByTarget = (Int32.Parse(sa[3]) == 1);
                AddDataObject(cmu);
            }
            reader.Close();
        }

        private void InitializeContracts()
        {
            // Each line holds id, name and owner principal id. Only the id is parsed with the
            // invariant culture.
            var reader = new StreamReader(Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.Contracts"));
            while(!reader.EndOfStream)
            {
                string[] sa = reader.ReadLine().Split('\t');
                var c = new Contract(this);
                c.Id = Int32.Parse(sa[0], System.Globalization.CultureInfo.InvariantCulture);
                c.Name = sa[1];
                c.PrincipalId = Int32.Parse(sa[2]);
                AddDataObject(c);
            }
            reader.Close();
        }

        private void InitializeFilegroups()
        {
            // A missing resource skips filegroup seeding without an error. In the third column,
            // any nonzero value marks the group as default.
            var filegroupStream = Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.Filegroups");
            if (filegroupStream == null)
                return;
            var reader = new StreamReader(filegroupStream);
            while(!reader.EndOfStream)
            {
                string line = reader.ReadLine();
                if(line == null)
                    continue;
                var items = line.Split('\t');
                var item = new FileGroup(this);
                item.Id = Int32.Parse(items[0]);
                item.Name = items[1];
                item.IsDefault = (Int32.Parse(items[2]) != 0);
                item.IsReadOnly = false;
                AddDataObject(item);
            }
            reader.Close();
        }

        private void InitializeMessageTypes()
        {
            // Each line has five columns: id, name, principal id, validation text and XML
            // collection id.
            var messageTypesStream = Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.MessageTypes");
            if (messageTypesStream == null)
                return;
            var reader = new StreamReader(messageTypesStream);
            while(!reader.EndOfStream)
            {
                string line = reader.ReadLine();
                if(line == null)
                    continue;
                var items = line.Split('\t');
                var item = new MessageType(this);
                item.Id = Int32.Parse(items[0], System.Globalization.CultureInfo.InvariantCulture);
                item.Name = items[1];
                item.PrincipalId = Int32.Parse(items[2], System.Globalization.CultureInfo.InvariantCulture);
                item.Validation = items[3];
                item.XmlCollectionId = Int32.Parse(items[4], System.Globalization.CultureInfo.InvariantCulture);
                AddDataObject(item);
            }
            reader.Close();
        }

        private void InitializePrincipals()
        {
            // Each line needs at least twelve tab-separated columns, although columns 8 to 10 are
            // not read. The Sid is the text of column 3 encoded with Encoding.Default, and
            // CreateDate is the load time.
            var usersStream = Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.Users");
            if (usersStream == null)
                return;
            var reader = new StreamReader(usersStream);
            while(!reader.EndOfStream)
            {
                string line = reader.ReadLine();
                if(line == null)
                    continue;
                var items = line.Split('\t');
                var item = new Principal(this);
                item.Id = Int32.Parse(items[0]);
                item.Name = items[1];
                item.PrincipalType = items[2];
                item.Sid = Encoding.Default.GetBytes(items[3]);
                item.LoginName = items[4];
                item.OwningPrincipalId = Int32.Parse(items[5]);
                item.OwningPrincipalName = items[6];
                item.SchemaName = items[7];
                item.CreateDate = DateTime.Now;
                item.AllowEncryptedValueModifications = (Int32.Parse(items[11]) == 1);
                AddDataObject(item);
            }
            reader.Close();
        }

        private void InitializeQueues()
        {
            // Each line needs at least fourteen columns. The activation procedure name is wrapped
            // in an ObjectName, and the create date is parsed with the current culture.
            var reader = new StreamReader(Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.Queues"));
            while(!reader.EndOfStream)
            {
                string[] sa = reader.ReadLine().Split('\t');
                var queue = new Queue(this);
                queue.Id = Int32.Parse(sa[0]);
                queue.Name = sa[1];
                queue.SchemaId = Int32.Parse(sa[2]);
                queue.PrincipalId = Int32.Parse(sa[3]);
                queue.MaxReaders = Int32.Parse(sa[4]);
                queue.ActivationProcedure = new ObjectName(sa[5]);
                queue.ExecuteAsPrincipalId = Int32.Parse(sa[6]);
                queue.IsActivationEnabled = (Int32.Parse(sa[7]) == 1);
                queue.IsReceiveEnabled = (Int32.Parse(sa[8]) == 1);
                queue.IsEnqueueEnabled = (Int32.Parse(sa[9]) == 1);
                queue.IsRetentionEnabled = (Int32.Parse(sa[10]) == 1);
                queue.CreateDate = DateTime.Parse(sa[11]);
                queue.DataSpaceId = Int32.Parse(sa[12]);
                queue.IsSystemObject = (Int32.Parse(sa[13]) == 1);
                queue.IsPoisonMessageHandlingEnabled = (Int32.Parse(sa[13]) == 1);
                AddDataObject(queue);
            }
            reader.Close();
        }

        private void InitializeSchema()
        {
            // Each line holds id, name, owner id and owner name. The owner id is set through
            // SetPrincipalId, not through a property.
            var reader = new StreamReader(Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.Schemas"));
            while(!reader.EndOfStream)
            {
                string[] items = reader.ReadLine().Split('\t');
                var schema = new Schema(this);
                schema.Id = Int32.Parse(items[0]);
                schema.Name = items[1];
                schema.SetPrincipalId(Int32.Parse(items[2]));
                schema.PrincipalName = items[3];
                AddDataObject(schema);
            }
            reader.Close();
        }

        private void InitializeServices()
        {
            // Each line holds id, name, owner principal id and the id of the queue the service
            // uses.
            var reader = new StreamReader(Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.Services"));
            while(!reader.EndOfStream)
            {
                string[] sa = reader.ReadLine().Split('\t');
                var service = new Service(this);
                service.Id = Int32.Parse(sa[0]);
                service.Name = sa[1];
                service.PrincipalId = Int32.Parse(sa[2]);
                service.ServiceQueueId = Int32.Parse(sa[3]);
                AddDataObject(service);
            }
            reader.Close();
        }

        private static void InitializeSystemTypes()
        {
            // The insertion order does not matter because the list is sorted at the end.
            // IsSystemType depends on that sort.
            s_systemTypes.Add("image");
            s_systemTypes.Add("text");
            s_systemTypes.Add("uniqueidentifier");
            s_systemTypes.Add("date");
            s_systemTypes.Add("time");
            s_systemTypes.Add("datetime2");
            s_systemTypes.Add("datetimeoffset");
            s_systemTypes.Add("tinyint");
            s_systemTypes.Add("smallint");
            s_systemTypes.Add("int");
            s_systemTypes.Add("smalldatetime");
            s_systemTypes.Add("real");
            s_systemTypes.Add("money");
            s_systemTypes.Add("datetime");
            s_systemTypes.Add("float");
            s_systemTypes.Add("sql_variant");
            s_systemTypes.Add("ntext");
            s_systemTypes.Add("bit");
            s_systemTypes.Add("decimal");
            s_systemTypes.Add("numeric");
            s_systemTypes.Add("smallmoney");
            s_systemTypes.Add("bigint");
            s_systemTypes.Add("hierarchyid");
            s_systemTypes.Add("geometry");
            s_systemTypes.Add("geography");
            s_systemTypes.Add("varbinary");
            s_systemTypes.Add("varchar");
            s_systemTypes.Add("binary");
            s_systemTypes.Add("char");
            s_systemTypes.Add("timestamp");
            s_systemTypes.Add("nvarchar");
            s_systemTypes.Add("nchar");
            s_systemTypes.Add("xml");
            s_systemTypes.Add("sysname");

            s_systemTypes.Sort(s_systemTypeComparer);
        }

        private void InitializeTypes()
        {
            // Each line needs 24 tab-separated columns, read positionally into the type's
            // properties.
            var reader = new StreamReader(Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.Types"));
            while(!reader.EndOfStream)
            {
                string[] sa = reader.ReadLine().Split('\t');
                var t = new SqlType(this);
                t.Id = Int32.Parse(sa[0]);
                t.Name = sa[1];
                t.IsUserType = (Int32.Parse(sa[2]) != 0);
                t.Precision = Byte.Parse(sa[3]);
                t.Scale = Byte.Parse(sa[4]);
                t.IsNullable = (Int32.Parse(sa[5]) != 0);
                t.NativeTypeId = Int32.Parse(sa[6]);
                t.NativeTypeName = sa[7];
                t.BoundDefaultId = Int32.Parse(sa[8]);
                t.BoundDefaultName = sa[9];
                t.BoundDefaultOwnerName = sa[10];
                t.BoundRuleId = Int32.Parse(sa[11]);
                t.BoundRuleName = sa[12];
                t.BoundRuleOwnerName = sa[13];
                t.MaxLength = Int16.Parse(sa[14]);
                t.CollationName = (string.IsNullOrEmpty(sa[15])) ? sa[15] : MetadataSource.Description.Collation;
                t.IsAssemblyType = (Int32.Parse(sa[16]) != 0);
                t.AssemblyClass = sa[17];
                t.AssemblyId = Int32.Parse(sa[18]);
                t.SetSchemaId(Int32.Parse(sa[19]));
                t.PrincipalId = Int32.Parse(sa[20]);
                t.AssemblyName = sa[21];
                t.IsTableType = (Int32.Parse(sa[22]) != 0);
                t.TypeTableObjectId = Int32.Parse(sa[23]);
                AddDataObject(t);
                // SchemaName is set only after AddDataObject. The index entry added next is built
                // after SchemaName becomes "sys", whereas the entries created inside AddDataObject
                // were built before that assignment.
                t.SchemaName = "sys";
                m_objectCollection.Add(KeyHelper.GetObjectItem(t));
            }
            reader.Close();
        }

        private static void InitializeTypeSynonyms()
        {
            // Keys are matched case-insensitively through s_systemTypeComparer, so "INTEGER" maps
            // to "int".
            s_typeSynonyms.Add("character", "char");
            s_typeSynonyms.Add("double", "float");
            s_typeSynonyms.Add("integer", "int");
        }

        private void PreparePrincipalsById()
        {
            // Builds the index once from every list that Users returns, which is m_users alone.
            if(m_principalsById == null)
            {
                m_principalsById = new ObjectsByIdList();

                foreach(var list in Users)
                    m_principalsById.AddRange(list);
            }
        }

        private static void TranslateTypeSynonym(ref string typeName)
        {
            string st;
            // Names that are not synonyms come back unchanged; for example "Double" becomes
            // "float", while "decimal" stays as written.
            bool isSynonym = TypeSynonyms.TryGetValue(typeName, out st);
            if(isSynonym)
                typeName = st;
        }
    }
}
