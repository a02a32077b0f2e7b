/*
 * Translates between the several enumerations that describe SQL Server object kinds:
 * SqlObjectType, the scripting SqlObjClass, the parser ItemClass and the parser's short type
 * codes. It also turns these kinds into display labels, plural labels, icons and image indexes.
 * The type-list properties fill static lists on first use and return those same instances on every
 * later call. DatabaseTypes is every SqlObjectType value minus a fixed exclusion set, and
 * Sql2005ObjectTypes is DatabaseTypes minus Sql2000ObjectTypes, so the two depend on each other's
 * contents. Most converters throw on an unmapped value, while the display helpers fall back to
 * "Unknown", an empty string, null or 0.
 */
namespace SelsaRen.Common.DependencyViewer.Helpers.SqlUtils
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Globalization;
    using System.Text;

    using StringUtils;
    using Common;

    using SelsaRen.Common.Dependency;
    using SelsaRen.Common.Logging;
    using SelsaRen.Common.DependencyViewer.Imaging;
    using SelsaRen.Common.Scripting;
    using SelsaRen.Common.ServerScripting;

    using System.Collections.Generic;

    using ColumnDependencyType = SelsaRen.Common.Dependency.ColumnDependencyType;
    using DependencyType = SelsaRen.Common.Dependency.DependencyType;
    using SqlObjClass = SelsaRen.Common.Scripting.SqlObjClass;

    /// <summary>
    /// Static helper with no instance state. The only shared state is the three cached lists below,
    /// which are filled lazily and never reset.
    /// </summary>
    public static class SqlObjectUtil
    {
        /// <summary>
        /// Cache behind ServerTypes. It stays null until the getter first runs, then holds the
        /// fixed server-level types in the order they were added.
        /// </summary>
        private static List<SqlObjectType> s_serverTypes;
        /// <summary>
        /// Cache behind DatabaseTypes, filled once by CreateDatabaseTypes. Sql2005ObjectTypes reads
        /// it through that property on every call.
        /// </summary>
        private static List<SqlObjectType> s_databaseTypes;
        /// <summary>
        /// Cache behind AllTypes, filled once by CreateAllTypes with an explicit list rather than
        /// derived from the enum.
        /// </summary>
        private static List <SqlObjectType> s_allTypes;

        /// <summary>
        /// Builds a fresh ArrayList on every read, so callers may change the result without
        /// touching any cache. The list holds the object kinds in the fixed comparison below.
        /// FullTextCatalog is included, FullTextStopList is not.
        /// </summary>
        public static ArrayList Sql2000ObjectTypes
        {
            get
            {
                ArrayList result = new ArrayList();

                // Enum.GetValues returns the values sorted by their underlying numbers, so the
                // result follows enum value order, not the order written in the condition.
                foreach (SqlObjectType value in Enum.GetValues(typeof(SqlObjectType)))
                {
                    if (value == SqlObjectType.Datatype ||
                        value == SqlObjectType.Default ||
                        value == SqlObjectType.Function ||
                        value == SqlObjectType.Procedure ||
                        value == SqlObjectType.Role ||
                        value == SqlObjectType.Rule ||
                        value == SqlObjectType.Table ||
                        value == SqlObjectType.Trigger ||
                        value == SqlObjectType.User ||
                        value == SqlObjectType.View ||
                        value == SqlObjectType.FullTextCatalog)
                        result.Add(value);
                }

                return result;
            }
        }

        /// <summary>
        /// Returns the database types that are not in the Sql2000 list. Roles, users, tables and
        /// the other earlier kinds drop out, leaving kinds such as Assembly, Schema, Queue,
        /// Sequence and FullTextStopList.
        /// </summary>
        public static ArrayList Sql2005ObjectTypes
        {
            get
            {
                ArrayList result = new ArrayList();
                // The Sql2000 list is rebuilt on every property read, so it is fetched once here
                // rather than inside the loop. Contains on an ArrayList is a linear scan, and the
                // lists are short.
                ArrayList sql2000ObjectsTypes = Sql2000ObjectTypes;

                // Iterates the cached DatabaseTypes list, so the result keeps that list's enum
                // value order.
                foreach (SqlObjectType value in DatabaseTypes)
                {
                    if (!sql2000ObjectsTypes.Contains(value))
                        result.Add(value);
                }

                return result;
            }
        }

        /// <summary>
        /// Returns the shared cached list as an ICollection. Any Add or Remove a caller makes on it
        /// is seen by every later caller of AllTypes.
        /// </summary>
        public static ICollection<SqlObjectType> AllTypes
        {
            get
            {
                // The cache must be filled before it is returned. Without this call the first read
                // would return null.
                CreateAllTypes();
                return s_allTypes;
            }
        }

        /// <summary>
        /// Returns the same shared list on every call. Changing it would also change what
        /// Sql2005ObjectTypes computes.
        /// </summary>
        public static ICollection<SqlObjectType> DatabaseTypes
        {
            get
            {
                CreateDatabaseTypes();
                return s_databaseTypes;
            }
        }


        /// <summary>
        /// Returns the eight server-level kinds. They are the same set that IsServerObjectType
        /// accepts and GetBitSetForServerObjectType maps to bits. As with the other cached lists,
        /// the returned instance is shared.
        /// </summary>
        public static ICollection<SqlObjectType> ServerTypes
        {
            get
            {
                // Filled on first read only. Later reads skip this block and return the list built
                // here.
                if (s_serverTypes == null)
                {
                    s_serverTypes = new List<SqlObjectType>();
                    s_serverTypes.Add(SqlObjectType.Login);
                    s_serverTypes.Add(SqlObjectType.ServerRole);
                    s_serverTypes.Add(SqlObjectType.Job);
                    s_serverTypes.Add(SqlObjectType.Credential);
                    s_serverTypes.Add(SqlObjectType.Alert);
                    s_serverTypes.Add(SqlObjectType.Operator);
                    s_serverTypes.Add(SqlObjectType.BackupDevice);
                    s_serverTypes.Add(SqlObjectType.LinkedServer);
                }

                return s_serverTypes;
            }
        }

        /// <summary>
        /// Maps a column dependency kind to a label. Any value outside the four cases returns an
        /// empty string rather than throwing.
        /// </summary>
        public static string ColumnTypeString(ColumnDependencyType tp)
        {
            switch (tp)
            {
                case ColumnDependencyType.Regular:
                    return "Regular column";
                case ColumnDependencyType.All:
                    return "All columns";
                case ColumnDependencyType.ROWGUID:
                    return "ROWGUID column";
                case ColumnDependencyType.Identity:
                    return "Identity column";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Builds a comma-separated label list from a flags value by testing each flag in turn.
        /// Labels appear in the order of the tests below, not in the order of the enum values. For
        /// example, Select | Update gives "Select, Update".
        /// </summary>
        public static string DependencyTypeToString(DependencyType tp)
        {
            StringBuilder sb = new StringBuilder();

            // The (tp & X) == X test is true only when every bit of X is set in tp. The ternary
            // adds ", " before every label except the first.
            if ((tp & DependencyType.Create) == DependencyType.Create)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Create");

            if ((tp & DependencyType.Execute) == DependencyType.Execute)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Execute");

            if ((tp & DependencyType.Insert) == DependencyType.Insert)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Insert");

            if ((tp & DependencyType.Delete) == DependencyType.Delete)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Delete");

            if ((tp & DependencyType.Select) == DependencyType.Select)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Select");

            if ((tp & DependencyType.Update) == DependencyType.Update)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Update");

            if ((tp & DependencyType.DRI) == DependencyType.DRI)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "DRI");

            if ((tp & DependencyType.Trigger) == DependencyType.Trigger)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Trigger");

            if ((tp & DependencyType.TypeUser) == DependencyType.TypeUser)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "User data type");

            if ((tp & DependencyType.RuleBound) == DependencyType.RuleBound)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Bound rule");

            if ((tp & DependencyType.Administer) == DependencyType.Administer)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Administer");

            if ((tp & DependencyType.XmlModel) == DependencyType.XmlModel)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "XML model");

            if ((tp & DependencyType.Queue) == DependencyType.Queue)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Queue");

            if ((tp & DependencyType.Assembly) == DependencyType.Assembly)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Assembly");

            if ((tp & DependencyType.Aggregate) == DependencyType.Aggregate)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Aggregate object");

            if ((tp & DependencyType.Type) == DependencyType.Type)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Type");

            if ((tp & DependencyType.AppRole) == DependencyType.AppRole)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "App role");

            if ((tp & DependencyType.Certificate) == DependencyType.Certificate)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Certificate object");

            if ((tp & DependencyType.Security) == DependencyType.Security)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Security object");

            if ((tp & DependencyType.Schema) == DependencyType.Schema)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Schema");

            if ((tp & DependencyType.Contract) == DependencyType.Contract)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Contract object");

            if ((tp & DependencyType.MessageType) == DependencyType.MessageType)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Message object");

            if ((tp & DependencyType.ServiceBind) == DependencyType.ServiceBind)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Service bind object");

            if ((tp & DependencyType.Route) == DependencyType.Route)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Route");

            if ((tp & DependencyType.Service) == DependencyType.Service)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Service");

            if ((tp & DependencyType.Synonym) == DependencyType.Synonym)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Synonym");

            if ((tp & DependencyType.PartitionFunction) == DependencyType.PartitionFunction)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Partition function");

            if ((tp & DependencyType.PartitionSchemeObject) == DependencyType.PartitionSchemeObject)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Partition schema object");

            if ((tp & DependencyType.Event) == DependencyType.Event)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Event object");

            if ((tp & DependencyType.XmlSchema) == DependencyType.XmlSchema)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "XML schema");

            if ((tp & DependencyType.DdlTrigger) == DependencyType.DdlTrigger)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Trigger");

            if ((tp & DependencyType.RuntimeEvaluated) == DependencyType.RuntimeEvaluated)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Runtime evaluated");

            if ((tp & DependencyType.FullText) == DependencyType.FullText)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Full text");

            if ((tp & DependencyType.ObjectTypeMember) == DependencyType.ObjectTypeMember)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Object type member");

            if ((tp & DependencyType.DefaultBound) == DependencyType.DefaultBound)
                sb.Append((sb.Length > 0 ? ", " : string.Empty) + "Bound default");

            // Reached when none of the tested flags matched, for example when tp is 0 and each
            // tested flag has at least one bit. The returned text is then " Unknown", with the
            // leading space.
            if (sb.Length == 0)
                sb.Append(" Unknown");

            return sb.ToString();
        }

        /// <summary>
        /// Strips the directory with StrUtils.ExtractFileName, then cuts at the last dot. For
        /// example, "C:\scripts\report.sql" gives "report.sql" and then "report". A name without a
        /// dot comes back unchanged.
        /// </summary>
        public static string ExtractFileNameWithoutExt(string fullFileName)
        {
            string fileName = SelsaRen.Common.Misc.StrUtils.ExtractFileName(fullFileName);
            // An empty file name, such as a path ending in a separator, short-circuits to an empty
            // string before any index arithmetic.
            if (!fileName.HasLength())
                return string.Empty;

            // The backward search starts at the last index and covers size characters, so it spans
            // indices size down to 1. Index 0 is never checked.
            int size = fileName.Length - 1;

            // For "report.sql", size is 9 and the search covers indices 9 to 1, finding the dot at
            // 6. A leading-dot name like ".config" has no dot in that range and is returned whole.
            // A one-character name gives a count of 0 and so -1.
            int index = fileName.LastIndexOf(".", size, size, StringComparison.Ordinal); // find last index of .
            if (index == -1)
                return fileName;
			return fileName.Substring(0, index); 
        }

        /// <summary>
        /// Undoes the endings that GetObjectTypeStringPlural adds, then resolves the singular
        /// through GetObjectTypeByName. For example, "Assemblies" becomes "Assemblie" and then
        /// "assembly", "Indexes" becomes "index", and "Tables" becomes "Table".
        /// </summary>
        public static SqlObjectType GetObjectTypeByNamePlural(string type)
        {
            // Drops exactly one trailing character whatever it is, so the input must already be
            // plural. An empty string makes Substring throw ArgumentOutOfRangeException.
            type = type.Substring(0, type.Length - 1);
            if (type.ToLower(CultureInfo.CurrentCulture) == "assemblie")
                type = "assembly";
            else if (type.ToLower(CultureInfo.CurrentCulture) == "indexe")
                type = "index";

            return GetObjectTypeByName(type);
        }
        /// <summary>
        /// Maps a parser item class to the object type used for display and lookup. Only the listed
        /// classes are handled. Roles, users, schemas, certificates and the rest throw.
        /// </summary>
        public static SqlObjectType GetObjectTypeByParserItemClass(ItemClass itemClass)
        {
            switch (itemClass)
            {
                case ItemClass.Default:
                    return SqlObjectType.Default;
                case ItemClass.FullTextCatalog:
                    return SqlObjectType.FullTextCatalog;
                case ItemClass.Procedure:
                    return SqlObjectType.Procedure;
                case ItemClass.Datatype:
                    return SqlObjectType.Datatype;
                case ItemClass.Function:
                    return SqlObjectType.Function;
                case ItemClass.Rule:
                    return SqlObjectType.Rule;
                case ItemClass.Table:
                    return SqlObjectType.Table;
                case ItemClass.Trigger:
                    return SqlObjectType.Trigger;
                case ItemClass.View:
                    return SqlObjectType.View;
                case ItemClass.Assembly:
                    return SqlObjectType.Assembly;
                case ItemClass.Synonym:
                    return SqlObjectType.Synonym;
                case ItemClass.PartitionFunction:
                    return SqlObjectType.PartitionFunction;
                case ItemClass.PartitionScheme:
                    return SqlObjectType.PartitionScheme;
                // Two parser names differ from their object type names: XmlSchema maps to
                // XmlSchemaCollection here, and Event maps to EventNotification further down.
                case ItemClass.XmlSchema:
                    return SqlObjectType.XmlSchemaCollection;
                case ItemClass.DdlTrigger:
                    return SqlObjectType.DdlTrigger;
                case ItemClass.MessageType:
                    return SqlObjectType.MessageType;
                case ItemClass.Contract:
                    return SqlObjectType.Contract;
                case ItemClass.Queue:
                    return SqlObjectType.Queue;
                case ItemClass.Service:
                    return SqlObjectType.Service;
                case ItemClass.Route:
                    return SqlObjectType.Route;
                case ItemClass.RemoteServiceBinding:
                    return SqlObjectType.RemoteServiceBinding;
                case ItemClass.Event:
                    return SqlObjectType.EventNotification;
                case ItemClass.Sequence:
                    return SqlObjectType.Sequence;
                case ItemClass.SearchPropertyList:
                    return SqlObjectType.SearchPropertyList;
                // Throws a plain Exception here, unlike the ArgumentException used by the
                // scripting-class converters. Catch blocks that filter on the type must allow for
                // both.
                default:
                    throw new Exception("Object type '" + itemClass.ToString() + "' is unknown");
            }
        }
        /// <summary>
        /// Converts a scripting class code into the object type. Unknown maps to Unknown instead of
        /// throwing. Every class not listed throws ArgumentException.
        /// </summary>
        public static SqlObjectType GetObjectTypeByScriptingClass(SqlObjClass type)
        {
            switch (type)
            {
                case SqlObjClass.Unknown:
                    return SqlObjectType.Unknown;
                case SqlObjClass.TR:
                    return SqlObjectType.Trigger;
                case SqlObjClass.P:
                    return SqlObjectType.Procedure;
                case SqlObjClass.UT:
                    return SqlObjectType.Datatype;
                case SqlObjClass.FN:
                    return SqlObjectType.Function;
                case SqlObjClass.R:
                    return SqlObjectType.Rule;
                // RL and AR both become Role. GetScriptingClassByObjectType maps Role back to RL
                // only, so an AR value does not survive a round trip.
                case SqlObjClass.RL:
                case SqlObjClass.AR:
                    return SqlObjectType.Role;
                case SqlObjClass.V:
                    return SqlObjectType.View;
                case SqlObjClass.U:
                    return SqlObjectType.Table;
                case SqlObjClass.SO:
                    return SqlObjectType.User;
                case SqlObjClass.D:
                    return SqlObjectType.Default;
                case SqlObjClass.AS:
                    return SqlObjectType.Assembly;
                case SqlObjClass.SY:
                    return SqlObjectType.Synonym;
                case SqlObjClass.PF:
                    return SqlObjectType.PartitionFunction;
                case SqlObjClass.PS:
                    return SqlObjectType.PartitionScheme;
                case SqlObjClass.FC:
                    return SqlObjectType.FullTextCatalog;
                case SqlObjClass.FST:
                    return SqlObjectType.FullTextStopList;
                case SqlObjClass.XS:
                    return SqlObjectType.XmlSchemaCollection;
                case SqlObjClass.SH:
                    return SqlObjectType.Schema;
                case SqlObjClass.TD:
                    return SqlObjectType.DdlTrigger;
                case SqlObjClass.MT:
                    return SqlObjectType.MessageType;
                case SqlObjClass.CO:
                    return SqlObjectType.Contract;
                case SqlObjClass.QU:
                    return SqlObjectType.Queue;
                case SqlObjClass.SV:
                    return SqlObjectType.Service;
                case SqlObjClass.RO:
                    return SqlObjectType.Route;
                case SqlObjClass.RS:
                    return SqlObjectType.RemoteServiceBinding;
                case SqlObjClass.EN:
                    return SqlObjectType.EventNotification;
                case SqlObjClass.CE:
                    return SqlObjectType.Certificate;
                case SqlObjClass.AK:
                    return SqlObjectType.AsymmetricKey;
                case SqlObjClass.SK:
                    return SqlObjectType.SymmetricKey;
                case SqlObjClass.Credential:
                    return SqlObjectType.Credential;
                case SqlObjClass.SE:
                    return SqlObjectType.Sequence;
                case SqlObjClass.SPL:
                    return SqlObjectType.SearchPropertyList;
                default:
                    throw new ArgumentException("Object type '" + type.ToString() + "' is unknown");
            }
        }
        /// <summary>
        /// Classifies a sub-object by its runtime type: indexed constraints become Index,
        /// permissions become Permission, and other constraints become Key.
        /// </summary>
        public static SqlObjectType GetObjectTypeByScriptingSubObject(ISqlSubObject obj)
        {
            // The checks run in this order, so an object matching more than one of these types
            // takes the first match. The indexed-constraint test must stay ahead of the general
            // constraint test for indexes to be reported as Index.
            if (obj is SqlIndexedConstraint )
                return SqlObjectType.Index;
            if (obj is SqlPermission )
                return SqlObjectType.Permission;
            if (obj is SqlConstraint)
                return SqlObjectType.Key;

            // A null obj fails every is test and then throws NullReferenceException while the
            // message is built, not ArgumentException.
            throw new ArgumentException("Object type '" + obj.ObjectClassName + "' is unknown");
        }

        /// <summary>
        /// Looks up the 16-pixel icon for an object type from the shared Images.Instance
        /// collection. It covers the database kinds, the eight server kinds, Index, Sequence and
        /// SearchPropertyList.
        /// </summary>
        public static Image GetObjectTypeImage(SqlObjectType type)
        {
            switch (type)
            {
                case SqlObjectType.Default:
                    return (Images.Instance[Png16.OBJECT_DEFAULT]);
                case SqlObjectType.Role:
                    return (Images.Instance[Png16.OBJECT_ROLE]);
                case SqlObjectType.Rule:
                    return (Images.Instance[Png16.OBJECT_RULE]);
                case SqlObjectType.Procedure:
                    return (Images.Instance[Png16.OBJECT_PROCEDURE]);
                case SqlObjectType.Table:
                    return (Images.Instance[Png16.OBJECT_TABLE]);
                case SqlObjectType.View:
                    return (Images.Instance[Png16.OBJECT_VIEW]);
                case SqlObjectType.User:
                    return (Images.Instance[Png16.OBJECT_USER]);
                case SqlObjectType.Datatype:
                    return (Images.Instance[Png16.OBJECT_DATATYPE]);
                case SqlObjectType.Function:
                    return (Images.Instance[Png16.OBJECT_FUNCTION]);
                case SqlObjectType.Assembly:
                    return (Images.Instance[Png16.OBJECT_ASSEMBLY]);
                case SqlObjectType.Contract:
                    return (Images.Instance[Png16.OBJECT_CONTRACT]);
                case SqlObjectType.DdlTrigger:
                    return (Images.Instance[Png16.OBJECT_DDL_TRIGGER]);
                case SqlObjectType.FullTextCatalog:
                    return (Images.Instance[Png16.OBJECT_FULLTEXT_CATALOG]);
                case SqlObjectType.FullTextStopList:
                    return (Images.Instance[Png16.OBJECT_FULLTEXT_STOPLIST]);
                case SqlObjectType.MessageType:
                    return (Images.Instance[Png16.OBJECT_MESSAGE_TYPE]);
                case SqlObjectType.PartitionFunction:
                    return (Images.Instance[Png16.OBJECT_PARTITION_FUNCTION]);
                case SqlObjectType.PartitionScheme:
                    return (Images.Instance[Png16.OBJECT_PARTITION_SCHEME]);
                case SqlObjectType.Queue:
                    return (Images.Instance[Png16.OBJECT_QUEUE]);
                case SqlObjectType.Route:
                    return (Images.Instance[Png16.OBJECT_ROUTE]);
                case SqlObjectType.Schema:
                    return (Images.Instance[Png16.OBJECT_SCHEMA]);
                case SqlObjectType.Service:
                    return (Images.Instance[Png16.OBJECT_SERVICE]);
                case SqlObjectType.Synonym:
                    return (Images.Instance[Png16.OBJECT_SYNONYM]);
                case SqlObjectType.EventNotification:
                    return (Images.Instance[Png16.OBJECT_EVENT_NOTIFY]);
                case SqlObjectType.RemoteServiceBinding:
                    return (Images.Instance[Png16.OBJECT_REMOTE_SERVICE_BINDING]);
                case SqlObjectType.XmlSchemaCollection:
                    return (Images.Instance[Png16.OBJECT_XML_SCHEMA_COLLECTION]);
                case SqlObjectType.Trigger:
                    return (Images.Instance[Png16.OBJECT_TRIGGER]);
                case SqlObjectType.Certificate:
                    return (Images.Instance[Png16.OBJECT_CERTIFICATE]);
                case SqlObjectType.AsymmetricKey:
                    return (Images.Instance[Png16.OBJECT_ASYMMETRIC]);
                case SqlObjectType.SymmetricKey:
                    return (Images.Instance[Png16.OBJECT_SYMMETRIC]);

                /* Server */
                case SqlObjectType.Alert:
                    return (Images.Instance[Png16.OBJECT_ALERT]);
                case SqlObjectType.BackupDevice:
                    return (Images.Instance[Png16.OBJECT_BACKUP_DEVICE]);
                case SqlObjectType.Credential:
                    return (Images.Instance[Png16.OBJECT_CREDENTIAL]);
                case SqlObjectType.Job:
                    return (Images.Instance[Png16.OBJECT_JOB]);
                case SqlObjectType.LinkedServer:
                    return (Images.Instance[Png16.OBJECT_LINKED_SERVER]);
                case SqlObjectType.Login:
                    return (Images.Instance[Png16.LOGIN]);
                case SqlObjectType.Operator:
                    return (Images.Instance[Png16.OBJECT_OPERATOR]);
                case SqlObjectType.ServerRole:
                    return (Images.Instance[Png16.OBJECT_SERVER_ROLE]);
                case SqlObjectType.Index:
                    return (Images.Instance[Png16.INDEX]);
                case SqlObjectType.Sequence:
                    return (Images.Instance[Png16.OBJECT_SEQUENCE]);
                case SqlObjectType.SearchPropertyList:
                    return (Images.Instance[Png16.OBJECT_SEARCH_PROPERTY_LIST]);

                // Database, Key, Permission, Unknown, File and SqlServer fall through to here.
                // Callers must handle a null image for them.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns an image list position for the same set of types that GetObjectTypeImage maps.
        /// </summary>
        public static int GetObjectTypeImageIndex(SqlObjectType type)
        {
            switch (type)
            {
                case SqlObjectType.Default:
                    return 48;
                case SqlObjectType.Role:
                    return 62;
                case SqlObjectType.Rule:
                    return 64;
                case SqlObjectType.Procedure:
                    return 59;
                case SqlObjectType.Table:
                    return 72;
                case SqlObjectType.View:
                    return 75;
                case SqlObjectType.User:
                    return 74;
                case SqlObjectType.Datatype:
                    return 46;
                case SqlObjectType.Function:
                    return 52;
                case SqlObjectType.Assembly:
                    return 40;
                case SqlObjectType.Contract:
                    return 44;
                case SqlObjectType.DdlTrigger:
                    return 47;
                case SqlObjectType.FullTextCatalog:
                    return 50;
                case SqlObjectType.FullTextStopList:
                    return 51;
                case SqlObjectType.MessageType:
                    return 55;
                case SqlObjectType.PartitionFunction:
                    return 57;
                case SqlObjectType.PartitionScheme:
                    return 58;
                case SqlObjectType.Queue:
                    return 60;
                case SqlObjectType.Route:
                    return 63;
                case SqlObjectType.Schema:
                    return 65;
                case SqlObjectType.Service:
                    return 69;
                case SqlObjectType.Synonym:
                    return 71;
                case SqlObjectType.EventNotification:
                    return 49;
                case SqlObjectType.RemoteServiceBinding:
                    return 61;
                case SqlObjectType.XmlSchemaCollection:
                    return 76;
                case SqlObjectType.Trigger:
                    return 73;
                case SqlObjectType.Certificate:
                    return 43;
                case SqlObjectType.AsymmetricKey:
                    return 41;
                case SqlObjectType.SymmetricKey:
                    return 70;
                
                /* Server */
                case SqlObjectType.Alert :
                    return 39;
                case SqlObjectType.BackupDevice :
                    return 42;
                case SqlObjectType.Credential :
                    return 45;
                case SqlObjectType.Job :
					return 53;
                case SqlObjectType.LinkedServer :
					return 54;
                case SqlObjectType.Login :
                    return 8;
                case SqlObjectType.Operator :
					return 56;
                case SqlObjectType.ServerRole :
					return 68;
                case SqlObjectType.Index:
					return 37;
                case SqlObjectType.Sequence:
                    return 67;
                case SqlObjectType.SearchPropertyList:
                    return 66;

                // No mapped type returns 0, so 0 on its own marks a type with no entry here.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Gives the singular display label for every object kind listed. Unlisted values throw
        /// ArgumentException. GetObjectTypeStringPlural builds on these labels, so changing a label
        /// changes the plural as well.
        /// </summary>
        public static string GetObjectTypeString(SqlObjectType type)
        {
            switch (type)
            {
                 case SqlObjectType.Database:
                     return "Database";
                 case SqlObjectType.Login:
                     return "Login";
                 case SqlObjectType.Credential:
                     return "Credential";
                 case SqlObjectType.Trigger:
                     return "Trigger";
                case SqlObjectType.Procedure:
                    return "Procedure";
                case SqlObjectType.Datatype:
                    return "Data type";
                case SqlObjectType.Function:
                    return "Function";
                case SqlObjectType.Rule:
                    return "Rule";
                case SqlObjectType.Role:
                    return "Role";
                case SqlObjectType.View:
                    return "View";
                case SqlObjectType.Assembly:
                    return "Assembly";
                case SqlObjectType.Synonym:
                    return "Synonym";
                case SqlObjectType.PartitionFunction:
                    return "Partition function";
                case SqlObjectType.PartitionScheme:
                    return "Partition scheme";
                case SqlObjectType.FullTextCatalog:
                    return "Fulltext catalog";
                case SqlObjectType.FullTextStopList:
                     return "Fulltext stoplist";
                case SqlObjectType.Schema:
                    return "Schema";
                case SqlObjectType.XmlSchemaCollection:
                    return "XML schema collection";
                case SqlObjectType.DdlTrigger:
                    return "DDL trigger";
                case SqlObjectType.MessageType:
                    return "Message type";
                case SqlObjectType.Contract:
                    return "Contract";
                case SqlObjectType.Queue:
                    return "Queue";
                case SqlObjectType.Service:
                    return "Service";
                case SqlObjectType.Route:
                    return "Route";
                case SqlObjectType.RemoteServiceBinding:
                    return "Remote service binding";
                case SqlObjectType.EventNotification:
                    return "Event notification";
                case SqlObjectType.Certificate:
                    return "Certificate";
                case SqlObjectType.AsymmetricKey:
                    return "Asymmetric key";
                case SqlObjectType.SymmetricKey:
                    return "Symmetric key";

                /* Database subobjects */
                 case SqlObjectType.Table:
                     return "Table";
                 case SqlObjectType.User:
                     return "User";
                 case SqlObjectType.Default:
                     return "Default";
                 case SqlObjectType.Index:
                     return "Index";
                 case SqlObjectType.Key:
                     return "Key";

                     /* Server */
                case SqlObjectType.SqlServer:
                    return "SQL Server";
                case SqlObjectType.Job:
                    return "Job";
                case SqlObjectType.Alert:
                    return "Alert";
                case SqlObjectType.Operator:
                    return "Operator";
                case SqlObjectType.BackupDevice:
                    return "Backup device";
                case SqlObjectType.LinkedServer:
                    return "Linked server";
                case SqlObjectType.ServerRole:
                    return "Server role";
                     /* Generic */
                 case SqlObjectType.Permission:
                     return "Permission";
                 case SqlObjectType.Unknown:
                     return "Unknown";
                 case SqlObjectType.File:
					return "File";
                case SqlObjectType.Sequence:
                    return "Sequence";
                case SqlObjectType.SearchPropertyList:
                    return "Search property list";
                 // Reached for enum values not covered above. Plural labels and GetOwner callers
                 // see the same exception.
                 default:
                    throw new ArgumentException("Object type '" + type.ToString() + "' is unknown");
            }
        }

        /// <summary>
        /// Pluralises the display label. For example, "Assembly" becomes "Assembl" + "ies" =
        /// "Assemblies", "Index" becomes "Indexes", and "Table" becomes "Tables". Multi-word labels
        /// only get "s" on the last word, as in "Data types".
        /// </summary>
        public static string GetObjectTypeStringPlural(SqlObjectType type)
        {
            string result = GetObjectTypeString(type);

            // The comparison lower-cases the label, so only the exact labels "Assembly" and
            // "Index" take the special endings. Any other label just gains "s".
            if (result.ToLower(CultureInfo.CurrentCulture) == "assembly")
                result = result.Substring(0, result.Length - 1) + "ies";
            else if (result.ToLower(CultureInfo.CurrentCulture) == "index")
                result = result + "es";
            else
                result = result + "s";

            return result;
        }

        /// <summary>
        /// Returns the object's Owner only for kinds that IsSchemaScoped accepts. A null object
        /// gives an empty string.
        /// </summary>
        public static string GetOwner(ISqlObject obj)
        {
            // The scripting class passes through GetObjectTypeByScriptingClass, so an object whose
            // class that method does not map throws ArgumentException instead of returning an
            // empty owner.
            if (null != obj && SqlObjectUtil.IsSchemaScoped(SqlObjectUtil.GetObjectTypeByScriptingClass(obj.ObjectClass)))
                return obj.Owner;
            else
                return string.Empty;
        }

        /// <summary>
        /// Maps a scripting class to a parser item class. AR and RL stay distinct here as
        /// ApplicationRole and Role. Classes not listed, such as FST, AK, SK or Unknown, throw a
        /// plain Exception.
        /// </summary>
        public static ItemClass GetParserItemClassByScriptingClass(SqlObjClass type)
        {
            switch (type)
            {
                case SqlObjClass.FN:
                    return ItemClass.Function;
                case SqlObjClass.P:
                    return ItemClass.Procedure;  
                case SqlObjClass.R:
                    return ItemClass.Rule; 
                case SqlObjClass.TR:
                    return ItemClass.Trigger;  
                case SqlObjClass.U:
                    return ItemClass.Table;
                case SqlObjClass.UT:
                    return ItemClass.Datatype;
                case SqlObjClass.V:
                    return ItemClass.View;  
                case SqlObjClass.AR:
                    return ItemClass.ApplicationRole;  
                case SqlObjClass.D:
                    return ItemClass.Default;
                case SqlObjClass.RL:
                    return ItemClass.Role;
                case SqlObjClass.SO:
                    return ItemClass.User;
                case SqlObjClass.FC:
                    return ItemClass.FullTextCatalog; 
                case SqlObjClass.XS:
                    return ItemClass.XmlSchema;
                case SqlObjClass.SH:
                    return ItemClass.Schema; 
                case SqlObjClass.TD:
                    return ItemClass.DdlTrigger;
                case SqlObjClass.MT:
                    return ItemClass.MessageType; 
                case SqlObjClass.CO:
                    return ItemClass.Contract; 
                case SqlObjClass.QU:
                    return ItemClass.Queue; 
                case SqlObjClass.SV:
                    return ItemClass.Service; 
                case SqlObjClass.RO:
                    return ItemClass.Route;
                case SqlObjClass.RS:
                    return ItemClass.RemoteServiceBinding; 
                case SqlObjClass.EN:
                    return ItemClass.Event; 
                case SqlObjClass.AS:
                    return ItemClass.Assembly;
                case SqlObjClass.SY:
                    return ItemClass.Synonym; 
                case SqlObjClass.PF:
                    return ItemClass.PartitionFunction; 
                case SqlObjClass.PS:
                    return ItemClass.PartitionScheme; 
                case SqlObjClass.CE:
                    return ItemClass.Certificate;
                case SqlObjClass.SE:
                    return ItemClass.Sequence; 
                case SqlObjClass.SPL:
                    return ItemClass.SearchPropertyList; 
                default:
                    throw new Exception("Object type '" + type.ToString() + "' is unknown");
            }
        }
        /// <summary>
        /// Produces the parser's short code for a scripting class. Each string returned here maps
        /// back to the same class in GetScriptingClassByParserStr.
        /// </summary>
        public static string GetParserStrByScriptingClass(SqlObjClass type)
        {
            switch (type)
            {
                case SqlObjClass.FN:
                    return "FN";
                case SqlObjClass.P:
                    return "P";
                case SqlObjClass.R:
                    return "R";
                case SqlObjClass.TR:
                    return "TR";
                case SqlObjClass.U:
                    return "U";
                case SqlObjClass.UT:
                    return "UT";
                case SqlObjClass.V:
                    return "V";
                case SqlObjClass.AR:
                    return "AR";
                case SqlObjClass.D:
                    return "D";
                case SqlObjClass.RL:
                    return "RL";
                case SqlObjClass.FC:
                    return "FC";
                case SqlObjClass.FST:
                    return "FST";
                case SqlObjClass.SH:
                    return "SH";
                // TD is written as "TX". GetScriptingClassByParserStr accepts both "TX" and "TD"
                // as TD, so the round trip still holds.
                case SqlObjClass.TD:
                    return "TX";
                case SqlObjClass.MT:
                    return "MT";
                case SqlObjClass.CO:
                    return "CO";
                case SqlObjClass.QU:
                    return "QU";
                case SqlObjClass.SV:
                    return "SV";
                case SqlObjClass.RS:
                    return "RS";
                case SqlObjClass.EN:
                    return "EN";
                case SqlObjClass.AS:
                    return "AS";
                case SqlObjClass.SY:
                    return "SY";
                case SqlObjClass.PF:
                    return "PF";
                case SqlObjClass.PS:
                    return "PS";
                case SqlObjClass.AK:
                    return "AK";
                case SqlObjClass.SK:
                    return "SK";
                case SqlObjClass.RO:
                    return "RO";
                case SqlObjClass.XS:
                    return "XS";
                case SqlObjClass.SE:
                    return "SE";
                case SqlObjClass.SPL:
                    return "SPL";
                default:
                    throw new Exception("Type '" + type.ToString() + "' is unknown");
            }
        }

        /// <summary>
        /// Maps an object type to its scripting class. Role always becomes RL. Kinds that are not
        /// scripted database objects, such as Login, Job, Index or Key, throw ArgumentException.
        /// </summary>
        public static SqlObjClass GetScriptingClassByObjectType(SqlObjectType type)
        {
            switch (type)
            {
                case SqlObjectType.Trigger:
                    return SqlObjClass.TR;
                case SqlObjectType.Procedure:
                    return SqlObjClass.P;
                case SqlObjectType.Datatype:
                    return SqlObjClass.UT;
                case SqlObjectType.Function:
                    return SqlObjClass.FN;
                case SqlObjectType.Rule:
                    return SqlObjClass.R;
                case SqlObjectType.Role:
                    return SqlObjClass.RL;
                case SqlObjectType.View:
                    return SqlObjClass.V;
                case SqlObjectType.Table:
                    return SqlObjClass.U;
                case SqlObjectType.User:
                    return SqlObjClass.SO;
                case SqlObjectType.Default:
                    return SqlObjClass.D;
                case SqlObjectType.Assembly:
                    return SqlObjClass.AS;
                case SqlObjectType.Synonym:
                    return SqlObjClass.SY;
                case SqlObjectType.PartitionFunction:
                    return SqlObjClass.PF;
                case SqlObjectType.PartitionScheme:
                    return SqlObjClass.PS;
                case SqlObjectType.FullTextCatalog:
                    return SqlObjClass.FC;
                case SqlObjectType.FullTextStopList:
                    return SqlObjClass.FST;
                case SqlObjectType.XmlSchemaCollection:
                    return SqlObjClass.XS;
                case SqlObjectType.Schema:
                    return SqlObjClass.SH;
                case SqlObjectType.DdlTrigger:
                    return SqlObjClass.TD;
                case SqlObjectType.MessageType:
                    return SqlObjClass.MT;
                case SqlObjectType.Contract:
                    return SqlObjClass.CO;
                case SqlObjectType.Queue:
                    return SqlObjClass.QU;
                case SqlObjectType.Service:
                    return SqlObjClass.SV;
                case SqlObjectType.Route:
                    return SqlObjClass.RO;
                case SqlObjectType.RemoteServiceBinding:
                    return SqlObjClass.RS;
                case SqlObjectType.EventNotification:
                    return SqlObjClass.EN;
                case SqlObjectType.Certificate:
                    return SqlObjClass.CE;
                case SqlObjectType.AsymmetricKey:
                    return SqlObjClass.AK;
                case SqlObjectType.SymmetricKey:
                    return SqlObjClass.SK;
                case SqlObjectType.Sequence:
                    return SqlObjClass.SE;
                case SqlObjectType.SearchPropertyList:
                    return SqlObjClass.SPL;
                default:
                    throw new ArgumentException("Object type '" + type.ToString() + "' is unknown");
            }
        }

        /// <summary>
        /// Maps a parser item class to a scripting class. Function and TableValuedFunction share
        /// FN, and Datatype and TableType share UT.
        /// </summary>
        public static SqlObjClass GetScriptingClassByParserItemClass(ItemClass type)
        {
			// ItemClass is tested as a bit set here. Any value containing all the ApplicationRole
			// bits returns AR before the switch, even if other bits are set too.
			if ((type & ItemClass.ApplicationRole) == ItemClass.ApplicationRole)
                return SqlObjClass.AR;

            switch (type)
            {
                case ItemClass.Function:
                case ItemClass.TableValuedFunction:
                    return SqlObjClass.FN;
                case ItemClass.Procedure:
                    return SqlObjClass.P;
                case ItemClass.Rule:
                    return SqlObjClass.R;
                case ItemClass.Trigger:
                    return SqlObjClass.TR;
                case ItemClass.Table:
                    return SqlObjClass.U;
                case ItemClass.Datatype:
                case ItemClass.TableType:
                    return SqlObjClass.UT;
                case ItemClass.View:
                    return SqlObjClass.V;
                case ItemClass.Default:
                    return SqlObjClass.D;
                case ItemClass.FullTextCatalog:
                    return SqlObjClass.FC;
                case ItemClass.FullTextStoplist:
                    return SqlObjClass.FST;
                case ItemClass.Schema:
                    return SqlObjClass.SH;
                case ItemClass.DdlTrigger:
                    return SqlObjClass.TD;
                case ItemClass.MessageType:
                    return SqlObjClass.MT;
                case ItemClass.Contract:
                    return SqlObjClass.CO;
                case ItemClass.Queue:
                    return SqlObjClass.QU;
                case ItemClass.Service:
                    return SqlObjClass.SV;
                case ItemClass.RemoteServiceBinding:
                    return SqlObjClass.RS;
                case ItemClass.Event:
                    return SqlObjClass.EN;
                case ItemClass.Assembly:
                    return SqlObjClass.AS;
                case ItemClass.Synonym:
                    return SqlObjClass.SY;
                case ItemClass.PartitionFunction:
                    return SqlObjClass.PF;
                case ItemClass.PartitionScheme:
                    return SqlObjClass.PS;
                case ItemClass.XmlSchema:
                    return SqlObjClass.XS;
                case ItemClass.ApplicationRole:
                    return SqlObjClass.AR;
                case ItemClass.Role:
                    return SqlObjClass.RL;
                case ItemClass.Route:
                    return SqlObjClass.RO;
                case ItemClass.Certificate:
                    return SqlObjClass.CE;
                case ItemClass.User:
                    return SqlObjClass.SO;
                case ItemClass.AsymmetricKey:
                    return SqlObjClass.AK;
                case ItemClass.Credential:
                    return SqlObjClass.Credential;
                case ItemClass.SymmetricKey:
                    return SqlObjClass.SK;
                case ItemClass.SearchPropertyList:
                    return SqlObjClass.SPL;
                case ItemClass.Sequence:
                    return SqlObjClass.SE;
                default:
                    throw new ArgumentException("Object type '" + type.ToString() + "' is unknown");
            }
        }
        /// <summary>
        /// Parses a short type code into a scripting class. Several aliases map to one class: "TF"
        /// and "IF" to FN, "RF" and "X" to P, "CT" and "CE" to CE, and "Q" to PS.
        /// </summary>
        public static SqlObjClass GetScriptingClassByParserStr(string type)
        {
            // The switch compares strings exactly, so "fn" or " FN" do not match and fall through
            // to the exception.
            switch (type)
            {
                case "FN":
                case "TF":
                case "IF":
                    return SqlObjClass.FN;
                case "P":
                case "RF":
                case "X":
                    return SqlObjClass.P;
                case "R":
                    return SqlObjClass.R;
                case "TR":
                    return SqlObjClass.TR;
                case "U":
                    return SqlObjClass.U;
                case "UT":
                    return SqlObjClass.UT;
                case "V":
                    return SqlObjClass.V;
                case "D":
                    return SqlObjClass.D;
                case "FC":
                    return SqlObjClass.FC;
                case "FST":
                    return SqlObjClass.FST;
                case "SH":
                    return SqlObjClass.SH;
                case "TX":
                case "TD":
                    return SqlObjClass.TD;
                case "MT":
                case "MG":
                    return SqlObjClass.MT;
                case "CO":
                case "CN":
                    return SqlObjClass.CO;
                case "QU":
                case "SQ":
                    return SqlObjClass.QU;
                case "SV":
                    return SqlObjClass.SV;
                case "RS":
                case "RB":
                    return SqlObjClass.RS;
                case "RT":
                case "RO":
                    return SqlObjClass.RO;
                case "EN":
                    return SqlObjClass.EN;
                case "AS":
                    return SqlObjClass.AS;
                case "SY":
                case "SN":
                    return SqlObjClass.SY;
                case "PF":
                    return SqlObjClass.PF;
                case "PS":
                case "Q":
                    return SqlObjClass.PS;
                case "XS":
                    return SqlObjClass.XS;
                case "RL":
                    return SqlObjClass.RL;
                case "CT":
                case "CE":
                    return SqlObjClass.CE;
                case "AR":
                    return SqlObjClass.AR;
                case "SK":
                    return SqlObjClass.SK;
                case "AK":
                    return SqlObjClass.AK;
                case "SO":
                    return SqlObjClass.SO;
                case "SE":
                    return SqlObjClass.SE;
                case "SPL":
                    return SqlObjClass.SPL;
                default:
                    throw new Exception("Object type '" + type.ToString() + "' is unknown");
            }
        }

        /// <summary>
        /// Returns the server-level kinds available for a server version, in enum value order.
        /// Credential is added only when version is 90 or more.
        /// </summary>
        public static ArrayList GetServerObjectTypes(int version)
        {
            ArrayList result = new ArrayList();

            foreach (SqlObjectType value in Enum.GetValues(typeof(SqlObjectType)))
            {
                // The condition skips every value that is not one of the server kinds. When
                // version is below 90, the Credential term is true, so Credential is skipped as
                // well. For example, version 80 yields seven kinds and version 90 yields eight.
                if (value != SqlObjectType.Login &&
                    value != SqlObjectType.ServerRole &&
                    value != SqlObjectType.Job &&
                    (version < 90 || value != SqlObjectType.Credential) &&
                    value != SqlObjectType.Alert &&
                    value != SqlObjectType.Operator &&
                    value != SqlObjectType.BackupDevice &&
                    value != SqlObjectType.LinkedServer)
                    continue;

                result.Add(value);
            }

            return result;
        }

        /// <summary>
        /// Returns true as soon as any character is not a digit, a letter or an underscore. For
        /// example, "Order Details" is true because of the space. An empty string returns false.
        /// </summary>
        public static bool HasNotAlphanumericChars(string value)
        {
            char[] chars = value.ToCharArray();

            foreach (char ch in chars)
            {
                // char.IsLetter and char.IsDigit accept all Unicode letters and decimal digits, so
                // a name with accented letters still counts as plain.
                if (!char.IsDigit(ch) && !char.IsLetter(ch) && ch != '_')
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Convenience overload that forwards -1 as the version.
        /// </summary>
        public static bool IsNotSchemaBound(ItemClass ut)
        {
	        return IsNotSchemaBound(ut, -1);
        }

        /// <summary>
        /// Returns true for the parser item classes listed, such as roles, assemblies, Service
        /// Broker objects, partition objects, schemas and search property lists. Every other class
        /// gives false.
        /// </summary>
        public static bool IsNotSchemaBound(ItemClass ut, int dbVersion)
        {
            return ut == ItemClass.Role ||
                   ut == ItemClass.ApplicationRole ||
                   ut == ItemClass.Assembly ||
                   ut == ItemClass.Contract ||
                   ut == ItemClass.DdlTrigger ||
                   ut == ItemClass.Event ||
                   ut == ItemClass.FullTextCatalog ||
                   ut == ItemClass.MessageType ||
                   ut == ItemClass.PartitionFunction ||
                   ut == ItemClass.PartitionScheme ||
                   ut == ItemClass.RemoteServiceBinding ||
                   ut == ItemClass.Route ||
                   ut == ItemClass.Schema ||
                   ut == ItemClass.Service ||
                   ut == ItemClass.SearchPropertyList;
        }

        /// <summary>
        /// Same test for scripting class codes. This list includes SO, which maps to User,
        /// alongside RL, AR, the Service Broker codes and the partition codes.
        /// </summary>
        public static bool IsNotSchemaBound(SqlObjClass objClass, int srvVersion)
        {
            return objClass == SqlObjClass.RL ||
                   objClass == SqlObjClass.AR ||
                   objClass == SqlObjClass.SO ||
                   objClass == SqlObjClass.AS ||
                   objClass == SqlObjClass.CO ||
                   objClass == SqlObjClass.TD ||
                   objClass == SqlObjClass.EN ||
                   objClass == SqlObjClass.FC ||
                   objClass == SqlObjClass.MT ||
                   objClass == SqlObjClass.PF ||
                   objClass == SqlObjClass.PS ||
                   objClass == SqlObjClass.RS ||
                   objClass == SqlObjClass.RO ||
                   objClass == SqlObjClass.SH ||
                   objClass == SqlObjClass.SV ||
                   objClass == SqlObjClass.SPL;
        }

        /// <summary>
        /// Decides whether an object kind carries an owner for GetOwner. Both the database-scoped
        /// kinds and the schema-bound kinds in the second group return true.
        /// </summary>
        public static bool IsSchemaScoped(SqlObjectType ot)
        {
            return ot == SqlObjectType.Role ||
                ot == SqlObjectType.Datatype ||
                ot == SqlObjectType.User ||
                ot == SqlObjectType.Assembly ||
                ot == SqlObjectType.PartitionFunction ||
                ot == SqlObjectType.PartitionScheme ||
                ot == SqlObjectType.FullTextCatalog ||
                ot == SqlObjectType.Function ||
                ot == SqlObjectType.DdlTrigger ||
                ot == SqlObjectType.Credential ||
                ot == SqlObjectType.MessageType ||
                ot == SqlObjectType.Contract ||
                ot == SqlObjectType.Service ||
                ot == SqlObjectType.Route ||
                ot == SqlObjectType.RemoteServiceBinding ||
                ot == SqlObjectType.AsymmetricKey ||
                ot == SqlObjectType.SymmetricKey ||
                /* Schema bound objects */
                ot == SqlObjectType.Table ||
                ot == SqlObjectType.Default ||
                ot == SqlObjectType.Procedure ||
                ot == SqlObjectType.Rule ||
                ot == SqlObjectType.Trigger ||
                ot == SqlObjectType.View ||
                        ot == SqlObjectType.Queue ||
                ot == SqlObjectType.Synonym ||
                ot == SqlObjectType.XmlSchemaCollection ||
                ot == SqlObjectType.Sequence;
        }

        /// <summary>
        /// Matches exactly the eight kinds in ServerTypes. Every other value, including SqlServer
        /// itself, returns false.
        /// </summary>
        public static bool IsServerObjectType(SqlObjectType type)
        {
            switch (type)
            {
                case SqlObjectType.Login:
                case SqlObjectType.ServerRole:
                case SqlObjectType.Job:
                case SqlObjectType.Credential:
                case SqlObjectType.Alert:
                case SqlObjectType.Operator:
                case SqlObjectType.BackupDevice:
                case SqlObjectType.LinkedServer:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Turns a job's delete setting into a description. Values outside the four cases give
        /// "Unknown". The four sibling methods below follow the same shape for e-mail, log,
        /// network-send and page settings.
        /// </summary>
        public static string JobDeleteLevelString(LoggingCircumstances type)
        {
            switch (type)
            {
                case LoggingCircumstances.Always:
                    return "Delete regardless of success or failure";
                case LoggingCircumstances.OnFailure :
                    return "Delete on failed completion";
                case LoggingCircumstances.Never :
					return "Default. Ignore any completion status. Do not delete";
                case LoggingCircumstances.OnSuccess :
					return "Delete on successful completion";
               default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Describes when a job sends e-mail on completion.
        /// </summary>
        public static string JobEmailLevelString(LoggingCircumstances type)
        {
            switch (type)
            {
                case LoggingCircumstances.Always:
                    return "Send e-mail regardless of success or failure";
                case LoggingCircumstances.OnFailure:
                    return "Send e-mail if the job failed to complete";
                case LoggingCircumstances.Never:
                    return "Ignore any completion status. Do not send e-mail when the job completes";
                case LoggingCircumstances.OnSuccess:
                    return "Send e-mail if the job completes successfully";
               default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Describes when a job writes its completion to the log.
        /// </summary>
        public static string JobLogEntryString(LoggingCircumstances type)
        {
            switch (type)
            {
                case LoggingCircumstances.Always:
                    return "Log regardless of success or failure";
                case LoggingCircumstances.OnFailure:
                    return "Log failed job completion";
                case LoggingCircumstances.Never:
                    return "Ignore any completion status. Do not log completion";
                case LoggingCircumstances.OnSuccess:
                    return "Log successful job completion";
               default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Describes when a job sends a network message to its operator.
        /// </summary>
        public static string JobNetSendLevelString(LoggingCircumstances type)
        {
            switch (type)
            {
                case LoggingCircumstances.Always:
                    return "Send network message to operator regardless of success or failure";
                case LoggingCircumstances.OnFailure:
                    return "Send network message to operator when job fails to complete successfully";
                case LoggingCircumstances.Never:
                    return "Ignore any completion status. Do not send network message to operator";
                case LoggingCircumstances.OnSuccess:
                    return "Send network message to operator on successful completion";
               default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Describes when a job pages its operator.
        /// </summary>
        public static string JobPageLevelString(LoggingCircumstances type)
        {
            switch (type)
            {
                case LoggingCircumstances.Always:
                    return "Page operator regardless of success or failure";
                case LoggingCircumstances.OnFailure:
                    return "Page operator when job fails to complete successfully";
                case LoggingCircumstances.Never:
                    return "Ignore any completion status. Do not page operator";
                case LoggingCircumstances.OnSuccess:
                    return "Page operator on successful completion";
               default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Describes where a job runs. JobType.Unknown gets its own text, and only values outside
        /// the enum reach the "Unknown" default.
        /// </summary>
        public static string JobTypeString(JobType type)
        {
            switch (type)
            {
                case JobType.Local:
                    return "Job will execute on an instance of SQL Server on which the job is stored";
                case JobType.MultiServers:
                    return "Job will execute on one or more target servers";
                case JobType.Unknown:
                    return "Job is bad or invalid";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Compares an upper-cased copy, so "mk" and "MK" both give "Encrypted by master key".
        /// </summary>
        public static string KeyEncryptionTypeDescription(string key)
        {
            string keyType = key.ToUpper(CultureInfo.CurrentCulture);

            if (keyType == "NA")
                return "No private key";
            else if (keyType == "MK")
                return "Encrypted by master key";
            else if (keyType == "PW")
                return "Encrypted by password";
            else if (keyType == "SK")
                return "Encrypted by service master key";

            // When no code matches, the original argument comes back with its case unchanged. For
            // example, "xy" returns "xy", not "XY".
            return key;
        }

        /// <summary>
        /// Only Windows logins get a grant or deny label. For any other login the deny flag is
        /// ignored and the result is "N/A".
        /// </summary>
        public static string LoginAccessTypeString(bool deny, bool isNt)
        {
            string result = "Unknown";

            if (isNt)
            {
                if (deny)
                    result = "Explicit deny";
                else
                    result = "Explicit grant";
            }
            else
                result = "N/A";

            return result;
        }

        /// <summary>
        /// Classifies a login by checking in order: certificate-based first, then SQL standard,
        /// then Windows group, then Windows user.
        /// </summary>
        public static string LoginTypeString(
            string name,
            bool isNtGroup,
            bool isNtUser,
            string certificateName)
        {
            string result = string.Empty;

            // Four fixed certificate login names, or any non-empty certificateName, win over the
            // NT flags. certificateName must not be null, because its Length is read here.
            if (name == "##MS_SQLResourceSigningCertificate##" ||
                name == "##MS_SQLReplicationSigningCertificate##" ||
                name == "##MS_SQLAuthenticatorCertificate##" ||
                name == "##MS_AgentSigningCertificate##" ||
                certificateName.Length > 0)
                result = "Certificate-based SQL Server logins";
            else if (!isNtUser && !isNtGroup)
                result = "SQL Server standard login";
            else if (isNtGroup)
                result = "Windows security group";
            else
                result = "Windows user";

            return result;
        }

        /// <summary>
        /// Brackets a single name through StrUtils.EncloseInBrackets, either always when
        /// showDefaultOwner is set, or only when the name has characters outside letters, digits
        /// and underscore. An empty name gives an empty string.
        /// </summary>
        public static string ObjectName(bool showDefaultOwner, string name)
        {
            if (name.HasLength())
            {
                if (showDefaultOwner)
                    return SelsaRen.Common.Misc.StrUtils.EncloseInBrackets(name);
                else if (HasNotAlphanumericChars(name))
                    return SelsaRen.Common.Misc.StrUtils.EncloseInBrackets(name);
                else
                    return name;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Builds "owner.name" for display. Null parts are turned into empty strings first, so
        /// neither argument has to be set.
        /// </summary>
        public static string ObjectName(bool showDefaultOwner, string owner, string name)
        {
            if (owner == null)
                owner = string.Empty;

            if (name == null)
                name = string.Empty;

            // In this branch both parts are always bracketed, even a "dbo" owner. With an empty
            // owner the "." is dropped. An empty name is still passed through EncloseInBrackets.
            if (showDefaultOwner)
            {
                string objOwner = string.Empty;

                if (owner.HasLength())
                    objOwner = SelsaRen.Common.Misc.StrUtils.EncloseInBrackets(owner) + ".";

                return objOwner + SelsaRen.Common.Misc.StrUtils.EncloseInBrackets(name);
            }
            else
            {
                string objOwner = string.Empty;

                // The owner is hidden when it is empty or when AreEqual matches "dbo". For
                // example, owner "dbo" and name "Orders" give "Orders", while "sales" and "Orders"
                // give "sales.Orders".
                if (owner.HasLength() && !owner.AreEqual("dbo"))
                {
                    if (HasNotAlphanumericChars(owner))
                        objOwner = SelsaRen.Common.Misc.StrUtils.EncloseInBrackets(owner) + ".";
                    else
                        objOwner = owner + ".";
                }

                if (HasNotAlphanumericChars(name))
                    return objOwner + SelsaRen.Common.Misc.StrUtils.EncloseInBrackets(name);
                else
                    return objOwner + name;
            }
        }

        /// <summary>
        /// Describes a stored procedure type code. Unmatched codes return "Unknown type".
        /// </summary>
        public static string StoredTypeString(string type)
        {
            // The code is trimmed and upper-cased first, so " pc " matches "PC" and gives "CLR
            // stored procedure".
            type = type.Trim().ToUpper(CultureInfo.CurrentCulture);
            switch (type)
            {
                case "X":
                    return "Extended";
                case "RF":
                    return "Replication filter";
                case "P":
                    return "Standard T-SQL";
                case "PC":
                    return "CLR stored procedure";
                default:
                    return "Unknown type";
            }
        }

        /// <summary>
        /// Describes a user-defined function type code. Unlike StoredTypeString, the match is
        /// exact, with no trimming or case folding.
        /// </summary>
        public static string UdfTypeString(string type)
        {
            switch (type)
            {
                case "FN":
                    return "Scalar";
                case "TF":
                    return "Table";
                case "IF":
                    return "Inline";
                case "AF":
                    return "CLR aggregate function";
                case "FS":
                    return "CLR function";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Gives each server kind its own power of two, so kinds can be OR-ed into one mask. For
        /// example, Login | Job is 32 | 8 = 40. Non-server kinds return 0 and add nothing to a
        /// mask.
        /// </summary>
        internal static long GetBitSetForServerObjectType(SqlObjectType type)
        {
            switch (type)
            {
                case SqlObjectType.Alert:
                    return 1;
                case SqlObjectType.BackupDevice:
                    return 2;
                case SqlObjectType.Credential:
                    return 4;
                case SqlObjectType.Job:
                    return 8;
                case SqlObjectType.LinkedServer:
                    return 16;
                case SqlObjectType.Login:
                    return 32;
                case SqlObjectType.Operator:
                    return 64;
                case SqlObjectType.ServerRole:
                    return 128;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Resolves a type name, in any case and with surrounding spaces, to an object type.
        /// Unknown names throw ArgumentException.
        /// </summary>
        internal static SqlObjectType GetObjectTypeByName(string type)
        {
            // Normalising here lets GetObjectTypeByNamePlural pass mixed-case labels such as
            // "Table" or "Data type" straight through.
            type = type.ToLower(CultureInfo.CurrentCulture).Trim();
            switch (type)
            {
                case "symmetric key":
                    return SqlObjectType.SymmetricKey;
                case "asymmetric key":
                    return SqlObjectType.AsymmetricKey;

                case "database":
                    return SqlObjectType.Database;
                case "login":
                    return SqlObjectType.Login;
                case "credential":
                    return SqlObjectType.Credential;
                case "trigger":
                    return SqlObjectType.Trigger;
                case "procedure":
                    return SqlObjectType.Procedure;
                case "data type":
                    return SqlObjectType.Datatype;
                case "function":
                    return SqlObjectType.Function;
                case "rule":
                    return SqlObjectType.Rule;
                case "role":
                    return SqlObjectType.Role;
                case "view":
                    return SqlObjectType.View;
                case "assembly":
                    return SqlObjectType.Assembly;
                case "synonym":
                    return SqlObjectType.Synonym;
                case "partitionfunction":
                    return SqlObjectType.PartitionFunction;
                case "partitionscheme":
                    return SqlObjectType.PartitionScheme;
                case "fulltextcatalog":
                    return SqlObjectType.FullTextCatalog;
                // Several kinds accept both a joined spelling and a spaced spelling, such as
                // "fulltextcatalog" and "fulltext catalog", or "messagetype" and "message type".
                // Removing either form breaks callers that pass it.
                case "fulltext catalog":
                    return SqlObjectType.FullTextCatalog;
                case "fulltextstoplist":
                    return SqlObjectType.FullTextStopList;
                case "fulltext stoplist":
                    return SqlObjectType.FullTextStopList;
                case "schema":
                    return SqlObjectType.Schema;
                case "xmlschemacollection":
                    return SqlObjectType.XmlSchemaCollection;
                case "ddltrigger":
                    return SqlObjectType.DdlTrigger;
                case "messagetype":
                    return SqlObjectType.MessageType;
                case "contract":
                    return SqlObjectType.Contract;
                case "queue":
                    return SqlObjectType.Queue;
                case "service":
                    return SqlObjectType.Service;
                case "route":
                    return SqlObjectType.Route;
                case "remoteservicebinding":
                    return SqlObjectType.RemoteServiceBinding;
                case "eventnotification":
                    return SqlObjectType.EventNotification;

                    /* Database subobjects */
                case "table":
                    return SqlObjectType.Table;
                case "user":
                    return SqlObjectType.User;
                case "default":
                    return SqlObjectType.Default;
                case "certificate":
                    return SqlObjectType.Certificate;
                case "asymmetrickey":
                    return SqlObjectType.AsymmetricKey;
                case "symmetrickey":
                    return SqlObjectType.SymmetricKey;
                case "index":
                    return SqlObjectType.Index;
                case "key":
                    return SqlObjectType.Key;

                    /* Server */
                case "sqlserver":
                    return SqlObjectType.SqlServer;
                case "job":
                    return SqlObjectType.Job;
                case "alert":
                    return SqlObjectType.Alert;
                case "operator":
                    return SqlObjectType.Operator;
                case "backupdevice":
                    return SqlObjectType.BackupDevice;
                case "linkedserver":
                    return SqlObjectType.LinkedServer;
                case "serverrole":
                    return SqlObjectType.ServerRole;

                case "permission":
                    return SqlObjectType.Permission;
                case "message type":
					return SqlObjectType.MessageType;
				case "partition function":
					return SqlObjectType.PartitionFunction;
				case "partition scheme":
					return SqlObjectType.PartitionScheme;
				case "xml schema collection":
					return SqlObjectType.XmlSchemaCollection;
				case "remote service binding":
					return SqlObjectType.RemoteServiceBinding;
				case "event notification":
					return SqlObjectType.EventNotification;
				case "ddl trigger":
					return SqlObjectType.DdlTrigger;
				case "unknown":
					return SqlObjectType.Unknown;
				case "file":
					return SqlObjectType.File;
                case "sequence":
                    return SqlObjectType.Sequence;
                case "search property list":
                    return SqlObjectType.SearchPropertyList;

				default:
                    // The message shows the lower-cased, trimmed form of the input, not the
                    // caller's original text.
                    throw new ArgumentException("Object type '" + type + "' is unknown");
            }
        }

        /// <summary>
        /// Fills the AllTypes cache with an explicit list in the order added. Server kinds and
        /// non-object entries such as Index, Key, Permission and File are not in it.
        /// </summary>
        private static void CreateAllTypes()
        {
            // Guard that makes the fill happen once. Later calls keep the existing list, including
            // any changes callers have made to it.
            if (s_allTypes != null)
                return;

            s_allTypes = new List < SqlObjectType > ();

            s_allTypes.Add(SqlObjectType.Datatype);
            s_allTypes.Add(SqlObjectType.Default);
            s_allTypes.Add(SqlObjectType.FullTextCatalog);
            s_allTypes.Add(SqlObjectType.FullTextStopList);
            s_allTypes.Add(SqlObjectType.Function);
            s_allTypes.Add(SqlObjectType.Procedure);
            s_allTypes.Add(SqlObjectType.Role);
            s_allTypes.Add(SqlObjectType.Rule);
            s_allTypes.Add(SqlObjectType.Table);
            s_allTypes.Add(SqlObjectType.Trigger);
            s_allTypes.Add(SqlObjectType.User);
            s_allTypes.Add(SqlObjectType.View);
            s_allTypes.Add(SqlObjectType.Assembly);
            s_allTypes.Add(SqlObjectType.AsymmetricKey);
            s_allTypes.Add(SqlObjectType.Certificate);
            s_allTypes.Add(SqlObjectType.Contract);
            s_allTypes.Add(SqlObjectType.DdlTrigger);
            s_allTypes.Add(SqlObjectType.EventNotification);
            s_allTypes.Add(SqlObjectType.MessageType);
            s_allTypes.Add(SqlObjectType.PartitionFunction);
            s_allTypes.Add(SqlObjectType.PartitionScheme);
            s_allTypes.Add(SqlObjectType.Queue);
            s_allTypes.Add(SqlObjectType.RemoteServiceBinding);
            s_allTypes.Add(SqlObjectType.Route);
            s_allTypes.Add(SqlObjectType.Schema);
            s_allTypes.Add(SqlObjectType.Service);
            s_allTypes.Add(SqlObjectType.SymmetricKey);
            s_allTypes.Add(SqlObjectType.Synonym);
            s_allTypes.Add(SqlObjectType.XmlSchemaCollection);
            s_allTypes.Add(SqlObjectType.Sequence);
            s_allTypes.Add(SqlObjectType.SearchPropertyList);
        }

        /// <summary>
        /// Fills the DatabaseTypes cache from every enum value except the server kinds and the
        /// non-object entries listed in the condition.
        /// </summary>
        private static void CreateDatabaseTypes()
        {
            if (s_databaseTypes != null)
                return;

            s_databaseTypes = new List < SqlObjectType > ();

            // Because the list comes from the enum, a new SqlObjectType value becomes a database
            // type automatically unless it is added to the exclusions below. It then also appears
            // in Sql2005ObjectTypes if it is not in the Sql2000 list.
            foreach (SqlObjectType value in Enum.GetValues(typeof(SqlObjectType)))
            {
                if (value == SqlObjectType.Database ||
                    value == SqlObjectType.Login ||
                    value == SqlObjectType.Credential ||
                    value == SqlObjectType.Unknown ||
                    value == SqlObjectType.Key ||
                    value == SqlObjectType.Index ||
                    value == SqlObjectType.SqlServer ||
                    value == SqlObjectType.ServerRole ||
                    value == SqlObjectType.Job ||
                    value == SqlObjectType.Alert ||
                    value == SqlObjectType.Operator ||
                    value == SqlObjectType.BackupDevice ||
                    value == SqlObjectType.LinkedServer ||
                    value == SqlObjectType.Permission ||
                    value == SqlObjectType.File)
                    continue;

                s_databaseTypes.Add(value);
            }
        }
    }
}
