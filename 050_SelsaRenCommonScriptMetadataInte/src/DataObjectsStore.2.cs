/*
 * Keeps every database object known while scripts are parsed: one list per object kind, plus
 * search collections and id lookups that answer name, parent and id queries. The constructor seeds
 * the store with built-in objects by parsing tab-separated embedded resources, and every seeded or
 * parsed object passes through AddDataObject. AddDataObject rejects duplicates found through the
 * search collections, indexes the object, then files it in the list for its runtime type;
 * RemoveDataObject undoes the same steps. ResolvedLink and GetDependentObjects walk the lists
 * registered in the data field, and the enumerator properties hand lists to callers. The default
 * schema and the session flags are shared state that the lookups and callers read between
 * statements.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.GrammarTree;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
using SelsaRen.Common.ScriptMetadata.Internal.Search;
using SelsaRen.Common.ScriptMetadata.Internal.Tables;
using SelsaRen.Common.ScriptMetadata.Internal.Tables.Internals;
using SelsaRen.Common.ScriptMetadata.Properties;
using SelsaRen.Common.ScriptMetadata.SplitByBatches;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.ScriptMetadata.Internal
{
#pragma warning disable S1121
    internal class DataObjectsStore
    {
        #region Object members

        /// <summary>
        /// Bind records. Unlike most kinds, each one is also keyed in objectNamedCollection, which
        /// is the only collection FindObjectNamed searches.
        /// </summary>
        private readonly List<DataObject> binds = new List<DataObject>();
        private readonly List<DataObject> authorizations = new List<DataObject>();
        private readonly List<DataObject> triggerOrderObjects = new List<DataObject>();
        /// <summary>
        /// Set by every AddDataObject call that gets past the three early-return kinds. It holds
        /// the added object when that object implements IBodyContent and null otherwise, even when
        /// the object is then rejected as a duplicate. It can also be set directly through
        /// LatestBodyObject.
        /// </summary>
        private IBodyContent latestBodyObject;
        /// <summary>
        /// Filled only by the early-return branch in AddDataObject, so these objects skip the
        /// duplicate check and all search indexing. The PartitionsSchemas property exposes this
        /// list, not partitionsSchemas.
        /// </summary>
        private readonly List<DataObject> internalPartitionSchemas = new List<DataObject>();
        /// <summary>
        /// Filled only by the early-return branch in AddDataObject for InternalStatistic. The
        /// Statistics property exposes this list; the statistics list is used only by
        /// ExportToMetadataSource.
        /// </summary>
        private readonly List<DataObject> internalStatistics = new List<DataObject>();
        private bool previousGo;
        /// <summary>
        /// Uses the default Dictionary comparer, so keys are ordinal and case-sensitive. Callers
        /// get the live dictionary through Variables.
        /// </summary>
        private readonly Dictionary<string, string> variables = new Dictionary<string, string>();

        #endregion Object members

        #region Lists

        private readonly List<DataObject> users = new List<DataObject>();
        private readonly List<DataObject> types = new List<DataObject>();
        private readonly List<DataObject> tableTypes = new List<DataObject>();
        private readonly List<DataObject> filegroups = new List<DataObject>();
        private readonly List<DataObject> files = new List<DataObject>();
        private readonly List<DataObject> tables = new List<DataObject>();
        private readonly List<DataObject> views = new List<DataObject>();
        private readonly List<DataObject> tableColumns = new List<DataObject>();
        private readonly List<DataObject> triggers = new List<DataObject>();
        private readonly List<DataObject> statistics = new List<DataObject>();
        private readonly List<DataObject> sequences = new List<DataObject>();
        /// <summary>
        /// The only store that is not a plain List. Permissions are added through AddPermission and
        /// removed by comparer lookup rather than by reference, so two permission objects that
        /// PermissionComparer treats as equal occupy a single slot.
        /// </summary>
        private readonly SortedCollection<DataObject> permissions = new SortedCollection<DataObject>();
        private readonly List<DataObject> extendedProperties = new List<DataObject>();
        private readonly List<DataObject> objectsBodies = new List<DataObject>();
        private readonly List<DataObject> encryptedObjectsBodies = new List<DataObject>();
        private readonly List<DataObject> roleMembers = new List<DataObject>();
        private readonly List<DataObject> parameters = new List<DataObject>();
        private readonly List<DataObject> checkConstraints = new List<DataObject>();
        private readonly List<DataObject> defaultConstraints = new List<DataObject>();
        private readonly List<DataObject> indexes = new List<DataObject>();
        private readonly List<DataObject> indexesKeys = new List<DataObject>();
        private readonly List<DataObject> references = new List<DataObject>();
        private readonly List<DataObject> schemas = new List<DataObject>();
        private readonly List<DataObject> assemblies = new List<DataObject>();
        private readonly List<DataObject> assembliesFiles = new List<DataObject>();
        private readonly List<DataObject> xmlSchemaCollections = new List<DataObject>();
        private readonly List<DataObject> synonyms = new List<DataObject>();
        private readonly List<DataObject> fullTextCatalogs = new List<DataObject>();
        private readonly List<DataObject> partitionFunctions = new List<DataObject>();
        private readonly List<DataObject> partitionFunctionsValues = new List<DataObject>();
        private readonly List<DataObject> ddlTriggers = new List<DataObject>();
        private readonly List<DataObject> messageTypes = new List<DataObject>();
        private readonly List<DataObject> credentials = new List<DataObject>();
        private readonly List<DataObject> contracts = new List<DataObject>();
        private readonly List<DataObject> contractsMessageUsages = new List<DataObject>();
        private readonly List<DataObject> eventNotifications = new List<DataObject>();
        private readonly List<DataObject> eventTypesForNotifications = new List<DataObject>();
        private readonly List<DataObject> services = new List<DataObject>();
        private readonly List<DataObject> servicesContractUsages = new List<DataObject>();
        private readonly List<DataObject> remoteServiceBindings = new List<DataObject>();
        private readonly List<DataObject> certificates = new List<DataObject>();
        private readonly List<DataObject> asymmetricKeys = new List<DataObject>();
        private readonly List<DataObject> symmetricKeys = new List<DataObject>();
        private readonly List<DataObject> queues = new List<DataObject>();
        private readonly List<DataObject> routes = new List<DataObject>();
        private readonly List<DataObject> dataSpaces = new List<DataObject>();
        private readonly List<DataObject> partitionsSchemas = new List<DataObject>();
        private readonly List<DataObject> numberedProcedures = new List<DataObject>();
        private readonly List<DataObject> xmlIndexes = new List<DataObject>();
        private readonly List<DataObject> fullTextIndexes = new List<DataObject>();
        private readonly List<DataObject> fullTextIndexesColumns = new List<DataObject>();
        private readonly List<DataObject> partitionColumns = new List<DataObject>();
        private readonly List<DataObject> foreignKeysColumns = new List<DataObject>();
        private readonly List<DataObject> assemblyModules = new List<DataObject>();
        private readonly List<DataObject> triggerEvents = new List<DataObject>();
        private readonly List<DataObject> partitions = new List<DataObject>();
        private readonly List<DataObject> functionOrderColumns = new List<DataObject>();
        private readonly List<DataObject> fulltextStopList = new List<DataObject>();
        private readonly List<DataObject> fulltextStopWords = new List<DataObject>();
        private readonly List<DataObject> cdcTables = new List<DataObject>();
        private readonly List<DataObject> cdcColumns = new List<DataObject>();
        private readonly List<DataObject> searchPropertyList = new List<DataObject>();
        private readonly List<DataObject> searchProperties = new List<DataObject>();
        private readonly List<DataObject> externalDataSources = new List<DataObject>();
        private readonly List<DataObject> externalFileFormats = new List<DataObject>();
        private readonly List<DataObject> securityPolicies = new List<DataObject>();
        private readonly List<DataObject> securityPolicyPredicates = new List<DataObject>();
        private readonly List<DataObject> externalResourcePools = new List<DataObject>();
        private readonly List<DataObject> externalResourcePoolAffinities = new List<DataObject>();
        private readonly List<DataObject> databaseScopedCredentials = new List<DataObject>();
        private readonly List<DataObject> xmlIndexPaths = new List<DataObject>();
        private readonly List<DataObject> xmlIndexNamespaces = new List<DataObject>();
        /// <summary>
        /// Built lazily by PreparePrincipalsById on the first principal lookup and never rebuilt
        /// afterwards.
        /// </summary>
        private ObjectsByIdList principalsById;
        /// <summary>
        /// Created in the constructor before Initialize runs, so it receives this store while the
        /// store is still empty.
        /// </summary>
        private readonly ObjectUsageStore objectUsageStore;
        private readonly MetadataSource metadataSource;
        #endregion Lists

        /// <summary>
        /// Registry of the lists in the order Initialize adds them. ResolvedLink and
        /// GetDependentObjects walk it in that order, so objects in earlier lists are processed
        /// first. A list that is not added here is never link-resolved and is never asked for
        /// dependents.
        /// </summary>
        private readonly List<IEnumerable<DataObject>> data = new List<IEnumerable<DataObject>>(50);

        /// <summary>
        /// Id lookup that only Table and View objects enter, through the Table and View branches of
        /// AddDataObject.
        /// </summary>
        private readonly ObjectsByIdList tableAndViewById = new ObjectsByIdList();
        /// <summary>
        /// Id lookup for the kinds whose AddDataObject branch calls objectsById.Add: table types,
        /// tables, constraints, indexes, rules, defaults, procedures, views, synonyms, triggers,
        /// queues, body objects and CLR bodies. Principals are looked up through principalsById
        /// instead.
        /// </summary>
        private readonly ObjectsByIdList objectsById = new ObjectsByIdList();
        /// <summary>
        /// Fallback schema used by the "WithDefaultSchema" lookups. The property setter maps null
        /// or empty to "dbo", so the field never holds an empty value through the property.
        /// </summary>
        private string defaultSchemaName = "dbo";
        /// <summary>
        /// The three session flags are stored as 1 or 0. The properties return true only for
        /// exactly 1, and the default of 1 makes each flag start as on.
        /// </summary>
        private int isAnsiNullsOn = 1;
        private int isQuotedIdentifiersOn = 1;
        private int isAnsiPaddingOn = 1;
        /// <summary>
        /// Static, so the version recorded by the last InitializeTriggerEventGroups call that
        /// actually loaded data is shared by all stores in the process.
        /// </summary>
        private static int m_lastLoadedVersionOfEventGroup = 0;

        #region Search collections

        /// <summary>
        /// Main name index, keyed by object class, schema and name. FindObject, FindAllObjects and
        /// HasDuplicate read it. AddDataObject feeds it for every SqlObject and again in the
        /// branches of many named kinds.
        /// </summary>
        private readonly SearchCollection objectCollection = new SearchCollection();
        /// <summary>
        /// Keyed by object class, parent id and name; FindSubObject(type, int, string) reads it,
        /// and it is fed for every ISubObject.
        /// </summary>
        private readonly SearchCollection subObjectCollection = new SearchCollection();
        /// <summary>
        /// Keyed by object class and parent id or ids; the FindAllSubObjects overloads that take
        /// ids read it. Both ISubObject and ISub2Object objects are fed into it.
        /// </summary>
        private readonly SearchCollection parentedObjectCollection = new SearchCollection();
        /// <summary>
        /// Keyed by object class, parent name and name. On add it is fed only when an
        /// IParentedNameObject has a non-null ParentName. The lookups that take an ObjectName
        /// parent read it.
        /// </summary>
        private readonly SearchCollection parentedNameCollection = new SearchCollection();
        /// <summary>
        /// Extended properties only, keyed by property name and the three level name/type pairs;
        /// FindExtendedProperty reads it.
        /// </summary>
        private readonly SearchCollection exObjectCollection = new SearchCollection();
        private readonly SearchCollection objectNamedCollection = new SearchCollection();

        #endregion Search collections

        /// <summary>
        /// metadataSource must be assigned before Initialize, because seeding calls AddDataObject,
        /// which calls metadataSource.AddObjectIndex, and InitializeTypes reads
        /// metadataSource.Description.
        /// </summary>
        internal DataObjectsStore( MetadataSource metadataSource )
        {
            this.metadataSource = metadataSource;
            objectUsageStore = new ObjectUsageStore(this);
            Initialize();
        }

        internal static int LastLoadedVersionOfEventGroup
        {
            get { return m_lastLoadedVersionOfEventGroup; }
        }

        #region System.types

        /// <summary>
        /// Filled on first access to SystemTypes and then sorted with systemTypeComparer.
        /// IsSystemType relies on that sort order for its binary search.
        /// </summary>
        private static readonly List<string> systemTypes = new List<string>();
        /// <summary>
        /// Case-insensitive comparer built from the culture that is current when the type is first
        /// initialized. The same instance sorts systemTypes, searches it, keys typeSynonyms and
        /// compares schema names against "sys".
        /// </summary>
        private static readonly StringComparer systemTypeComparer = StringComparer.Create(CultureInfo.CurrentCulture, true);
        private static readonly Dictionary<string, string> typeSynonyms = new Dictionary<string, string>(systemTypeComparer);

        /// <summary>
        /// Lazy fill guarded by a lock on the dictionary itself. The Count check runs inside the
        /// lock, so concurrent first callers fill it only once. The dictionary is returned after
        /// the lock is released.
        /// </summary>
        private static Dictionary<string, string> TypeSynonyms
        {
            get
            {
                lock (typeSynonyms)
                {
                    if (typeSynonyms.Count == 0)
                    {
                        InitializeTypeSynonyms();
                    }
                }
                return typeSynonyms;
            }
        }

        /// <summary>
        /// Same lazy pattern as TypeSynonyms. The sort at the end of InitializeSystemTypes runs
        /// inside the lock, so no caller sees a filled but unsorted list.
        /// </summary>
        private static List<string> SystemTypes
        {
            get
            {
                lock (systemTypes)
                {
                    if (systemTypes.Count == 0)
                    {
                        InitializeSystemTypes();
                    }
                }
                return systemTypes;
            }
        }

        /// <summary>
        /// Maps alternative type spellings to the names used in systemTypes. Because the dictionary
        /// uses the case-insensitive comparer, "INTEGER" also maps to "int".
        /// </summary>
        private static void InitializeTypeSynonyms()
        {
            typeSynonyms.Add("character", "char");
            typeSynonyms.Add("double", "float");
            typeSynonyms.Add("integer", "int");
        }

        private static void InitializeSystemTypes()
        {
            systemTypes.Add("image");
            systemTypes.Add("text");
            systemTypes.Add("uniqueidentifier");
            systemTypes.Add("date");
            systemTypes.Add("time");
            systemTypes.Add("datetime2");
            systemTypes.Add("datetimeoffset");
            systemTypes.Add("tinyint");
            systemTypes.Add("smallint");
            systemTypes.Add("int");
            systemTypes.Add("smalldatetime");
            systemTypes.Add("real");
            systemTypes.Add("money");
            systemTypes.Add("datetime");
            systemTypes.Add("float");
            systemTypes.Add("sql_variant");
            systemTypes.Add("ntext");
            systemTypes.Add("bit");
            systemTypes.Add("decimal");
            systemTypes.Add("numeric");
            systemTypes.Add("smallmoney");
            systemTypes.Add("bigint");
            systemTypes.Add("hierarchyid");
            systemTypes.Add("geometry");
            systemTypes.Add("geography");
            systemTypes.Add("varbinary");
            systemTypes.Add("varchar");
            systemTypes.Add("binary");
            systemTypes.Add("char");
            systemTypes.Add("timestamp");
            systemTypes.Add("nvarchar");
            systemTypes.Add("nchar");
            systemTypes.Add("xml");
            systemTypes.Add("sysname");
            // BinarySearch in IsSystemType is only correct against a list sorted with the same
            // comparer it searches with, so this sort and that search must keep using
            // systemTypeComparer.
            systemTypes.Sort(systemTypeComparer);
        }

        #endregion System.types

        internal String DefaultSchemaName
        {
            get { return defaultSchemaName; }
            // Example: setting "" or null stores "dbo", and setting "sales" stores "sales".
            // ResetDefaultSchemaName below has the same effect as assigning null.
            set { defaultSchemaName = String.IsNullOrEmpty(value) ? "dbo" : value; }
        }

        public MetadataSource MetadataSource
        {
            get { return metadataSource; }
        }

        internal void ResetDefaultSchemaName()
        {
            defaultSchemaName = "dbo";
        }

        #region Initialize store

        /// <summary>
        /// Adds one built-in assembly record with fixed values. It goes through AddDataObject like
        /// parsed objects, so it is duplicate-checked and indexed in objectCollection.
        /// </summary>
        private void InitializeAssemblies()
        {
            ScriptAssembly scriptAssembly = new ScriptAssembly(this);
            scriptAssembly.Id = 1;
            scriptAssembly.Name = "Microsoft.SqlServer.Types";
            scriptAssembly.PrincipalId = 4;
            scriptAssembly.PermissionSet = ScriptAssembly.PermissionSetType.UnsafeAccess;
            scriptAssembly.IsVisible = true;
            scriptAssembly.ClrName = "microsoft.sqlserver.types, version=11.0.0.0, culture=neutral, publickeytoken=89845dcd8080cc91, processorarchitecture=msil";
            scriptAssembly.AssemblyFileName = "microsoft.sqlserver.types.dll";
            scriptAssembly.IsUserDefined = 0;

            AddDataObject(scriptAssembly);
        }

        /// <summary>
        /// Each resource line holds tab-separated columns: id, name, owning principal id, owning
        /// principal name. A malformed number makes Int32.Parse throw, and that exception escapes
        /// the constructor. There is no guard for a blank line, because Split of an empty string
        /// yields a single field and indexing field 1 throws.
        /// </summary>
        private void InitializeSchema()
        {
            StreamReader file = new StreamReader(Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.Schemas"));
            String content;
            while (!file.EndOfStream)
            {
                content = file.ReadLine();
                String[] fileds = content.Split('\t');
                Schema schema = new Schema(this);
                schema.Id = Int32.Parse(fileds[0]);
                schema.Name = fileds[1];
                schema.SetPrincipalId(Int32.Parse(fileds[2]));
                schema.PrincipalName = fileds[3];
                AddDataObject(schema);
            }
            file.Close();
        }

        /// <summary>
        /// Each resource line holds 24 tab-separated columns, in the order read below: id, name,
        /// user flag, precision, scale, nullability, native type, bound default and rule details,
        /// max length, collation, assembly details, schema id, principal id, assembly name,
        /// table-type flag and table object id. Flags are parsed as integers and any non-zero value
        /// means true.
        /// </summary>
        private void InitializeTypes()
        {
            StreamReader file = new StreamReader(Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.Types"));
            String content;
            while (!file.EndOfStream)
            {
                content = file.ReadLine();
                String[] fileds = content.Split('\t');

                SqlType type = new SqlType(this);
                type.Id = Int32.Parse(fileds[0]);
                type.Name = fileds[1];
                type.IsUserType = Int32.Parse(fileds[2]) != 0;
                type.Precision = Byte.Parse(fileds[3]);
                type.Scale = Byte.Parse(fileds[4]);
                type.IsNullable = Int32.Parse(fileds[5]) != 0;
                type.NativeTypeId = Int32.Parse(fileds[6]);
                type.NativeTypeName = fileds[7];
                type.BoundDefaultId = Int32.Parse(fileds[8]);
                type.BoundDefaultName = fileds[9];
                type.BoundDefaultOwnerName = fileds[10];
                type.BoundRuleId = Int32.Parse(fileds[11]);
                type.BoundRuleName = fileds[12];
                type.BoundRuleOwnerName = fileds[13];
                type.MaxLength = Int16.Parse(fileds[14]);
                type.CollationName = String.IsNullOrEmpty(fileds[15]) ? fileds[15] : metadataSource.Description.Collation;
                type.IsAssemblyType = Int32.Parse(fileds[16]) != 0;
                type.AssemblyClass = fileds[17];
                type.AssemblyId = Int32.Parse(fileds[18]);
                type.SetSchemaId(Int32.Parse(fileds[19]));
                type.PrincipalId = Int32.Parse(fileds[20]);
                type.AssemblyName = fileds[21];
                type.IsTableType = Int32.Parse(fileds[22]) != 0;
                type.TypeTableObjectId = Int32.Parse(fileds[23]);

                AddDataObject(type);
                // The schema name is assigned only after AddDataObject has indexed the type. The
                // object item is then added again so a key carrying "sys" exists. This matters
                // because CorrectSchemaAndNameForDataType rewrites built-in type lookups to schema
                // "sys".
                type.SchemaName = "sys";
                objectCollection.Add(KeyHelper.GetObjectItem(type));
            }
            file.Close();
        }

        /// <summary>
        /// Columns: id, name, default flag. Every seeded filegroup is writable. If the resource is
        /// absent, the method returns and no filegroups are seeded.
        /// </summary>
        private void InitializeFilegroups()
        {
            Stream stream = Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.Filegroups");
            if (stream == null)
            {
                return;
            }
            StreamReader file = new StreamReader(stream);
            while (!file.EndOfStream)
            {
                String content = file.ReadLine();
                if (content == null)
                {
                    continue;
                }
                String[] fileds = content.Split('\t');
                FileGroup fileGroup = new FileGroup(this);
                fileGroup.Id = Int32.Parse(fileds[0]);
                fileGroup.Name = fileds[1];
                fileGroup.IsDefault = Int32.Parse(fileds[2]) != 0;
                fileGroup.IsReadOnly = false;
                AddDataObject(fileGroup);
            }
            file.Close();
        }

        /// <summary>
        /// Columns 0 to 7 and 11 are read; columns 8 to 10 are skipped. CreateDate is the load
        /// time, not a value from the resource. The Sid bytes come from Encoding.Default, so they
        /// depend on the default encoding of the running process.
        /// </summary>
        private void InitializePrincipals()
        {
            Stream stream = Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.Users");
            if (stream == null)
            {
                return;
            }
            StreamReader file = new StreamReader(stream);
            String content;
            while (!file.EndOfStream)
            {
                content = file.ReadLine();
                if (content == null)
                {
                    continue;
                }
                String[] fileds = content.Split('\t');
                Principal principal = new Principal(this);
                principal.Id = Int32.Parse(fileds[0]);
                principal.Name = fileds[1];
                principal.PrincipalType = fileds[2];
                principal.Sid = Encoding.Default.GetBytes(fileds[3]);
                principal.LoginName = fileds[4];
                principal.OwningPrincipalId = Int32.Parse(fileds[5]);
                principal.OwningPrincipalName = fileds[6];
                principal.SchemaName = fileds[7];
                principal.CreateDate = DateTime.Now;
                principal.AllowEncryptedValueModifications = Int32.Parse(fileds[11]) == 1;
                AddDataObject(principal);
            }
            file.Close();
        }

        /// <summary>
        /// Numbers here are parsed with the invariant culture, so the result does not change with
        /// the current culture. Columns: id, name, principal id, validation, XML schema collection
        /// id.
        /// </summary>
        private void InitializeMessageTypes()
        {
            Stream stream = Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.MessageTypes");
            if (stream == null)
            {
                return;
            }
            StreamReader file = new StreamReader(stream);
            String content;
            while (!file.EndOfStream)
            {
                content = file.ReadLine();
                if (content == null)
                {
                    continue;
                }
                String[] fileds = content.Split('\t');
                MessageType messageType = new MessageType(this);
                messageType.Id = Int32.Parse(fileds[0], CultureInfo.InvariantCulture);
                messageType.Name = fileds[1];
                messageType.PrincipalId = Int32.Parse(fileds[2], CultureInfo.InvariantCulture);
                messageType.Validation = fileds[3];
                messageType.XmlCollectionId = Int32.Parse(fileds[4], CultureInfo.InvariantCulture);
                AddDataObject(messageType);
            }
            file.Close();
        }

        /// <summary>
        /// Columns: id, name, principal id.
        /// </summary>
        private void InitializeContracts()
        {
            StreamReader file = new StreamReader(Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.Contracts"));
            String content;
            while (!file.EndOfStream)
            {
                content = file.ReadLine();
                String[] fileds = content.Split('\t');
                Contract contract = new Contract(this);
                contract.Id = int.Parse(fileds[0], CultureInfo.InvariantCulture);
                contract.Name = fileds[1];
                contract.PrincipalId = Int32.Parse(fileds[2]);
                AddDataObject(contract);
            }
            file.Close();
        }

        private void InitializeContractMessageUsages()
        {
            StreamReader file = new StreamReader(Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.ContractMessageUsages"));
            String content;
            while (!file.EndOfStream)
            {
                content = file.ReadLine();
                String[] fileds = content.Split('\t');
                ContractsMessageUsage contractsMessageUsage = new ContractsMessageUsage(this);
                contractsMessageUsage.Id = Int32.Parse(fileds[0]);
                contractsMessageUsage.Name = fileds[0];
                contractsMessageUsage.MessageTypeId = Int32.Parse(fileds[1]);
                contractsMessageUsage.IsSentByInitiator = (Int32.Parse(fileds[2]) == 1);
                contractsMessageUsage.IsSentByTarget = (Int32.Parse(fileds[3]) == 1);
                AddDataObject(contractsMessageUsage);
            }
            file.Close();
        }

        /// <summary>
        /// Columns 0 to 13 are read in the order below. The activation procedure text is wrapped in
        /// an ObjectName. CreateDate is parsed with DateTime.Parse under the current culture, so
        /// the resource's date text must be readable in that culture.
        /// </summary>
        private void InitializeQueues()
        {
            StreamReader file = new StreamReader(Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.Queues"));
            String content;
            while (!file.EndOfStream)
            {
                content = file.ReadLine();
                String[] fileds = content.Split('\t');
                Queue queue = new Queue(this);
                queue.Id = Int32.Parse(fileds[0]);
                queue.Name = fileds[1];
                queue.SchemaId = Int32.Parse(fileds[2]);
                queue.PrincipalId = Int32.Parse(fileds[3]);
                queue.MaxReaders = Int32.Parse(fileds[4]);
                queue.ActivationProcedure = new ObjectName(fileds[5]);
                queue.ExecuteAsPrincipalId = Int32.Parse(fileds[6]);
                queue.IsActivationEnabled = (Int32.Parse(fileds[7]) == 1);
                queue.IsReceiveEnabled = (Int32.Parse(fileds[8]) == 1);
                queue.IsEnqueueEnabled = (Int32.Parse(fileds[9]) == 1);
                queue.IsRetentionEnabled = (Int32.Parse(fileds[10]) == 1);
                queue.CreateDate = DateTime.Parse(fileds[11]);
                queue.DataSpaceId = Int32.Parse(fileds[12]);
                queue.IsSystemObject = (Int32.Parse(fileds[13]) == 1);
                queue.IsPoisonMessageHandlingEnabled = (Int32.Parse(fileds[13]) == 1);
                AddDataObject(queue);
            }
            file.Close();
        }

        /// <summary>
        /// Static fill of a caller's dictionary from the full-text language resource. Field 1 is
        /// the key and field 0 is the parsed id. There is no Count guard, so a second call on the
        /// same dictionary hits Dictionary.Add with existing keys and throws ArgumentException.
        /// </summary>
        internal static void InitializeLanguages(Dictionary<string, int> languages)
        {
            Stream stream = Assembly.GetAssembly(typeof(GeneratingHelper)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.FulltextLanguages");
            if (stream == null)
            {
                return;
            }
            StreamReader file = new StreamReader(stream);
            while (!file.EndOfStream)
            {
                String content = file.ReadLine();
                if (content == null)
                {
                    continue;
                }
                String[] fileds = content.Split('\t');
                languages.Add(fileds[1], Int32.Parse(fileds[0]));
            }
            file.Close();
        }

        /// <summary>
        /// Columns: id, name, principal id, id of the queue the service uses.
        /// </summary>
        private void InitializeServices()
        {
            StreamReader file = new StreamReader(Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.Services"));
            String content;
            while (!file.EndOfStream)
            {
                content = file.ReadLine();
                String[] fileds = content.Split('\t');
                Service service = new Service(this);
                service.Id = Int32.Parse(fileds[0]);
                service.Name = fileds[1];
                service.PrincipalId = Int32.Parse(fileds[2]);
                service.ServiceQueueId = Int32.Parse(fileds[3]);
                AddDataObject(service);
            }
            file.Close();
        }

        /// <summary>
        /// Fills the caller's dictionary once. A non-empty dictionary means it was loaded already
        /// and the call returns at once.
        /// </summary>
        internal static void InitializeTriggerEvents(Dictionary<string, int> eventTypes)
        {
            if (eventTypes.Count > 0)
            {
                return;
            }

            StreamReader file = new StreamReader(Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.EventTypes"));
            String content;
            while (!file.EndOfStream)
            {
                content = file.ReadLine();
                // Blank lines and lines starting with '#' are comments. Other lines are
                // tab-separated, with the id first and the event name second, and the name becomes
                // the key.
                if (String.IsNullOrEmpty(content) || content[0] == '#')
                {
                    continue;
                }
                String[] fileds = content.Split('\t');
                eventTypes.Add(fileds[1], Int32.Parse(fileds[0]));
            }
            file.Close();
        }

        /// <summary>
        /// Fills the caller's dictionary once from one of three resources chosen by version. The
        /// versions 120, 130 and 140 share one resource, 110 has its own, and every other value
        /// falls back to the third. The chosen version is recorded in the static field only when a
        /// load actually happens.
        /// </summary>
        internal static void InitializeTriggerEventGroups(Dictionary<string, TriggerEventGroup> eventGroups, int version)
        {
            if (eventGroups.Count > 0)
            {
                return;
            }

            Stream stream;
            if (version == 120 || version == 130 || version == 140)
            {
                stream = Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.EventGroups2014");
            }
            else if (version == 110)
            {
                stream = Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.EventGroups2012");
            }
            else
            {
                stream = Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.EventGroups");
            }

            m_lastLoadedVersionOfEventGroup = version;
            TriggerEventGroup eventGroup = null;
            StreamReader file = new StreamReader(stream);
            // The parser keeps one state, the group being filled. With no current group, a line is
            // read as a header. With a current group, a blank line closes it and any other line
            // adds events to it. Lines beginning with '#' are skipped in both states.
            while (!file.EndOfStream)
            {
                String content = file.ReadLine();
                if (!String.IsNullOrEmpty(content) && content[0] == '#')
                {
                    continue;
                }
                if (eventGroup == null)
                {
                    // A header is split on tabs and spaces and needs at least two fields with a
                    // non-zero numeric id. Example: "7\tgroupA" opens group 7 named groupA. An
                    // empty line here splits to a single empty field and is ignored. A header
                    // whose id does not parse yields 0, so no group opens and the next line is
                    // tried as a header too.
                    String[] fileds = content.Trim().Split(new[] { '\t', ' ' });
                    if ((fileds != null) && (fileds.Length >= 2))
                    {
                        int eventGroupTypeId = 0;
                        int.TryParse(fileds[0], out eventGroupTypeId);
                        if (eventGroupTypeId != 0)
                        {
                            eventGroup = new TriggerEventGroup(eventGroupTypeId, fileds[1]);
                            eventGroups.Add(fileds[1], eventGroup);
                        }
                    }
                }
                else if (String.IsNullOrEmpty(content))
                {
                    eventGroup = null;
                }
                else
                {
                    // Event lines are comma lists, and empty pieces are dropped. Example: "A,
                    // B,,C" adds A, B and C to the current group after trimming.
                    String[] fileds = content.Trim().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var eventName in fileds)
                    {
                        eventGroup.AddEventType(eventName.Trim());
                    }
                }
            }
            file.Close();
        }

        /// <summary>
        /// No Count guard and no comment or blank-line skipping, unlike InitializeTriggerEvents.
        /// Every line must carry an id and a name separated by a tab, and a second call on the same
        /// dictionary throws on the duplicate keys.
        /// </summary>
        internal static void InitializeEventNotificationEventTypes(Dictionary<string, int> eventTypes)
        {
            StreamReader file = new StreamReader(Assembly.GetAssembly(typeof(DataObjectsStore)).GetManifestResourceStream("SelsaRen.Common.ScriptMetadata.SystemObjects.EventNotificationEventTypes"));
            String content;
            while (!file.EndOfStream)
            {
                content = file.ReadLine();
                String[] fileds = content.Split('\t');
                eventTypes.Add(fileds[1], Int32.Parse(fileds[0]));
            }
            file.Close();
        }

        private void Initialize()
        {
            // Registration order decides the order in which ResolvedLink and GetDependentObjects
            // visit the kinds. Moving a line changes which objects are resolved, and possibly
            // removed, before others.
            data.Add(binds);
            data.Add(authorizations);
            data.Add(triggerOrderObjects);
            data.Add(users);
            data.Add(filegroups);
            data.Add(schemas);
            data.Add(assemblies);
            data.Add(assembliesFiles);
            data.Add(xmlSchemaCollections);
            data.Add(types);
            data.Add(tableTypes);
            data.Add(tableColumns);
            data.Add(tables);
            data.Add(views);
            data.Add(triggers);
            data.Add(statistics);
            data.Add(internalStatistics);
            data.Add(parameters);
            data.Add(objectsBodies);
            data.Add(encryptedObjectsBodies);
            data.Add(assemblyModules);
            data.Add(roleMembers);
            data.Add(checkConstraints);
            data.Add(defaultConstraints);
            data.Add(indexes);
            data.Add(indexesKeys);
            data.Add(references);
            data.Add(synonyms);
            data.Add(fullTextCatalogs);
            data.Add(partitionFunctions);
            data.Add(partitionFunctionsValues);
            // DdlTriggers is the property over ddlTriggers, so the same list instance is
            // registered.
            data.Add(DdlTriggers);
            data.Add(messageTypes);
            data.Add(credentials);
            data.Add(contracts);
            data.Add(contractsMessageUsages);
            data.Add(queues);
            data.Add(eventNotifications);
            data.Add(eventTypesForNotifications);
            data.Add(services);
            data.Add(servicesContractUsages);
            data.Add(remoteServiceBindings);
            data.Add(certificates);
            data.Add(asymmetricKeys);
            data.Add(symmetricKeys);
            data.Add(routes);
            data.Add(dataSpaces);
            data.Add(partitionsSchemas);
            data.Add(internalPartitionSchemas);
            data.Add(numberedProcedures);
            data.Add(xmlIndexes);
            data.Add(fullTextIndexes);
            data.Add(fullTextIndexesColumns);
            data.Add(partitionColumns);
            data.Add(foreignKeysColumns);
            data.Add(triggerEvents);
            data.Add(partitions);
            data.Add(functionOrderColumns);
            data.Add(fulltextStopList);
            data.Add(fulltextStopWords);
            data.Add(permissions);
            data.Add(extendedProperties);
            data.Add(cdcTables);
            data.Add(cdcColumns);
            data.Add(sequences);
            data.Add(searchPropertyList);
            data.Add(searchProperties);
            data.Add(externalDataSources);
            data.Add(externalFileFormats);
            data.Add(securityPolicies);
            data.Add(securityPolicyPredicates);
            data.Add(externalResourcePools);
            data.Add(externalResourcePoolAffinities);
            data.Add(databaseScopedCredentials);

            // Each seeding step goes through AddDataObject, so every seeded object is
            // duplicate-checked against objects loaded by the earlier steps and indexed before the
            // next step runs.
            InitializeAssemblies();
            InitializeTypes();
            InitializeSchema();
            InitializeFilegroups();
            InitializePrincipals();
            InitializeMessageTypes();
            InitializeServices();
            InitializeContracts();
            InitializeContractMessageUsages();
            InitializeQueues();
        }
        #endregion Initialize store

        #region Add to store

        /// <summary>
        /// Returns false only when HasDuplicate finds an existing match; the error is then reported
        /// and nothing is stored. Null and every accepted object return true, including objects of
        /// a kind with no list of their own.
        /// </summary>
        public bool AddDataObject(DataObject dataObject)
        {
            if (dataObject == null)
            {
                return true;
            }

            // These three kinds return before the duplicate check, the LatestBodyObject update,
            // metadataSource.AddObjectIndex and all search indexing, so they can never be rejected
            // and can never be found by name.
            if (dataObject is InternalPartitionSchema)
            {
                internalPartitionSchemas.Add(dataObject);
                return true;
            }

            if (dataObject is PartitionFunctionValue)
            {
                partitionFunctionsValues.Add(dataObject);
                return true;
            }

            if (dataObject is InternalStatistic)
            {
                internalStatistics.Add(dataObject);
                return true;
            }

            if (dataObject is IBodyContent)
            {
                latestBodyObject = dataObject as IBodyContent;
            }
            else
            {
                latestBodyObject = null;
            }

            // The duplicate check reads the search collections, so it only sees objects already
            // added. The order of additions decides which of two clashing objects survives: the
            // first one stays and the second is reported.
            if (HasDuplicate(dataObject))
            {
                SaveError(Resources.IgnoreDuplicatedObject, dataObject.ObjectClass, dataObject);
                return false;
            }

            // Every accepted object reaches the metadata source's own index here, including kinds
            // that fall through to the final return without being kept in any list.
            metadataSource.AddObjectIndex(dataObject);

            // Generic indexing happens before the kind-specific branches, so every object that
            // implements these types is searchable whatever list it ends up in.
            if (dataObject is SqlObject)
            {
                SqlObject sqlObject = dataObject as SqlObject;
                objectCollection.Add(KeyHelper.GetObjectItem(sqlObject));
            }

            if (dataObject is ISubObject)
            {
                subObjectCollection.Add(KeyHelper.GetSubObjectItem(dataObject));
                parentedObjectCollection.Add(KeyHelper.GetParentedObjectItem(dataObject));
            }

            if(dataObject is ISub2Object)
            {
                parentedObjectCollection.Add(KeyHelper.GetParentedObjectItem(dataObject));
            }

            var parentedNameObject = dataObject as IParentedNameObject;
            // Objects with a null ParentName are not entered here. RemoveDataObject and
            // AddToSearch, however, remove or add the parented-name item without that check.
            if (parentedNameObject != null && parentedNameObject.ParentName != null)
            {
                parentedNameCollection.Add(KeyHelper.GetParentedNameItem(dataObject, metadataSource));
            }

            // The type tests run in a fixed order and the first match returns. An object that
            // passes more than one test is stored only in the list of the earliest matching
            // branch, so reordering the branches changes where objects land.
            if (dataObject is SqlType)
            {
                types.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is Sequence)
            {
                sequences.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is TableType)
            {
                tableTypes.Add(dataObject);
                objectsById.Add(dataObject);
                return true;
            }

            if (dataObject is Table)
            {
                tables.Add(dataObject);
                tableAndViewById.Add(dataObject);
                objectsById.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is TableColumn)
            {
                tableColumns.Add(dataObject);
                return true;
            }

            if (dataObject is Schema)
            {
                schemas.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is CheckConstraint)
            {
                checkConstraints.Add(dataObject);
                objectsById.Add(dataObject);
                return true;
            }

            if (dataObject is DefaultConstraint)
            {
                defaultConstraints.Add(dataObject);
                objectsById.Add(dataObject);
                return true;
            }

            if (dataObject is IndexConstraint)
            {
                indexes.Add(dataObject);
                objectsById.Add(dataObject);
                return true;
            }

            if (dataObject is IndexColumn)
            {
                indexesKeys.Add(dataObject);
                return true;
            }

            if (dataObject is XmlIndex)
            {
                xmlIndexes.Add(dataObject);
                return true;
            }

            if (dataObject is XmlSchemaCollection)
            {
                xmlSchemaCollections.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            // Rules, defaults and procedures share objectsBodies with the later BodyObject branch,
            // and all of them are also reachable by id.
            if (dataObject is Rule || dataObject is Default || dataObject is Procedure)
            {
                objectsBodies.Add(dataObject);
                objectsById.Add(dataObject);
                return true;
            }

            if (dataObject is View)
            {
                views.Add(dataObject);
                objectsById.Add(dataObject);
                tableAndViewById.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is SymmetricKey)
            {
                symmetricKeys.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is AsymmetricKey)
            {
                asymmetricKeys.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is Synonym)
            {
                synonyms.Add(dataObject);
                objectsById.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is Credential)
            {
                credentials.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is Certificate)
            {
                certificates.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is ScriptAssembly)
            {
                assemblies.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is AssemblyFile)
            {
                assembliesFiles.Add(dataObject);
                return true;
            }

            if (dataObject is ForeignKey)
            {
                references.Add(dataObject);
                return true;
            }

            if (dataObject is ForeignKeyColumn)
            {
                foreignKeysColumns.Add(dataObject);
                return true;
            }

            if (dataObject is FileGroup)
            {
                filegroups.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is Statistics)
            {
                statistics.Add(dataObject);
                return true;
            }
            if (dataObject is Parameter)
            {
                parameters.Add(dataObject);
                return true;
            }

            if (dataObject is NumberedProcedure)
            {
                numberedProcedures.Add(dataObject);
                return true;
            }

            if (dataObject is OrderColumn)
            {
                functionOrderColumns.Add(dataObject);
                return true;
            }

            // Any ITrigger is taken here before the DDL trigger test below. The DDL branch
            // therefore receives only DDLTrigger or DDLCLRTrigger objects that do not implement
            // ITrigger.
            if (dataObject is ITrigger)
            {
                triggers.Add(dataObject);
                objectsById.Add(dataObject);
                return true;
            }

            if (dataObject is DDLTrigger || dataObject is DDLCLRTrigger)
            {
                DdlTriggers.Add(dataObject);
                return true;
            }

            if (dataObject is FulltextCatalog)
            {
                fullTextCatalogs.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is FulltextIndex)
            {
                fullTextIndexes.Add(dataObject);
                return true;
            }

            if (dataObject is FulltextIndexColumn)
            {
                fullTextIndexesColumns.Add(dataObject);
                return true;
            }

            if (dataObject is Principal)
            {
                users.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is TriggerEvent)
            {
                triggerEvents.Add(dataObject);
                return true;
            }

            if (dataObject is MessageType)
            {
                messageTypes.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is EventTypesForNotification)
            {
                eventTypesForNotifications.Add(dataObject);
                return true;
            }

            if (dataObject is Route)
            {
                routes.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is Contract)
            {
                contracts.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is Queue)
            {
                queues.Add(dataObject);
                objectsById.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is ContractsMessageUsage)
            {
                contractsMessageUsages.Add(dataObject);
                return true;
            }

            if (dataObject is PartitionFunction)
            {
                partitionFunctions.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is PartitionScheme)
            {
                partitionsSchemas.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is RemoteServiceBinding)
            {
                remoteServiceBindings.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is Service)
            {
                services.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is EventNotification)
            {
                eventNotifications.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is ExProperty)
            {
                extendedProperties.Add(dataObject);
                // Extended properties are found only through exObjectCollection, which no other
                // kind feeds.
                exObjectCollection.Add(KeyHelper.GetExObjectItem(dataObject));
                return true;
            }

            if (dataObject is Permission)
            {
                // Permissions bypass the plain list add. AddPermission merges them with any equal
                // stored permission instead.
                AddPermission(dataObject);
                return true;
            }

            if (dataObject is FulltextStopList)
            {
                fulltextStopList.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is FulltextStopWord)
            {
                fulltextStopWords.Add(dataObject);
                return true;
            }

            if (dataObject is ServiceContractUsage)
            {
                servicesContractUsages.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is Partition)
            {
                partitions.Add(dataObject);
                return true;
            }

            if (dataObject is PartitionColumn)
            {
                partitionColumns.Add(dataObject);
                return true;
            }

            if (dataObject is RoleMember)
            {
                roleMembers.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is BodyObject)
            {
                objectsBodies.Add(dataObject);
                objectsById.Add(dataObject);
                return true;
            }

            if (dataObject is ClrBody)
            {
                assemblyModules.Add(dataObject);
                objectsById.Add(dataObject);
                return true;
            }

            if (dataObject is TempBindObject)
            {
                binds.Add(dataObject);
                objectNamedCollection.Add(KeyHelper.GetObjectNamedItem(dataObject));
                return true;
            }

            if (dataObject is TempTriggerOrderObject)
            {
                triggerOrderObjects.Add(dataObject);
                return true;
            }

            if (dataObject is Authorization)
            {
                authorizations.Add(dataObject);
                return true;
            }

            if (dataObject is CdcTable)
            {
                cdcTables.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is CdcColumn)
            {
                cdcColumns.Add(dataObject);
                return true;
            }

            if (dataObject is SearchPropertyList)
            {
                searchPropertyList.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is SearchProperty)
            {
                searchProperties.Add(dataObject);
                return true;
            }

            if (dataObject is ExternalDataSource)
            {
                externalDataSources.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            if (dataObject is ExternalFileFormat)
            {
                externalFileFormats.Add(dataObject);
                objectCollection.Add(KeyHelper.GetObjectItem(dataObject));
                return true;
            }

            // The kind is decided by the runtime type of Data, not of the object itself. A
            // BaseScriptObject whose Data matches none of these types is still accepted and
            // indexed above, but kept in no list.
            if (dataObject is BaseScriptObject)
            {
                var bb = dataObject as BaseScriptObject;
                if (((dataObject as BaseScriptObject).Data) is Sql2016SecurityPolicy)
                {
                    securityPolicies.Add(dataObject);
                }
                if (bb.Data is Sql2016SecurityPolicyPredicate)
                {
                    securityPolicyPredicates.Add(dataObject);
                }
                if (bb.Data is Sql2016DatabaseScopedCredential)
                {
                    databaseScopedCredentials.Add(dataObject);
                }
                if (bb.Data is Sql2016ExternalResourcePool)
                {
                    externalResourcePools.Add(dataObject);
                }
                if (bb.Data is Sql2016ExternalResourcePoolAffinity)
                {
                    externalResourcePoolAffinities.Add(dataObject);
                }
                if (bb.Data is Sql2017XmlIndex)
                {
                    xmlIndexes.Add(dataObject);
                }
                if (bb.Data is Sql2017XmlIndexPath)
                {
                    xmlIndexPaths.Add(dataObject);
                }
                if (bb.Data is Sql2017XmlIndexNamespace)
                {
                    xmlIndexNamespaces.Add(dataObject);
                }
                return true;
            }

            // Any other kind is accepted and indexed above but stored in no list, so ResolvedLink
            // and the enumerator properties never see it.
            return true;
        }

        #endregion Add to store

        #region Remove from store

        /// <summary>
        /// Mirrors AddDataObject: it drops the generic search keys, then removes the object from
        /// the list of the first matching kind. List.Remove works by reference, so an object that
        /// was never added is ignored without error.
        /// </summary>
        public void RemoveDataObject(DataObject dataObject)
        {
            if (dataObject == null)
            {
                return;
            }

            if (dataObject is SqlObject)
            {
                SqlObject sqlObject = dataObject as SqlObject;
                objectCollection.Remove(KeyHelper.GetObjectItem(sqlObject));
            }
            if (dataObject is ISubObject)
            {
                subObjectCollection.Remove(KeyHelper.GetSubObjectItem(dataObject));
                parentedObjectCollection.Remove(KeyHelper.GetParentedObjectItem(dataObject));
            }

            if (dataObject is ISub2Object)
            {
                parentedObjectCollection.Remove(KeyHelper.GetParentedObjectItem(dataObject));
            }

            // The removal runs for every IParentedNameObject, including ones with a null
            // ParentName that AddDataObject never entered.
            if (dataObject is IParentedNameObject)
            {
                parentedNameCollection.Remove(KeyHelper.GetParentedNameItem(dataObject, metadataSource));
            }

            if (dataObject is SqlType)
            {
                types.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is Sequence)
            {
                sequences.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is TableType)
            {
                tableTypes.Remove(dataObject);
                objectsById.Remove(dataObject);
                return;
            }

            if (dataObject is Table)
            {
                tables.Remove(dataObject);
                tableAndViewById.Remove(dataObject);
                objectsById.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is TableColumn)
            {
                tableColumns.Remove(dataObject);
                return;
            }

            if (dataObject is Schema)
            {
                schemas.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is CheckConstraint)
            {
                checkConstraints.Remove(dataObject);
                objectsById.Remove(dataObject);
                return;
            }

            if (dataObject is DefaultConstraint)
            {
                defaultConstraints.Remove(dataObject);
                objectsById.Remove(dataObject);
                return;
            }

            if (dataObject is IndexConstraint)
            {
                indexes.Remove(dataObject);
                objectsById.Remove(dataObject);
                // Removing an index also removes its key columns. The keys are matched on the
                // index's parent table id and index id, not by reference.
                RemoveIndexKeys(((IndexConstraint)dataObject).ParentTableId, ((IndexConstraint)dataObject).IndexId);
                return;
            }

            if (dataObject is IndexColumn)
            {
                indexesKeys.Remove(dataObject);
                return;
            }

            if (dataObject is XmlIndex)
            {
                xmlIndexes.Remove(dataObject);
                return;
            }

            if (dataObject is XmlSchemaCollection)
            {
                xmlSchemaCollections.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if ((dataObject is Rule) || (dataObject is Default) || (dataObject is Procedure))
            {
                objectsBodies.Remove(dataObject);
                objectsById.Remove(dataObject);
                return;
            }

            if (dataObject is View)
            {
                views.Remove(dataObject);
                tableAndViewById.Remove(dataObject);
                objectsById.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is SymmetricKey)
            {
                symmetricKeys.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is AsymmetricKey)
            {
                asymmetricKeys.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is Synonym)
            {
                synonyms.Remove(dataObject);
                objectsById.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is Credential)
            {
                credentials.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is Certificate)
            {
                certificates.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is ScriptAssembly)
            {
                assemblies.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is AssemblyFile)
            {
                assembliesFiles.Remove(dataObject);
                return;
            }

            if (dataObject is ForeignKey)
            {
                references.Remove(dataObject);
                return;
            }

            if (dataObject is ForeignKeyColumn)
            {
                foreignKeysColumns.Remove(dataObject);
                return;
            }

            if (dataObject is FileGroup)
            {
                filegroups.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is Statistics)
            {
                statistics.Remove(dataObject);
                return;
            }

            if (dataObject is Parameter)
            {
                parameters.Remove(dataObject);
                return;
            }

            if (dataObject is NumberedProcedure)
            {
                numberedProcedures.Remove(dataObject);
                return;
            }

            if (dataObject is OrderColumn)
            {
                functionOrderColumns.Remove(dataObject);
                return;
            }

            if (dataObject is ITrigger)
            {
                triggers.Remove(dataObject);
                objectsById.Remove(dataObject);
                return;
            }

            if (dataObject is DDLTrigger || dataObject is DDLCLRTrigger)
            {
                DdlTriggers.Remove(dataObject);
                return;
            }

            if (dataObject is FulltextCatalog)
            {
                fullTextCatalogs.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is FulltextIndex)
            {
                fullTextIndexes.Remove(dataObject);
                return;
            }

            if (dataObject is FulltextIndexColumn)
            {
                fullTextIndexesColumns.Remove(dataObject);
                return;
            }

            if (dataObject is Principal)
            {
                users.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is TriggerEvent)
            {
                triggerEvents.Remove(dataObject);
                return;
            }

            if (dataObject is MessageType)
            {
                messageTypes.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is EventTypesForNotification)
            {
                eventTypesForNotifications.Remove(dataObject);
                return;
            }

            if (dataObject is Route)
            {
                routes.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is Contract)
            {
                contracts.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is Queue)
            {
                queues.Remove(dataObject);
                objectsById.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is ContractsMessageUsage)
            {
                contractsMessageUsages.Remove(dataObject);
                return;
            }

            if (dataObject is PartitionFunction)
            {
                partitionFunctions.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is PartitionScheme)
            {
                partitionsSchemas.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is RemoteServiceBinding)
            {
                remoteServiceBindings.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is Service)
            {
                services.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is EventNotification)
            {
                eventNotifications.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is ExProperty)
            {
                extendedProperties.Remove(dataObject);
                exObjectCollection.Remove(KeyHelper.GetExObjectItem(dataObject));
                return;
            }

            if (dataObject is Permission)
            {
                // A REVOKE brings a new record, so the stored one that matches it is removed.
                ((Permission)dataObject).EvaluateHashCode();
                // Lookup goes through PermissionComparer, so the stored entry that compares equal
                // is removed even though it is a different instance. When nothing matches, the
                // collection is left unchanged.
                DataObject oldPermission = permissions.FindItem(dataObject, PermissionComparer.Instance);
                if (oldPermission != null)
                    permissions.Remove(oldPermission);
                return;
            }

            if (dataObject is FulltextStopList)
            {
                fulltextStopList.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is FulltextStopWord)
            {
                fulltextStopWords.Remove(dataObject);
                return;
            }

            if (dataObject is ServiceContractUsage)
            {
                servicesContractUsages.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is Partition)
            {
                partitions.Remove(dataObject);
                return;
            }

            if (dataObject is PartitionColumn)
            {
                partitionColumns.Remove(dataObject);
                return;
            }

            if (dataObject is RoleMember)
            {
                roleMembers.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is BodyObject)
            {
                objectsBodies.Remove(dataObject);
                objectsById.Remove(dataObject);
                return;
            }

            if (dataObject is ClrBody)
            {
                assemblyModules.Remove(dataObject);
                objectsById.Remove(dataObject);
                return;
            }

            if (dataObject is TempBindObject)
            {
                binds.Remove(dataObject);
                objectNamedCollection.Remove(KeyHelper.GetObjectNamedItem(dataObject));
                return;
            }

            if (dataObject is Authorization)
            {
                authorizations.Remove(dataObject);
                return;
            }

            if (dataObject is TempTriggerOrderObject)
            {
                triggerOrderObjects.Remove(dataObject);
                return;
            }

            if (dataObject is CdcTable)
            {
                cdcTables.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is CdcColumn)
            {
                cdcColumns.Remove(dataObject);
                return;
            }

            if (dataObject is SearchPropertyList)
            {
                searchPropertyList.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }
            if (dataObject is SearchProperty)
            {
                searchProperties.Remove(dataObject);
                return;
            }

            if (dataObject is ExternalDataSource)
            {
                externalDataSources.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is ExternalFileFormat)
            {
                externalFileFormats.Remove(dataObject);
                objectCollection.Remove(KeyHelper.GetObjectItem(dataObject));
                return;
            }

            if (dataObject is BaseScriptObject)
            {
                // As on add, the list is chosen by the runtime type of Data. An object whose Data
                // matches none of these is only dropped from the search collections above.
                var bb = dataObject as BaseScriptObject;
                if (((dataObject as BaseScriptObject).Data) is Sql2016SecurityPolicy)
                {
                    securityPolicies.Remove(dataObject);
                }
                if (bb.Data is Sql2016SecurityPolicyPredicate)
                {
                    securityPolicyPredicates.Remove(dataObject);
                }
                if (bb.Data is Sql2016DatabaseScopedCredential)
                {
                    databaseScopedCredentials.Remove(dataObject);
                }
                if (bb.Data is Sql2016ExternalResourcePool)
                {
                    externalResourcePools.Remove(dataObject);
                }
                if (bb.Data is Sql2016ExternalResourcePoolAffinity)
                {
                    externalResourcePoolAffinities.Remove(dataObject);
                }
                if (bb.Data is Sql2017XmlIndex)
                {
                    xmlIndexes.Remove(dataObject);
                }
                if (bb.Data is Sql2017XmlIndexPath)
                {
                    xmlIndexPaths.Remove(dataObject);
                }
                if (bb.Data is Sql2017XmlIndexNamespace)
                {
                    xmlIndexNamespaces.Remove(dataObject);
                }
                return;
            }
        }

        /// <summary>
        /// The index advances only when nothing is removed, because RemoveAt shifts the next item
        /// into slot i. Example: keys A(table 1, index 1), B(1, 2), C(1, 1) with arguments (1, 1).
        /// A is removed at i=0, B stays and i becomes 1, C is removed, and only B is left. Entries
        /// that are not IndexColumn are kept.
        /// </summary>
        internal void RemoveIndexKeys(int parentTableId, int indexId)
        {
            //Remove all index keys if they belongs to removed index
            int i = 0;
            while (i < indexesKeys.Count)
            {
                var indexColumn = indexesKeys[i] as IndexColumn;
                if (indexColumn != null && indexColumn.ParentTableId == parentTableId && indexColumn.IndexId == indexId)
                {
                    indexesKeys.RemoveAt(i);
                }
                else
                {
                    ++i;
                }
            }
        }

        #endregion Remove from store

        #region Specific method

        /// <summary>
        /// Example: a stored GRANT and a new DENY that compare equal under PermissionComparer but
        /// differ in State replace each other, so only the DENY remains. A new permission equal to
        /// a stored one with the same State is dropped, and the stored instance stays.
        /// EvaluateHashCode runs before the lookup here and in RemoveDataObject, so keep that order
        /// when changing either method.
        /// </summary>
        private void AddPermission(DataObject permission)
        {
            ((Permission)permission).EvaluateHashCode();
            DataObject oldPermission = permissions.FindItem(permission, PermissionComparer.Instance);
            if (oldPermission != null)
            {
                if (((Permission)oldPermission).State != ((Permission)permission).State)
                {
                    permissions.Remove(oldPermission);
                    permissions.Add(permission);
                }
            }
            else
            {
                permissions.Add(permission);
            }
        }

        /// <summary>
        /// Works on an array copy, because the collection is changed inside the loop. A permission
        /// is removed only when object id, class, grantor and grantee all match. The names are
        /// compared with string ==, which is ordinal and case-sensitive, so "Bob" does not match
        /// "bob".
        /// </summary>
        internal void ExecRevokeAll(int objectId, Permission.ClassType classType, string grantorName, string granteeName)
        {
            DataObject[] removedPermissions = new DataObject[permissions.Count];
            permissions.CopyTo(removedPermissions);
            foreach (Permission permission in removedPermissions)
            {
                bool checkObject = permission.ObjectId == objectId;
                bool checkingClassType = permission.Class == classType;
                bool checkingGrantorName = permission.GrantorName == grantorName;
                bool checkingGranteeName = permission.GranteeName == granteeName;
                if (checkObject && checkingClassType && checkingGrantorName && checkingGranteeName)
                {
                    permissions.Remove(permission);
                }
            }
        }

        #endregion Specific method

        #region Find objects

        /// <summary>
        /// The checks run in a fixed order and the first one that applies decides the answer. For
        /// example, an object in the UniqueNameObject class never reaches the parent-name or
        /// sub-object tests. Every lookup reads the search collections, so only objects already
        /// added through AddDataObject count.
        /// </summary>
        internal bool HasDuplicate(DataObject dataObject)
        {
            // Triggers are checked with the Trigger or DdlTrigger flag. All objects with the same
            // schema and name are fetched and only one of the same class counts. Example: a DML
            // trigger named "x" in dbo is not a duplicate of a table dbo.x, but is a duplicate of
            // another DML trigger dbo.x. A trigger that is not a SqlObject falls through to the
            // later checks.
            if ((dataObject.ObjectClass & SqlTypes.Trigger) > 0 || (dataObject.ObjectClass & SqlTypes.DdlTrigger) > 0)
            {
                SqlObject sqlObject = dataObject as SqlObject;
                if (sqlObject != null)
                {
                    foreach (DataObject item in FindAllObjects(SqlTypes.Object, sqlObject.SchemaName, sqlObject.Name))
                    {
                        if (sqlObject.ObjectClass == item.ObjectClass)
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }

            // Any schema-scoped object in the Object class clashes with any other object of that
            // class that has the same schema and name, whatever the concrete kinds.
            if ((SqlTypes.Object & dataObject.ObjectClass) > 0)
            {
                SqlObject sqlObject = dataObject as SqlObject;
                if (sqlObject != null)
                {
                    return FindObject(SqlTypes.Object, sqlObject.SchemaName, sqlObject.Name) != null;
                }
            }

            // An event notification without a parent class clashes only with another parentless
            // one of the same name. One with a parent is looked up under that parent name, and the
            // default schema is filled in when the parent name has none.
            if ((SqlTypes.EventNotification & dataObject.ObjectClass) > 0)
            {
                EventNotification eventNotification = (EventNotification)dataObject;
                if (eventNotification.ParentClass == SqlTypes.Null)
                {
                    foreach (DataObject item in FindAllObjects(SqlTypes.EventNotification, eventNotification.Name))
                    {
                        if (((EventNotification)item).ParentClass == SqlTypes.Null)
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    return FindSubObjectWithDefaultParentSchema(SqlTypes.EventNotification, eventNotification.ParentName, eventNotification.Name, true) != null;
                }
                return false;
            }

            // Principals and data spaces are unique by name alone, with no schema in the key.
            if ((SqlTypes.Principal & dataObject.ObjectClass) > 0)
            {
                return FindObject(SqlTypes.Principal, dataObject.Name) != null;
            }

            if ((SqlTypes.DataSpace & dataObject.ObjectClass) > 0)
            {
                return FindObject(SqlTypes.DataSpace, dataObject.Name) != null;
            }

            // Schema-scoped kinds in this class are checked by schema and name; the others by name
            // only.
            if ((SqlTypes.UniqueNameObject & dataObject.ObjectClass) > 0)
            {
                if (dataObject is ISchemaObject)
                {
                    return FindObject(dataObject.ObjectClass, ((ISchemaObject)dataObject).SchemaName, dataObject.Name) != null;
                }

                return FindObject(dataObject.ObjectClass, dataObject.Name) != null;
            }

            var parentedNameObject = dataObject as IParentedNameObject;
            if (parentedNameObject != null && parentedNameObject.ParentName != null)
            {
                if (FindSubObjectWithDefaultParentSchema(dataObject.ObjectClass, parentedNameObject.ParentName, dataObject.Name, true) != null)
                {
                    return true;
                }
            }

            // Kinds flagged IgnoreDuplicateObjects are never rejected, as long as none of the
            // earlier checks applied.
            if ((SqlTypes.IgnoreDuplicateObjects & dataObject.ObjectClass) > 0)
            {
                return false;
            }

            // Numbered procedures clash on the number within the same parent id, not on the name.
            // Example: two entries under parent 12 both numbered 2 are duplicates, while numbers 1
            // and 2 can coexist.
            if (dataObject is NumberedProcedure)
            {
                NumberedProcedure numberedProcedure = dataObject as NumberedProcedure;
                foreach (NumberedProcedure procedure in FindAllSubObjects(dataObject.ObjectClass, numberedProcedure.ParentId))
                {
                    if (numberedProcedure.Number == procedure.Number)
                    {
                        return true;
                    }
                }
                return false;
            }

            // Parent-name objects were already checked above, so only the remaining sub-objects
            // are checked here, by parent id and name.
            var subObject = dataObject as ISubObject;
            if (subObject != null && !(dataObject is IParentedNameObject))
            {
                if (FindSubObject(dataObject.ObjectClass, subObject.ParentId, dataObject.Name) != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Case-insensitive under systemTypeComparer, so "INT" and "int" are both system types. The
        /// lookup is a binary search in the list sorted at initialization.
        /// </summary>
        internal static bool IsSystemType(string typeName)
        {
            return SystemTypes.BinarySearch(typeName, systemTypeComparer) >= 0;
        }

        private static void TranslateTypeSynonym(ref string typeName)
        {
            string originalType;
            if (TypeSynonyms.TryGetValue(typeName, out originalType))
            {
                typeName = originalType;
            }
        }

        /// <summary>
        /// Applies only to data-type lookups with an empty schema or "sys". Example: type DataType,
        /// schema null, name "INTEGER". The synonym maps it to "int", which is a system type, so
        /// name becomes "int" and schema becomes "sys". With schema "dbo", or a name such as
        /// "MyType", the values are left unchanged.
        /// </summary>
        private static void CorrectSchemaAndNameForDataType(SqlTypes type, ref string schema, ref string name)
        {
            if ((type & SqlTypes.DataType) > 0)
            {
                if (String.IsNullOrEmpty(schema) || systemTypeComparer.Compare(schema, "sys") == 0)
                {

                    TranslateTypeSynonym(ref name);
                    if (IsSystemType(name))
                    {
                        name = name.ToLower();
                        schema = "sys";
                    }
                }
            }
        }

        /// <summary>
        /// The schema and name are corrected first, so built-in types are found under "sys" with
        /// their standard lowercase names. The comparer is built with true, unlike the name-only
        /// overload, which builds it with false.
        /// </summary>
        internal DataObject FindObject(SqlTypes type, string schema, string name)
        {
            CorrectSchemaAndNameForDataType(type, ref schema, ref name);

            ObjectComparer comparer = new ObjectComparer(true);
            return objectCollection.Find(KeyHelper.GetObjectKey(type, schema, name, metadataSource), comparer);
        }

        internal DataObject FindObjectWithDefaultSchema(SqlTypes type, string schema, string name)
        {
            // The correction runs before the default schema is applied. A lookup of "int" with no
            // schema therefore becomes sys.int instead of falling back to the default schema.
            // FindObject repeats the correction, which leaves already corrected values as they
            // are.
            CorrectSchemaAndNameForDataType(type, ref schema, ref name);

            if (String.IsNullOrEmpty(schema))
            {
                schema = DefaultSchemaName;
            }

            return FindObject(type, schema, name);
        }

        /// <summary>
        /// The key carries a null schema, so objects in any schema are candidates and the first one
        /// the collection returns is the result.
        /// </summary>
        internal DataObject FindObject(SqlTypes type, string name)
        {
            ObjectComparer comparer = new ObjectComparer(false);
            return objectCollection.Find(KeyHelper.GetObjectKey(type, null, name, metadataSource), comparer);
        }

        /// <summary>
        /// For the name "default" in any letter case, the first filegroup marked default is
        /// returned whatever its data space type. When none is marked, a new filegroup literally
        /// named "default" is created. Otherwise a new filegroup gets the next generated id. Stream
        /// filegroups are typed "FD"; non-stream ones keep the type the FileGroup constructor gives
        /// them.
        /// </summary>
        internal FileGroup AddFileGroup(string name, Boolean isStream)
        {
            FileGroup fileGroup;

            if (name.Equals("default", StringComparison.InvariantCultureIgnoreCase))
            {
                foreach (FileGroup fileGroupItem in filegroups)
                {
                    if (fileGroupItem.IsDefault)
                    {
                        return fileGroupItem;
                    }
                }
            }

            fileGroup = new FileGroup(this);
            fileGroup.Id = GeneratingHelper.GetNextId(SqlTypes.FileGroup);
            fileGroup.Name = name;

            if (isStream)
            {
                fileGroup.DataSpaceType = "FD";
            }

            AddDataObject(fileGroup);

            return fileGroup;
        }

        /// <summary>
        /// The key uses the metadata source's case-insensitivity setting, so the same name can
        /// match or miss depending on that setting.
        /// </summary>
        internal DataObject FindExtendedProperty(String name, String level0_object_name, String level0_object_type, String level1_object_name, String level1_object_type, String level2_object_name, String level2_object_type)
        {
            ExtendedPropertyComparer comparer = new ExtendedPropertyComparer();
            return exObjectCollection.Find(KeyHelper.GetExObjectKey(name, level0_object_name, level0_object_type, level1_object_name, level1_object_type, level2_object_name, level2_object_type, metadataSource.Description.IsCaseInsensitive), comparer);
        }

        internal DataObject FindObjectNamed(ObjectName name)
        {
            ObjectNamedComparer comparer = new ObjectNamedComparer();
            return objectNamedCollection.Find(KeyHelper.GetObjectNamedKey(name, metadataSource.Description.IsCaseInsensitive), comparer);
        }

        /// <summary>
        /// Searches by the parent's id, not its name, and returns the first match or null.
        /// </summary>
        internal DataObject FindSubObject(SqlTypes type, int parent_id, String name)
        {
            SubObjectComparer comparer = new SubObjectComparer();
            return subObjectCollection.Find(KeyHelper.GetSubObjectKey(type, parent_id, name, metadataSource), comparer);
        }

        /// <summary>
        /// An empty parent schema is replaced by the current default schema before the lookup, and
        /// the change is made on the parent_name object passed in. Example: parent "t" with no
        /// schema is searched as dbo.t under the default setting.
        /// </summary>
        internal DataObject FindSubObjectWithDefaultParentSchema(SqlTypes type, ObjectName parent_name, String name, bool compareSchema = false)
        {
            if (String.IsNullOrEmpty(parent_name.SchemaName))
            {
                parent_name.SchemaName = defaultSchemaName;
            }

            return FindSubObject(type, parent_name, name, compareSchema);
        }

        /// <summary>
        /// compareSchema decides whether the parent's schema takes part in the match. It defaults
        /// to false, so a parent named "t" can match t in any schema.
        /// </summary>
        internal DataObject FindSubObject(SqlTypes type, ObjectName parent_name, String name, bool compareSchema = false)
        {
            ParentedNameComparer comparer = new ParentedNameComparer(compareSchema);
            return parentedNameCollection.Find(KeyHelper.GetParentedNameKey(type, parent_name, name, metadataSource), comparer);
        }

        /// <summary>
        /// Same default-schema fill as the single lookup, but returns every match. The comparer
        /// here is built with only compareSchema, while FindAllSubObjects(type, ObjectName, bool)
        /// also passes false as a second argument.
        /// </summary>
        internal List<DataObject> FindAllSubObjectsWithDefaultParentSchema(SqlTypes type, ObjectName parent_name, bool compareSchema = false)
        {
            if (String.IsNullOrEmpty(parent_name.SchemaName))
            {
                parent_name.SchemaName = defaultSchemaName;
            }
            ParentedNameComparer comparer = new ParentedNameComparer(compareSchema);
            return parentedNameCollection.FindAll(KeyHelper.GetParentedNameKey(type, parent_name, metadataSource), comparer);
        }

        /// <summary>
        /// Looks up by class and name across all schemas. The caller's default value comes back
        /// only when nothing is found, never for a match whose Id is 0.
        /// </summary>
        internal int GetObjectIdByName(SqlTypes type, string name, int defaulValue)
        {
            var dataObject = FindObject(type, name);
            if (dataObject != null)
            {
                return dataObject.Id;
            }

            return defaulValue;
        }

        /// <summary>
        /// Name-only variant. Every schema is included, and the result is a list that may be empty.
        /// </summary>
        internal List<DataObject> FindAllObjects(SqlTypes type, String name)
        {
            ObjectComparer comparer = new ObjectComparer(false);
            return objectCollection.FindAll(KeyHelper.GetObjectKey(type, null, name, metadataSource), comparer);
        }

        /// <summary>
        /// HasDuplicate uses this overload to fetch same-named objects before it compares classes.
        /// </summary>
        internal List<DataObject> FindAllObjects(SqlTypes type, string schema, string name)
        {
            ObjectComparer comparer = new ObjectComparer(true);
            return objectCollection.FindAll(KeyHelper.GetObjectKey(type, schema, name, metadataSource), comparer);
        }

        /// <summary>
        /// Searches by parent id through parentedObjectCollection. HasDuplicate uses it to list the
        /// numbered procedures of one parent.
        /// </summary>
        internal List<DataObject> FindAllSubObjects(SqlTypes type, int parent_id)
        {
            ParentedComparer comparer = new ParentedComparer();
            return parentedObjectCollection.FindAll(KeyHelper.GetParentedObjectKey(type, parent_id), comparer);
        }

        /// <summary>
        /// Two-id variant for objects keyed under two parent ids.
        /// </summary>
        internal List<DataObject> FindAllSubObjects(SqlTypes type, int parent_id, int parent_id2)
        {
            ParentedComparer comparer = new ParentedComparer();
            return parentedObjectCollection.FindAll(KeyHelper.GetParentedObjectKey(type, parent_id, parent_id2), comparer);
        }

        internal List<DataObject> FindAllSubObjects(SqlTypes type, ObjectName parent_name, bool compareSchema = false)
        {
            ParentedNameComparer comparer = new ParentedNameComparer(compareSchema, false);
            return parentedNameCollection.FindAll(KeyHelper.GetParentedNameKey(type, parent_name, metadataSource), comparer);
        }

        internal DataObject FindTableOrViewById(int id)
        {
            return tableAndViewById.GetObject(id);
        }

        internal DataObject FindObjectById(int id)
        {
            return objectsById.GetObject(id);
        }

        /// <summary>
        /// The id list is built from Users on the first call and kept. Principals added after that
        /// first call are not in it, even though they are in the users list.
        /// </summary>
        internal DataObject FindPrincipalById(int id)
        {
            PreparePrincipalsById();

            return principalsById.GetObject(id);
        }

        private void PreparePrincipalsById()
        {
            if (principalsById == null)
            {
                principalsById = new ObjectsByIdList();
                // Users yields a single inner list, the users list, so every principal stored at
                // this moment is copied in.
                foreach (IEnumerable<DataObject> userOrPrincipalList in Users)
                {
                    principalsById.AddRange(userOrPrincipalList);
                }
            }
        }

        /// <summary>
        /// An id of zero or less returns an empty string without a lookup. An unknown id also
        /// returns an empty string, so callers never get null. Only kinds that entered objectsById
        /// are found.
        /// </summary>
        internal String FindObjectNameById(int id)
        {
            if (id <= 0)
            {
                return String.Empty;
            }

            var item = FindObjectById(id);
            if (item == null)
            {
                return String.Empty;
            }

            return item.Name;
        }

        /// <summary>
        /// An object that is found but is not an ISchemaObject also yields an empty string.
        /// </summary>
        internal String FindObjectSchemaNameById(int id)
        {
            if (id <= 0)
            {
                return String.Empty;
            }

            var item = FindObjectById(id) as ISchemaObject;
            if (item == null)
            {
                return String.Empty;
            }

            return item.SchemaName;
        }

        internal String FindPrincipalNameById(int id)
        {
            if (id <= 0)
            {
                return String.Empty;
            }

            var item = FindPrincipalById(id);
            if (item == null)
            {
                return String.Empty;
            }

            return item.Name;
        }

        /// <summary>
        /// A linear scan of the users list rather than principalsById, so it also sees principals
        /// added after that lookup was built. The first match by Id wins.
        /// </summary>
        internal String FindUserNameById(int id)
        {
            if (id <= 0)
            {
                return String.Empty;
            }

            foreach (DataObject user in users)
            {
                if (user.Id == id)
                {
                    return user.Name;
                }
            }

            return String.Empty;
        }

        #endregion Find objects

        #region Data file space

        /// <summary>
        /// Only data filegroups count, those with type "FG". A filestream default is not returned
        /// here even if it is listed first.
        /// </summary>
        internal DataObject GetDefaultFilegroup()
        {
            foreach (FileGroup fileGroup in filegroups)
            {
                if (fileGroup.IsDefault && fileGroup.DataSpaceType == "FG")
                {
                    return fileGroup;
                }
            }

            return null;
        }

        /// <summary>
        /// Nothing changes unless a data filegroup with exactly this name (ordinal match) exists.
        /// That check keeps the store from losing its default on an unknown name. Example: with A
        /// as default and "B" requested, A is cleared and B is set. Filestream groups are left
        /// alone.
        /// </summary>
        internal void SetDefaultFilegroup(String filegroupName)
        {
            bool exists = false;

            foreach (FileGroup fileGroup in filegroups)
            {
                if (fileGroup.Name == filegroupName && fileGroup.DataSpaceType == "FG")
                {
                    exists = true;
                }
            }

            if (exists)
            {
                foreach (FileGroup fileGroup in filegroups)
                {
                    if (fileGroup.DataSpaceType == "FG")
                    {
                        if (fileGroup.IsDefault)
                        {
                            fileGroup.IsDefault = false;
                        }
                        if (fileGroup.Name == filegroupName)
                        {
                            fileGroup.IsDefault = true;
                        }
                    }
                }
            }
        }

        #endregion Data file space

        #region Filestream space

        /// <summary>
        /// Filestream counterpart of GetDefaultFilegroup: only entries typed "FD" count.
        /// </summary>
        internal DataObject GetDefaultFilestream()
        {
            foreach (FileGroup fs in filegroups)
            {
                if (fs.IsDefault && fs.DataSpaceType == "FD")
                {
                    return fs;
                }
            }

            return null;
        }

        /// <summary>
        /// Same two-pass rule as SetDefaultFilegroup, applied to filestream groups only, so a data
        /// filegroup's default flag is never touched.
        /// </summary>
        internal void SetDefaultFilestream(String filegroupName)
        {
            bool exists = false;

            foreach (FileGroup fs in filegroups)
            {
                if (fs.Name == filegroupName && fs.DataSpaceType == "FD")
                {
                    exists = true;
                }
            }

            if (exists)
            {
                foreach (FileGroup fs in filegroups)
                {
                    if (fs.DataSpaceType == "FD")
                    {
                        if (fs.IsDefault)
                        {
                            fs.IsDefault = false;
                        }
                        if (fs.Name == filegroupName)
                        {
                            fs.IsDefault = true;
                        }
                    }
                }
            }
        }

        #endregion Filestream space

        #region Fulltext catalog methods

        internal DataObject GetDefaultFullTextCatalog()
        {
            // The list is scanned from the end, so when several catalogs are marked default, the
            // most recently added one wins.
            for (int i = fullTextCatalogs.Count - 1; i >= 0; i--)
            {
                FulltextCatalog catalog = fullTextCatalogs[i] as FulltextCatalog;
                if (catalog != null && catalog.IsDefault)
                {
                    return catalog;
                }
            }
            return null;
        }

        /// <summary>
        /// A fixed value, independent of what the store holds.
        /// </summary>
        internal int GetDefaultFullTextLanguageId()
        {
            return 1033;
        }

        #endregion Fulltext catalog methods

        #region Search methods

        /// <summary>
        /// Drops only the generic search keys that AddDataObject adds for every kind. The kind
        /// lists, the id lookups, exObjectCollection and objectNamedCollection are left untouched.
        /// </summary>
        internal void RemoveFromSearch(DataObject dataObject)
        {
            if (dataObject is SqlObject)
            {
                SqlObject sqlObject = dataObject as SqlObject;
                objectCollection.Remove(KeyHelper.GetObjectItem(sqlObject));
            }

            if (dataObject is ISubObject)
            {
                subObjectCollection.Remove(KeyHelper.GetSubObjectItem(dataObject));
                parentedObjectCollection.Remove(KeyHelper.GetParentedObjectItem(dataObject));
            }

            if (dataObject is ISub2Object)
            {
                parentedObjectCollection.Remove(KeyHelper.GetParentedObjectItem(dataObject));
            }

            if (dataObject is IParentedNameObject)
            {
                parentedNameCollection.Remove(KeyHelper.GetParentedNameItem(dataObject, metadataSource));
            }
        }

        /// <summary>
        /// Adds the same generic keys as RemoveFromSearch, using the same key helpers, so the two
        /// calls can bracket a change to an object's indexed values. Unlike AddDataObject, the
        /// parented-name key is added even when ParentName is null.
        /// </summary>
        internal void AddToSearch(DataObject dataObject)
        {
            if (dataObject is SqlObject)
            {
                SqlObject sqlObject = dataObject as SqlObject;
                objectCollection.Add(KeyHelper.GetObjectItem(sqlObject));
            }

            if (dataObject is ISubObject)
            {
                subObjectCollection.Add(KeyHelper.GetSubObjectItem(dataObject));
                parentedObjectCollection.Add(KeyHelper.GetParentedObjectItem(dataObject));
            }

            if (dataObject is ISub2Object)
            {
                parentedObjectCollection.Add(KeyHelper.GetParentedObjectItem(dataObject));
            }

            if (dataObject is IParentedNameObject)
            {
                parentedNameCollection.Add(KeyHelper.GetParentedNameItem(dataObject, metadataSource));
            }
        }

        #endregion Search methods

        #region Resolve Links

        /// <summary>
        /// Each list is walked over a copy, because RemoveDataObject changes the list when
        /// ResolveLinks returns false. Iterating the live list would make List's enumerator throw.
        /// Objects that fail to resolve leave every list and search index they are in.
        /// </summary>
        internal void ResolvedLink()
        {
            foreach (IEnumerable<DataObject> list in data)
            {
                foreach (DataObject dataObject in new List<DataObject>(list))
                {
                    if (dataObject == null)
                    {
                        Debug.Assert(false, "data object is null");
                        continue;
                    }

                    if (!dataObject.ResolveLinks())
                    {
                        RemoveDataObject(dataObject);
                    }
                }
            }
        }

        #endregion Resolve Links

        #region Get dependent objects

        /// <summary>
        /// Collects the dependents of every object in registration order. The lists are enumerated
        /// live, so a GetDependentObjects call that changed a store list during the walk would make
        /// the enumerator throw.
        /// </summary>
        internal IEnumerable<DependentObject> GetDependentObjects()
        {
            List<DependentObject> dependentObjects = new List<DependentObject>();
            foreach (IEnumerable<DataObject> viewData in data)
            {
                foreach (DataObject dataObject in viewData)
                {
                    dependentObjects.AddRange(dataObject.GetDependentObjects());
                }
            }

            return dependentObjects;
        }

        #endregion Get dependent objects

        #region Export to MetadataSource

        /// <summary>
        /// Only partition schemes, partition functions and statistics are written back, in that
        /// order. Other kinds are not written back by this method.
        /// </summary>
        internal void ExportToMetadataSource()
        {
            foreach (DataObject item in partitionsSchemas)
            {
                item.SaveData(metadataSource);
            }
            foreach (DataObject item in partitionFunctions)
            {
                item.SaveData(metadataSource);
            }
            foreach (DataObject item in statistics)
            {
                item.SaveData(metadataSource);
            }
        }

        #endregion Export to MetadataSource

        #region Internal members access

        internal bool PreviousGo
        {
            get { return previousGo; }
            set { previousGo = value; }
        }

        internal IBodyContent LatestBodyObject
        {
            get { return latestBodyObject; }
            set { latestBodyObject = value; }
        }

        /// <summary>
        /// The live dictionary is returned, so callers add and remove entries directly.
        /// </summary>
        internal Dictionary<string, string> Variables
        {
            get { return variables; }
        }

        /// <summary>
        /// Stored as 1 or 0 in an int; setting true stores 1 and setting false stores 0.
        /// </summary>
        internal bool IsAnsiNullsOn
        {
            get { return isAnsiNullsOn == 1; }
            set { isAnsiNullsOn = value ? 1 : 0; }
        }

        internal bool IsQuotedIdentifiersOn
        {
            get { return isQuotedIdentifiersOn == 1; }
            set { isQuotedIdentifiersOn = value ? 1 : 0; }
        }

        internal bool IsAnsiPaddingOn
        {
            get { return isAnsiPaddingOn == 1; }
            set { isAnsiPaddingOn = value ? 1 : 0; }
        }

        public ObjectUsageStore ObjectUsageStore
        {
            get
            {
                return objectUsageStore;
            }
        }

        #endregion Internal members access

        #region Error helper members

        /// <summary>
        /// Does nothing when no error handler is attached. String.Format runs only when arguments
        /// are given, so a message with literal braces and no arguments is passed on unchanged. A
        /// FormatException or ArgumentNullException raised while building the text is reported with
        /// the exception's message instead of the formatted error.
        /// </summary>
        internal void SaveError(String error, params object[] inParameters)
        {
            if (metadataSource.OnParseError != null)
            {
                try
                {
                    String errorTick = inParameters.Length == 0 ? error : String.Format(error, inParameters);
                    // The script file name is wrapped around the message only when that option is
                    // enabled and the current script name is non-empty.
                    if (metadataSource.IncludeScriptFilenameInError && metadataSource.CurrentScriptName != null && metadataSource.CurrentScriptName.Length > 0)
                    {
                        errorTick = String.Format(Resources.ErrorInScriptFile, metadataSource.CurrentScriptName, errorTick);
                    }
                    metadataSource.OnParseError(errorTick);
                }
                catch (ArgumentNullException e)
                {
                    metadataSource.OnParseError(e.Message);
                }
                catch (FormatException e)
                {
                    metadataSource.OnParseError(e.Message);
                }
            }
        }

        #endregion Error helper members

        #region Interal enumerators

        /// <summary>
        /// Each call returns a new array over the live lists, so items added later are visible
        /// through a previously returned value and callers can change the lists. These are the
        /// kinds that hold objects with ids, plus sequences.
        /// </summary>
        internal IEnumerable<IEnumerable<DataObject>> Objects
        {
            get
            {
                return new[] {
                    objectsBodies,
                    checkConstraints,
                    assemblyModules,
                    ddlTriggers,
                    defaultConstraints,
                    indexes,
                    queues,
                    synonyms,
                    tables,
                    tableTypes,
                    triggers,
                    views,
                    sequences
                };
            }
        }

        /// <summary>
        /// Every enumerator property has this shape: a sequence of lists, so kinds held in more
        /// than one list can be exposed together.
        /// </summary>
        internal IEnumerable<IEnumerable<DataObject>> Users
        {
            get
            {
                return new[] {
                    users
                };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> Types
        {
            get
            {
                return new[] { types };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> Filegroups
        {
            get
            {
                return new[] { filegroups };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> Files
        {
            get
            {
                return new[] { files };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> Tables
        {
            get
            {
                return new[] { tables };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> Views
        {
            get
            {
                return new[] { views };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> TablesColumns
        {
            get
            {
                return new[] { tableColumns };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> Triggers
        {
            get
            {
                return new[] { triggers };
            }
        }

        /// <summary>
        /// Exposes internalStatistics, the list filled by InternalStatistic objects, not the
        /// statistics list that ExportToMetadataSource writes.
        /// </summary>
        internal IEnumerable<IEnumerable<DataObject>> Statistics
        {
            get
            {
                return new[] { internalStatistics };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> Permissions
        {
            get
            {
                return new[] { permissions };
            }
        }

        /// <summary>
        /// Groups the kinds that hang off a parent object: check and default constraints, triggers,
        /// foreign keys and indexes.
        /// </summary>
        internal IEnumerable<IEnumerable<DataObject>> Subobjects
        {
            get
            {
                return new[] {
                    checkConstraints,
                    triggers,
                    defaultConstraints,
                    references,
                    indexes
                };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> ExtendedProperties
        {
            get
            {
                return new[] { extendedProperties };
            }
        }

        /// <summary>
        /// Besides the objectsBodies list, this also yields views and triggers.
        /// </summary>
        internal IEnumerable<IEnumerable<DataObject>> ObjectsBodies
        {
            get
            {
                return new[] {
                    objectsBodies, views, triggers
                };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> EncryptedObjectsBodies
        {
            get
            {
                return new[] { encryptedObjectsBodies };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> RoleMembers
        {
            get
            {
                return new[] { roleMembers };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> Parameters
        {
            get
            {
                return new[] { parameters };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> CheckConstraints
        {
            get
            {
                return new[] { checkConstraints };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> DefaultConstraints
        {
            get
            {
                return new[] { defaultConstraints };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> Indexes
        {
            get
            {
                return new[] { indexes };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> IndexesKeys
        {
            get
            {
                return new[] { indexesKeys };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> References
        {
            get
            {
                return new[] { references };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> Schemas
        {
            get
            {
                return new[] { schemas };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> Assemblies
        {
            get
            {
                return new[] { assemblies };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> AssembliesFiles
        {
            get
            {
                return new[] { assembliesFiles };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> XmlSchemaCollections
        {
            get
            {
                return new[] { xmlSchemaCollections };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> Synonyms
        {
            get
            {
                return new[] { synonyms };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> FullTextCatalogs
        {
            get
            {
                return new[] { fullTextCatalogs };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> PartitionFunctions
        {
            get
            {
                return new[] { partitionFunctions };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> PartitionFunctionsValues
        {
            get
            {
                return new[] { partitionFunctionsValues };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> DdlTrigger
        {
            get
            {
                return new[] { ddlTriggers };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> MessageTypes
        {
            get
            {
                return new[] { messageTypes };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> Credentials
        {
            get
            {
                return new[] { credentials };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> Contracts
        {
            get
            {
                return new[] { contracts };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> ContractsMessageUsages
        {
            get
            {
                return new[] { contractsMessageUsages };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> EventNotifications
        {
            get
            {
                return new[] { eventNotifications };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> EventTypesForNotifications
        {
            get
            {
                return new[] { eventTypesForNotifications };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> Services
        {
            get
            {
                return new[] { services };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> ServicesContractUsages
        {
            get
            {
                return new[] { servicesContractUsages };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> RemoteServiceBindings
        {
            get
            {
                return new[] { remoteServiceBindings };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> Certificates
        {
            get
            {
                return new[] { certificates };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> AsymmetricKeys
        {
            get
            {
                return new[] { asymmetricKeys };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> SymmetricKeys
        {
            get
            {
                return new[] { symmetricKeys };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> Queues
        {
            get
            {
                return new[] { queues };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> Routes
        {
            get
            {
                return new[] { routes };
            }
        }

        /// <summary>
        /// Combines filegroups and partition schemes into one sequence of data spaces. The
        /// dataSpaces list is not part of it.
        /// </summary>
        internal IEnumerable<IEnumerable<DataObject>> DataSpaces
        {
            get
            {
                return new[] { filegroups, partitionsSchemas };
            }
        }

        /// <summary>
        /// Exposes internalPartitionSchemas, not partitionsSchemas. The latter is reachable through
        /// DataSpaces.
        /// </summary>
        internal IEnumerable<IEnumerable<DataObject>> PartitionsSchemas
        {
            get
            {
                return new[] { internalPartitionSchemas };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> NumberedProcedures
        {
            get
            {
                return new[] { numberedProcedures };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> XmlIndexes
        {
            get
            {
                return new[] { xmlIndexes };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> FullTextIndexes
        {
            get
            {
                return new[] { fullTextIndexes };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> FullTextIndexesColumns
        {
            get
            {
                return new[] { fullTextIndexesColumns };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> PartitionColumns
        {
            get
            {
                return new[] { partitionColumns };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> ForeignKeysColumns
        {
            get
            {
                return new[] { foreignKeysColumns };
            }
        }

        /// <summary>
        /// Besides CLR bodies, this yields regular bodies, DDL triggers and triggers, so a caller
        /// walking it sees every kind that can carry module code.
        /// </summary>
        internal IEnumerable<IEnumerable<DataObject>> AssemblyModules
        {
            get
            {
                return new[] { assemblyModules, objectsBodies, ddlTriggers, triggers };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> TriggerEvents
        {
            get
            {
                return new[] { triggerEvents };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> Partitions
        {
            get
            {
                return new[] { partitions };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> FunctionOrderColumns
        {
            get
            {
                return new[] { functionOrderColumns };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> FulltextStopList
        {
            get
            {
                return new[] { fulltextStopList };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> FulltextStopWords
        {
            get
            {
                return new[] { fulltextStopWords };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> CdcTables
        {
            get
            {
                return new[] { cdcTables };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> CdcColumns
        {
            get
            {
                return new[] { cdcColumns };
            }
        }

        public IEnumerable<IEnumerable<DataObject>> Sequences
        {
            get
            {
                return new[] { sequences };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> SearchPropertyList
        {
            get
            {
                return new[] { searchPropertyList };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> SearchProperties
        {
            get
            {
                return new[] { searchProperties };
            }
        }

        /// <summary>
        /// Returns the live list itself, not a wrapped sequence, so changes made through it affect
        /// the store directly. Initialize registers this same instance in data.
        /// </summary>
        public List<DataObject> DdlTriggers
        {
            get { return ddlTriggers; }
        }

        internal IEnumerable<IEnumerable<DataObject>> ExternalDataSources
        {
            get
            {
                return new[] { externalDataSources };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> ExternalFileFormats
        {
            get
            {
                return new[] { externalFileFormats };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> SecurityPolicies
        {
            get
            {
                return new[] { securityPolicies };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> SecurityPolicyPredicates
        {
            get
            {
                return new[] { securityPolicyPredicates };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> ExternalResourcePools
        {
            get
            {
                return new[] { externalResourcePools };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> ExternalResourcePoolAffinities
        {
            get
            {
                return new[] { externalResourcePoolAffinities };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> DatabaseScopedCredentials
        {
            get
            {
                return new[] { databaseScopedCredentials };
            }
        }

        /// <summary>
        /// xmlIndexPaths and xmlIndexNamespaces are filled only through BaseScriptObject wrappers,
        /// and neither is registered in data, so ResolvedLink and GetDependentObjects skip them.
        /// </summary>
        internal IEnumerable<IEnumerable<DataObject>> XmlIndexPaths
        {
            get
            {
                return new[] { xmlIndexPaths };
            }
        }

        internal IEnumerable<IEnumerable<DataObject>> XmlIndexNamespaces
        {
            get
            {
                return new[] { xmlIndexNamespaces };
            }
        }

        #endregion Interal enumerators
    }
#pragma warning restore S1121
}
