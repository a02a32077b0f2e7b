/*
 * Static lookup tables that translate between the object-type enumerations this documenter uses:
 * ObjectType, the scripting SqlObjClass, the parser ItemClass and the short codes of the
 * dependency tree. Each type also gets a display string, an output folder name, an icon and a
 * server bit flag. A second group of properties builds the sets of types offered for each SQL
 * Server version and each scope, database or server, either by filtering
 * Enum.GetValues(typeof(ObjectType)) or from fixed hand-written lists. The remaining helpers
 * format and parse owner-qualified object names, turn catalog codes into readable text, and ask an
 * MsSQLConnection whether a login is disabled. The only state is two lazily built lists, and no
 * call depends on another having run first. When an ObjectType or SqlObjClass value is added,
 * every switch and list that should know it has to be changed by hand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Resources;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Globalization;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Documenter.Classes.Tree;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.ServerScripting;
using SelsaRen.Common.Documenter.Classes.Objects;
using SqlObject = SelsaRen.Common.Documenter.Classes.Objects.SqlObject;

namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// Every member is static and stands alone. Several callers convert a type through two of these
    /// tables in a row, so the switches have to agree with each other. GetOwner, for example, goes
    /// from SqlObjClass to ObjectType and then to IsSchemaScoped, and a class missing from the
    /// first table ends up as ObjectType.Unknown before the second is even asked.
    /// </summary>
    public static class SqlObjectUtil
    {
        #region Fields

        /// <summary>
        /// Cache behind DatabaseObjects. It is null until that getter first runs. After that the
        /// same List instance is returned on every read, so a change made through it is seen by
        /// every later caller for the rest of the process.
        /// </summary>
        private static List<ObjectType> s_dataBaseObjects = null;
        /// <summary>
        /// Cache behind ServerObjects. It is filled on first read in the same way as
        /// s_dataBaseObjects and is never cleared or rebuilt afterwards.
        /// </summary>
        private static List<ObjectType> s_serverObjects = null;

        #endregion

        #region Public members

        /// <summary>
        /// Database-level types offered for documentation. The result is every ObjectType value
        /// except those the switch names: Unknown, Index, Key, Database, Login, Permission,
        /// SqlServer and all server and server sub-object types. A new List is built on each read,
        /// so a caller may change the result without affecting anyone else.
        /// </summary>
        public static ICollection<ObjectType> AllObjectTypes
        {
            get
            {
                var ret = new List<ObjectType>();
                // Enum.GetValues returns values sorted by their underlying number. The result
                // therefore follows the enum's numeric order, not the order of a hand-written list
                // such as DatabaseObjects.
                foreach (ObjectType type in Enum.GetValues(typeof(ObjectType)))
                {
                    // Any enum member not named among the cases falls through to default and is
                    // included. A newly added ObjectType therefore appears here unless it is also
                    // added to the skip list.
                    switch (type)
                    {
                            //keys on per table basis are not needed
                        case ObjectType.Unknown:
                        case ObjectType.Index:
                        // Database and Login are left out here. Both belong to ServerObjects and
                        // are accepted by IsServerObjectType instead.
                        case ObjectType.Database:
                        case ObjectType.Login:
                            //server objects
                        case ObjectType.Key:
                        case ObjectType.SqlServer:
                        case ObjectType.ServerRole:
                        case ObjectType.Job:
                        case ObjectType.BackupDevice:
                        case ObjectType.LinkedServer:
                        case ObjectType.Permission:
                        case ObjectType.Credential:
                        case ObjectType.Alert:
                        case ObjectType.Operator:
                        case ObjectType.SqlAgent:
                        case ObjectType.DatabaseMail:
                        case ObjectType.AvailabilityGroup:
                        case ObjectType.SystemDataType:
                        case ObjectType.SystemMessage:
                        case ObjectType.UserDefinedMessage:
                        case ObjectType.ServiceMasterKey:
                        case ObjectType.EndPoint:
                        case ObjectType.Collation:
                        case ObjectType.Audit:
                        case ObjectType.ServerAuditSpecification:
                        case ObjectType.CryptographicProvider:
                        case ObjectType.Language:
                        case ObjectType.FullTextService:
                        case ObjectType.ServerTrigger:
                        case ObjectType.SqlServerEngineCredential:
                        case ObjectType.SqlServerEngineBackupDevice:
                        case ObjectType.SqlServerEngineLinkedServer:
                        case ObjectType.SqlServerEngineServerRole:
                        case ObjectType.SqlServerEngineLogin:
                        case ObjectType.AvailabilityReplica:
                        case ObjectType.DatabaseReplicaState:
                        case ObjectType.Account:
                        case ObjectType.AvailabilityDatabase:
                        case ObjectType.GroupListener:
                        case ObjectType.ListenerIpAdress:
                        case ObjectType.ConfigurationValue:
                        case ObjectType.MailProfile:
                        case ObjectType.AlertCategory:
                        case ObjectType.ServerAlert:
                        case ObjectType.AletSystem:
                        case ObjectType.JobCategory:
                        case ObjectType.ServerJob:
                        case ObjectType.OperatorCategory:
                        case ObjectType.ServerOperator:
                        case ObjectType.ProxyAccount:
                        case ObjectType.Schedule:
                        case ObjectType.TargetServerGroup:
                        case ObjectType.TargetServer:
                            // The grouped cases all share this one exit. continue moves on to the
                            // next enum value without adding anything.
                            continue;
                        default:
                            ret.Add(type);
                            break;
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Hand-ordered list of database-scoped types, built once and cached in s_dataBaseObjects.
        /// Unlike AllObjectTypes it is fixed and keeps its insertion order. A new database
        /// ObjectType is not picked up automatically and must be added here explicitly.
        /// </summary>
        public static ICollection<ObjectType> DatabaseObjects
        {
            get
            {
                // The null check makes the list get built only once. Every later read returns the
                // cached instance, including any changes a caller has made to it.
                if (s_dataBaseObjects == null)
                {
                    s_dataBaseObjects = new List<ObjectType>();
                    s_dataBaseObjects.Add(ObjectType.Datatype);
                    s_dataBaseObjects.Add(ObjectType.Default);
                    s_dataBaseObjects.Add(ObjectType.FullTextCatalog);
                    s_dataBaseObjects.Add(ObjectType.FullTextStopList);
                    s_dataBaseObjects.Add(ObjectType.Function);
                    s_dataBaseObjects.Add(ObjectType.Procedure);
                    s_dataBaseObjects.Add(ObjectType.Role);
                    s_dataBaseObjects.Add(ObjectType.Rule);
                    s_dataBaseObjects.Add(ObjectType.Table);
                    s_dataBaseObjects.Add(ObjectType.Trigger);
                    s_dataBaseObjects.Add(ObjectType.User);
                    s_dataBaseObjects.Add(ObjectType.View);
                    s_dataBaseObjects.Add(ObjectType.Assembly);
                    s_dataBaseObjects.Add(ObjectType.AsymmetricKey);
                    s_dataBaseObjects.Add(ObjectType.Certificate);
                    s_dataBaseObjects.Add(ObjectType.Contract);
                    s_dataBaseObjects.Add(ObjectType.DDLTrigger);
                    s_dataBaseObjects.Add(ObjectType.EventNotification);
                    s_dataBaseObjects.Add(ObjectType.MessageType);
                    s_dataBaseObjects.Add(ObjectType.PartitionFunction);
                    s_dataBaseObjects.Add(ObjectType.PartitionScheme);
                    s_dataBaseObjects.Add(ObjectType.Queue);
                    s_dataBaseObjects.Add(ObjectType.RemoteServiceBinding);
                    s_dataBaseObjects.Add(ObjectType.Route);
                    s_dataBaseObjects.Add(ObjectType.Schema);
                    s_dataBaseObjects.Add(ObjectType.Service);
                    s_dataBaseObjects.Add(ObjectType.SymmetricKey);
                    s_dataBaseObjects.Add(ObjectType.Synonym);
                    s_dataBaseObjects.Add(ObjectType.Sequence);
                    s_dataBaseObjects.Add(ObjectType.SearchPropertyList);
                    s_dataBaseObjects.Add(ObjectType.XMLSchemaCollection);
                }
                return s_dataBaseObjects;
            }
        }

        /// <summary>
        /// Combined list for places that need both database and server types: the AllObjectTypes
        /// values first, then the server types for Sql2005. The two parts share no value. Every
        /// type GetServerObjectTypes can return is one that AllObjectTypes skips, so the ArrayList
        /// never holds a duplicate.
        /// </summary>
        public static ArrayList ServerDatabaseObjectTypes
        {
            get
            {
                ArrayList list = new ArrayList();

                // Values are copied one at a time into the untyped ArrayList, which stores them
                // boxed. Readers must cast each element back to ObjectType.
                foreach (ObjectType type in AllObjectTypes)
                {
                    list.Add(type);
                }

                // Sql2005 is one of the versions for which GetServerObjectTypes includes
                // Credential, so Credential is part of this list. The sub-object types that
                // GetServerObjectTypes returns for every version are included as well.
                list.AddRange(GetServerObjectTypes(SqlVersion.Sql2005));
                return list;
            }
        }

        /// <summary>
        /// Hand-ordered set of server-level types, cached in s_serverObjects. It holds the same 29
        /// types that IsServerObjectType accepts. It has none of the server sub-object types that
        /// GetServerObjectTypes also returns, so keep these lists in step when adding a server
        /// type.
        /// </summary>
        public static ICollection<ObjectType> ServerObjects
        {
            get
            {
                if (s_serverObjects == null)
                {
                    s_serverObjects = new List<ObjectType>();
                    s_serverObjects.Add(ObjectType.Login);
                    s_serverObjects.Add(ObjectType.ServerRole);
                    s_serverObjects.Add(ObjectType.Job);
                    s_serverObjects.Add(ObjectType.Credential);
                    s_serverObjects.Add(ObjectType.Alert);
                    s_serverObjects.Add(ObjectType.Operator);
                    s_serverObjects.Add(ObjectType.BackupDevice);
                    s_serverObjects.Add(ObjectType.LinkedServer);
                    s_serverObjects.Add(ObjectType.SqlAgent);
                    s_serverObjects.Add(ObjectType.DatabaseMail);
                    s_serverObjects.Add(ObjectType.AvailabilityGroup);
                    s_serverObjects.Add(ObjectType.SystemDataType);
                    s_serverObjects.Add(ObjectType.SystemMessage);
                    s_serverObjects.Add(ObjectType.UserDefinedMessage);
                    s_serverObjects.Add(ObjectType.ServiceMasterKey);
                    s_serverObjects.Add(ObjectType.EndPoint);
                    s_serverObjects.Add(ObjectType.Collation);
                    s_serverObjects.Add(ObjectType.Audit);
                    s_serverObjects.Add(ObjectType.ServerAuditSpecification);
                    s_serverObjects.Add(ObjectType.CryptographicProvider);
                    s_serverObjects.Add(ObjectType.Language);
                    s_serverObjects.Add(ObjectType.FullTextService);
                    s_serverObjects.Add(ObjectType.ServerTrigger);                    
                    // Database is listed among the server objects. IsServerObjectType,
                    // IsServerEngineObjectType and GetServerObjectTypes all treat it the same way.
                    s_serverObjects.Add(ObjectType.Database);
                    s_serverObjects.Add(ObjectType.SqlServerEngineCredential);
                    s_serverObjects.Add(ObjectType.SqlServerEngineBackupDevice);
                    s_serverObjects.Add(ObjectType.SqlServerEngineLinkedServer);
                    s_serverObjects.Add(ObjectType.SqlServerEngineServerRole);
                    s_serverObjects.Add(ObjectType.SqlServerEngineLogin);
                }
                return s_serverObjects;
            }
        }

        /// <summary>
        /// Types documented for SQL Server 2000 targets: the eleven database types named in the
        /// condition. The result is filtered from Enum.GetValues rather than listed, so it follows
        /// enum order. It is rebuilt on every read.
        /// </summary>
        public static ICollection<ObjectType> Sql2000ObjectTypes
        {
            get
            {
                var ret = new List<ObjectType>();
                foreach (ObjectType type in Enum.GetValues(typeof(ObjectType)))
                {
                    // A value is kept only if it equals one of these members. The order of the
                    // tests does not affect the result.
                    if (type == ObjectType.Datatype ||
                        type == ObjectType.Default ||
                        type == ObjectType.Function ||
                        type == ObjectType.Procedure ||
                        type == ObjectType.Role ||
                        type == ObjectType.Rule ||
                        type == ObjectType.Table ||
                        type == ObjectType.Trigger ||
                        type == ObjectType.User ||
                        type == ObjectType.View ||
                        type == ObjectType.FullTextCatalog)
                    {
                        ret.Add(type);
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Types added for SQL Server 2005: AllObjectTypes minus the Sql2000 set, minus Sequence
        /// and FullTextStopList. Example: Table is dropped as a 2000 type, Synonym is kept, and
        /// Sequence is dropped by the explicit test.
        /// </summary>
        public static List<ObjectType> Sql2005ObjectTypes
        {
            get
            {
                var ret = new List<ObjectType>();
                // Both source collections are rebuilt and copied into Lists on every read so that
                // Contains can be used. Contains on a List is a linear search, which is fine at
                // this size.
                var all = new List<ObjectType>(AllObjectTypes);
                var sql2000 = new List<ObjectType>(Sql2000ObjectTypes);

                foreach (ObjectType type in all)
                {
                    // This pair of extra exclusions is the only difference from
                    // SqlPost2000ObjectTypes.
                    if (!sql2000.Contains(type) && type != ObjectType.Sequence && type != ObjectType.FullTextStopList)
                    {
                        ret.Add(type);
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Types offered for Azure SQL targets: the 24 database types named in the condition, in
        /// enum order. Server types are absent. So are Queue, Service, Contract, MessageType,
        /// Route, RemoteServiceBinding and EventNotification, even though DatabaseObjects includes
        /// them.
        /// </summary>
        public static ICollection<ObjectType> SqlAzureObjectTypes
        {
            get
            {
                var ret = new List<ObjectType>();
                foreach (ObjectType type in Enum.GetValues(typeof(ObjectType)))
                {
                    if (type == ObjectType.Datatype ||
                        type == ObjectType.Default ||
                        type == ObjectType.FullTextCatalog ||
                        type == ObjectType.Function ||
                        type == ObjectType.Procedure ||
                        type == ObjectType.Role ||
                        type == ObjectType.Rule ||
                        type == ObjectType.Table ||
                        type == ObjectType.Trigger ||
                        type == ObjectType.User ||
                        type == ObjectType.View ||
                        type == ObjectType.Assembly ||
                        type == ObjectType.AsymmetricKey ||
                        type == ObjectType.Certificate ||
                        type == ObjectType.DDLTrigger ||
                        type == ObjectType.FullTextStopList ||
                        type == ObjectType.PartitionFunction ||
                        type == ObjectType.PartitionScheme ||
                        type == ObjectType.Schema ||
                        type == ObjectType.Sequence ||
                        type == ObjectType.SearchPropertyList ||
                        type == ObjectType.SymmetricKey ||
                        type == ObjectType.Synonym ||
                        type == ObjectType.XMLSchemaCollection)
                    {
                        ret.Add(type);
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Every type from AllObjectTypes that is not in Sql2000ObjectTypes, including Sequence and
        /// FullTextStopList. Sql2005ObjectTypes is the same list with those two removed.
        /// </summary>
        public static List<ObjectType> SqlPost2000ObjectTypes
        {
            get
            {
                var ret = new List<ObjectType>();
                var all = new List<ObjectType>(AllObjectTypes);
                var sql2000 = new List<ObjectType>(Sql2000ObjectTypes);

                foreach (ObjectType type in all)
                {
                    if (!sql2000.Contains(type))
                    {
                        ret.Add(type);
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Extracts file name from full file name.
        /// </summary>
        /// <param name="fullFileName">Name of the full file.</param>
        /// <returns>File name without extension</returns>
        public static string ExtractFileNameWithoutExt(string fullFileName)
        {
            // Path.GetFileName removes any directory part first, so a dot in a folder name cannot
            // be taken for the extension separator. Example: C:\docs.v1\report.sql gives
            // report.sql.
            var ret = Path.GetFileName(fullFileName);
            // A null input, an empty input and a path ending in a directory separator all leave no
            // file name here. Each of them returns string.Empty.
            if (string.IsNullOrEmpty(ret))
                return string.Empty;
            // Index of the last character. It is used below both as the start and as the count of
            // a backward search. A count of Length - 1 covers positions Length - 1 down to 1, so a
            // dot at position 0 is never found. Example: report.sql finds the dot at 6 and returns
            // report, while .profile finds no dot and comes back whole. A one-character name
            // searches nothing.
            var lastLength = ret.Length - 1;
            //find the last  dot
            var lastDot = ret.LastIndexOf(".", lastLength, lastLength, StringComparison.Ordinal);
            // No dot after the first character means there is no extension, and the name is
            // returned as is. With several dots only the last one splits, so archive.tar.gz gives
            // archive.tar.
            if (lastDot == -1)
                return ret;
            return ret.Substring(0, lastDot);
        }

        /// <summary>
        /// Get Bit set for server object type
        /// </summary>
        /// <param name="type">Server object type</param>
        /// <returns></returns>
        public static long GetBitSetForServerObjectType(ObjectType type)
        {
            // Returns a single-bit flag for each server type, in two separate sequences. The eight
            // classic types use 1 to 128. The 21 IsServerEngineObjectType types use 1 to 1048576.
            // The same value can therefore stand for a type in each sequence: 1 is both Alert and
            // Audit. A mask built by OR-ing these values can only be read back when it is known
            // which sequence it came from. Example: Job and LinkedServer give 8 | 16 = 24.
            switch (type)
            {
                // First sequence, 2^0 through 2^7, for Alert, BackupDevice, Credential, Job,
                // LinkedServer, Login, Operator and ServerRole. All eight set together give 255.
                case ObjectType.Alert:
                    {
                        return 1;
                    }
                case ObjectType.BackupDevice:
                    {
                        return 2;
                    }
                case ObjectType.Credential:
                    {
                        return 4;
                    }
                case ObjectType.Job:
                    {
                        return 8;
                    }
                case ObjectType.LinkedServer:
                    {
                        return 16;
                    }
                case ObjectType.Login:
                    {
                        return 32;
                    }
                case ObjectType.Operator:
                    {
                        return 64;
                    }
                case ObjectType.ServerRole:
                    {
                        return 128;
                    }
                // The second sequence starts again at 1 and covers the engine-level types. Its 21
                // flags run up to 2^20 = 1048576, so all of them together give 2097151, well
                // inside a long. Example: Database and SqlAgent give 64 | 65536 = 65600.
                case ObjectType.Audit:
                    {
                        return 1;
                    }
                case ObjectType.AvailabilityGroup:
                    {
                        return 2;
                    }
                case ObjectType.SqlServerEngineBackupDevice:
                    {
                        return 4;
                    }
                case ObjectType.SqlServerEngineCredential:
                    {
                        return 8;
                    }
                case ObjectType.CryptographicProvider:
                    {
                        return 16;
                    }
                case ObjectType.DatabaseMail:
                    {
                        return 32;
                    }
                case ObjectType.Database:
                    {
                        return 64;
                    }
                case ObjectType.EndPoint:
                    {
                        return 128;
                    }
                case ObjectType.FullTextService:
                    {
                        return 256;
                    }
                case ObjectType.Language:
                    {
                        return 512;
                    }
                case ObjectType.SqlServerEngineLinkedServer:
                    {
                        return 1024;
                    }
                case ObjectType.SqlServerEngineLogin:
                    {
                        return 2048;
                    }
                case ObjectType.ServerAuditSpecification:
                    {
                        return 4096;
                    }
                case ObjectType.SqlServerEngineServerRole:
                    {
                        return 8192;
                    }
                case ObjectType.ServerTrigger:
                    {
                        return 16384;
                    }
                case ObjectType.ServiceMasterKey:
                    {
                        return 32768;
                    }
                case ObjectType.SqlAgent:
                    {
                        return 65536;
                    }
                case ObjectType.SystemDataType:
                    {
                        return 131072;
                    }
                case ObjectType.UserDefinedMessage:
                    {
                        return 262144;
                    }
                case ObjectType.Collation:
                    {
                        return 524288;
                    }
                case ObjectType.SystemMessage:
                    {
                        return 1048576;
                    }
                //This is done to avoid comparing issues in future version where new object group will be added
                case ObjectType.AvailabilityReplica:
                case ObjectType.DatabaseReplicaState:
                case ObjectType.Account:
                case ObjectType.AvailabilityDatabase:
                case ObjectType.GroupListener:
                case ObjectType.ListenerIpAdress:
                case ObjectType.ConfigurationValue:
                case ObjectType.MailProfile:
                case ObjectType.AlertCategory:
                case ObjectType.ServerAlert:
                case ObjectType.AletSystem:
                case ObjectType.JobCategory:
                case ObjectType.ServerJob:
                case ObjectType.OperatorCategory:
                case ObjectType.ServerOperator:
                case ObjectType.ProxyAccount:
                case ObjectType.Schedule:
                case ObjectType.TargetServerGroup:
                case ObjectType.TargetServer:
                // The sub-object types, listed explicitly, get 0 along with every other value,
                // database types included. A value of 0 sets no bit when OR-ed into a mask, so
                // these types can never be selected through it.
                default:
                    {
                        return 0;
                    }
            }
        }

        /// <summary>
        /// Gets dependency objectType by scripting class.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>object type in string for dependency tree</returns>
        public static string GetDependencyObjectTypeByScriptingClass(SqlObjClass type)
        {
            // Maps a scripting class to its short code in the dependency tree. Role and AppRole
            // get distinct codes, RL and AR. GetObjectTypeByScriptingClass folds both into
            // ObjectType.Role, so the dependency code keeps a distinction that the ObjectType
            // loses.
            switch (type)
            {
                case SqlObjClass.Trigger:
                    {
                        return "TR";
                    }
                case SqlObjClass.Procedure:
                    {
                        return "P";
                    }
                case SqlObjClass.DataType:
                    {
                        return "UT";
                    }
                case SqlObjClass.Function:
                    {
                        return "FN";
                    }
                case SqlObjClass.Rule:
                    {
                        return "R";
                    }
                case SqlObjClass.Role:
                    {
                        return "RL";
                    }
                case SqlObjClass.AppRole:
                    {
                        return "AR";
                    }
                case SqlObjClass.View:
                    {
                        return "V";
                    }
                case SqlObjClass.Table:
                    {
                        return "U";
                    }
                case SqlObjClass.User:
                    {
                        return "SO";
                    }
                case SqlObjClass.Default:
                    {
                        return "D";
                    }
                case SqlObjClass.Assembly:
                    {
                        return "AS";
                    }
                case SqlObjClass.Synonym:
                    {
                        return "SN";
                    }
                case SqlObjClass.PartitionFunction:
                    {
                        return "PF";
                    }
                case SqlObjClass.PartitionScheme:
                    {
                        // PartitionScheme maps to Q, while PartitionFunction has PF. Each code is
                        // a plain literal, and other code matches on the exact text.
                        return "Q";
                    }
                case SqlObjClass.FulltextCatalog:
                    {
                        return "FC";
                    }
                case SqlObjClass.FulltextStopList:
                    {
                        return "FST";
                    }
                case SqlObjClass.XmlSchemaCollection:
                    {
                        return "XS";
                    }
                case SqlObjClass.DDLTrigger:
                    {
                        return "TD";
                    }
                case SqlObjClass.Schema:
                    {
                        return "SH";
                    }
                case SqlObjClass.MessageType:
                    {
                        return "MG";
                    }
                case SqlObjClass.Contract:
                    {
                        return "CN";
                    }
                case SqlObjClass.Queue:
                    {
                        return "SQ";
                    }
                case SqlObjClass.Service:
                    {
                        return "SV";
                    }
                case SqlObjClass.EventNotification:
                    {
                        return "EN";
                    }
                case SqlObjClass.RemoteServiceBinding:
                    {
                        return "RB";
                    }
                case SqlObjClass.Route:
                    {
                        return "RT";
                    }
                case SqlObjClass.AsymmetricKey:
                    {
                        return "AK";
                    }
                case SqlObjClass.SymmetricKey:
                    {
                        return "SK";
                    }
                case SqlObjClass.Certificate:
                    {
                        return "CT";
                    }
                case SqlObjClass.Credential:
                    {
                        return "CR";
                    }
                case SqlObjClass.Sequence:
                    {
                        return "SE";
                    }
                case SqlObjClass.SearchPropertyList:
                    {
                        return "SPL";
                    }
                default:
                    {
                        // A class without a code, such as SqlObjClass.Unknown, throws here instead
                        // of returning a fallback. Callers must pass only mapped classes or catch
                        // ArgumentException. GetObjectTypeByScriptingClass handles the same input
                        // by returning ObjectType.Unknown.
                        throw new ArgumentException("Object type '" + type.ToString() + "' is unknown");
                    }
            }
        }

        /// <summary>
        /// Gets the directory.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static string GetDirectory(ObjectType type)
        {
            // Gives the folder name for each object type. Most database types use the plural of
            // the type name. The result is a bare name with no separators. Values without a case
            // get string.Empty: among others Index, Key, Permission, Unknown, SqlServer and every
            // server sub-object type.
            switch (type)
            {
                case ObjectType.Default:
                    {
                        return "Defaults";
                    }
                case ObjectType.Role:
                    {
                        return "Roles";
                    }
                case ObjectType.Rule:
                    {
                        return "Rules";
                    }
                case ObjectType.Procedure:
                    {
                        return "Procedures";
                    }
                case ObjectType.Table:
                    {
                        return "Tables";
                    }
                case ObjectType.View:
                    {
                        return "Views";
                    }
                case ObjectType.User:
                    {
                        return "Users";
                    }
                case ObjectType.Datatype:
                    {
                        return "Datatypes";
                    }
                case ObjectType.Function:
                    {
                        return "Functions";
                    }
                case ObjectType.Assembly:
                    {
                        return "Assemblies";
                    }
                case ObjectType.Contract:
                    {
                        return "Contracts";
                    }
                case ObjectType.DDLTrigger:
                    {
                        return "DDLTriggers";
                    }
                case ObjectType.FullTextCatalog:
                    {
                        return "FulltextCatalogs";
                    }
                case ObjectType.FullTextStopList:
                    {
                        return "FulltextStoplists";
                    }
                case ObjectType.MessageType:
                    {
                        return "MessageTypes";
                    }
                case ObjectType.PartitionFunction:
                    {
                        return "PartitionFunctions";
                    }
                case ObjectType.PartitionScheme:
                    {
                        return "PartitionSchemes";
                    }
                case ObjectType.Queue:
                    {
                        return "Queues";
                    }
                case ObjectType.Route:
                    {
                        return "Routes";
                    }
                case ObjectType.Schema:
                    {
                        return "Schemas";
                    }
                case ObjectType.Service:
                    {
                        return "Services";
                    }
                case ObjectType.Synonym:
                    {
                        return "Synonyms";
                    }
                case ObjectType.Sequence:
                    {
                        return "Sequences";
                    }
                case ObjectType.SearchPropertyList:
                    {
                        return "SearchPropertyList";
                    }
                case ObjectType.EventNotification:
                    {
                        return "EventNotofications"; // it looks we have a consistence issue here
                    }
                case ObjectType.RemoteServiceBinding:
                    {
                        return "RemoteServiceBindings";
                    }
                case ObjectType.XMLSchemaCollection:
                    {
                        return "XMLSchemaCollections";
                    }
                case ObjectType.Trigger:
                    {
                        return "Triggers";
                    }
                case ObjectType.Alert:
                    {
                        return "Alerts";
                    }
                case ObjectType.BackupDevice:
                    {
                        return "BackupDevices";
                    }
                // Most SqlServerEngine variants get a SqlServer-prefixed folder separate from the
                // classic type of the same kind. BackupDevices and SqlServerBackupDevices are an
                // example.
                case ObjectType.SqlServerEngineBackupDevice:
                    {
                        return "SqlServerBackupDevices";
                    }
                case ObjectType.Credential:
                    {
                        return "Credentials";
                    }
                case ObjectType.SqlServerEngineCredential:
                    {
                        return "SqlServerCredentials";
                    }
                case ObjectType.Job:
                    {
                        return "Jobs";
                    }
                case ObjectType.LinkedServer:
                    {
                        return "LinkedServer";
                    }
                // LinkedServer and SqlServerEngineLinkedServer return the same folder name. The
                // folder alone does not show which of the two types produced a file placed there.
                case ObjectType.SqlServerEngineLinkedServer:
                    {
                        return "LinkedServer";
                    }
                case ObjectType.Login:
                    {
                        return "Logins";
                    }
                case ObjectType.Operator:
                    {
                        return "Operators";
                    }
                case ObjectType.ServerRole:
                    {
                        return "ServerRoles";
                    }
                case ObjectType.SqlServerEngineServerRole:
                    {
                        return "SqlServerServerRoles";
                    }
                case ObjectType.Certificate:
                    {
                        return "Certificates";
                    }
                case ObjectType.AsymmetricKey:
                    {
                        return "AsymmetricKeys";
                    }
                case ObjectType.SqlAgent:
                    {
                        return "SqlAgent";
                    }
                case ObjectType.DatabaseMail:
                    {
                        return "DatabaseMail";
                    }
                case ObjectType.AvailabilityGroup:
                    {
                        return "AvailablilityGroups";
                    }
                case ObjectType.SystemDataType:
                    {
                        return "SystemDataTypes";
                    }
                case ObjectType.SystemMessage:
                    {
                        return "SystemMessages";
                    }
                case ObjectType.UserDefinedMessage:
                    {
                        return "UserDefinedMessages";
                    }
                case ObjectType.ServiceMasterKey:
                    {
                        return "ServiceMasterKey";
                    }
                case ObjectType.EndPoint:
                    {
                        return "EndPoints";
                    }
                case ObjectType.Collation:
                    {
                        return "Collations";
                    }
                case ObjectType.Audit:
                    {
                        return "Audits";
                    }
                case ObjectType.ServerAuditSpecification:
                    {
                        return "ServerAuditSpecifications";
                    }
                case ObjectType.CryptographicProvider:
                    {
                        return "CryptographicProviders";
                    }
                case ObjectType.Language:
                    {
                        return "Languages";
                    }
                case ObjectType.ServerTrigger:
                    {
                        return "ServerTriggers";
                    }
                case ObjectType.Database:
                    {
                        return "Databases";
                    }
                case ObjectType.FullTextService:
                    {
                        return "FullTextService";
                    }
                case ObjectType.SqlServerEngineLogin:
                    {
                        return "SqlServerLogins";
                    }
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Folder name for each source kind, alongside the ObjectType overload. SourceType values
        /// without a case give string.Empty. The names are fixed literals, so changing one changes
        /// the folder name every caller receives.
        /// </summary>
        public static string GetDirectory(SourceType type)
        {
            switch (type)
            {
                case SourceType.DbEngine:
                    {
                        return "DbEngine";
                    }
                case SourceType.ServerEngine:
                    {
                        return "ServerEngine";
                    }
                case SourceType.SSIS:
                    {
                        return "SSIS";
                    }
                case SourceType.Package:
                    {
                        return "PackageFiles";
                    }
                case SourceType.SQLServerPackage:
                    {
                        return "SQLStorage";
                    }
                case SourceType.DbSnapshot:
                    {
                        return "axsnp";
                    }
                default:
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Gets the type of the object by.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static ObjectType GetObjectTypeByName(string type)
        {
            // The input is trimmed and lowered with the current culture before matching. Case and
            // surrounding spaces therefore do not matter, though the lowering follows that
            // culture's casing rules. A null argument throws NullReferenceException here, before
            // the switch is reached.
            type = type.ToLower(CultureInfo.CurrentCulture).Trim();
            // Several types accept both a joined and a spaced spelling, such as fulltextcatalog
            // and fulltext catalog. The spaced forms are the lowered display strings from
            // GetObjectTypeString for Partition Function, Partition Scheme, Fulltext Catalog, XML
            // Schema Collection, DDL Trigger and a few more. Example: '  Partition Function '
            // becomes 'partition function' and returns ObjectType.PartitionFunction.
            switch (type)
            {
                case "database":
                    {
                        return ObjectType.Database;
                    }
                case "login":
                    {
                        return ObjectType.Login;
                    }
                case "credential":
                    {
                        return ObjectType.Credential;
                    }
                case "trigger":
                    {
                        return ObjectType.Trigger;
                    }
                case "procedure":
                    {
                        return ObjectType.Procedure;
                    }
                case "datatype":
                    {
                        return ObjectType.Datatype;
                    }
                case "function":
                    {
                        return ObjectType.Function;
                    }
                case "rule":
                    {
                        return ObjectType.Rule;
                    }
                case "role":
                    {
                        return ObjectType.Role;
                    }
                case "view":
                    {
                        return ObjectType.View;
                    }
                case "assembly":
                    {
                        return ObjectType.Assembly;
                    }
                case "synonym":
                    {
                        return ObjectType.Synonym;
                    }
                case "partitionfunction":
                    {
                        return ObjectType.PartitionFunction;
                    }
                case "partitionscheme":
                    {
                        return ObjectType.PartitionScheme;
                    }
                case "fulltextcatalog":
                    {
                        return ObjectType.FullTextCatalog;
                    }
                case "fulltext catalog":
                    {
                        return ObjectType.FullTextCatalog;
                    }
                case "fulltextstoplist":
                    {
                        return ObjectType.FullTextStopList;
                    }
                case "fulltext stoplist":
                    {
                        return ObjectType.FullTextStopList;
                    }
                case "schema":
                    {
                        return ObjectType.Schema;
                    }
                case "xmlschemacollection":
                    {
                        return ObjectType.XMLSchemaCollection;
                    }
                case "ddltrigger":
                    {
                        return ObjectType.DDLTrigger;
                    }
                case "messagetype":
                    {
                        return ObjectType.MessageType;
                    }
                case "contract":
                    {
                        return ObjectType.Contract;
                    }
                case "queue":
                    {
                        return ObjectType.Queue;
                    }
                case "service":
                    {
                        return ObjectType.Service;
                    }
                case "route":
                    {
                        return ObjectType.Route;
                    }
                case "remoteservicebinding":
                    {
                        return ObjectType.RemoteServiceBinding;
                    }
                case "eventnotification":
                    {
                        return ObjectType.EventNotification;
                    }
                case "table":
                    {
                        return ObjectType.Table;
                    }
                case "user":
                    {
                        return ObjectType.User;
                    }
                case "default":
                    {
                        return ObjectType.Default;
                    }
                case "certificate":
                    {
                        return ObjectType.Certificate;
                    }
                case "asymmetrickey":
                    {
                        return ObjectType.AsymmetricKey;
                    }
                case "symmetrickey":
                    {
                        return ObjectType.SymmetricKey;
                    }
                // index, key, sqlserver and permission resolve here even though AllObjectTypes and
                // the version lists leave those types out. This lookup accepts more types than
                // those lists offer.
                case "index":
                    {
                        return ObjectType.Index;
                    }
                case "key":
                    {
                        return ObjectType.Key;
                    }
                case "sqlserver":
                    {
                        return ObjectType.SqlServer;
                    }
                case "job":
                    {
                        return ObjectType.Job;
                    }
                case "alert":
                    {
                        return ObjectType.Alert;
                    }
                case "operator":
                    {
                        return ObjectType.Operator;
                    }
                case "backupdevice":
                    {
                        return ObjectType.BackupDevice;
                    }
                case "linkedserver":
                    {
                        return ObjectType.LinkedServer;
                    }
                case "serverrole":
                    {
                        return ObjectType.ServerRole;
                    }
                case "permission":
                    {
                        return ObjectType.Permission;
                    }
                case "message type":
                    {
                        return ObjectType.MessageType;
                    }
                case "partition function":
                    {
                        return ObjectType.PartitionFunction;
                    }
                case "partition scheme":
                    {
                        return ObjectType.PartitionScheme;
                    }
                case "xml schema collection":
                    {
                        return ObjectType.XMLSchemaCollection;
                    }
                case "remote service binding":
                    {
                        return ObjectType.RemoteServiceBinding;
                    }
                case "event notification":
                    {
                        return ObjectType.EventNotification;
                    }
                case "ddl trigger":
                    {
                        return ObjectType.DDLTrigger;
                    }
                case "sequence":
                    {
                        return ObjectType.Sequence;
                    }
                case "search property list":
                    {
                        return ObjectType.SearchPropertyList;
                    }
                case "searchpropertylist":
                    {
                        return ObjectType.SearchPropertyList;
                    }
                case "sqlagent":
                    {
                        return ObjectType.SqlAgent;
                    }
                case "databasemail":
                    {
                        return ObjectType.DatabaseMail;
                    }
                case "availabilitygroup":
                    {
                        return ObjectType.AvailabilityGroup;
                    }
                case "systemdatatype":
                    {
                        return ObjectType.SystemDataType;
                    }
                case "systemmessage":
                    {
                        return ObjectType.SystemMessage;
                    }
                case "userdefinedmessage":
                    {
                        return ObjectType.UserDefinedMessage;
                    }
                case "servicemasterkey":
                    {
                        return ObjectType.ServiceMasterKey;
                    }
                case "endpoint":
                    {
                        return ObjectType.EndPoint;
                    }
                case "collation":
                    {
                        return ObjectType.Collation;
                    }
                case "audit":
                    {
                        return ObjectType.Audit;
                    }
                case "serverauditspecification":
                    {
                        return ObjectType.ServerAuditSpecification;
                    }
                case "cryptographicprovider":
                    {
                        return ObjectType.CryptographicProvider;
                    }
                case "language":
                    {
                        return ObjectType.Language;
                    }
                case "fulltextservice":
                    {
                        return ObjectType.FullTextService;
                    }
                case "servertrigger":
                    {
                        return ObjectType.ServerTrigger;
                    }
                // The SqlServerEngine types are matched only by these exact joined spellings. No
                // spaced form is accepted for them.
                case "sqlserverserverrole":
                    {
                        return ObjectType.SqlServerEngineServerRole;
                    }
                case "sqlserverbackupdevice":
                    {
                        return ObjectType.SqlServerEngineBackupDevice;
                    }
                case "sqlservercreadential":
                    {
                        return ObjectType.SqlServerEngineCredential;
                    }
                case "sqlserverlinkedserver":
                    {
                        return ObjectType.SqlServerEngineLinkedServer;
                    }
                case "sqlserverserverlogin":
                    {
                        return ObjectType.SqlServerEngineLogin;
                    }
                case "availabilityreplica":
                    {
                        return ObjectType.AvailabilityReplica;
                    }
                case "databasereplicastate":
                    {
                        return ObjectType.DatabaseReplicaState;
                    }
                case "account":
                    {
                        return ObjectType.Account;
                    }
                case "availabilitydatabase":
                    {
                        return ObjectType.AvailabilityDatabase;
                    }
                case "grouplistener":
                    {
                        return ObjectType.GroupListener;
                    }
                case "listeneripadress":
                    {
                        return ObjectType.ListenerIpAdress;
                    }
                case "configurationvalue":
                    {
                        return ObjectType.ConfigurationValue;
                    }
                case "mailprofile":
                    {
                        return ObjectType.MailProfile;
                    }
                case "alertcategory":
                    {
                        return ObjectType.AlertCategory;
                    }
                case "serveralert":
                    {
                        return ObjectType.ServerAlert;
                    }
                // The text alertsystem maps to the member AletSystem. The case label has to match
                // the input text, not the member name.
                case "alertsystem":
                    {
                        return ObjectType.AletSystem;
                    }
                case "jobcategory":
                    {
                        return ObjectType.JobCategory;
                    }
                case "serverjob":
                    {
                        return ObjectType.ServerJob;
                    }
                case "operatorcategory":
                    {
                        return ObjectType.OperatorCategory;
                    }
                case "serveroperator":
                    {
                        return ObjectType.ServerOperator;
                    }
                case "proxyaccount":
                    {
                        return ObjectType.ProxyAccount;
                    }
                case "schedule":
                    {
                        return ObjectType.Schedule;
                    }
                case "targetservergroup":
                    {
                        return ObjectType.TargetServerGroup;
                    }
                case "targetserver":
                    {
                        return ObjectType.TargetServer;
                    }
                default:
                    {
                        // Unmatched text throws ArgumentException. Its message carries the
                        // trimmed, lowered text rather than the caller's original string.
                        throw new ArgumentException("Object type '" + type + "' is unknown");
                    }
            }
        }

        /// <summary>
        /// Gets the type of the object by.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static ObjectType GetObjectTypeByNamePlural(string type)
        {
            // Drops exactly one trailing character and assumes the plural ends in s. An empty
            // string throws ArgumentOutOfRangeException, and null throws NullReferenceException.
            // Example: Tables becomes Table, and Partition Functions becomes Partition Function.
            type = type.Substring(0, type.Length - 1);

            //Special case: "Assemblie"
            if (type.ToLower(CultureInfo.CurrentCulture) == "assemblie")
                type = "assembly";
            else if (type.ToLower(CultureInfo.CurrentCulture) == "indexe")
                type = "index";

            // The two irregular plurals are repaired before the lookup. Assemblies loses its s to
            // become Assemblie and is turned into assembly. Indexes becomes Indexe and is turned
            // into index. These are the plurals GetObjectTypeStringPlural builds for Assembly and
            // Index. Everything else goes straight to GetObjectTypeByName, which trims, lowers and
            // throws for unknown text.
            return GetObjectTypeByName(type);
        }

        /// <summary>
        /// Gets the type of the object by.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static ObjectType GetObjectTypeByScriptingClass(SqlObjClass type)
        {
            // Converts a scripting class to an ObjectType; GetScriptingClassByObjectType goes the
            // other way. Classes without a case return ObjectType.Unknown instead of throwing.
            // That value fails IsSchemaScoped, so GetOwner gives string.Empty for such objects.
            switch (type)
            {
                case SqlObjClass.Trigger:
                    {
                        return ObjectType.Trigger;
                    }
                case SqlObjClass.Procedure:
                    {
                        return ObjectType.Procedure;
                    }
                case SqlObjClass.DataType:
                    {
                        return ObjectType.Datatype;
                    }
                case SqlObjClass.Function:
                    {
                        return ObjectType.Function;
                    }
                case SqlObjClass.Rule:
                    {
                        return ObjectType.Rule;
                    }
                case SqlObjClass.Role:
                // AppRole folds into Role. Converting AppRole here and back through
                // GetScriptingClassByObjectType therefore yields Role, not AppRole.
                case SqlObjClass.AppRole:
                    {
                        return ObjectType.Role;
                    }
                case SqlObjClass.View:
                    {
                        return ObjectType.View;
                    }
                case SqlObjClass.Table:
                    {
                        return ObjectType.Table;
                    }
                case SqlObjClass.User:
                    {
                        return ObjectType.User;
                    }
                case SqlObjClass.Default:
                    {
                        return ObjectType.Default;
                    }
                case SqlObjClass.Assembly:
                    {
                        return ObjectType.Assembly;
                    }
                case SqlObjClass.Synonym:
                    {
                        return ObjectType.Synonym;
                    }
                case SqlObjClass.PartitionFunction:
                    {
                        return ObjectType.PartitionFunction;
                    }
                case SqlObjClass.PartitionScheme:
                    {
                        return ObjectType.PartitionScheme;
                    }
                case SqlObjClass.FulltextCatalog:
                    {
                        return ObjectType.FullTextCatalog;
                    }
                case SqlObjClass.FulltextStopList:
                    {
                        return ObjectType.FullTextStopList;
                    }
                case SqlObjClass.XmlSchemaCollection:
                    {
                        return ObjectType.XMLSchemaCollection;
                    }
                case SqlObjClass.Schema:
                    {
                        return ObjectType.Schema;
                    }
                case SqlObjClass.DDLTrigger:
                    {
                        return ObjectType.DDLTrigger;
                    }
                case SqlObjClass.MessageType:
                    {
                        return ObjectType.MessageType;
                    }
                case SqlObjClass.Contract:
                    {
                        return ObjectType.Contract;
                    }
                case SqlObjClass.Queue:
                    {
                        return ObjectType.Queue;
                    }
                case SqlObjClass.Service:
                    {
                        return ObjectType.Service;
                    }
                case SqlObjClass.Route:
                    {
                        return ObjectType.Route;
                    }
                case SqlObjClass.EventNotification:
                    {
                        return ObjectType.EventNotification;
                    }
                case SqlObjClass.RemoteServiceBinding:
                    {
                        return ObjectType.RemoteServiceBinding;
                    }
                case SqlObjClass.Certificate:
                    {
                        return ObjectType.Certificate;
                    }
                case SqlObjClass.AsymmetricKey:
                    {
                        return ObjectType.AsymmetricKey;
                    }
                case SqlObjClass.SymmetricKey:
                    {
                        return ObjectType.SymmetricKey;
                    }
                case SqlObjClass.Credential:
                    {
                        return ObjectType.Credential;
                    }
                case SqlObjClass.Sequence:
                    {
                        return ObjectType.Sequence;
                    }
                case SqlObjClass.SearchPropertyList:
                    {
                        return ObjectType.SearchPropertyList;
                    }
                default:
                    {
                        return ObjectType.Unknown;
                    }
            }
        }

        /// <summary>
        /// Gets the type of the object by.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static ObjectType GetObjectTypeByScriptingSubObject(ISqlSubObject obj)
        {
            // The type tests run in this order and the first match wins. An object that passes
            // more than one test gets the earlier result, and SqlIndexedConstraint is tested
            // before SqlConstraint.
            if (obj is SqlIndexedConstraint)
                return ObjectType.Index;
            if (obj is SqlPermission)
                return ObjectType.Permission;
            if (obj is SqlConstraint)
                return ObjectType.Key;
            // Anything else throws. A null argument fails all three tests and then throws
            // NullReferenceException when ObjectClassName is read for the message.
            throw new ArgumentException("Object type '" + obj.ObjectClassName + "' is unknown");
        }

        /// <summary>
        /// Gets the object type image.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static System.Drawing.Image GetObjectTypeImage(ObjectType type)
        {
            // Returns an icon from the shared Images.Instance cache, keyed by a Png16 constant for
            // each type. The caller gets the image object held by that cache.
            switch (type)
            {
                case ObjectType.Default:
                    {
                        return Images.Instance[Png16.OBJECT_DEFAULT];
                    }
                case ObjectType.Role:
                    {
                        return Images.Instance[Png16.OBJECT_ROLE];
                    }
                case ObjectType.Rule:
                    {
                        return Images.Instance[Png16.OBJECT_RULE];
                    }
                case ObjectType.Procedure:
                    {
                        return Images.Instance[Png16.OBJECT_PROCEDURE];
                    }
                case ObjectType.Table:
                    {
                        return Images.Instance[Png16.OBJECT_TABLE];
                    }
                case ObjectType.View:
                    {
                        return Images.Instance[Png16.OBJECT_VIEW];
                    }
                case ObjectType.User:
                    {
                        return Images.Instance[Png16.OBJECT_USER];
                    }
                case ObjectType.Datatype:
                    {
                        return Images.Instance[Png16.OBJECT_DATATYPE];
                    }
                case ObjectType.Function:
                    {
                        return Images.Instance[Png16.OBJECT_FUNCTION];
                    }
                case ObjectType.Assembly:
                    {
                        return Images.Instance[Png16.OBJECT_ASSEMBLY];
                    }
                case ObjectType.Contract:
                    {
                        return Images.Instance[Png16.OBJECT_CONTRACT];
                    }
                case ObjectType.DDLTrigger:
                    {
                        return Images.Instance[Png16.OBJECT_DDL_TRIGGER];
                    }
                case ObjectType.FullTextCatalog:
                    {
                        return Images.Instance[Png16.OBJECT_FULLTEXT_CATALOG];
                    }
                case ObjectType.FullTextStopList:
                    {
                        return Images.Instance[Png16.OBJECT_FULLTEXT_STOPLIST];
                    }
                case ObjectType.MessageType:
                    {
                        return Images.Instance[Png16.OBJECT_MESSAGE_TYPE];
                    }
                case ObjectType.PartitionFunction:
                    {
                        return Images.Instance[Png16.OBJECT_PARTITION_FUNCTION];
                    }
                case ObjectType.PartitionScheme:
                    {
                        return Images.Instance[Png16.OBJECT_PARTITION_SCHEME];
                    }
                case ObjectType.Queue:
                    {
                        return Images.Instance[Png16.OBJECT_QUEUE];
                    }
                case ObjectType.Route:
                    {
                        return Images.Instance[Png16.OBJECT_ROUTE];
                    }
                case ObjectType.Schema:
                    {
                        return Images.Instance[Png16.OBJECT_SCHEMA];
                    }
                case ObjectType.Service:
                    {
                        return Images.Instance[Png16.OBJECT_SERVICE];
                    }
                case ObjectType.Synonym:
                    {
                        return Images.Instance[Png16.OBJECT_SYNONYM];
                    }
                case ObjectType.EventNotification:
                    {
                        return Images.Instance[Png16.OBJECT_EVENT_NOTIFY];
                    }
                case ObjectType.RemoteServiceBinding:
                    {
                        return Images.Instance[Png16.OBJECT_REMOTE_SERVICE_BINDING];
                    }
                case ObjectType.XMLSchemaCollection:
                    {
                        return Images.Instance[Png16.OBJECT_XML_SCHEMA_COLLECTION];
                    }
                case ObjectType.Trigger:
                    {
                        return Images.Instance[Png16.OBJECT_TRIGGER];
                    }
                case ObjectType.Certificate:
                    {
                        return Images.Instance[Png16.OBJECT_CERTIFICATE];
                    }
                case ObjectType.AsymmetricKey:
                    {
                        return Images.Instance[Png16.OBJECT_ASYMMETRIC];
                    }
                case ObjectType.SymmetricKey:
                    {
                        return Images.Instance[Png16.OBJECT_SYMMETRIC];
                    }
                case ObjectType.Alert:
                    {
                        return Images.Instance[Png16.OBJECT_ALERT];
                    }
                case ObjectType.BackupDevice:
                    {
                        return Images.Instance[Png16.OBJECT_BACKUP_DEVICE];
                    }
                case ObjectType.Credential:
                    {
                        return Images.Instance[Png16.OBJECT_CREDENTIAL];
                    }
                case ObjectType.Job:
                    {
                        return Images.Instance[Png16.OBJECT_JOB];
                    }
                case ObjectType.LinkedServer:
                    {
                        return Images.Instance[Png16.OBJECT_LINKED_SERVER];
                    }
                case ObjectType.Login:
                    {
                        return Images.Instance[Png16.LOGIN];
                    }
                case ObjectType.Operator:
                    {
                        return Images.Instance[Png16.OBJECT_OPERATOR];
                    }
                case ObjectType.ServerRole:
                    {
                        return Images.Instance[Png16.OBJECT_SERVER_ROLE];
                    }
                case ObjectType.Index:
                    {
                        return Images.Instance[Png16.INDEX];
                    }
                case ObjectType.Sequence:
                    {
                        return Images.Instance[Png16.OBJECT_SEQUENCE];
                    }
                case ObjectType.SearchPropertyList:
                    {
                        return Images.Instance[Png16.OBJECT_SEARCH_PROPERTY_LIST];
                    }
                case ObjectType.SqlAgent:
                    {
                        return Images.Instance[Png16.OBJECT_SEARCH_PROPERTY_LIST];
                    }
                case ObjectType.Database:
                    {
                        return Images.Instance[Png16.OBJECT_SEARCH_PROPERTY_LIST];
                    }
                case ObjectType.DatabaseMail:
                    {
                        return Images.Instance[Png16.OBJECT_SEARCH_PROPERTY_LIST];
                    }
                case ObjectType.AvailabilityGroup:
                    {
                        return Images.Instance[Png16.OBJECT_SEARCH_PROPERTY_LIST];
                    }
                case ObjectType.SystemDataType:
                    {
                        return Images.Instance[Png16.OBJECT_SEARCH_PROPERTY_LIST];
                    }
                case ObjectType.SystemMessage:
                    {
                        return Images.Instance[Png16.OBJECT_SEARCH_PROPERTY_LIST];
                    }
                case ObjectType.UserDefinedMessage:
                    {
                        return Images.Instance[Png16.OBJECT_SEARCH_PROPERTY_LIST];
                    }
                case ObjectType.ServiceMasterKey:
                    {
                        return Images.Instance[Png16.OBJECT_SEARCH_PROPERTY_LIST];
                    }
                case ObjectType.EndPoint:
                    {
                        return Images.Instance[Png16.OBJECT_SEARCH_PROPERTY_LIST];
                    }
                case ObjectType.Collation:
                    {
                        return Images.Instance[Png16.OBJECT_SEARCH_PROPERTY_LIST];
                    }
                case ObjectType.Audit:
                    {
                        return Images.Instance[Png16.OBJECT_SEARCH_PROPERTY_LIST];
                    }
                case ObjectType.ServerAuditSpecification:
                    {
                        return Images.Instance[Png16.OBJECT_SEARCH_PROPERTY_LIST];
                    }
                case ObjectType.CryptographicProvider:
                    {
                        return Images.Instance[Png16.OBJECT_SEARCH_PROPERTY_LIST];
                    }
                case ObjectType.Language:
                    {
                        return Images.Instance[Png16.OBJECT_SEARCH_PROPERTY_LIST];
                    }
                case ObjectType.ServerTrigger:
                    {
                        return Images.Instance[Png16.OBJECT_SEARCH_PROPERTY_LIST];
                    }
                case ObjectType.SqlServerEngineBackupDevice:
                    {
                        return Images.Instance[Png16.OBJECT_SEARCH_PROPERTY_LIST];
                    }
                case ObjectType.SqlServerEngineCredential:
                    {
                        return Images.Instance[Png16.OBJECT_SEARCH_PROPERTY_LIST];
                    }
                case ObjectType.SqlServerEngineLinkedServer:
                    {
                        return Images.Instance[Png16.OBJECT_SEARCH_PROPERTY_LIST];
                    }
                case ObjectType.SqlServerEngineServerRole:
                    {
                        return Images.Instance[Png16.OBJECT_SEARCH_PROPERTY_LIST];
                    }
                case ObjectType.SqlServerEngineLogin:
                    {
                        return Images.Instance[Png16.OBJECT_SEARCH_PROPERTY_LIST];
                    }
                default:
                    {
                        // Values without a case return null, so the caller must handle a missing
                        // image. Among them are Key, Permission, SqlServer, Unknown and the server
                        // sub-object types.
                        return null;
                    }
            }
        }

        /// <summary>
        /// Gets the object type string.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static string GetObjectTypeString(ObjectType type)
        {
            // Display name for each ObjectType and the base from which GetObjectTypeStringPlural
            // builds its plurals. Multi-word names are separated by spaces. For several database
            // types, including Partition Function, Fulltext Catalog and XML Schema Collection, the
            // lowered form is accepted back by GetObjectTypeByName.
            switch (type)
            {
                case ObjectType.Database:
                    {
                        return "Database";
                    }
                case ObjectType.Login:
                    {
                        return "Login";
                    }
                case ObjectType.Credential:
                    {
                        return "Credential";
                    }
                case ObjectType.Trigger:
                    {
                        return "Trigger";
                    }
                case ObjectType.Procedure:
                    {
                        return "Procedure";
                    }
                case ObjectType.Datatype:
                    {
                        return "Datatype";
                    }
                case ObjectType.Function:
                    {
                        return "Function";
                    }
                case ObjectType.Rule:
                    {
                        return "Rule";
                    }
                case ObjectType.Role:
                    {
                        return "Role";
                    }
                case ObjectType.View:
                    {
                        return "View";
                    }
                case ObjectType.Assembly:
                    {
                        return "Assembly";
                    }
                case ObjectType.Synonym:
                    {
                        return "Synonym";
                    }
                case ObjectType.PartitionFunction:
                    {
                        return "Partition Function";
                    }
                case ObjectType.PartitionScheme:
                    {
                        return "Partition Scheme";
                    }
                case ObjectType.FullTextCatalog:
                    {
                        return "Fulltext Catalog";
                    }
                case ObjectType.FullTextStopList:
                    {
                        return "Fulltext Stoplist";
                    }
                case ObjectType.Schema:
                    {
                        return "Schema";
                    }
                case ObjectType.Sequence:
                    {
                        return "Sequence";
                    }
                case ObjectType.XMLSchemaCollection:
                    {
                        return "XML Schema Collection";
                    }
                case ObjectType.DDLTrigger:
                    {
                        return "DDL Trigger";
                    }
                case ObjectType.MessageType:
                    {
                        return "Message Type";
                    }
                case ObjectType.Contract:
                    {
                        return "Contract";
                    }
                case ObjectType.Queue:
                    {
                        return "Queue";
                    }
                case ObjectType.Service:
                    {
                        return "Service";
                    }
                case ObjectType.Route:
                    {
                        return "Route";
                    }
                case ObjectType.RemoteServiceBinding:
                    {
                        return "Remote Service Binding";
                    }
                case ObjectType.EventNotification:
                    {
                        return "Event Notification";
                    }
                case ObjectType.Certificate:
                    {
                        return "Certificate";
                    }
                case ObjectType.AsymmetricKey:
                    {
                        return "Asymmetric Key";
                    }
                case ObjectType.SymmetricKey:
                    {
                        return "Symmetric Key";
                    }
                case ObjectType.Table:
                    {
                        return "Table";
                    }
                case ObjectType.User:
                    {
                        return "User";
                    }
                case ObjectType.Default:
                    {
                        return "Default";
                    }
                case ObjectType.Index:
                    {
                        return "Index";
                    }
                case ObjectType.Key:
                    {
                        return "Key";
                    }
                // SqlServer has a display text here, but GetDirectory returns an empty folder name
                // for it and GetObjectTypeImage returns null.
                case ObjectType.SqlServer:
                    {
                        return "SQL Server";
                    }
                case ObjectType.Job:
                    {
                        return "Job";
                    }
                case ObjectType.Alert:
                    {
                        return "Alert";
                    }
                case ObjectType.Operator:
                    {
                        return "Operator";
                    }
                case ObjectType.BackupDevice:
                    {
                        return "Backup Device";
                    }
                case ObjectType.LinkedServer:
                    {
                        return "Linked Server";
                    }
                case ObjectType.ServerRole:
                    {
                        return "Server Role";
                    }
                case ObjectType.Permission:
                    {
                        return "Permission";
                    }
                // Unknown has its own text, so passing ObjectType.Unknown does not throw here.
                // GetObjectTypeStringPlural turns it into Unknowns.
                case ObjectType.Unknown:
                    {
                        return "Unknown";
                    }
                case ObjectType.SearchPropertyList:
                    {
                        return "Search Property List";
                    }
                case ObjectType.SqlAgent:
                    {
                        return "Sql Agent";
                    }
                case ObjectType.DatabaseMail:
                    {
                        return "Database Mail";
                    }
                case ObjectType.AvailabilityGroup:
                    {
                        return "Availability Group";
                    }
                case ObjectType.SystemDataType:
                    {
                        return "System Data Type";
                    }
                case ObjectType.SystemMessage:
                    {
                        return "System Message";
                    }
                case ObjectType.UserDefinedMessage:
                    {
                        return "User Defined Message";
                    }
                case ObjectType.ServiceMasterKey:
                    {
                        return "Service Master Key";
                    }
                case ObjectType.EndPoint:
                    {
                        return "End Point";
                    }
                case ObjectType.Collation:
                    {
                        return "Collation";
                    }
                case ObjectType.Audit:
                    {
                        return "Audit";
                    }
                case ObjectType.ServerAuditSpecification:
                    {
                        return "Server Audit Specification";
                    }
                case ObjectType.CryptographicProvider:
                    {
                        return "Cryptographic Provider";
                    }
                case ObjectType.Language:
                    {
                        return "Language";
                    }
                case ObjectType.ServerTrigger:
                    {
                        return "Server Trigger";
                    }
                case ObjectType.SqlServerEngineBackupDevice:
                    {
                        return "SQL Server Backup Device";
                    }
                case ObjectType.SqlServerEngineCredential:
                    {
                        return "SQL Server Creadential";
                    }
                case ObjectType.SqlServerEngineLinkedServer:
                    {
                        return "SQL Server Linked Server";
                    }
                case ObjectType.SqlServerEngineServerRole:
                    {
                        return "SQL Server Server Role";
                    }
                case ObjectType.SqlServerEngineLogin:
                    {
                        return "SQL Server Server Login";
                    }
                case ObjectType.FullTextService:
                    {
                        return "Full text service";
                    }
                case ObjectType.AvailabilityReplica:
                    {
                        return "Availability replica";
                    }
                case ObjectType.DatabaseReplicaState:
                    {
                        return "Database replica state";
                    }
                case ObjectType.Account:
                    {
                        return "Account";
                    }
                case ObjectType.AvailabilityDatabase:
                    {
                        return "Availability database";
                    }
                case ObjectType.GroupListener:
                    {
                        return "Group listener";
                    }
                case ObjectType.ListenerIpAdress:
                    {
                        return "Listener IP adress";
                    }
                case ObjectType.ConfigurationValue:
                    {
                        return "Configuration value";
                    }
                case ObjectType.MailProfile:
                    {
                        return "Mail profile";
                    }
                case ObjectType.AlertCategory:
                    {
                        return "Alert category";
                    }
                case ObjectType.ServerAlert:
                    {
                        return "Server alert";
                    }
                case ObjectType.AletSystem:
                    {
                        return "Alert system";
                    }
                case ObjectType.JobCategory:
                    {
                        return "Job category";
                    }
                case ObjectType.ServerJob:
                    {
                        return "Server job";
                    }
                case ObjectType.OperatorCategory:
                    {
                        return "Operator category";
                    }
                case ObjectType.ServerOperator:
                    {
                        return "Server operator";
                    }
                case ObjectType.ProxyAccount:
                    {
                        return "Proxy account";
                    }
                case ObjectType.Schedule:
                    {
                        return "Schedule";
                    }
                case ObjectType.TargetServerGroup:
                    {
                        return "Target server group";
                    }
                case ObjectType.TargetServer:
                    {
                        return "Target server";
                    }
                default:
                    {
                        // A value without a case throws instead of returning text. The exception
                        // also passes unchanged through GetObjectTypeStringPlural.
                        throw new ArgumentException("Object type '" + type.ToString() + "' is unknown");
                    }
            }
        }

        /// <summary>
        /// Gets the object type string plural.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static string GetObjectTypeStringPlural(ObjectType type)
        {
            // Builds the plural from the display string by simple suffixing. Assembly becomes
            // Assembl plus ies, giving Assemblies. Index becomes Indexes. Every other name just
            // gets an s whatever its last letter, so Partition Function becomes Partition
            // Functions and Database Mail becomes Database Mails. Types without a display string
            // throw from GetObjectTypeString.
            var lowType = GetObjectTypeString(type);
            // The checks compare the lowered text, so they do not depend on the case of the
            // display string.
            if (lowType.ToLower(CultureInfo.CurrentCulture) == "assembly")
            {
                lowType = lowType.Substring(0, lowType.Length - 1) + "ies";
            }
            else
                if (lowType.ToLower(CultureInfo.CurrentCulture) == "index")
                {
                    lowType += "es";
                }
                else
                {
                    lowType += "s";
                }
            return lowType;
        }

        /// <summary>
        /// Gets the owner.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns></returns>
        public static string GetOwner(ISqlObject obj)
        {
            // Converts the scripting class to an ObjectType and returns the owner only for
            // schema-scoped types. Classes that map to ObjectType.Unknown fail IsSchemaScoped and
            // yield string.Empty. AppRole maps to Role, which IsSchemaScoped accepts, so
            // application roles keep their owner.
            if (IsSchemaScoped(GetObjectTypeByScriptingClass(obj.ObjectClass)))
                return obj.Owner;

            return string.Empty;
        }

        /// <summary>
        /// Gets the owner
        /// </summary>
        /// <param name="obj">The object to get the owner of.</param>
        /// <returns>The owner of the object or string.empty if the object is not schema scoped</returns>
        public static string GetOwner(SqlObject obj)
        {
            // Same rule as the ISqlObject overload, but it reads the object's ObjectType directly
            // with no class conversion. For schema-scoped types the returned Owner is whatever the
            // object holds, including null.
            if (IsSchemaScoped(obj.Type))
                return obj.Owner;

            return string.Empty;
        }

        /// <summary>
        /// Gets the scripting class by object type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static SqlObjClass GetScriptingClassByObjectType(ObjectType type)
        {
            // Reverse of GetObjectTypeByScriptingClass for the types listed here. Server types,
            // Index, Key, Permission and every other value without a case return
            // SqlObjClass.Unknown. Role always maps to SqlObjClass.Role, never to AppRole.
            switch (type)
            {
                case ObjectType.Trigger:
                    {
                        return SqlObjClass.Trigger;
                    }
                case ObjectType.Procedure:
                    {
                        return SqlObjClass.Procedure;
                    }
                case ObjectType.Datatype:
                    {
                        return SqlObjClass.DataType;
                    }
                case ObjectType.Function:
                    {
                        return SqlObjClass.Function;
                    }
                case ObjectType.Rule:
                    {
                        return SqlObjClass.Rule;
                    }
                case ObjectType.Role:
                    {
                        return SqlObjClass.Role;
                    }
                case ObjectType.View:
                    {
                        return SqlObjClass.View;
                    }
                case ObjectType.Table:
                    {
                        return SqlObjClass.Table;
                    }
                case ObjectType.User:
                    {
                        return SqlObjClass.User;
                    }
                case ObjectType.Default:
                    {
                        return SqlObjClass.Default;
                    }
                case ObjectType.Assembly:
                    {
                        return SqlObjClass.Assembly;
                    }
                case ObjectType.Synonym:
                    {
                        return SqlObjClass.Synonym;
                    }
                case ObjectType.PartitionFunction:
                    {
                        return SqlObjClass.PartitionFunction;
                    }
                case ObjectType.PartitionScheme:
                    {
                        return SqlObjClass.PartitionScheme;
                    }
                case ObjectType.FullTextCatalog:
                    {
                        return SqlObjClass.FulltextCatalog;
                    }
                case ObjectType.FullTextStopList:
                    {
                        return SqlObjClass.FulltextStopList;
                    }
                case ObjectType.XMLSchemaCollection:
                    {
                        return SqlObjClass.XmlSchemaCollection;
                    }
                case ObjectType.Schema:
                    {
                        return SqlObjClass.Schema;
                    }
                case ObjectType.DDLTrigger:
                    {
                        return SqlObjClass.DDLTrigger;
                    }
                case ObjectType.MessageType:
                    {
                        return SqlObjClass.MessageType;
                    }
                case ObjectType.Contract:
                    {
                        return SqlObjClass.Contract;
                    }
                case ObjectType.Queue:
                    {
                        return SqlObjClass.Queue;
                    }
                case ObjectType.Service:
                    {
                        return SqlObjClass.Service;
                    }
                case ObjectType.Route:
                    {
                        return SqlObjClass.Route;
                    }
                case ObjectType.EventNotification:
                    {
                        return SqlObjClass.EventNotification;
                    }
                case ObjectType.RemoteServiceBinding:
                    {
                        return SqlObjClass.RemoteServiceBinding;
                    }
                case ObjectType.Certificate:
                    {
                        return SqlObjClass.Certificate;
                    }
                case ObjectType.AsymmetricKey:
                    {
                        return SqlObjClass.AsymmetricKey;
                    }
                case ObjectType.SymmetricKey:
                    {
                        return SqlObjClass.SymmetricKey;
                    }
                case ObjectType.Sequence:
                    {
                        return SqlObjClass.Sequence;
                    }
                case ObjectType.SearchPropertyList:
                    {
                        return SqlObjClass.SearchPropertyList;
                    }
                default:
                    {
                        return SqlObjClass.Unknown;
                    }
            }
        }

        /// <summary>
        /// Gets the type of the object by.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static SqlObjClass GetScriptingClassByParserItemClass(ItemClass type)
        {
            // Maps a parser item class onto the scripting class. Some names differ between the two
            // enums: UserType becomes DataType, ApplicationRole becomes AppRole and
            // RemServiceBinding becomes RemoteServiceBinding. Unmatched items return
            // SqlObjClass.Unknown.
            switch (type)
            {
                case ItemClass.Trigger:
                    {
                        return SqlObjClass.Trigger;
                    }
                case ItemClass.Procedure:
                    {
                        return SqlObjClass.Procedure;
                    }
                case ItemClass.UserType:
                    {
                        return SqlObjClass.DataType;
                    }
                case ItemClass.Function:
                // Aggregate functions are treated as ordinary functions, so the distinction is
                // gone after this call.
                case ItemClass.AggregateFunction:
                    {
                        return SqlObjClass.Function;
                    }
                case ItemClass.Rule:
                    {
                        return SqlObjClass.Rule;
                    }
                case ItemClass.Role:
                    {
                        return SqlObjClass.Role;
                    }
                case ItemClass.ApplicationRole:
                    {
                        return SqlObjClass.AppRole;
                    }
                case ItemClass.View:
                    {
                        return SqlObjClass.View;
                    }
                case ItemClass.Table:
                    {
                        return SqlObjClass.Table;
                    }
                case ItemClass.User:
                    {
                        return SqlObjClass.User;
                    }
                case ItemClass.Default:
                    {
                        return SqlObjClass.Default;
                    }
                case ItemClass.Assembly:
                    {
                        return SqlObjClass.Assembly;
                    }
                case ItemClass.Synonym:
                    {
                        return SqlObjClass.Synonym;
                    }
                case ItemClass.FullTextCatalog:
                    {
                        return SqlObjClass.FulltextCatalog;
                    }
                case ItemClass.Schema:
                    {
                        return SqlObjClass.Schema;
                    }
                case ItemClass.DDLTrigger:
                    {
                        return SqlObjClass.DDLTrigger;
                    }
                case ItemClass.MessageType:
                    {
                        return SqlObjClass.MessageType;
                    }
                case ItemClass.Contract:
                    {
                        return SqlObjClass.Contract;
                    }
                case ItemClass.Queue:
                    {
                        return SqlObjClass.Queue;
                    }
                case ItemClass.Service:
                    {
                        return SqlObjClass.Service;
                    }
                case ItemClass.Route:
                    {
                        return SqlObjClass.Route;
                    }
                case ItemClass.RemServiceBinding:
                    {
                        return SqlObjClass.RemoteServiceBinding;
                    }
                case ItemClass.EventNotification:
                    {
                        return SqlObjClass.EventNotification;
                    }
                case ItemClass.Certificate:
                    {
                        return SqlObjClass.Certificate;
                    }
                case ItemClass.Sequence:
                    {
                        return SqlObjClass.Sequence;
                    }
                case ItemClass.SearchPropertyList:
                    {
                        return SqlObjClass.SearchPropertyList;
                    }
                default:
                    {
                        return SqlObjClass.Unknown;
                    }
            }
        }

        public static List<ObjectType> GetServerObjectTypes(SqlVersion version)
        {
            // Builds the server-level type list for one SQL Server version by walking the enum, so
            // the result follows enum order. The classic types and every engine and sub-object
            // type are added for any version. Only Credential depends on the version argument.
            var ret = new List<ObjectType>();
            //Do it by hand as object types are not numbered logicaly in the ObjectType enum ?!          
            foreach (ObjectType type in Enum.GetValues(typeof(ObjectType)))
            {
                switch (type)
                {
                    case ObjectType.Login:
                    case ObjectType.ServerRole:
                    case ObjectType.Job:
                        ret.Add(type);
                        break;
                    case ObjectType.Credential:
                        // Credential is added only for the five versions named here. For any other
                        // SqlVersion value it is left out.
                        if (version == SqlVersion.SqlAzure || version == SqlVersion.Sql2005 || version == SqlVersion.Sql2008 || version == SqlVersion.Sql2011 || version == SqlVersion.Sql2014)
                            ret.Add(type);
                        break;
                    case ObjectType.Alert:
                    case ObjectType.Operator:
                    case ObjectType.BackupDevice:
                    case ObjectType.LinkedServer:
                    case ObjectType.SqlAgent:
                    case ObjectType.DatabaseMail:
                    case ObjectType.AvailabilityGroup:
                    case ObjectType.SystemDataType:
                    case ObjectType.SystemMessage:
                    case ObjectType.UserDefinedMessage:
                    case ObjectType.ServiceMasterKey:
                    case ObjectType.EndPoint:
                    case ObjectType.Collation:
                    case ObjectType.Audit:
                    case ObjectType.ServerAuditSpecification:
                    case ObjectType.CryptographicProvider:
                    case ObjectType.Language:
                    case ObjectType.FullTextService:
                    case ObjectType.ServerTrigger:
                    case ObjectType.Database:
                    case ObjectType.SqlServerEngineCredential:
                    case ObjectType.SqlServerEngineBackupDevice:
                    case ObjectType.SqlServerEngineLinkedServer:
                    case ObjectType.SqlServerEngineServerRole:
                    case ObjectType.SqlServerEngineLogin:
                    //This is done to avoid comparing issues in future version where new object group will be added  
                    case ObjectType.AvailabilityReplica:
                    case ObjectType.DatabaseReplicaState:
                    case ObjectType.Account:
                    case ObjectType.AvailabilityDatabase:
                    case ObjectType.GroupListener:
                    case ObjectType.ListenerIpAdress:
                    case ObjectType.ConfigurationValue:
                    case ObjectType.MailProfile:
                    case ObjectType.AlertCategory:
                    case ObjectType.ServerAlert:
                    case ObjectType.AletSystem:
                    case ObjectType.JobCategory:
                    case ObjectType.ServerJob:
                    case ObjectType.OperatorCategory:
                    case ObjectType.ServerOperator:
                    case ObjectType.ProxyAccount:
                    case ObjectType.Schedule:
                    case ObjectType.TargetServerGroup:
                    case ObjectType.TargetServer:
                        // Enum values without a case here, including every database type, are
                        // skipped because the switch has no default branch.
                        ret.Add(type);
                        break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Determines whether the specified value has not alphanumeric chars.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// 	<c>true</c> if the specified value has not alphanumeric chars; otherwise, <c>false</c>.
        /// </returns>
        public static bool HasNotAlphanumericChars(string value)
        {
            // Scans until the first character that is not a letter, a digit or an underscore, and
            // returns true at once. char.IsLetter and char.IsDigit accept Unicode letters and
            // digits, so Müller gives false. Order Details gives true because of the space. An
            // empty string gives false, and null throws when the loop starts.
            foreach (var t in value)
                if (char.IsDigit(t) == false && char.IsLetter(t) == false && t != '_')
                {
                    return true;
                }

            return false;
        }

        /// <summary>
        /// Determines whether [is login enabled] [the specified name].
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="db">The db.</param>
        /// <returns>
        /// 	<c>true</c> if [is login enabled] [the specified name]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsLoginEnabled(string name, MsSQLConnection db)
        {
            // Records whether this method opened the connection. On the normal path it then closes
            // only a connection it opened itself, and a connection the caller left open stays
            // open.
            var needToClose = false;

            try
            {
                // The connection is opened only if it is not already connected.
                if (!db.Connected)
                {
                    db.Connection.Open();
                    needToClose = true;
                }

                // The query returns a row only when a principal with exactly this name exists and
                // is disabled. Each single quote in the name is doubled so it stays inside the
                // string literal, and a null name becomes an empty string. Example: O'Brien is
                // sent as 'O''Brien'.
                var query = "SELECT is_disabled FROM sys.server_principals WHERE name='" + (name ?? string.Empty).Replace("'", "''") + "' AND is_disabled='1'";
                DataTable dt;
                // The query runs while holding DbMutex.Mutex, so it never overlaps with other code
                // that takes the same lock.
                lock (DbMutex.Mutex)
                {
                    dt = db.ExecuteQuery(query);
                }

                // No rows means enabled. A name that matches no principal at all is therefore
                // reported as enabled, not only a login whose is_disabled is 0.
                var ret = dt.Rows.Count <= 0;
                if (needToClose)
                    db.Connection.Close();
                return ret;
            }
            catch (Exception)
            {
                // Any exception, whether from opening the connection or from the query, is caught
                // and reported as not enabled.
                return false;
            }
        }

        /// <summary>
        /// True for the 19 types listed. Every other type returns false, including Schema itself
        /// and all server types except Credential. GetOwner uses this result to decide whether an
        /// object's owner is returned or replaced by string.Empty.
        /// </summary>
        public static bool IsSchemaScoped(ObjectType ot)
        {
            return ot == ObjectType.Role || ot == ObjectType.Datatype ||
                ot == ObjectType.User || ot == ObjectType.PartitionFunction ||
                ot == ObjectType.PartitionScheme || ot == ObjectType.Function ||
                ot == ObjectType.DDLTrigger || ot == ObjectType.Credential ||
                ot == ObjectType.SymmetricKey || ot == ObjectType.Table ||
                ot == ObjectType.Default || ot == ObjectType.Procedure ||
                ot == ObjectType.Rule || ot == ObjectType.Trigger ||
                ot == ObjectType.View || ot == ObjectType.Queue ||
                ot == ObjectType.Synonym || ot == ObjectType.XMLSchemaCollection ||
                ot == ObjectType.Sequence;
        }

        public static bool IsServerEngineObjectType(ObjectType type)
        {
            // True for the 21 engine-level types, the same set that gets the second bit sequence
            // in GetBitSetForServerObjectType. The eight classic server types such as Login, Job
            // and Alert return false here but true from IsServerObjectType.
            switch (type)
            {
                case ObjectType.SqlServerEngineServerRole:
                case ObjectType.SqlServerEngineCredential:
                case ObjectType.SqlServerEngineBackupDevice:
                case ObjectType.SqlServerEngineLinkedServer:
                case ObjectType.SqlAgent:
                case ObjectType.DatabaseMail:
                case ObjectType.AvailabilityGroup:
                case ObjectType.SystemDataType:
                case ObjectType.SystemMessage:
                case ObjectType.UserDefinedMessage:
                case ObjectType.ServiceMasterKey:
                case ObjectType.EndPoint:
                case ObjectType.Collation:
                case ObjectType.Audit:
                case ObjectType.ServerAuditSpecification:
                case ObjectType.CryptographicProvider:
                case ObjectType.Language:
                case ObjectType.FullTextService:
                case ObjectType.ServerTrigger:
                case ObjectType.Database:
                case ObjectType.SqlServerEngineLogin:
                    {
                        return true;
                    }

                default:
                    {
                        return false;
                    }
            }
        }

        public static bool IsServerEngineSubObjectType(ObjectType type)
        {
            // True for the 19 sub-object types. None of them is accepted by IsServerObjectType or
            // IsServerEngineObjectType, and GetBitSetForServerObjectType gives each of them 0.
            switch (type)
            {
                case ObjectType.AvailabilityReplica:
                case ObjectType.DatabaseReplicaState:
                case ObjectType.Account:
                case ObjectType.AvailabilityDatabase:
                case ObjectType.GroupListener:
                case ObjectType.ListenerIpAdress:
                case ObjectType.ConfigurationValue:
                case ObjectType.MailProfile:
                case ObjectType.AlertCategory:
                case ObjectType.ServerAlert:
                case ObjectType.AletSystem:
                case ObjectType.JobCategory:
                case ObjectType.ServerJob:
                case ObjectType.OperatorCategory:
                case ObjectType.ServerOperator:
                case ObjectType.ProxyAccount:
                case ObjectType.Schedule:
                case ObjectType.TargetServerGroup:
                case ObjectType.TargetServer:
                    {
                        return true;
                    }

                default:
                    {
                        return false;
                    }
            }
        }

        public static bool IsServerObjectType(ObjectType type)
        {
            // True for the 29 server-level types: the eight classic ones plus every
            // IsServerEngineObjectType type. ServerObjects holds the same set. Sub-object types
            // return false.
            switch (type)
            {
                case ObjectType.Login:
                case ObjectType.ServerRole:
                case ObjectType.Job:
                case ObjectType.Credential:
                case ObjectType.Alert:
                case ObjectType.Operator:
                case ObjectType.BackupDevice:
                case ObjectType.LinkedServer:
                case ObjectType.SqlAgent:
                case ObjectType.DatabaseMail:
                case ObjectType.AvailabilityGroup:
                case ObjectType.SystemDataType:
                case ObjectType.SystemMessage:
                case ObjectType.UserDefinedMessage:
                case ObjectType.ServiceMasterKey:
                case ObjectType.EndPoint:
                case ObjectType.Collation:
                case ObjectType.Audit:
                case ObjectType.ServerAuditSpecification:
                case ObjectType.CryptographicProvider:
                case ObjectType.Language:
                case ObjectType.FullTextService:
                case ObjectType.ServerTrigger:
                case ObjectType.Database:
                case ObjectType.SqlServerEngineBackupDevice:
                case ObjectType.SqlServerEngineCredential:
                case ObjectType.SqlServerEngineLinkedServer:
                case ObjectType.SqlServerEngineServerRole:
                case ObjectType.SqlServerEngineLogin:
                    {
                        return true;
                    }

                default:
                    {
                        return false;
                    }
            }
        }

        /// <summary>
        /// Text for when a job deletes itself after completion, keyed by LoggingCircumstances.
        /// Values without a case give Unknown.
        /// </summary>
        public static string JobDeleteLevelString(LoggingCircumstances type)
        {
            switch (type)
            {
                case LoggingCircumstances.JobCompletes:
                    {
                        return "Delete regardless of success or failure";
                    }
                case LoggingCircumstances.JobFails:
                    {
                        return "Delete on failed completion";
                    }
                case LoggingCircumstances.Never:
                    {
                        return "Default. Ignore any completion status. Do not delete";
                    }
                case LoggingCircumstances.JobSucceeds:
                    {
                        return "Delete on successful completion";
                    }
                default:
                    {
                        return "Unknown";
                    }
            }
        }

        /// <summary>
        /// Text for when e-mail is sent for a job. It has the same four cases and the same Unknown
        /// fallback as JobDeleteLevelString.
        /// </summary>
        public static string JobEmailLevelString(LoggingCircumstances type)
        {
            switch (type)
            {
                case LoggingCircumstances.JobCompletes:
                    {
                        return "Send e-mail regardless of success or failure";
                    }
                case LoggingCircumstances.JobFails:
                    {
                        return "Send e-mail if the job failed to complete";
                    }
                case LoggingCircumstances.Never:
                    {
                        return "Ignore any completion status. Do not send e-mail when the job completes";
                    }
                case LoggingCircumstances.JobSucceeds:
                    {
                        return "Send e-mail if the job completes successfully";
                    }
                default:
                    {
                        return "Unknown";
                    }
            }
        }

        /// <summary>
        /// Text for when job completion is written to the log, with the same four cases and Unknown
        /// fallback.
        /// </summary>
        public static string JobLogEntryString(LoggingCircumstances type)
        {
            switch (type)
            {
                case LoggingCircumstances.JobCompletes:
                    {
                        return "Log regardless of success or failure";
                    }
                case LoggingCircumstances.JobFails:
                    {
                        return "Log failed job completion";
                    }
                case LoggingCircumstances.Never:
                    {
                        return "Ignore any completion status. Do not log completion";
                    }
                case LoggingCircumstances.JobSucceeds:
                    {
                        return "Log successful job completion";
                    }
                default:
                    {
                        return "Unknown";
                    }
            }
        }

        /// <summary>
        /// Network-message notification text for each circumstance. Values without a case give
        /// Unknown.
        /// </summary>
        public static string JobNetSendLevelString(LoggingCircumstances type)
        {
            switch (type)
            {
                case LoggingCircumstances.JobCompletes:
                    {
                        return "Send network message to operator regardless of success or failure";
                    }
                case LoggingCircumstances.JobFails:
                    {
                        return "Send network message to operator when job fails to complete successfully";
                    }
                case LoggingCircumstances.Never:
                    {
                        return "Ignore any completion status. Do not page operator";
                    }
                case LoggingCircumstances.JobSucceeds:
                    {
                        return "Send network message to operator on successful completion";
                    }
                default:
                    {
                        return "Unknown";
                    }
            }
        }

        /// <summary>
        /// Pager notification text for each circumstance. Values without a case give Unknown.
        /// </summary>
        public static string JobPageLevelString(LoggingCircumstances type)
        {
            switch (type)
            {
                case LoggingCircumstances.JobCompletes:
                    {
                        return "Page operator regardless of success or failure";
                    }
                case LoggingCircumstances.JobFails:
                    {
                        return "Page operator when job fails to complete successfully";
                    }
                case LoggingCircumstances.Never:
                    {
                        return "Ignore any completion status. Do not send network message to operator";
                    }
                case LoggingCircumstances.JobSucceeds:
                    {
                        return "Page operator on successful completion";
                    }
                default:
                    {
                        return "Unknown";
                    }
            }
        }

        /// <summary>
        /// The labels come from the strings class instead of literals, unlike the other Job*String
        /// methods.
        /// </summary>
        public static string JobTypeString(JobType type)
        {
            switch (type)
            {
                case JobType.Local:
                    {
                        return strings.JobTypeLocal;
                    }
                case JobType.Multiserver:
                    {
                        return strings.JobTypeMultiServer;
                    }
                default:
                    {
                        // JobType values other than Local and Multiserver get the shared Unknown
                        // text from strings.
                        return strings.Unknown;
                    }
            }
        }

        public static string KeyEncryptionTypeDescription(string key)
        {
            // The code is uppercased with the current culture for matching only. Unknown codes
            // come back in their original form, not uppercased. Example: pw gives Encrypted by
            // Password, while xy comes back as xy. A null key throws here.
            var type = key.ToUpper(CultureInfo.CurrentCulture);
            if (type == "NA")
                return "No Private Key";

            if (type == "MK")
                return "Encrypted by Master Key";

            if (type == "PW")
                return "Encrypted by Password";

            if (type == "SK")
                return "Encrypted by Service Master Key";

            return key;
        }

        public static string LoginAccessTypeString(bool deny, bool isNt)
        {
            var sType = "Unknown";

            // Only deny decides the result: true gives Explicit deny and false gives Explicit
            // grant.
            if (deny)
            {
                sType = "Explicit deny";
            }
            else
            {
                sType = "Explicit grant";
            }

            return sType;
        }

        /// <summary>
        /// Gets the type of the login.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="isNtGroup">if set to <c>true</c> [is nt group].</param>
        /// <param name="isNtUser">if set to <c>true</c> [is nt user].</param>
        /// <param name="certificateName">The certificate.</param>
        /// <returns></returns>
        public static string LoginTypeString(string name, bool isNtGroup, bool isNtUser, string certificateName)
        {
            var sType = string.Empty;

            // Certificate logins are checked first: one of the four reserved certificate names, or
            // any non-empty certificateName. Because || stops at the first true test,
            // certificateName is read only when name is none of the four. In that case a null
            // certificateName throws NullReferenceException.
            if (name == "##MS_SQLResourceSigningCertificate##" ||
                name == "##MS_SQLReplicationSigningCertificate##" ||
                name == "##MS_SQLAuthenticatorCertificate##" ||
                name == "##MS_AgentSigningCertificate##" ||
                certificateName.Length > 0)
            {
                sType = "Certificate-based SQL Server Logins";
            }
            else
            {
                // With neither Windows flag set, the login is reported as a SQL Server standard
                // login.
                if (isNtUser == false && isNtGroup == false)
                {
                    sType = "SQL Server standard login";
                }
                else
                {
                    // When both flags are true the group wins, because isNtGroup is tested first.
                    // Example: isNtGroup true and isNtUser true gives Windows security group.
                    if (isNtGroup)
                    {
                        sType = "Windows security group";
                    }
                    else
                    {
                        sType = "Windows user";
                    }
                }
            }

            return sType;
        }

        /// <summary>
        /// Gets the name of the object.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="showDefaultOwner">if set to <c>true</c> [show default owner].</param>
        /// <returns></returns>
        public static string ObjectName(bool showDefaultOwner, string name)
        {
            // Null or empty names return string.Empty. With showDefaultOwner every name is
            // bracketed. Otherwise only names containing characters other than letters, digits or
            // underscore are bracketed. Example: Orders stays Orders, while Order Details goes
            // through DocFiles.EncloseInBrackets.
            if (!string.IsNullOrEmpty(name))
            {
                if (showDefaultOwner)
                {
                    return DocFiles.EncloseInBrackets(name);
                }

                if (HasNotAlphanumericChars(name))
                    return DocFiles.EncloseInBrackets(name);

                return name;

            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the name of the object.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="showDefaultOwner">if set to <c>true</c> [show default owner].</param>
        /// <returns></returns>
        public static string ObjectName(bool showDefaultOwner, string owner, string name)
        {
            // A null owner or name is turned into an empty string, so the checks and concatenation
            // below never see null.
            if (owner == null)
            {
                owner = string.Empty;
            }

            if (name == null)
            {
                name = string.Empty;
            }

            // With showDefaultOwner the name is always bracketed, even when it is empty. A
            // non-empty owner, dbo included, is bracketed and joined to the name with a dot.
            if (showDefaultOwner)
            {
                var ownerPart = string.Empty;
                if (!string.IsNullOrEmpty(owner))
                {
                    ownerPart = DocFiles.EncloseInBrackets(owner) + ".";
                }

                return ownerPart + DocFiles.EncloseInBrackets(name);
            }
            var prefix = string.Empty;
            if (!string.IsNullOrEmpty(owner))
            {
                // Without showDefaultOwner, an owner of dbo is left out of the output. The
                // comparison ignores case under the current culture, so DBO with Orders renders as
                // Orders. Any other owner becomes a dotted prefix, bracketed only if it has
                // characters beyond letters, digits and underscore. Example: owner Sales and name
                // Order Details give Sales. followed by the bracketed name.
                if (string.Compare(owner, "dbo", true) != 0)
                {
                    if (HasNotAlphanumericChars(owner))
                        prefix = DocFiles.EncloseInBrackets(owner) + ".";
                    else
                        prefix = owner + ".";
                }
            }

            if (HasNotAlphanumericChars(name))
                return prefix + DocFiles.EncloseInBrackets(name);

            return prefix + name;
        }

        /// <summary>
        /// Splits owner.name text into an (owner, name) tuple, with Item1 the owner and Item2 the
        /// name; either part may be in square brackets. A lone name yields an empty owner.
        /// Malformed input throws ArgumentException with a message passed through
        /// DocCommon.UpdateStrings, and null throws NullReferenceException.
        /// </summary>
        public static Tuple<string, string> ParseFullName(string fullName)
        {
            string owner;
            string name;

            var pos = 0;
            // A leading bracket means the first part runs to the first closing bracket, so dots
            // inside it do not split. Example: [a.b].c gives owner a.b and name c.
            if (fullName.StartsWith("[", StringComparison.Ordinal))
            {
                //this we have parse to the ']'
                pos = fullName.IndexOf(']');
                // An opening bracket with no closing bracket anywhere in the text throws.
                if (pos == -1)
                    throw new ArgumentException(DocCommon.UpdateStrings(strings.ObjectNameShouldClosed));

                owner = fullName.Substring(1, pos - 1);

                // If the closing bracket is the last character, the bracketed text is the name and
                // the owner is empty. Example: [Orders] gives an empty owner and the name Orders.
                if (fullName.Length == pos + 1) //we doesn't have a name any more
                {
                    name = owner;
                    owner = string.Empty;
                    return new Tuple<string, string>(owner, name);
                }

                //find the nearest dot
                pos = fullName.IndexOf('.', pos);
                // After a bracketed owner, a dot must follow somewhere. [dbo]Orders has none and
                // throws.
                if (pos == -1)
                    throw new ArgumentException(
                        DocCommon.UpdateStrings(strings.ObjectNameShouldContainDota));
            }
            // find the nearest dot |
            else
            {
                // Unbracketed input splits at the first dot, so a.b.c gives owner a and name b.c.
                // With no dot at all, the whole text is the name. Example: dbo.Orders gives owner
                // dbo and name Orders.
                pos = fullName.IndexOf('.');
                if (pos == -1)
                {
                    name = fullName;
                    owner = string.Empty;
                    return new Tuple<string, string>(owner, name);
                }
                else
                    owner = fullName.Substring(0, pos);

                // A trailing dot with nothing after it, as in dbo., throws.
                if (fullName.Length == pos + 1)
                {
                    throw new ArgumentException(DocCommon.UpdateStrings(strings.ObjectNameShouldContainDota));
                }
            }

            //we neen to know is the name parted with brackets i we need to trim them
            var bracketStart = fullName.IndexOf('[', pos);
            // The name part counts as bracketed if an opening bracket appears at or after the
            // separating dot. The text must then end with a closing bracket, and the name is taken
            // from between them. Example: [dbo].[My Table] finds the dot at 5 and the bracket at
            // 6, and returns owner dbo and name My Table.
            if (bracketStart == -1)
            {
                // Without brackets, the name is everything after the dot, unchanged.
                name = fullName.Substring(pos + 1, fullName.Length - (pos + 1));
            }
            else
            {
                if (!fullName.EndsWith("]", StringComparison.CurrentCulture))
                {
                    throw new ArgumentException(DocCommon.UpdateStrings(strings.ObjectNameShouldClosed));
                }

                // Starts after the opening bracket and drops the last character, the closing
                // bracket. Any text between the dot and the opening bracket is discarded, so
                // dbo.x[y] gives the name y.
                name = fullName.Substring(bracketStart + 1, fullName.Length - (bracketStart + 1) - 1);
            }

            return new Tuple<string, string>(owner, name);
        }

        public static Tuple<string, string> ParseFullNameSpDepends(string fullName)
        {
            var owner = string.Empty;
            var name = string.Empty;

            // Splits at the first dot only, with no bracket handling, and uses dbo as the owner
            // when there is no dot. Example: Sales.Orders gives (Sales, Orders), Orders gives
            // (dbo, Orders), a.b.c gives (a, b.c), and Sales. gives an empty name.
            var pos = fullName.IndexOf(".", StringComparison.CurrentCultureIgnoreCase);
            if (pos == -1)
            {
                owner = "dbo";
                name = fullName;
            }
            else
            {
                owner = fullName.Substring(0, pos);
                name = fullName.Substring(pos + 1, fullName.Length - pos - 1);
            }

            return new Tuple<string, string>(owner, name);
        }

        public static string StoredTypeString(string type)
        {
            // Trims and uppercases with the current culture before matching, so ' pc ' matches PC
            // and gives CLR Stored Procedure. A null code throws here.
            type = type.Trim().ToUpper(CultureInfo.CurrentCulture);
            switch (type)
            {
                case "X":
                    {
                        return "Extended";
                    }
                case "RF":
                    {
                        return "Replication Filter";
                    }
                case "P":
                    {
                        return "Standard T-SQL";
                    }
                case "PC":
                    {
                        return "CLR Stored Procedure";
                    }
                // Unmatched codes give Unknown type, which is worded differently from the Unknown
                // that UdfTypeString returns.
                default:
                    {
                        return "Unknown type";
                    }
            }
        }

        public static string UdfTypeString(string type)
        {
            // Matches the code exactly, with no trimming or change of case, so fn or 'FN ' returns
            // Unknown; StoredTypeString normalises first. A null code matches no case label and
            // falls to default.
            switch (type)
            {
                case "FN":
                    {
                        return "Scalar";
                    }
                case "TF":
                    {
                        return "Table";
                    }
                case "IF":
                    {
                        return "Inline";
                    }
                case "AF":
                    {
                        return "CLR Aggregate Function";
                    }
                case "FS":
                    {
                        return "CLR Function";
                    }
                default:
                    {
                        return "Unknown";
                    }
            }
        }

        public static string UpdateOwner(string owner, SqlObjClass sqlObjectType)
        {
            // For the listed classes the owner is replaced with *, whatever was passed in. Every
            // other class, including SqlObjClass.Unknown, returns the owner unchanged, null
            // included.
            switch (sqlObjectType)
            {
                case SqlObjClass.Role:
                case SqlObjClass.Schema:
                case SqlObjClass.FulltextCatalog:
                case SqlObjClass.DDLTrigger:
                case SqlObjClass.PartitionFunction:
                case SqlObjClass.PartitionScheme:
                case SqlObjClass.Service:
                case SqlObjClass.Route:
                case SqlObjClass.MessageType:
                case SqlObjClass.Contract:
                case SqlObjClass.Assembly:
                case SqlObjClass.Certificate:
                case SqlObjClass.EventNotification:
                case SqlObjClass.RemoteServiceBinding:
                case SqlObjClass.SymmetricKey:
                case SqlObjClass.AsymmetricKey:
                    {
                        owner = "*";
                        break;
                    }
            }
            return owner;
        }

        #endregion
    }
}
