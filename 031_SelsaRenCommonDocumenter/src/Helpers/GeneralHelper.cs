/*
 * Provides static lookups and helpers for documenting SQL Server databases and related data
 * sources. Lazily built tables translate between filter ids, filter type names, ObjectType,
 * ImageType, ItemClass and SqlObjClass values, and name helpers bracket and owner-qualify
 * identifiers according to DocOptions. Connection helpers build connection strings, open
 * connections and prepare a Scripting instance. LoadOptions creates empty containers, walks the
 * project file's top-level elements in document order, builds one data source object per
 * recognized Type code and hands option entries to LoadOptionsNode. Each table lives in a static
 * field that its getter fills on first read and reuses for the rest of the process, and the static
 * DateFormat set by SetDateFormat is shared by every caller of FormatDate.
 */
using SelsaRen.Common.Dependency;
using SelsaRen.Common.DependencyExplorer.Model.Types;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Exceptions;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.Options;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Scripting;
using Microsoft.Data.SqlClient;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace SelsaRen.Common.Documenter.Helpers
{
    /// <summary>
    /// Various helper methods
    /// </summary>
    internal static class GeneralHelper
    {
        /// <summary>
        /// Backing fields for the lookup tables and type lists below. Each stays null until its
        /// property getter first reads it and calls the matching Init method. After that the same
        /// instance is handed to every caller.
        /// </summary>
        private static Dictionary<string, ObjectType> s_filterId2ObjectType;
        private static Dictionary<string, ObjectType> s_filterType2ObjectType;
        private static SortedDictionary<ImageType, ObjectType> s_imageType2ObjectType;
        private static SortedDictionary<ItemClass, ImageType> s_itemClass2ImagetType;
        private static SortedDictionary<ItemClass, string> s_itemClass2String;
        private static Dictionary<ObjectType, string> s_objectType2FilterId;
        private static SortedDictionary<ObjectType, SqlObjClass> s_objectType2SqlObjClass;
        /// <summary>
        /// The three version-named lists group database object types. Their getters return the
        /// shared cached list, so anything a caller adds or removes changes it for all later
        /// callers.
        /// </summary>
        private static List<ObjectType> s_objectTypes2000;
        private static List<ObjectType> s_objectTypes2005;
        private static List<ObjectType> s_objectTypes2012;
        private static List<ObjectType> s_serverObjectTypes;
        private static SortedDictionary<SqlObjClass, ImageType> s_sqlObjClass2ImageType;
        private static SortedDictionary<SqlObjClass, string> s_sqlObjClass2String;

        /// <summary>
        /// Case-sensitive table from singular filter ids such as "Table" to ObjectType. The default
        /// string comparer keeps "AvailabilityGroup" and "Availabilitygroup" as two separate keys,
        /// and both give ObjectType.AvailabilityGroup.
        /// </summary>
        private static Dictionary<string, ObjectType> FilterId2ObjectType
        {
            get
            {
                if (s_filterId2ObjectType == null)
                {
                    InitFilterId2ObjectType();
                }

                return s_filterId2ObjectType;
            }
        }

        /// <summary>
        /// Table from the plural filter type names such as "Tables" to ObjectType, read only by
        /// GetObjectTypesByFilterType. Lookups are case-sensitive.
        /// </summary>
        private static Dictionary<string, ObjectType> FilterType2ObjectType
        {
            get
            {
                if (s_filterType2ObjectType == null)
                {
                    InitFilterType2ObjectType();
                }

                return s_filterType2ObjectType;
            }
        }

        /// <summary>
        /// Maps tree image kinds back to ObjectType for GetObjectType. Image kinds without an
        /// entry, such as ImageType.Filegroup, give ObjectType.Unknown there.
        /// </summary>
        private static SortedDictionary<ImageType, ObjectType> ImageType2ObjectType
        {
            get
            {
                if (s_imageType2ObjectType == null)
                {
                    InitImageType2ObjectType();
                }

                return s_imageType2ObjectType;
            }
        }

        /// <summary>
        /// True when the FromVersion read by LoadOptions is below 2016.2 and its major part is
        /// above 9. It selects which set of Type codes LoadOptions accepts for data source nodes.
        /// </summary>
        private static bool IsLegacyProjectFile { get; set; }

        /// <summary>
        /// Maps the ItemClass of a dependency to the image shown for it. Several classes share one
        /// image; for example, Aggregate and UserFunc both give ImageType.Function.
        /// </summary>
        private static SortedDictionary<ItemClass, ImageType> ItemClass2ImagetType
        {
            get
            {
                if (s_itemClass2ImagetType == null)
                {
                    InitItemClass2ImageType();
                }

                return s_itemClass2ImagetType;
            }
        }

        /// <summary>
        /// Display names for dependency item classes, used by GetDependencyTypeName. Like the image
        /// table it merges some classes, so ApplicationRole and Role both read "Role".
        /// </summary>
        private static SortedDictionary<ItemClass, string> ItemClass2String
        {
            get
            {
                if (s_itemClass2String == null)
                {
                    InitItemClass2String();
                }

                return s_itemClass2String;
            }
        }

        /// <summary>
        /// Reverse of FilterId2ObjectType, built inline on first read instead of through an Init
        /// method. Where two ids map to one ObjectType, whichever pair is enumerated last
        /// overwrites the other. ObjectType.AvailabilityGroup therefore ends up with only one of
        /// its two ids.
        /// </summary>
        private static Dictionary<ObjectType, string> ObjectType2FilterId
        {
            get
            {
                if (s_objectType2FilterId == null)
                {
                    s_objectType2FilterId = new Dictionary<ObjectType, string>();
                    foreach (KeyValuePair<string, ObjectType> pair in FilterId2ObjectType)
                    {
                        // Uses indexer assignment rather than Add because the forward table has
                        // repeated values, and Add would throw ArgumentException on the second
                        // one.
                        s_objectType2FilterId[pair.Value] = pair.Key;
                    }
                }

                return s_objectType2FilterId;
            }
        }

        /// <summary>
        /// Gets the type of the object type2 SQL object.
        /// </summary>
        /// <value>The type of the object type2 SQL object.</value>
        internal static SortedDictionary<ObjectType, SqlObjClass> ObjectType2SqlObjClass
        {
            // Pairs each database or server ObjectType with the SqlObjClass that the scripting
            // library loads for it. CreateScripting walks it in ascending ObjectType order to
            // switch on loading for the analyzed types.
            get
            {
                if (s_objectType2SqlObjClass == null)
                {
                    InitObjectType2SqlObjClass();
                }

                return s_objectType2SqlObjClass;
            }
        }

        /// <summary>
        /// Gets the object types2000.
        /// </summary>
        /// <value>The object types2000.</value>
        internal static List<ObjectType> ObjectTypes2000
        {
            // Object types grouped under the 2000 name, built by InitObjectTypes2000 on first
            // read.
            get
            {
                if (s_objectTypes2000 == null)
                {
                    InitObjectTypes2000();
                }

                return s_objectTypes2000;
            }
        }

        /// <summary>
        /// Gets the object types2005.
        /// </summary>
        /// <value>The object types2005.</value>
        internal static List<ObjectType> ObjectTypes2005
        {
            // Object types grouped under the 2005 name. None of them also appears in
            // ObjectTypes2000.
            get
            {
                if (s_objectTypes2005 == null)
                {
                    InitObjectTypes2005();
                }

                return s_objectTypes2005;
            }
        }


        /// <summary>
        /// Holds only SearchPropertyList and Sequence, built by InitObjectTypes2012 on first read.
        /// </summary>
        internal static List<ObjectType> ObjectTypes2012
        {
            get
            {
                if (s_objectTypes2012 == null)
                {
                    InitObjectTypes2012();
                }

                return s_objectTypes2012;
            }
        }

        /// <summary>
        /// Gets the server object types.
        /// </summary>
        /// <value>The server object types.</value>
        internal static List<ObjectType> ServerObjectTypes
        {
            // Server-level object types, including the SqlServerEngine variants, built by
            // InitServerObjectTypes on first read.
            get
            {
                if (s_serverObjectTypes == null)
                {
                    InitServerObjectTypes();
                }

                return s_serverObjectTypes;
            }
        }

        /// <summary>
        /// Maps a scripted object's class to its tree image. GetImageType returns ImageType.None
        /// for classes missing here.
        /// </summary>
        private static SortedDictionary<SqlObjClass, ImageType> SqlObjClass2ImageType
        {
            get
            {
                if (s_sqlObjClass2ImageType == null)
                {
                    InitSqlObjClass2ImageType();
                }

                return s_sqlObjClass2ImageType;
            }
        }

        /// <summary>
        /// Display names per SqlObjClass. Classes missing here fall back to the enum name in
        /// GetObjectTypeName.
        /// </summary>
        private static SortedDictionary<SqlObjClass, string> SqlObjClass2String
        {
            get
            {
                if (s_sqlObjClass2String == null)
                {
                    InitSqlObjClass2String();
                }

                return s_sqlObjClass2String;
            }
        }

        /// <summary>
        /// Checks for remote calls.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <returns></returns>
        internal static bool CheckForRemoteCalls(ServerDataSource server, string script)
        {
            // Reports whether the script mentions any linked server of the given server. The match
            // is a plain substring search after upper-casing both sides with invariant rules, so a
            // name found inside a comment, a string literal or a longer identifier also counts: a
            // linked server "SRV" matches "SELECT * FROM MYSRVTABLE". An empty linked server name
            // matches any script. A server with no linked servers gives false.
            List<string> linkedServerNames = server.GetLinkedServerNames();

            script = script.ToUpperInvariant();
            foreach (string name in linkedServerNames)
            {
                if (script.Contains(name.ToUpperInvariant()))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Splits project versions at 2016.2: a major part below 2016, or 2016 with a minor part
        /// below 2, counts as legacy. Traced: (2015, 9) gives true, (2016, 1) gives true, (2016, 2)
        /// gives false, and (2017, 0) gives false. LoadOptions overrides the result to false when
        /// the major part is 9 or less.
        /// </summary>
        internal static bool CheckIfLegacyProjectFile(int major, int minor)
        {
            if (major > 2016)
            {
                return false;
            }

            if (major < 2016)
            {
                return true;
            }

            if (major == 2016 && minor >= 2)
            {
                return false;
            }

            return true;
        }

        internal static Scripting.Scripting CreateScripting(ServerDataSource server, string dbName, Filter filter)
        {
            // Opening this connection first makes an unreachable server or a bad login fail here
            // with a ConnectionException naming the server, before any Scripting object is built.
            // The connection is not used for anything else and is disposed once Init returns.
            SqlConnection sqlConnection = CreateSqlConnection(server, dbName);

            Scripting.Scripting scripting = new Scripting.Scripting();
            // Scripting.Init receives its own System.Data.SqlClient connection built from the same
            // connection string, not the Microsoft.Data.SqlClient connection opened above.
            scripting.Init(new System.Data.SqlClient.SqlConnection(GetConnectionString(server, dbName)));
            sqlConnection.Dispose();

            // All load flags are cleared first, so after the loop only the object classes whose
            // ObjectType the filter analyzes are switched on. Types with no entry in
            // ObjectType2SqlObjClass cannot switch anything on.
            scripting.FormatProvider.Options.Load.UncheckAll();
            foreach (KeyValuePair<ObjectType, SqlObjClass> pair in ObjectType2SqlObjClass)
            {
                if (filter.IsAnalyzedType(pair.Key))
                {
                    scripting.FormatProvider.Options.Load[pair.Value] = true;
                }
            }

            // Filegroups are loaded whatever the filter says.
            scripting.FormatProvider.Options.Load[SqlObjClass.FileGroup] = true;
            scripting.FormatProvider.Options.LoadSystemObjects = filter.LoadSystemObjects;
            // App-role loading copies whatever LoadRoles holds once the flags above have been set.
            scripting.FormatProvider.Options.LoadAppRoles = scripting.FormatProvider.Options.LoadRoles;

            return scripting;
        }

        /// <summary>
        /// Returns an open connection that the caller owns and must dispose. It uses the
        /// ServerDataSource overload of GetConnectionString, so an empty dbName leaves the choice
        /// of initial database to the login's default.
        /// </summary>
        internal static SqlConnection CreateSqlConnection(ServerDataSource server, string dbName)
        {
            SqlConnection sqlConnection = new SqlConnection(GetConnectionString(server, dbName));
            try
            {
                sqlConnection.Open();
            }
            catch (Exception ex)
            {
                // Any failure to open, whatever its exception type, disposes the connection and is
                // rethrown as ConnectionException with the original as the inner exception.
                sqlConnection.Dispose();
                // For SQL logins the message also points at the stored password and suggests a
                // trusted connection. Trusted connections get only the server name and the driver
                // message.
                if (!server.TrustedConnection)
                {
                    throw new ConnectionException(System.String.Format(
                        CultureInfo.InvariantCulture,
                        "Can't connect to server {0}. Password encrypted or not stored in project file. Please use trusted connection. Message: {1}", 
                        server.Server,
                        ex.Message
                    ), ex);
                }
                else
                {
                    throw new ConnectionException(System.String.Format(
                        CultureInfo.InvariantCulture,
                        "Can't connect to server {0}. Message: {1}", 
                        server.Server,
                        ex.Message
                    ), ex);
                }
            }

            return sqlConnection;
        }

        /// <summary>
        /// Returns Crypto.Decrypt(password). When decryption throws FormatException or
        /// CryptographicException, the passwordQueryEvent callback is asked with message and its
        /// answer is returned as is. With no callback the result is an empty string. Any other
        /// exception type propagates to the caller.
        /// </summary>
        internal static string EcryptPassword(string password, string message, GetConnectionOptions passwordQueryEvent)
        {
            string decryptedPassword = string.Empty;
            try
            {
                decryptedPassword = Crypto.Decrypt(password);
            }
            catch (FormatException)
            {
                if (passwordQueryEvent != null)
                {
                    return passwordQueryEvent(message);
                }
            }
            catch (CryptographicException)
            {
                if (passwordQueryEvent != null)
                {
                    return passwordQueryEvent(message);
                }
            }

            return decryptedPassword;
        }

        /// <summary>
        /// Reads the first two dot-separated parts of a version string as integers, parsed with the
        /// current culture. "2016.2" gives 2016 and 2, and "2016.2.1" ignores the third part. A
        /// string without a dot throws IndexOutOfRangeException, and a non-numeric part throws
        /// FormatException.
        /// </summary>
        internal static void ExtractProjectVersion(string versionString, out int major, out int minor)
        {
            string[] parts = versionString.Split(new char[] { '.' });
            major = Int32.Parse(parts[0]);
            minor = Int32.Parse(parts[1]);
        }

        /// <summary>
        /// Formats with the shared DateFormat pattern and the invariant culture. With the default
        /// "MM/dd/yyyy" the date separator is therefore always "/" whatever the machine's locale.
        /// </summary>
        internal static string FormatDate(DateTime dateTime)
        {
            return dateTime.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Takes the layout from the current culture's long time pattern but renders it with the
        /// invariant culture. The order of hours, minutes and seconds is local, while the time
        /// separator and the AM/PM designators are the invariant ones.
        /// </summary>
        internal static string FormatTimeToSystemFormat(DateTime dateTime)
        {
            return dateTime.ToString(CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Casts each element with "as", so an element that is not an IColumn becomes a null entry
        /// rather than being skipped. The result always has as many entries as the collection.
        /// </summary>
        internal static List<IColumn> GetColumns(ICollection collection)
        {
            List<IColumn> columns = new List<IColumn>();
            foreach (object obj in collection)
            {
                IColumn column = obj as IColumn;
                columns.Add(column);
            }

            return columns;
        }

        /// <summary>
        /// Builds a connection string that always targets the master database. For a trusted
        /// connection to server "SRV" it gives "data source=SRV;integrated security=SSPI;initial
        /// catalog=master". Otherwise the login and password are written in place of integrated
        /// security.
        /// </summary>
        internal static string GetConnectionString(ServerLoaderDatasource server)
        {
            StringBuilder connectionString = new StringBuilder();
            connectionString.AppendFormat("data source={0};", server.Server);
            if (server.TrustedConnection)
            {
                connectionString.Append("integrated security=SSPI");
            }
            else
            {
                // The password is wrapped in double quotes, with each embedded double quote
                // doubled, so semicolons or quotes inside it stay part of the one password value.
                // The login is written without quoting.
                connectionString.AppendFormat("User ID={0};password=\"{1}\"",
                                              server.Login,
                                              server.Password.Replace("\"", "\"\""));
            }

            connectionString.AppendFormat(";initial catalog={0}", "master");

            return connectionString.ToString();
        }

        /// <summary>
        /// Same layout as the server-loader overload, but the initial catalog is dbName. Server
        /// "SRV", database "Sales" and a trusted connection give "data source=SRV;integrated
        /// security=SSPI;initial catalog=Sales".
        /// </summary>
        internal static string GetConnectionString(ServerDataSource server, string dbName)
        {
            StringBuilder connectionString = new StringBuilder();
            connectionString.AppendFormat("data source={0};", server.Server);
            if (server.TrustedConnection)
            {
                connectionString.Append("integrated security=SSPI");
            }
            else
            {
                connectionString.AppendFormat("User ID={0};password=\"{1}\"",
                                              server.Login,
                                              server.Password.Replace("\"", "\"\""));
            }

            // With a null or empty dbName the initial catalog key is left out, so the login's
            // default database applies.
            if (!String.IsNullOrEmpty(dbName))
            {
                connectionString.AppendFormat(";initial catalog={0}", dbName);
            }

            return connectionString.ToString();
        }

        internal static string GetConnectionString(SsasServerDatasource server, string dbName)
        {
            StringBuilder connectionString = new StringBuilder();
            return connectionString.ToString();
        }

        /// <summary>
        /// Counts how many entries of types the generator's filter analyzes. A type listed twice is
        /// counted twice, and an empty sequence gives 0.
        /// </summary>
        internal static int GetCountDocumentedTypes(DocumentGenerator generator, IEnumerable<ObjectType> types)
        {
            int count = 0;
            foreach (ObjectType objectType in types)
            {
                if (generator.Filter.IsAnalyzedType(objectType))
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Gets the count progress step for collection.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <param name="elementCount">The element count.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <returns></returns>
        internal static int GetCountProgressStepForCollection(DocOptions options, int elementCount, ObjectType objectType)
        {
            // Estimates progress steps for documenting elementCount objects of one type. Every
            // type gets one pass. Types in the first list get one more when any dependency or
            // parsing analysis is on, and types in the second list get one more when DDL is on.
            // For 10 tables with Dependencies and Ddl on the result is 30; for 10 roles with only
            // Dependencies on it is 10, since Role is only in the second list.
            int count = elementCount;
            switch (objectType)
            {
                case ObjectType.Datatype:
                case ObjectType.Default:
                case ObjectType.FullTextCatalog:
                case ObjectType.Function:
                case ObjectType.Procedure:
                case ObjectType.Rule:
                case ObjectType.Table:
                case ObjectType.Trigger:
                case ObjectType.View:
                case ObjectType.Assembly:
                case ObjectType.AsymmetricKey:
                case ObjectType.Certificate:
                case ObjectType.Contract:
                case ObjectType.DDLTrigger:
                case ObjectType.EventNotification:
                case ObjectType.MessageType:
                case ObjectType.PartitionFunction:
                case ObjectType.PartitionScheme:
                case ObjectType.Queue:
                case ObjectType.RemoteServiceBinding:
                case ObjectType.Route:
                case ObjectType.Service:
                case ObjectType.SymmetricKey:
                case ObjectType.Synonym:
                case ObjectType.XMLSchemaCollection:
                    // The else-if chain adds at most one extra pass. Ten procedures with
                    // Dependencies, GraphicDependencies and ExplicitlyParse all on still give 20
                    // here, not 40.
                    if (options.DbOptions.PerfomanceIntensive.Dependencies)
                    {
                        count += elementCount;
                    }
                    else if (options.DbOptions.PerfomanceIntensive.GraphicDependencies)
                    {
                        count += elementCount;
                    }
                    else if (options.DbOptions.PerfomanceIntensive.ExplicitlyParse)
                    {
                        count += elementCount;
                    }

                    break;
            }

            // AsymmetricKey and Certificate get an analysis pass above but no DDL pass here. Role,
            // User and Schema get only the DDL pass.
            switch (objectType)
            {
                case ObjectType.Datatype:
                case ObjectType.Default:
                case ObjectType.FullTextCatalog:
                case ObjectType.Function:
                case ObjectType.Procedure:
                case ObjectType.Role:
                case ObjectType.Rule:
                case ObjectType.Table:
                case ObjectType.Trigger:
                case ObjectType.User:
                case ObjectType.View:
                case ObjectType.Assembly:
                case ObjectType.Contract:
                case ObjectType.DDLTrigger:
                case ObjectType.EventNotification:
                case ObjectType.MessageType:
                case ObjectType.PartitionFunction:
                case ObjectType.PartitionScheme:
                case ObjectType.Queue:
                case ObjectType.RemoteServiceBinding:
                case ObjectType.Route:
                case ObjectType.Schema:
                case ObjectType.Service:
                case ObjectType.SymmetricKey:
                case ObjectType.Synonym:
                case ObjectType.XMLSchemaCollection:
                    if (options.DbOptions.PerfomanceIntensive.Ddl)
                    {
                        count += elementCount;
                    }

                    break;
                // These types add nothing beyond the first pass. Any type in neither switch also
                // returns elementCount unchanged.
                case ObjectType.Index:
                case ObjectType.Database:
                case ObjectType.Key:
                case ObjectType.SqlServer:
                case ObjectType.Permission:
                case ObjectType.Alert:
                case ObjectType.BackupDevice:
                case ObjectType.Credential:
                case ObjectType.Job:
                case ObjectType.LinkedServer:
                case ObjectType.Login:
                case ObjectType.Operator:
                case ObjectType.ServerRole:
                    break;
            }

            return count;
        }

        /// <summary>
        /// Chooses the image for a dependency from its ItemClass. Classes missing from the table
        /// give ImageType.Unknown, whereas GetImageType gives ImageType.None for unmapped
        /// SqlObjClass values.
        /// </summary>
        internal static ImageType GetDependencyImageType(OnlineDatabaseContext context, Dependency.Dependency dependency2)
        {
            ImageType imageType;
            if (!ItemClass2ImagetType.TryGetValue(dependency2.ObjectType, out imageType))
            {
                return ImageType.Unknown;
            }

            return imageType;
        }

        /// <summary>
        /// Returns the display name for a dependency's ItemClass, or the literal "Unknown" for
        /// classes missing from the table. Aggregate reads "Function" and CustomType reads
        /// "Datatype".
        /// </summary>
        internal static string GetDependencyTypeName(Dependency.Dependency dependency)
        {
            string typeName;
            if (!ItemClass2String.TryGetValue(dependency.ObjectType, out typeName))
            {
                return "Unknown";
            }

            return typeName;
        }

        /// <summary>
        /// Looks for an extended property named by the ExtPropName option among the scripting
        /// object's properties that have no parent sub-object. A missing property gives an empty
        /// string. A property whose value is not a string, DBNull included, gives null through the
        /// "as" cast.
        /// </summary>
        internal static string GetDescription(Scripting.Scripting obj, DocOptions options)
        {
            SqlExProperty exProperty = GetExProperty(obj.ExProperties, null, options.DbOptions.ExtPropName);
            if (exProperty != null)
            {
                return exProperty.Value as string;
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Here any non-null value is turned into text with ToString, and a missing, null or DBNull
        /// value gives an empty string.
        /// </summary>
        internal static string GetDescription(SqlObject obj, DocOptions options)
        {
            SqlExProperty exProperty = GetExProperty(obj.ExProperties, null, options.DbOptions.ExtPropName);
            if (exProperty == null)
            {
                return String.Empty;
            }

            if (exProperty.Value == null || exProperty.Value is DBNull)
            {
                return String.Empty;
            }

            return exProperty.Value.ToString();
        }

        /// <summary>
        /// Only properties whose ParentSubObject is this sub-object count, so a same-named property
        /// on the parent or on a sibling is not picked up. DBNull gives an empty string, and any
        /// other non-string value gives null.
        /// </summary>
        internal static string GetDescription(SqlSubObject obj, DocOptions options)
        {
            SqlExProperty exProperty = GetExProperty(obj.ExProperties, obj, options.DbOptions.ExtPropName);
            if (exProperty != null && !(exProperty.Value is DBNull))
            {
                return exProperty.Value as string;
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Reverse of GetObjectTypeByFilterId. An ObjectType without a filter id gives an empty
        /// string.
        /// </summary>
        internal static string GetFilterIdByObjectType(ObjectType objectType)
        {
            string type;
            if (!ObjectType2FilterId.TryGetValue(objectType, out type))
            {
                return string.Empty;
            }

            return type;
        }

        /// <summary>
        /// Same as the four-argument overload with no server part, giving "database.owner.name".
        /// </summary>
        internal static string GetFullObjectName(IDatabaseDatasource database, ISqlObject obj, DocOptions options)
        {
            return GetFullObjectName(null, database, obj, options);
        }

        /// <summary>
        /// Joins server, database, owner and name with dots, passing each through GetSquaredName
        /// and skipping empty parts. The owner part comes from GetOwnerNameForFullObject, so when
        /// the database reports version 90 or higher, schema-scoped objects use their schema name.
        /// A null obj gives an empty string, but database must not be null.
        /// </summary>
        internal static string GetFullObjectName(string server, IDatabaseDatasource database,
                                                 ISqlObject obj, DocOptions options)
        {
            if (obj == null)
            {
                return String.Empty;
            }

            return GetFullName(server,
                               database.Name,
                               GetOwnerNameForFullObject(database, obj),
                               obj.Name, options);
        }

        /// <summary>
        /// Classes missing from SqlObjClass2ImageType give ImageType.None.
        /// </summary>
        internal static ImageType GetImageType(SqlObjClass objClass)
        {
            ImageType imageType;
            if (!SqlObjClass2ImageType.TryGetValue(objClass, out imageType))
            {
                return ImageType.None;
            }

            return imageType;
        }

        /// <summary>
        /// A null object also gives ImageType.None.
        /// </summary>
        internal static ImageType GetImageType(SqlObject obj)
        {
            if (obj != null)
            {
                return GetImageType(obj.ObjectClass);
            }

            return ImageType.None;
        }

        /// <summary>
        /// Bracketing follows GetSquaredName. No owner is added, even for owner-qualified classes,
        /// whereas GetQualifiedObjectName adds one.
        /// </summary>
        internal static string GetObjectName(SqlObject obj, DocOptions options)
        {
            if (obj == null)
            {
                return String.Empty;
            }

            return GetSquaredName(obj.Name, options);
        }

        /// <summary>
        /// Same rule for sub-objects. For full-text indexes, GetSubObjectName gives a different
        /// name than this method does.
        /// </summary>
        internal static string GetObjectName(SqlSubObject obj, DocOptions options)
        {
            if (obj == null)
            {
                return String.Empty;
            }

            return GetSquaredName(obj.Name, options);
        }

        /// <summary>
        /// Unmapped image kinds give ObjectType.Unknown.
        /// </summary>
        internal static ObjectType GetObjectType(ImageType imageType)
        {
            ObjectType objectType;
            if (!ImageType2ObjectType.TryGetValue(imageType, out objectType))
            {
                return ObjectType.Unknown;
            }

            return objectType;
        }

        /// <summary>
        /// Requires an exact, case-sensitive match on the singular ids: "Table" gives
        /// ObjectType.Table, while "table" or "Tables" gives ObjectType.Unknown. A null id throws
        /// ArgumentNullException from the dictionary.
        /// </summary>
        internal static ObjectType GetObjectTypeByFilterId(string filterId)
        {
            ObjectType objectType;
            if (!FilterId2ObjectType.TryGetValue(filterId, out objectType))
            {
                return ObjectType.Unknown;
            }

            return objectType;
        }

        /// <summary>
        /// Classes missing from SqlObjClass2String fall back to the enum name, so SqlObjClass.Login
        /// gives "Login".
        /// </summary>
        internal static string GetObjectTypeName(SqlObjClass objClass)
        {
            string objectTypeName;
            if (!SqlObjClass2String.TryGetValue(objClass, out objectTypeName))
            {
                return objClass.ToString();
            }

            return objectTypeName;
        }

        /// <summary>
        /// Same lookup over the plural filter type names: "Tables" gives ObjectType.Table, and
        /// "Table" gives ObjectType.Unknown.
        /// </summary>
        internal static ObjectType GetObjectTypesByFilterType(string filterType)
        {
            ObjectType type;
            if (!FilterType2ObjectType.TryGetValue(filterType, out type))
            {
                return ObjectType.Unknown;
            }

            return type;
        }

        /// <summary>
        /// Column header text that switches from "Owner " to "Schema " once the scripted server's
        /// version number is 90 or more. Both values keep a trailing space.
        /// </summary>
        internal static string GetOwnerColumnName(Scripting.Scripting scripting)
        {
            if (scripting.Description.Version >= 90)
            {
                return "Schema ";
            }
            else
            {
                return "Owner ";
            }
        }

        /// <summary>
        /// Resolves the owner to show for an object in this order. On versions 90 and above, a
        /// schema-scoped object gives its owning principal, or else its schema's owner. Next, an
        /// event notification gives its owning principal, or else the user or role found by its
        /// principal id. Otherwise the result is obj.Owner. Each step that finds nothing falls
        /// through to the next, and a null obj gives an empty string because the casts yield null.
        /// </summary>
        internal static string GetOwnerName(IDatabaseDatasource database, ISqlObject obj)
        {
            if (database.InternalScripting.Description.Version >= 90)
            {
                ISql2005SchemaScopedObject schemaScopedObj = obj as ISql2005SchemaScopedObject;
                if (schemaScopedObj != null)
                {
                    if (schemaScopedObj.OwningPrincipal != null)
                    {
                        return schemaScopedObj.OwningPrincipal.Name;
                    }
                    else if (schemaScopedObj.Schema != null)
                    {
                        return schemaScopedObj.Schema.Owner;
                    }
                }
            }

            // This step also runs on versions below 90, and for schema-scoped objects whose
            // principal and schema are both null.
            Sql2005EventNotification eventNotification = obj as Sql2005EventNotification;
            if (eventNotification != null)
            {
                if (eventNotification.OwningPrincipal != null)
                {
                    return eventNotification.OwningPrincipal.Name;
                }
                else
                {
                    SqlObject user = database.GetUserOrRole(eventNotification.PrincipalId);
                    if (user != null)
                    {
                        return user.Name;
                    }
                }
            }

            if (obj == null)
            {
                return String.Empty;
            }
            return obj.Owner;
        }

        /// <summary>
        /// Follows the same order as GetOwnerName, except that on versions 90 and above a
        /// schema-scoped object returns its SchemaName directly, even when an owning principal is
        /// set. This is the owner part used in full object names.
        /// </summary>
        internal static string GetOwnerNameForFullObject(IDatabaseDatasource database, ISqlObject obj)
        {
            if (database.InternalScripting.Description.Version >= 90)
            {
                ISql2005SchemaScopedObject schemaScopedObj = obj as ISql2005SchemaScopedObject;
                if (schemaScopedObj != null)
                {
                    return schemaScopedObj.SchemaName;
                }
            }

            Sql2005EventNotification eventNotification = obj as Sql2005EventNotification;
            if (eventNotification != null)
            {
                if (eventNotification.OwningPrincipal != null)
                {
                    return eventNotification.OwningPrincipal.Name;
                }
                else
                {
                    SqlObject user = database.GetUserOrRole(eventNotification.PrincipalId);
                    if (user != null)
                    {
                        return user.Name;
                    }
                }
            }

            if (obj == null)
            {
                return String.Empty;
            }

            return obj.Owner;
        }

        /// <summary>
        /// On versions 90 and above, a schema-scoped object gives its schema, which comes out null
        /// if the schema is not a SqlObject. Every other case looks up the user or role named by
        /// obj.Owner. obj must not be null on that path, since obj.Owner is read.
        /// </summary>
        internal static SqlObject GetOwnerOrSchema(IDatabaseDatasource database, SqlObject obj)
        {
            if (database.InternalScripting.Description.Version >= 90)
            {
                ISql2005SchemaScopedObject schemaScopedObj = obj as ISql2005SchemaScopedObject;
                if (schemaScopedObj != null)
                {
                    return schemaScopedObj.Schema as SqlObject;
                }
            }

            return database.GetUserOrRole(obj.Owner);
        }

        /// <summary>
        /// Gives "owner.name" with both parts passed through GetSquaredName, or just the name when
        /// HideOwner says so. With ShowDefaultOwner off, ("dbo", "Orders") gives "Orders" and
        /// ("sales", "Order Lines") gives "sales.[Order Lines]". With it on, ("dbo", "Orders")
        /// gives "[dbo].[Orders]", because GetSquaredName then brackets everything.
        /// </summary>
        internal static string GetQualifiedName(string owner, string name, DocOptions options)
        {
            if (HideOwner(owner, options))
            {
                return GetSquaredName(name, options);
            }
            else
            {
                return String.Format(
                    CultureInfo.InvariantCulture,
                    "{0}.{1}",
                    GetSquaredName(owner, options),
                    GetSquaredName(name, options)
                );
            }
        }

        /// <summary>
        /// Works on an already bracketed name. When ShowDefaultOwner is on, or the text does not
        /// start with "[dbo]." in any letter case, it is returned unchanged. Otherwise the prefix
        /// is dropped, and a remainder wholly in brackets is unescaped and re-squared.
        /// "[dbo].[Orders]" gives "Orders", and "[dbo].[a]]b]" gives "a]b", which is bracketed
        /// again as "[a]]b]".
        /// </summary>
        internal static string GetQualifiedName(string qualifiedName, DocOptions options)
        {
            if (options.DbOptions.OptionalItems.ShowDefaultOwner ||
                !qualifiedName.StartsWith("[dbo].", StringComparison.OrdinalIgnoreCase))
            {
                return qualifiedName;
            }
            else
            {
                string name = qualifiedName.Remove(0, "[dbo].".Length);
                // A remainder that is not wrapped in brackets, such as "Orders" from
                // "[dbo].Orders", is returned as it is.
                if (name.Length >= 2 && name[0] == '[' && name[name.Length - 1] == ']')
                {
                    return GetSquaredName(name.Substring(1, name.Length - 2).Replace("]]", "]"), options);
                }
                else
                {
                    return name;
                }
            }
        }

        /// <summary>
        /// Only classes listed in IsOwnerOrSchemaQualified get an owner prefix. Other objects, such
        /// as users or schemas, are shown by name alone.
        /// </summary>
        internal static string GetQualifiedObjectName(SqlObject obj, DocOptions options)
        {
            if (obj != null)
            {
                if (!IsOwnerOrSchemaQualified(obj))
                {
                    return GetSquaredName(obj.Name, options);
                }

                return GetQualifiedName(obj.Owner, obj.Name, options);
            }

            return String.Empty;
        }

        /// <summary>
        /// Qualifies the dependency by schema and name. When withDatabase is set and a database
        /// name is known, the squared database name is added in front. With ShowDefaultOwner off,
        /// database "Sales", schema "dbo" and object "Orders" give "Sales.Orders".
        /// </summary>
        internal static string GetQualifiedObjectName(Dependency.Dependency dependency, DocOptions options, bool withDatabase)
        {
            string name = GetQualifiedObjectName(dependency.SchemaName, dependency.ObjectName, options);
            if (withDatabase && !String.IsNullOrEmpty(dependency.DatabaseName))
            {
                return GetSquaredName(dependency.DatabaseName, options) + "." + name;
            }

            return name;
        }

        /// <summary>
        /// An empty owner gives the squared name alone. An empty name gives an empty string even
        /// when an owner is given.
        /// </summary>
        internal static string GetQualifiedObjectName(string ownerName, string name, DocOptions options)
        {
            if (!String.IsNullOrEmpty(ownerName) && !String.IsNullOrEmpty(name))
            {
                return GetQualifiedName(ownerName, name, options);
            }
            else if (!String.IsNullOrEmpty(name))
            {
                return GetSquaredName(name, options);
            }

            return String.Empty;
        }

        /// <summary>
        /// Returns the trimmed text after the position reported by SimpleLexerHelper.GetAsPosition,
        /// skipping the two characters at that position. A position of 0 or less gives an empty
        /// string.
        /// </summary>
        internal static string GetSimpleDefinition(string body)
        {
            string simpleDefinition = string.Empty;
            int asPosition = SimpleLexerHelper.GetAsPosition(body);
            if (asPosition > 0)
            {
                simpleDefinition = body.Substring(asPosition + 2).Trim();
            }

            return simpleDefinition;
        }

        /// <summary>
        /// Like GetColumns, elements that are not SqlObject become null entries, so the result
        /// always has the collection's count.
        /// </summary>
        internal static List<SqlObject> GetSqlObjects(IObjectsCollection objectsCollection)
        {
            List<SqlObject> objects = new List<SqlObject>();
            foreach (object obj in objectsCollection)
            {
                SqlObject sqlObject = obj as SqlObject;
                objects.Add(sqlObject);
            }

            return objects;
        }

        /// <summary>
        /// Brackets the name, doubling each "]" inside it, when ShowDefaultOwner is on or
        /// IsIdentifier rejects the name; otherwise returns it as is. With the option off, "Orders"
        /// stays "Orders", "Order Lines" becomes "[Order Lines]", and "a]b" becomes "[a]]b]". Text
        /// already in brackets, such as "[x]", passes IsIdentifier and is left alone when the
        /// option is off. The name must not be null.
        /// </summary>
        internal static string GetSquaredName(string name, DocOptions options)
        {
            if (options.DbOptions.OptionalItems.ShowDefaultOwner ||
                !IsIdentifier(name))
            {
                return String.Format(CultureInfo.InvariantCulture,
                                     "[{0}]",
                                     name.Replace("]", "]]"));
            }

            return name;
        }

        /// <summary>
        /// Full-text indexes are named after their parent, so an index on table "Docs" gives
        /// "FULLTEXT_INDEX_Docs" with the parent name unbracketed. Other sub-objects go through
        /// GetSquaredName, and null gives an empty string.
        /// </summary>
        internal static string GetSubObjectName(SqlSubObject obj, DocOptions options)
        {
            if (obj != null)
            {
                if (obj is SqlFulltextIndex)
                {
                    return String.Format(CultureInfo.InvariantCulture, "FULLTEXT_INDEX_{0}", obj.Parent.Name);
                }
                else
                {
                    return GetSquaredName(obj.Name, options);
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Maps day ids 1 to 7 onto Sunday through Saturday, and 8, 9 and 10 onto "day", "weekday"
        /// and "weekend day". The result is always lower case, so 2 gives "monday". Any other id
        /// gives an empty string.
        /// </summary>
        internal static string GetWeekDay(int id)
        {
            string result;
            switch (id)
            {
                case 1:
                    result = "Sunday";
                    break;
                case 2:
                    result = "Monday";
                    break;
                case 3:
                    result = "Tuesday";
                    break;
                case 4:
                    result = "Wednesday";
                    break;
                case 5:
                    result = "Thursday";
                    break;
                case 6:
                    result = "Friday";
                    break;
                case 7:
                    result = "Saturday";
                    break;
                case 8:
                    result = "Day";
                    break;
                case 9:
                    result = "Weekday";
                    break;
                case 10:
                    result = "Weekend day";
                    break;
                default:
                    result = string.Empty;
                    break;
            }

            // Lower-casing happens after the switch, so the names above keep their capitals in the
            // source and come out in lower case.
            return result.ToLowerInvariant();
        }

        /// <summary>
        /// The time of day is ignored; only year 1900, month 1, day 1 gives true.
        /// </summary>
        internal static bool IsDate1900(DateTime dateTime)
        {
            if (dateTime.Date.Year == 1900 &&
                dateTime.Date.Day == 1 &&
                dateTime.Date.Month == 1)
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// Stops at the first type the filter analyzes. An empty sequence gives false.
        /// </summary>
        internal static bool IsDocumentedTypes(DocumentGenerator generator, IEnumerable<ObjectType> types)
        {
            foreach (ObjectType objectType in types)
            {
                if (generator.Filter.IsAnalyzedType(objectType))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Compares date parts only, so any time on the last day DateTime can hold counts.
        /// </summary>
        internal static bool IsMaxDate(DateTime dateTime)
        {
            return dateTime.Date == DateTime.MaxValue.Date;
        }

        /// <summary>
        /// Likewise, any time on the day of DateTime.MinValue counts.
        /// </summary>
        internal static bool IsMinDate(DateTime dateTime)
        {
            return dateTime.Date == DateTime.MinValue.Date;
        }

        /// <summary>
        /// A null object counts as not qualified.
        /// </summary>
        internal static bool IsOwnerOrSchemaQualified(SqlObject obj)
        {
            if (obj != null)
            {
                return IsOwnerOrSchemaQualified(obj.ObjectClass);
            }

            return false;
        }

        /// <summary>
        /// Eleven classes take an owner or schema prefix in names: those listed below. Every other
        /// class, including User, Role and Schema, is named without one.
        /// </summary>
        internal static bool IsOwnerOrSchemaQualified(SqlObjClass objClass)
        {
            switch (objClass)
            {
                case SqlObjClass.Function:
                case SqlObjClass.View:
                case SqlObjClass.Table:
                case SqlObjClass.Procedure:
                case SqlObjClass.Default:
                case SqlObjClass.Rule:
                case SqlObjClass.Trigger:
                case SqlObjClass.DataType:
                case SqlObjClass.XmlSchemaCollection:
                case SqlObjClass.Synonym:
                case SqlObjClass.Queue:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Loads the options.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="options">The options.</param>
        /// <param name="dbDatasources">The db datasources.</param>
        /// <param name="filter">The filter.</param>
        internal static void LoadOptions(string fileName, out DocOptions options, out List<ServerDataSource> dbDatasources, out List<SsisDataSource> ssisDatasources, out List<SsasServerDatasource> ssasDatasources, out List<SsrsDataSource> ssrsDatasources, out List<SsrsSharePointDataSource> ssrsSharePointDatasources, out List<SsrsNativeDataSource> ssrsNativeDatasources, out List<DbSnapshotContainerDataSource> dbSnpDatasources, out List<TableauServerDatasource> tableauDatasources, out List<SharePointServerDatasource> sharePointDatasources, out List<ServerLoaderDatasource> serverLoaderDatasources, out Filter filter, GetConnectionOptions getConnectionOptionsEvent)
        {
            // Every out list, options and filter are created before the file is read. After a
            // normal return each is non-null, even when the file has no root element or no
            // matching sections.
            dbDatasources = new List<ServerDataSource>();
            ssisDatasources = new List<SsisDataSource>();
            ssasDatasources = new List<SsasServerDatasource>();
            ssrsDatasources = new List<SsrsDataSource>();
            ssrsSharePointDatasources = new List<SsrsSharePointDataSource>();
            ssrsNativeDatasources = new List<SsrsNativeDataSource>();
            dbSnpDatasources = new List<DbSnapshotContainerDataSource>();
            tableauDatasources = new List<TableauServerDatasource>();
            sharePointDatasources = new List<SharePointServerDatasource>();
            serverLoaderDatasources = new List<ServerLoaderDatasource>();
            options = new DocOptions();
            filter = new Filter();

            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the project file are not
            // fetched.
            doc.XmlResolver = null;
            doc.PreserveWhitespace = false;
            // Load throws on a missing file or malformed XML, and nothing in this method catches
            // it.
            doc.Load(fileName);

            int fromMajorVersion = 0, fromMinorVersion = 0;

            if (doc.DocumentElement != null)
            {
                // These static methods on the data source types run before any data source node is
                // read, and only when the document has a root element.
                SsasServerDatasource.ClearServerAndDatabaseLists();
                SsrsDataSource.ClearServerAndDatabaseLists();
                TableauServerDatasource.ClearServerAndSitesLists();

                // Top-level elements are handled in document order. Names other than "DataSources"
                // and "SelsaRenDocOptions" are ignored.
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    switch (node.Name)
                    {
                        case "DataSources":
                            // The FromVersion attribute is required; without it the indexer gives
                            // null and reading Value throws NullReferenceException. Each
                            // "DataSources" element sets the version again.
                            ExtractProjectVersion(node.Attributes["FromVersion"].Value, out fromMajorVersion, out fromMinorVersion);
                            foreach (XmlNode dsNode in node.ChildNodes)
                            {
                                DataSource dataSourceWorker = null;
                                
                                // IsLegacyProjectFile is a static that LoadOptionsNode reads later
                                // for the "DbNames" entry. The "DataSources" element must
                                // therefore come before "SelsaRenDocOptions" in the file. If it
                                // comes after, or has no child nodes, the filter is loaded with
                                // the flag left over from the previous project.
                                IsLegacyProjectFile = CheckIfLegacyProjectFile(fromMajorVersion, fromMinorVersion);
                                // Very low major versions are treated as non-legacy. "9.5" makes
                                // CheckIfLegacyProjectFile return true and this line turns it back
                                // to false. "2015.1" stays legacy, and "2016.2" is non-legacy
                                // already.
                                if (fromMajorVersion <= 9)
                                {
                                    IsLegacyProjectFile = false;
                                }
                                
                                // Legacy files number data source kinds 0 to 3, while newer files
                                // use the single-bit codes in the else branch. A code found in
                                // neither table creates no data source, and the node is skipped.
                                if (IsLegacyProjectFile)
                                {
                                    // Every data source node needs a Type attribute; a missing one
                                    // throws NullReferenceException.
                                    switch (dsNode.Attributes["Type"].Value)
                                    {
                                        case "0":
                                            var serverDatasource = new ServerDataSource();
                                            dataSourceWorker = serverDatasource;
                                            dbDatasources.Add(serverDatasource);
                                            break;
                                        case "1":
                                            var ssisPackageStoreDataSource = new SsisDataSourceSsisPackageStore();
                                            dataSourceWorker = ssisPackageStoreDataSource;
                                            ssisDatasources.Add(ssisPackageStoreDataSource);
                                            break;
                                        case "2":
                                            var ssisFileSystemDataSource = new SsisDataSourceFileSystem();
                                            dataSourceWorker = ssisFileSystemDataSource;
                                            ssisDatasources.Add(ssisFileSystemDataSource);
                                            break;
                                        case "3":
                                            var ssisSqlServerDataSource = new SsisDataSourceSqlServer();
                                            dataSourceWorker = ssisSqlServerDataSource;
                                            ssisDatasources.Add(ssisSqlServerDataSource);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                else
                                {
                                    // Some codes share a class: 16, 32 and 48 all create an
                                    // SsasServerDatasource, and 16384 and 32768 both create a
                                    // TableauServerDatasource.
                                    switch (dsNode.Attributes["Type"].Value)
                                    {
                                        // Microsoft SQL Server database
                                        case "1":
                                            var serverDatasource = new ServerDataSource();
                                            dataSourceWorker = serverDatasource;
                                            dbDatasources.Add(serverDatasource);
                                            break;
                                        // Microsoft SQL Server Integration Services package store
                                        case "2":
                                            var ssisPackageStoreDataSource = new SsisDataSourceSsisPackageStore();
                                            dataSourceWorker = ssisPackageStoreDataSource;
                                            ssisDatasources.Add(ssisPackageStoreDataSource);
                                            break;
                                        // Microsoft SQL Server Integration Services file system
                                        case "4":
                                            var ssisFileSystemDataSource = new SsisDataSourceFileSystem();
                                            dataSourceWorker = ssisFileSystemDataSource;
                                            ssisDatasources.Add(ssisFileSystemDataSource);
                                            break;
                                        // Microsoft SQL Server Integration Services SQL Server storage
                                        case "8":
                                            var ssisSqlServerDataSource = new SsisDataSourceSqlServer();
                                            dataSourceWorker = ssisSqlServerDataSource;
                                            ssisDatasources.Add(ssisSqlServerDataSource);
                                            break;
                                        // Microsoft SQL Server Analysis Services server
                                        case "16":
                                        case "32":
                                        case "48":
                                            var asDataSource = new SsasServerDatasource();
                                            dataSourceWorker = asDataSource;
                                            ssasDatasources.Add(asDataSource);
                                            break;
                                        // Microsoft SQL Server Reporting Services server
                                        case "64":
                                            var rsDataSource = new SsrsDataSource();
                                            dataSourceWorker = rsDataSource;
                                            ssrsDatasources.Add(rsDataSource);
                                            break;
                                        case "128":
                                            // Microsoft SQL Server Reporting Services native server
                                            var rsNative = new SsrsNativeDataSource();
                                            dataSourceWorker = rsNative;
                                            ssrsNativeDatasources.Add(rsNative);
                                            break;
                                        case "256":
                                            // Microsoft SQL Server Reporting Services SharePoint server
                                            var rsSharePoint = new SsrsSharePointDataSource();
                                            dataSourceWorker = rsSharePoint;
                                            ssrsSharePointDatasources.Add(rsSharePoint);
                                            break;
                                        case "512":
                                            //Microsoft SQL Server Integration Services catalog
                                            var ssisCatalogDataSource = new SsisDataSourceSsisDbCatalog();
                                            dataSourceWorker = ssisCatalogDataSource;
                                            ssisDatasources.Add(ssisCatalogDataSource);
                                            break;
                                        case "1024":
                                            //Microsoft SQL Server Integration Services project file
                                            var ssisPfDataSource = new SsisDataSourceProjectFile();
                                            dataSourceWorker = ssisPfDataSource;
                                            ssisDatasources.Add(ssisPfDataSource);
                                            break;
                                        case "8192":
                                            //Microsoft SQL Server Database Snapshot
                                            var dbSnpDataSource = new DbSnapshotContainerDataSource();
                                            dataSourceWorker = dbSnpDataSource;
                                            dbSnpDatasources.Add(dbSnpDataSource);
                                            break;
                                        case "16384":
                                        case "32768":
                                            // Tableau server
                                            var tacDataSource = new TableauServerDatasource();
                                            dataSourceWorker = tacDataSource;
                                            tableauDatasources.Add(tacDataSource);
                                            break;
                                        case "65536":
                                            // Microsoft SharePoint Site
                                            var spDataSource = new SharePointServerDatasource();
                                            dataSourceWorker = spDataSource;
                                            sharePointDatasources.Add(spDataSource);
                                            break;
                                        case "131072":
                                            // Server loader data source
                                            var ssServerDatasource = new ServerLoaderDatasource();
                                            dataSourceWorker = ssServerDatasource;
                                            serverLoaderDatasources.Add(ssServerDatasource);
                                            break;
                                        default:
                                            break;
                                    }
                                }

                                if (dataSourceWorker != null)
                                {
                                    // The connection-options callback is attached before
                                    // LoadFromXml, so it is in place while the data source reads
                                    // its node.
                                    dataSourceWorker.GetConnectionOptionsEvent = getConnectionOptionsEvent;
                                    dataSourceWorker.LoadFromXml(dsNode);
                                }
                            }
                            break;
                        case "SelsaRenDocOptions":
                            // Option and filter entries are written into the options and filter
                            // objects created at the start of this method.
                            LoadOptionsNode(node, options, filter);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Matches the role name against "public" without regard to case. role must not be null.
        /// </summary>
        internal static bool RoleIsPublic(SqlObject role)
        {
            return role.Name.Equals("public", StringComparison.OrdinalIgnoreCase);
        }

        internal static void SetDateFormat(string dateFormat)
        {
            // Null or empty input restores the default "MM/dd/yyyy".
            if (String.IsNullOrEmpty(dateFormat))
            {
                DateFormat = "MM/dd/yyyy";
                return;
            }

            // The pattern is tried once against the current time and kept only if formatting
            // succeeds. Most custom patterns pass. A single letter that is not a standard format
            // specifier, such as "Q", throws FormatException, and the default is used instead.
            try
            {
                DateTime.Now.ToString(dateFormat, CultureInfo.InvariantCulture);
                DateFormat = dateFormat;
            }
            catch (FormatException)
            {
                DateFormat = "MM/dd/yyyy";
            }
        }

        /// <summary>
        /// Returns the first extended property whose parent sub-object is parentSubObject and whose
        /// name equals name under an ordinal, case-sensitive comparison, or null when none matches.
        /// A null parentSubObject selects properties that belong to no sub-object. The foreach
        /// casts every element to SqlExProperty.
        /// </summary>
        private static SqlExProperty GetExProperty(IObjectsCollection exProperties, SqlSubObject parentSubObject, string name)
        {
            foreach (SqlExProperty exProperty in exProperties)
            {
                if (exProperty.ParentSubObject == parentSubObject &&
                    (exProperty as SqlSubObject).Name == name)
                {
                    return exProperty;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds up to four dot-joined parts, skipping an empty server, database or owner and
        /// always appending the name. For a null server, database "Sales", owner "dbo" and name
        /// "Orders", the result is "Sales.dbo.Orders" with ShowDefaultOwner off and
        /// "[Sales].[dbo].[Orders]" with it on.
        /// </summary>
        private static string GetFullName(string server, string database, string owner, string name, DocOptions options)
        {
            StringBuilder result = new StringBuilder();

            if (!String.IsNullOrEmpty(server))
            {
                result.Append(GetSquaredName(server, options));
            }

            if (!String.IsNullOrEmpty(database))
            {
                if (result.Length > 0)
                {
                    result.Append(".");
                }
                result.Append(GetSquaredName(database, options));
            }

            if (!String.IsNullOrEmpty(owner))
            {
                if (result.Length > 0)
                {
                    result.Append(".");
                }
                result.Append(GetSquaredName(owner, options));
            }

            // A dot goes before the name only when some earlier part was written.
            if (result.Length > 0)
            {
                result.Append(".");
            }

            result.Append(GetSquaredName(name, options));

            return result.ToString();
        }

        /// <summary>
        /// Matches "dbo" exactly and case-sensitively, so "DBO" is still shown. A null or empty
        /// owner is always hidden.
        /// </summary>
        private static bool HideOwner(string owner, DocOptions options)
        {
            return String.IsNullOrEmpty(owner) ||
                   (!options.DbOptions.OptionalItems.ShowDefaultOwner && owner == "dbo");
        }

        /// <summary>
        /// Initializes the name of the filter id to object type.
        /// </summary>
        private static void InitFilterId2ObjectType()
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so a new id must differ
            // from every existing one. Ids that differ only in letter case count as different
            // keys.
            s_filterId2ObjectType =
                new Dictionary<string, ObjectType>();
            s_filterId2ObjectType.Add("Datatype", ObjectType.Datatype);
            s_filterId2ObjectType.Add("Default", ObjectType.Default);
            s_filterId2ObjectType.Add("FulltextCatalog", ObjectType.FullTextCatalog);
            s_filterId2ObjectType.Add("FulltextStoplist", ObjectType.FullTextStopList);
            s_filterId2ObjectType.Add("Function", ObjectType.Function);
            s_filterId2ObjectType.Add("Procedure", ObjectType.Procedure);
            s_filterId2ObjectType.Add("Role", ObjectType.Role);
            s_filterId2ObjectType.Add("Rule", ObjectType.Rule);
            s_filterId2ObjectType.Add("Table", ObjectType.Table);
            s_filterId2ObjectType.Add("Trigger", ObjectType.Trigger);
            s_filterId2ObjectType.Add("User", ObjectType.User);
            s_filterId2ObjectType.Add("View", ObjectType.View);
            s_filterId2ObjectType.Add("Assembly", ObjectType.Assembly);
            s_filterId2ObjectType.Add("AsymmetricKey", ObjectType.AsymmetricKey);
            s_filterId2ObjectType.Add("Certificate", ObjectType.Certificate);
            s_filterId2ObjectType.Add("Contract", ObjectType.Contract);
            s_filterId2ObjectType.Add("DDLTrigger", ObjectType.DDLTrigger);
            s_filterId2ObjectType.Add("EventNotification", ObjectType.EventNotification);
            s_filterId2ObjectType.Add("MessageType", ObjectType.MessageType);
            s_filterId2ObjectType.Add("PartitionFunction", ObjectType.PartitionFunction);
            s_filterId2ObjectType.Add("PartitionScheme", ObjectType.PartitionScheme);
            s_filterId2ObjectType.Add("Queue", ObjectType.Queue);
            s_filterId2ObjectType.Add("RemoteServiceBinding", ObjectType.RemoteServiceBinding);
            s_filterId2ObjectType.Add("Route", ObjectType.Route);
            s_filterId2ObjectType.Add("Schema", ObjectType.Schema);
            s_filterId2ObjectType.Add("Service", ObjectType.Service);
            s_filterId2ObjectType.Add("SymmetricKey", ObjectType.SymmetricKey);
            s_filterId2ObjectType.Add("Synonym", ObjectType.Synonym);
            s_filterId2ObjectType.Add("XMLSchemaCollection", ObjectType.XMLSchemaCollection);
            s_filterId2ObjectType.Add("Index", ObjectType.Index);
            s_filterId2ObjectType.Add("Database", ObjectType.Database);
            s_filterId2ObjectType.Add("Key", ObjectType.Key);
            s_filterId2ObjectType.Add("SqlServer", ObjectType.SqlServer);
            s_filterId2ObjectType.Add("Permission", ObjectType.Permission);
            s_filterId2ObjectType.Add("Alert", ObjectType.Alert);
            s_filterId2ObjectType.Add("BackupDevice", ObjectType.BackupDevice);
            s_filterId2ObjectType.Add("Credential", ObjectType.Credential);
            s_filterId2ObjectType.Add("Job", ObjectType.Job);
            s_filterId2ObjectType.Add("LinkedServer", ObjectType.LinkedServer);
            s_filterId2ObjectType.Add("Login", ObjectType.Login);
            s_filterId2ObjectType.Add("Operator", ObjectType.Operator);
            s_filterId2ObjectType.Add("ServerRole", ObjectType.ServerRole);
            s_filterId2ObjectType.Add("SearchPropertyList", ObjectType.SearchPropertyList);
            s_filterId2ObjectType.Add("Sequence", ObjectType.Sequence);
            s_filterId2ObjectType.Add("SqlAgent", ObjectType.SqlAgent);
            s_filterId2ObjectType.Add("DatabaseMail", ObjectType.DatabaseMail);
            s_filterId2ObjectType.Add("AvailabilityGroup", ObjectType.AvailabilityGroup);
            s_filterId2ObjectType.Add("SystemDataType", ObjectType.SystemDataType);
            s_filterId2ObjectType.Add("SystemMessage", ObjectType.SystemMessage);
            s_filterId2ObjectType.Add("UserDefinedMessage", ObjectType.UserDefinedMessage);
            s_filterId2ObjectType.Add("ServiceMasterKey", ObjectType.ServiceMasterKey);
            s_filterId2ObjectType.Add("EndPoint", ObjectType.EndPoint);
            s_filterId2ObjectType.Add("Collation", ObjectType.Collation);
            s_filterId2ObjectType.Add("Audit", ObjectType.Audit);
            s_filterId2ObjectType.Add("ServerAuditSpecification", ObjectType.ServerAuditSpecification);
            s_filterId2ObjectType.Add("CryptographicProvider", ObjectType.CryptographicProvider);
            s_filterId2ObjectType.Add("Language", ObjectType.Language);
            s_filterId2ObjectType.Add("Fulltextservice", ObjectType.FullTextService);
            s_filterId2ObjectType.Add("ServerTrigger", ObjectType.ServerTrigger);
            s_filterId2ObjectType.Add("SQLServerServerRole", ObjectType.SqlServerEngineServerRole);
            s_filterId2ObjectType.Add("SQLServerBackupDevice", ObjectType.SqlServerEngineBackupDevice);
            s_filterId2ObjectType.Add("SQLServerCreadential", ObjectType.SqlServerEngineCredential);
            s_filterId2ObjectType.Add("SQLServerLinkedServer",
                                      ObjectType.SqlServerEngineLinkedServer);
            s_filterId2ObjectType.Add("SQLServerServerLogin", ObjectType.SqlServerEngineLogin);
            s_filterId2ObjectType.Add("Serveralert", ObjectType.ServerAlert);
            s_filterId2ObjectType.Add("Serverjob", ObjectType.ServerJob);
            s_filterId2ObjectType.Add("Serveroperator", ObjectType.ServerOperator);
            s_filterId2ObjectType.Add("Operatorcategory", ObjectType.OperatorCategory);
            s_filterId2ObjectType.Add("Proxyaccount", ObjectType.ProxyAccount);
            s_filterId2ObjectType.Add("Schedule", ObjectType.Schedule);
            s_filterId2ObjectType.Add("Targetserver", ObjectType.TargetServer);
            s_filterId2ObjectType.Add("Jobcategory", ObjectType.JobCategory);
            s_filterId2ObjectType.Add("Alertsystem", ObjectType.AletSystem);
            s_filterId2ObjectType.Add("Alertcategory", ObjectType.AlertCategory);
            s_filterId2ObjectType.Add("Availabilityreplica", ObjectType.AvailabilityReplica);
            s_filterId2ObjectType.Add("Databasereplicastate", ObjectType.DatabaseReplicaState);
            s_filterId2ObjectType.Add("Account", ObjectType.Account);
            s_filterId2ObjectType.Add("Availabilitydatabase", ObjectType.AvailabilityDatabase);
            // This lower-case-tail id is a separate key from "AvailabilityGroup" above and maps to
            // the same ObjectType.
            s_filterId2ObjectType.Add("Availabilitygroup", ObjectType.AvailabilityGroup);
            s_filterId2ObjectType.Add("Targetservergroup", ObjectType.TargetServerGroup);
            s_filterId2ObjectType.Add("Grouplistener", ObjectType.GroupListener);
            s_filterId2ObjectType.Add("ListenerIPadress", ObjectType.ListenerIpAdress);
            s_filterId2ObjectType.Add("Configurationvalue", ObjectType.ConfigurationValue);
            s_filterId2ObjectType.Add("Mailprofile", ObjectType.MailProfile);
        }

        /// <summary>
        /// Initializes the name of the filter type to object type.
        /// </summary>
        private static void InitFilterType2ObjectType()
        {
            // Built the same way as the id table. The first block is keyed by plural names; from
            // "Serveralert" on, the keys are the same names used as ids. Add again forbids
            // repeated keys.
            s_filterType2ObjectType =
                new Dictionary<string, ObjectType>();
            s_filterType2ObjectType.Add("Datatypes", ObjectType.Datatype);
            s_filterType2ObjectType.Add("Defaults", ObjectType.Default);
            s_filterType2ObjectType.Add("FullTextCatalogs", ObjectType.FullTextCatalog);
            s_filterType2ObjectType.Add("FulltextStoplists", ObjectType.FullTextStopList);
            s_filterType2ObjectType.Add("Functions", ObjectType.Function);
            s_filterType2ObjectType.Add("Procedures", ObjectType.Procedure);
            s_filterType2ObjectType.Add("Roles", ObjectType.Role);
            s_filterType2ObjectType.Add("Rules", ObjectType.Rule);
            s_filterType2ObjectType.Add("Tables", ObjectType.Table);
            s_filterType2ObjectType.Add("Triggers", ObjectType.Trigger);
            s_filterType2ObjectType.Add("Users", ObjectType.User);
            s_filterType2ObjectType.Add("Views", ObjectType.View);
            s_filterType2ObjectType.Add("Assemblies", ObjectType.Assembly);
            s_filterType2ObjectType.Add("AsymmetricKeys", ObjectType.AsymmetricKey);
            s_filterType2ObjectType.Add("Certificates", ObjectType.Certificate);
            s_filterType2ObjectType.Add("Contracts", ObjectType.Contract);
            s_filterType2ObjectType.Add("DDLTriggers", ObjectType.DDLTrigger);
            s_filterType2ObjectType.Add("EventNotifications", ObjectType.EventNotification);
            s_filterType2ObjectType.Add("MessageTypes", ObjectType.MessageType);
            s_filterType2ObjectType.Add("PartitionFunctions", ObjectType.PartitionFunction);
            s_filterType2ObjectType.Add("PartitionSchemes", ObjectType.PartitionScheme);
            s_filterType2ObjectType.Add("Queues", ObjectType.Queue);
            s_filterType2ObjectType.Add("RemoteServiceBindings", ObjectType.RemoteServiceBinding);
            s_filterType2ObjectType.Add("Routes", ObjectType.Route);
            s_filterType2ObjectType.Add("Schemas", ObjectType.Schema);
            s_filterType2ObjectType.Add("Services", ObjectType.Service);
            s_filterType2ObjectType.Add("SymmetricKeys", ObjectType.SymmetricKey);
            s_filterType2ObjectType.Add("Synonyms", ObjectType.Synonym);
            s_filterType2ObjectType.Add("XMLSchemaCollections", ObjectType.XMLSchemaCollection);
            s_filterType2ObjectType.Add("Indexes", ObjectType.Index);
            s_filterType2ObjectType.Add("Databases", ObjectType.Database);
            s_filterType2ObjectType.Add("Keys", ObjectType.Key);
            s_filterType2ObjectType.Add("SqlServers", ObjectType.SqlServer);
            s_filterType2ObjectType.Add("Permissions", ObjectType.Permission);
            s_filterType2ObjectType.Add("Alerts", ObjectType.Alert);
            s_filterType2ObjectType.Add("BackupDevices", ObjectType.BackupDevice);
            s_filterType2ObjectType.Add("Credentials", ObjectType.Credential);
            s_filterType2ObjectType.Add("Jobs", ObjectType.Job);
            s_filterType2ObjectType.Add("LinkedServers", ObjectType.LinkedServer);
            s_filterType2ObjectType.Add("Logins", ObjectType.Login);
            s_filterType2ObjectType.Add("Operators", ObjectType.Operator);
            s_filterType2ObjectType.Add("ServerRoles", ObjectType.ServerRole);
            s_filterType2ObjectType.Add("SearchPropertyLists", ObjectType.SearchPropertyList);
            s_filterType2ObjectType.Add("Sequences", ObjectType.Sequence);
            s_filterType2ObjectType.Add("SqlAgents", ObjectType.SqlAgent);
            s_filterType2ObjectType.Add("DatabaseMails", ObjectType.DatabaseMail);
            s_filterType2ObjectType.Add("AvailabilityGroups", ObjectType.AvailabilityGroup);
            s_filterType2ObjectType.Add("SystemDataTypes", ObjectType.SystemDataType);
            s_filterType2ObjectType.Add("SystemMessages", ObjectType.SystemMessage);
            s_filterType2ObjectType.Add("UserDefinedMessages", ObjectType.UserDefinedMessage);
            s_filterType2ObjectType.Add("ServiceMasterKeys", ObjectType.ServiceMasterKey);
            s_filterType2ObjectType.Add("EndPoints", ObjectType.EndPoint);
            s_filterType2ObjectType.Add("Collations", ObjectType.Collation);
            s_filterType2ObjectType.Add("Audits", ObjectType.Audit);
            s_filterType2ObjectType.Add("ServerAuditSpecifications", ObjectType.ServerAuditSpecification);
            s_filterType2ObjectType.Add("CryptographicProviders", ObjectType.CryptographicProvider);
            s_filterType2ObjectType.Add("Languages", ObjectType.Language);
            s_filterType2ObjectType.Add("Fulltextservices", ObjectType.FullTextService);
            s_filterType2ObjectType.Add("ServerTriggers", ObjectType.ServerTrigger);
            s_filterType2ObjectType.Add("SQLServerServerRoles", ObjectType.SqlServerEngineServerRole);
            s_filterType2ObjectType.Add("SQLServerBackupDevices", ObjectType.SqlServerEngineBackupDevice);
            s_filterType2ObjectType.Add("SQLServerCredentials", ObjectType.SqlServerEngineCredential);
            s_filterType2ObjectType.Add("SQLServerLinkedServers", ObjectType.SqlServerEngineLinkedServer);
            s_filterType2ObjectType.Add("SQLServerServerLogins", ObjectType.SqlServerEngineLogin);
            s_filterType2ObjectType.Add("Serveralert", ObjectType.ServerAlert);
            s_filterType2ObjectType.Add("Serverjob", ObjectType.ServerJob);
            s_filterType2ObjectType.Add("Serveroperator", ObjectType.ServerOperator);
            s_filterType2ObjectType.Add("Operatorcategory", ObjectType.OperatorCategory);
            s_filterType2ObjectType.Add("Proxyaccount", ObjectType.ProxyAccount);
            s_filterType2ObjectType.Add("Schedule", ObjectType.Schedule);
            s_filterType2ObjectType.Add("Targetserver", ObjectType.TargetServer);
            s_filterType2ObjectType.Add("Jobcategory", ObjectType.JobCategory);
            s_filterType2ObjectType.Add("Alertsystem", ObjectType.AletSystem);
            s_filterType2ObjectType.Add("Alertcategory", ObjectType.AlertCategory);
            s_filterType2ObjectType.Add("Availabilityreplica", ObjectType.AvailabilityReplica);
            s_filterType2ObjectType.Add("Databasereplicastate", ObjectType.DatabaseReplicaState);
            s_filterType2ObjectType.Add("Account", ObjectType.Account);
            s_filterType2ObjectType.Add("Availabilitydatabase", ObjectType.AvailabilityDatabase);
            s_filterType2ObjectType.Add("Availabilitygroup", ObjectType.AvailabilityGroup);
            s_filterType2ObjectType.Add("Targetservergroup", ObjectType.TargetServerGroup);
            s_filterType2ObjectType.Add("Grouplistener", ObjectType.GroupListener);
            s_filterType2ObjectType.Add("ListenerIPadress", ObjectType.ListenerIpAdress);
            s_filterType2ObjectType.Add("Configurationvalue", ObjectType.ConfigurationValue);
            s_filterType2ObjectType.Add("Mailprofile", ObjectType.MailProfile);
        }

        /// <summary>
        /// Initializes the type of the image2 object.
        /// </summary>
        private static void InitImageType2ObjectType()
        {
            // Each image kind maps to one ObjectType, and filter images stand in for some types:
            // ImageType.FilterIndex gives ObjectType.Index and ImageType.FilterFk gives
            // ObjectType.Key.
            s_imageType2ObjectType = new SortedDictionary<ImageType, ObjectType>();
            s_imageType2ObjectType.Add(ImageType.Alert, ObjectType.Alert);
            s_imageType2ObjectType.Add(ImageType.Assembly, ObjectType.Assembly);
            s_imageType2ObjectType.Add(ImageType.Asymmetric, ObjectType.AsymmetricKey);
            s_imageType2ObjectType.Add(ImageType.BackupDevice, ObjectType.BackupDevice);
            s_imageType2ObjectType.Add(ImageType.Certificate, ObjectType.Certificate);
            s_imageType2ObjectType.Add(ImageType.Contract, ObjectType.Contract);
            s_imageType2ObjectType.Add(ImageType.Credential, ObjectType.Credential);
            s_imageType2ObjectType.Add(ImageType.Database, ObjectType.Database);
            s_imageType2ObjectType.Add(ImageType.Datatype, ObjectType.Datatype);
            s_imageType2ObjectType.Add(ImageType.DdlTrigger, ObjectType.DDLTrigger);
            s_imageType2ObjectType.Add(ImageType.DefaultImage, ObjectType.Default);
            s_imageType2ObjectType.Add(ImageType.EventNotification, ObjectType.EventNotification);
            s_imageType2ObjectType.Add(ImageType.FulltextCatalog, ObjectType.FullTextCatalog);
            s_imageType2ObjectType.Add(ImageType.FulltextStopList, ObjectType.FullTextStopList);
            s_imageType2ObjectType.Add(ImageType.Function, ObjectType.Function);
            s_imageType2ObjectType.Add(ImageType.FilterIndex, ObjectType.Index);
            s_imageType2ObjectType.Add(ImageType.Job, ObjectType.Job);
            s_imageType2ObjectType.Add(ImageType.FilterFk, ObjectType.Key);
            s_imageType2ObjectType.Add(ImageType.LinkedServer, ObjectType.LinkedServer);
            s_imageType2ObjectType.Add(ImageType.Login, ObjectType.Login);
            s_imageType2ObjectType.Add(ImageType.MessageType, ObjectType.MessageType);
            s_imageType2ObjectType.Add(ImageType.OperatorImage, ObjectType.Operator);
            s_imageType2ObjectType.Add(ImageType.PartitionFunction, ObjectType.PartitionFunction);
            s_imageType2ObjectType.Add(ImageType.PartitionScheme, ObjectType.PartitionScheme);
            s_imageType2ObjectType.Add(ImageType.FilterPermission, ObjectType.Permission);
            s_imageType2ObjectType.Add(ImageType.Procedure, ObjectType.Procedure);
            s_imageType2ObjectType.Add(ImageType.Queue, ObjectType.Queue);
            s_imageType2ObjectType.Add(ImageType.RemoteServiceBinding, ObjectType.RemoteServiceBinding);
            s_imageType2ObjectType.Add(ImageType.Role, ObjectType.Role);
            s_imageType2ObjectType.Add(ImageType.Route, ObjectType.Route);
            s_imageType2ObjectType.Add(ImageType.Rule, ObjectType.Rule);
            s_imageType2ObjectType.Add(ImageType.Schema, ObjectType.Schema);
            s_imageType2ObjectType.Add(ImageType.ServerRole, ObjectType.ServerRole);
            s_imageType2ObjectType.Add(ImageType.Service, ObjectType.Service);
            s_imageType2ObjectType.Add(ImageType.Server, ObjectType.SqlServer);
            s_imageType2ObjectType.Add(ImageType.SearchPropertyList, ObjectType.SearchPropertyList);
            s_imageType2ObjectType.Add(ImageType.Sequence, ObjectType.Sequence);
            s_imageType2ObjectType.Add(ImageType.Symmetric, ObjectType.SymmetricKey);
            s_imageType2ObjectType.Add(ImageType.Synonym, ObjectType.Synonym);
            s_imageType2ObjectType.Add(ImageType.Table, ObjectType.Table);
            s_imageType2ObjectType.Add(ImageType.Trigger, ObjectType.Trigger);
            s_imageType2ObjectType.Add(ImageType.User, ObjectType.User);
            s_imageType2ObjectType.Add(ImageType.View, ObjectType.View);
            s_imageType2ObjectType.Add(ImageType.XmlSchemaCollection, ObjectType.XMLSchemaCollection);
        }

        /// <summary>
        /// Initializes the type of the item class2 image.
        /// </summary>
        private static void InitItemClass2ImageType()
        {
            // Some item classes share one image: Aggregate with UserFunc, CustomType with
            // UserType, and ApplicationRole with Role.
            s_itemClass2ImagetType = new SortedDictionary<ItemClass, ImageType>();
            s_itemClass2ImagetType.Add(ItemClass.Table, ImageType.Table);
            s_itemClass2ImagetType.Add(ItemClass.View, ImageType.View);
            s_itemClass2ImagetType.Add(ItemClass.StoredProc, ImageType.Procedure);
            s_itemClass2ImagetType.Add(ItemClass.UserFunc, ImageType.Function);
            s_itemClass2ImagetType.Add(ItemClass.Trigger, ImageType.Trigger);
            s_itemClass2ImagetType.Add(ItemClass.Rule, ImageType.Rule);
            s_itemClass2ImagetType.Add(ItemClass.Default, ImageType.DefaultImage);
            s_itemClass2ImagetType.Add(ItemClass.DDLTrigger, ImageType.DdlTrigger);
            s_itemClass2ImagetType.Add(ItemClass.UserType, ImageType.Datatype);
            s_itemClass2ImagetType.Add(ItemClass.Queue, ImageType.Queue);
            s_itemClass2ImagetType.Add(ItemClass.Assembly, ImageType.Assembly);
            s_itemClass2ImagetType.Add(ItemClass.Aggregate, ImageType.Function);
            s_itemClass2ImagetType.Add(ItemClass.CustomType, ImageType.Datatype);
            s_itemClass2ImagetType.Add(ItemClass.Role, ImageType.Role);
            s_itemClass2ImagetType.Add(ItemClass.Certificate, ImageType.Certificate);
            s_itemClass2ImagetType.Add(ItemClass.Schema, ImageType.Schema);
            s_itemClass2ImagetType.Add(ItemClass.Contract, ImageType.Contract);
            s_itemClass2ImagetType.Add(ItemClass.MessageTypeObject, ImageType.MessageType);
            s_itemClass2ImagetType.Add(ItemClass.XmlSchemaCollection, ImageType.XmlSchemaCollection);
            s_itemClass2ImagetType.Add(ItemClass.RemServiceBinding, ImageType.RemoteServiceBinding);
            s_itemClass2ImagetType.Add(ItemClass.Route, ImageType.Route);
            s_itemClass2ImagetType.Add(ItemClass.Service, ImageType.Service);
            s_itemClass2ImagetType.Add(ItemClass.Synonym, ImageType.Synonym);
            s_itemClass2ImagetType.Add(ItemClass.PartitionFunction, ImageType.PartitionFunction);
            s_itemClass2ImagetType.Add(ItemClass.PartitionScheme, ImageType.PartitionScheme);
            s_itemClass2ImagetType.Add(ItemClass.EventNotification, ImageType.EventNotification);
            s_itemClass2ImagetType.Add(ItemClass.FulltextCatalog, ImageType.FulltextCatalog);
            s_itemClass2ImagetType.Add(ItemClass.FulltextStopList, ImageType.FulltextStopList);
            s_itemClass2ImagetType.Add(ItemClass.ApplicationRole, ImageType.Role);
            s_itemClass2ImagetType.Add(ItemClass.User, ImageType.User);
            s_itemClass2ImagetType.Add(ItemClass.AsymmetricKey, ImageType.Asymmetric);
            s_itemClass2ImagetType.Add(ItemClass.Credential, ImageType.Credential);
            s_itemClass2ImagetType.Add(ItemClass.SymmetricKey, ImageType.Symmetric);
        }

        /// <summary>
        /// Initializes the type of the item class2 string.
        /// </summary>
        private static void InitItemClass2String()
        {
            // Names follow the same merges as the image table, so Aggregate reads "Function" and
            // ApplicationRole reads "Role".
            s_itemClass2String = new SortedDictionary<ItemClass, string>();
            s_itemClass2String.Add(ItemClass.Table, "Table");
            s_itemClass2String.Add(ItemClass.View, "View");
            s_itemClass2String.Add(ItemClass.StoredProc, "Procedure");
            s_itemClass2String.Add(ItemClass.UserFunc, "Function");
            s_itemClass2String.Add(ItemClass.Trigger, "Trigger");
            s_itemClass2String.Add(ItemClass.Rule, "Rule");
            s_itemClass2String.Add(ItemClass.Default, "Default");
            s_itemClass2String.Add(ItemClass.DDLTrigger, "DDL Trigger");
            s_itemClass2String.Add(ItemClass.UserType, "Datatype");
            s_itemClass2String.Add(ItemClass.Queue, "Queue");
            s_itemClass2String.Add(ItemClass.Assembly, "Assembly");
            s_itemClass2String.Add(ItemClass.Aggregate, "Function");
            s_itemClass2String.Add(ItemClass.CustomType, "Datatype");
            s_itemClass2String.Add(ItemClass.Role, "Role");
            s_itemClass2String.Add(ItemClass.Certificate, "Certificate");
            s_itemClass2String.Add(ItemClass.Schema, "Schema");
            s_itemClass2String.Add(ItemClass.Contract, "Contract");
            s_itemClass2String.Add(ItemClass.MessageTypeObject, "Message Type");
            s_itemClass2String.Add(ItemClass.XmlSchemaCollection, "XML Schema Collection");
            s_itemClass2String.Add(ItemClass.RemServiceBinding, "Remote Service Binding");
            s_itemClass2String.Add(ItemClass.Route, "Route");
            s_itemClass2String.Add(ItemClass.Service, "Service");
            s_itemClass2String.Add(ItemClass.Synonym, "Synonym");
            s_itemClass2String.Add(ItemClass.PartitionFunction, "Partition Function");
            s_itemClass2String.Add(ItemClass.PartitionScheme, "Partition Scheme");
            s_itemClass2String.Add(ItemClass.EventNotification, "Event Notification");
            s_itemClass2String.Add(ItemClass.FulltextCatalog, "Fulltext Catalog");
            s_itemClass2String.Add(ItemClass.FulltextStopList, "Fulltext Stop List");
            s_itemClass2String.Add(ItemClass.ApplicationRole, "Role");
            s_itemClass2String.Add(ItemClass.User, "User");
            s_itemClass2String.Add(ItemClass.AsymmetricKey, "Asymmetric Key");
            s_itemClass2String.Add(ItemClass.Credential, "Credential");
            s_itemClass2String.Add(ItemClass.SymmetricKey, "Symmetric Key");
        }

        /// <summary>
        /// Initializes the type of the object type2 SQL object.
        /// </summary>
        private static void InitObjectType2SqlObjClass()
        {
            // Keys are ObjectType values, so enumeration runs in ObjectType order. Only types
            // listed here can enable a load flag in CreateScripting, so Index, Key and Permission
            // never do.
            s_objectType2SqlObjClass =
                new SortedDictionary<ObjectType, SqlObjClass>();
            s_objectType2SqlObjClass.Add(ObjectType.Function, SqlObjClass.Function);
            s_objectType2SqlObjClass.Add(ObjectType.View, SqlObjClass.View);
            s_objectType2SqlObjClass.Add(ObjectType.Table, SqlObjClass.Table);
            s_objectType2SqlObjClass.Add(ObjectType.Procedure, SqlObjClass.Procedure);
            s_objectType2SqlObjClass.Add(ObjectType.Role, SqlObjClass.Role);
            s_objectType2SqlObjClass.Add(ObjectType.Default, SqlObjClass.Default);
            s_objectType2SqlObjClass.Add(ObjectType.Rule, SqlObjClass.Rule);
            s_objectType2SqlObjClass.Add(ObjectType.Trigger, SqlObjClass.Trigger);
            s_objectType2SqlObjClass.Add(ObjectType.Datatype, SqlObjClass.DataType);
            s_objectType2SqlObjClass.Add(ObjectType.User, SqlObjClass.User);
            s_objectType2SqlObjClass.Add(ObjectType.Schema, SqlObjClass.Schema);
            s_objectType2SqlObjClass.Add(ObjectType.XMLSchemaCollection, SqlObjClass.XmlSchemaCollection);
            s_objectType2SqlObjClass.Add(ObjectType.FullTextCatalog, SqlObjClass.FulltextCatalog);
            s_objectType2SqlObjClass.Add(ObjectType.FullTextStopList, SqlObjClass.FulltextStopList);
            s_objectType2SqlObjClass.Add(ObjectType.Synonym, SqlObjClass.Synonym);
            s_objectType2SqlObjClass.Add(ObjectType.DDLTrigger, SqlObjClass.DDLTrigger);
            s_objectType2SqlObjClass.Add(ObjectType.PartitionFunction,
                                         SqlObjClass.PartitionFunction);
            s_objectType2SqlObjClass.Add(ObjectType.PartitionScheme,
                                         SqlObjClass.PartitionScheme);
            s_objectType2SqlObjClass.Add(ObjectType.Service, SqlObjClass.Service);
            s_objectType2SqlObjClass.Add(ObjectType.Route, SqlObjClass.Route);
            s_objectType2SqlObjClass.Add(ObjectType.Queue, SqlObjClass.Queue);
            s_objectType2SqlObjClass.Add(ObjectType.MessageType, SqlObjClass.MessageType);
            s_objectType2SqlObjClass.Add(ObjectType.Contract, SqlObjClass.Contract);
            s_objectType2SqlObjClass.Add(ObjectType.Assembly, SqlObjClass.Assembly);
            s_objectType2SqlObjClass.Add(ObjectType.Certificate, SqlObjClass.Certificate);
            s_objectType2SqlObjClass.Add(ObjectType.EventNotification,
                                         SqlObjClass.EventNotification);
            s_objectType2SqlObjClass.Add(ObjectType.RemoteServiceBinding,
                                         SqlObjClass.RemoteServiceBinding);
            s_objectType2SqlObjClass.Add(ObjectType.SymmetricKey, SqlObjClass.SymmetricKey);
            s_objectType2SqlObjClass.Add(ObjectType.AsymmetricKey, SqlObjClass.AsymmetricKey);
            s_objectType2SqlObjClass.Add(ObjectType.Login, SqlObjClass.Login);
            s_objectType2SqlObjClass.Add(ObjectType.Alert, SqlObjClass.Alert);
            s_objectType2SqlObjClass.Add(ObjectType.BackupDevice, SqlObjClass.BackupDevice);
            s_objectType2SqlObjClass.Add(ObjectType.Job, SqlObjClass.Job);
            s_objectType2SqlObjClass.Add(ObjectType.LinkedServer, SqlObjClass.LinkedServer);
            s_objectType2SqlObjClass.Add(ObjectType.Operator, SqlObjClass.Operator);
            s_objectType2SqlObjClass.Add(ObjectType.ServerRole, SqlObjClass.ServerRole);
            s_objectType2SqlObjClass.Add(ObjectType.Credential, SqlObjClass.Credential);
            s_objectType2SqlObjClass.Add(ObjectType.SearchPropertyList, SqlObjClass.SearchPropertyList);
            s_objectType2SqlObjClass.Add(ObjectType.Sequence, SqlObjClass.Sequence);
        }

        /// <summary>
        /// Initializes the object types2000.
        /// </summary>
        private static void InitObjectTypes2000()
        {
            // The field is assigned before the items are added through the property, so the getter
            // finds it non-null and does not call this method again.
            s_objectTypes2000 = new List<ObjectType>();
            ObjectTypes2000.Add(ObjectType.Datatype);
            ObjectTypes2000.Add(ObjectType.Default);
            ObjectTypes2000.Add(ObjectType.FullTextCatalog);
            ObjectTypes2000.Add(ObjectType.Function);
            ObjectTypes2000.Add(ObjectType.Procedure);
            ObjectTypes2000.Add(ObjectType.Role);
            ObjectTypes2000.Add(ObjectType.Rule);
            ObjectTypes2000.Add(ObjectType.Table);
            ObjectTypes2000.Add(ObjectType.Trigger);
            ObjectTypes2000.Add(ObjectType.User);
            ObjectTypes2000.Add(ObjectType.View);
        }

        /// <summary>
        /// Initializes the object types2005.
        /// </summary>
        private static void InitObjectTypes2005()
        {
            // Same pattern: the field is set first, then items are added through the getter.
            s_objectTypes2005 = new List<ObjectType>();
            ObjectTypes2005.Add(ObjectType.Assembly);
            ObjectTypes2005.Add(ObjectType.AsymmetricKey);
            ObjectTypes2005.Add(ObjectType.Certificate);
            ObjectTypes2005.Add(ObjectType.Contract);
            ObjectTypes2005.Add(ObjectType.DDLTrigger);
            ObjectTypes2005.Add(ObjectType.FullTextStopList);
            ObjectTypes2005.Add(ObjectType.EventNotification);
            ObjectTypes2005.Add(ObjectType.MessageType);
            ObjectTypes2005.Add(ObjectType.PartitionFunction);
            ObjectTypes2005.Add(ObjectType.PartitionScheme);
            ObjectTypes2005.Add(ObjectType.Queue);
            ObjectTypes2005.Add(ObjectType.RemoteServiceBinding);
            ObjectTypes2005.Add(ObjectType.Route);
            ObjectTypes2005.Add(ObjectType.Schema);
            ObjectTypes2005.Add(ObjectType.Service);
            ObjectTypes2005.Add(ObjectType.SymmetricKey);
            ObjectTypes2005.Add(ObjectType.Synonym);
            ObjectTypes2005.Add(ObjectType.XMLSchemaCollection);
        }

        /// <summary>
        /// Fills the field directly rather than through the property.
        /// </summary>
        private static void InitObjectTypes2012() {
            s_objectTypes2012 = new List<ObjectType>();
            s_objectTypes2012.Add(ObjectType.SearchPropertyList);
            s_objectTypes2012.Add(ObjectType.Sequence);
        }

        /// <summary>
        /// Initializes the server object types.
        /// </summary>
        private static void InitServerObjectTypes()
        {
            // Same field-first pattern as the object type lists above.
            s_serverObjectTypes = new List<ObjectType>();
            ServerObjectTypes.Add(ObjectType.Alert);
            ServerObjectTypes.Add(ObjectType.BackupDevice);
            ServerObjectTypes.Add(ObjectType.Credential);
            ServerObjectTypes.Add(ObjectType.Job);
            ServerObjectTypes.Add(ObjectType.LinkedServer);
            ServerObjectTypes.Add(ObjectType.Login);
            ServerObjectTypes.Add(ObjectType.Operator);
            ServerObjectTypes.Add(ObjectType.ServerRole);
            ServerObjectTypes.Add(ObjectType.SqlAgent);
            ServerObjectTypes.Add(ObjectType.DatabaseMail);
            ServerObjectTypes.Add(ObjectType.AvailabilityGroup);
            ServerObjectTypes.Add(ObjectType.SystemDataType);
            ServerObjectTypes.Add(ObjectType.SystemMessage);
            ServerObjectTypes.Add(ObjectType.UserDefinedMessage);
            ServerObjectTypes.Add(ObjectType.ServiceMasterKey);
            ServerObjectTypes.Add(ObjectType.EndPoint);
            ServerObjectTypes.Add(ObjectType.Collation);
            ServerObjectTypes.Add(ObjectType.Audit);
            ServerObjectTypes.Add(ObjectType.ServerAuditSpecification);
            ServerObjectTypes.Add(ObjectType.CryptographicProvider);
            ServerObjectTypes.Add(ObjectType.Language);
            ServerObjectTypes.Add(ObjectType.FullTextService);
            ServerObjectTypes.Add(ObjectType.ServerTrigger);
            ServerObjectTypes.Add(ObjectType.SqlServerEngineServerRole);
            ServerObjectTypes.Add(ObjectType.SqlServerEngineBackupDevice);
            ServerObjectTypes.Add(ObjectType.SqlServerEngineCredential);
            ServerObjectTypes.Add(ObjectType.SqlServerEngineLinkedServer);
            ServerObjectTypes.Add(ObjectType.SqlServerEngineLogin);
        }

        /// <summary>
        /// Initializes the type of the SQL object class2 image.
        /// </summary>
        private static void InitSqlObjClass2ImageType()
        {
            // Covers the classes that have their own tree image, including FileGroup. AppRole
            // shows with the role image.
            s_sqlObjClass2ImageType =
                new SortedDictionary<SqlObjClass, ImageType>();
            s_sqlObjClass2ImageType.Add(SqlObjClass.AppRole, ImageType.Role);
            s_sqlObjClass2ImageType.Add(SqlObjClass.Assembly, ImageType.Assembly);
            s_sqlObjClass2ImageType.Add(SqlObjClass.AsymmetricKey, ImageType.Asymmetric);
            s_sqlObjClass2ImageType.Add(SqlObjClass.Certificate, ImageType.Certificate);
            s_sqlObjClass2ImageType.Add(SqlObjClass.Contract, ImageType.Contract);
            s_sqlObjClass2ImageType.Add(SqlObjClass.Credential, ImageType.Credential);
            s_sqlObjClass2ImageType.Add(SqlObjClass.DDLTrigger, ImageType.DdlTrigger);
            s_sqlObjClass2ImageType.Add(SqlObjClass.DataType, ImageType.Datatype);
            s_sqlObjClass2ImageType.Add(SqlObjClass.Default, ImageType.DefaultImage);
            s_sqlObjClass2ImageType.Add(SqlObjClass.EventNotification, ImageType.EventNotification);
            s_sqlObjClass2ImageType.Add(SqlObjClass.FileGroup, ImageType.Filegroup);
            s_sqlObjClass2ImageType.Add(SqlObjClass.FulltextCatalog, ImageType.FulltextCatalog);
            s_sqlObjClass2ImageType.Add(SqlObjClass.FulltextStopList, ImageType.FulltextStopList);
            s_sqlObjClass2ImageType.Add(SqlObjClass.Function, ImageType.Function);
            s_sqlObjClass2ImageType.Add(SqlObjClass.MessageType, ImageType.MessageType);
            s_sqlObjClass2ImageType.Add(SqlObjClass.PartitionFunction, ImageType.PartitionFunction);
            s_sqlObjClass2ImageType.Add(SqlObjClass.PartitionScheme, ImageType.PartitionScheme);
            s_sqlObjClass2ImageType.Add(SqlObjClass.Procedure, ImageType.Procedure);
            s_sqlObjClass2ImageType.Add(SqlObjClass.Queue, ImageType.Queue);
            s_sqlObjClass2ImageType.Add(SqlObjClass.RemoteServiceBinding, ImageType.RemoteServiceBinding);
            s_sqlObjClass2ImageType.Add(SqlObjClass.Role, ImageType.Role);
            s_sqlObjClass2ImageType.Add(SqlObjClass.Route, ImageType.Route);
            s_sqlObjClass2ImageType.Add(SqlObjClass.Rule, ImageType.Rule);
            s_sqlObjClass2ImageType.Add(SqlObjClass.Schema, ImageType.Schema);
            s_sqlObjClass2ImageType.Add(SqlObjClass.Service, ImageType.Service);
            s_sqlObjClass2ImageType.Add(SqlObjClass.SymmetricKey, ImageType.Symmetric);
            s_sqlObjClass2ImageType.Add(SqlObjClass.Synonym, ImageType.Synonym);
            s_sqlObjClass2ImageType.Add(SqlObjClass.Table, ImageType.Table);
            s_sqlObjClass2ImageType.Add(SqlObjClass.Trigger, ImageType.Trigger);
            s_sqlObjClass2ImageType.Add(SqlObjClass.User, ImageType.User);
            s_sqlObjClass2ImageType.Add(SqlObjClass.View, ImageType.View);
            s_sqlObjClass2ImageType.Add(SqlObjClass.XmlSchemaCollection, ImageType.XmlSchemaCollection);
        }

        /// <summary>
        /// Initializes the type of the SQL object class2 string.
        /// </summary>
        private static void InitSqlObjClass2String()
        {
            // A few entries are cased differently from the item-class names: "Asymmetric key" here
            // against "Asymmetric Key" there, and "Xml Schema Collection" against "XML Schema
            // Collection".
            s_sqlObjClass2String = new SortedDictionary<SqlObjClass, string>();
            s_sqlObjClass2String.Add(SqlObjClass.AppRole, "Role");
            s_sqlObjClass2String.Add(SqlObjClass.Assembly, "Assembly");
            s_sqlObjClass2String.Add(SqlObjClass.AsymmetricKey, "Asymmetric key");
            s_sqlObjClass2String.Add(SqlObjClass.Certificate, "Certificate");
            s_sqlObjClass2String.Add(SqlObjClass.Contract, "Contract");
            s_sqlObjClass2String.Add(SqlObjClass.Credential, "Credential");
            s_sqlObjClass2String.Add(SqlObjClass.DDLTrigger, "DDL Trigger");
            s_sqlObjClass2String.Add(SqlObjClass.DataType, "Datatype");
            s_sqlObjClass2String.Add(SqlObjClass.Default, "Default");
            s_sqlObjClass2String.Add(SqlObjClass.EventNotification, "Event Notification");
            s_sqlObjClass2String.Add(SqlObjClass.FileGroup, "Filegroup");
            s_sqlObjClass2String.Add(SqlObjClass.FulltextCatalog, "Fulltext Catalog");
            s_sqlObjClass2String.Add(SqlObjClass.FulltextStopList, "Fulltext Stop List");
            s_sqlObjClass2String.Add(SqlObjClass.Function, "Function");
            s_sqlObjClass2String.Add(SqlObjClass.MessageType, "Message Type");
            s_sqlObjClass2String.Add(SqlObjClass.PartitionFunction, "Partition Function");
            s_sqlObjClass2String.Add(SqlObjClass.PartitionScheme, "Partition Scheme");
            s_sqlObjClass2String.Add(SqlObjClass.Procedure, "Procedure");
            s_sqlObjClass2String.Add(SqlObjClass.Queue, "Queue");
            s_sqlObjClass2String.Add(SqlObjClass.RemoteServiceBinding, "Remote Service Binding");
            s_sqlObjClass2String.Add(SqlObjClass.Role, "Role");
            s_sqlObjClass2String.Add(SqlObjClass.Route, "Route");
            s_sqlObjClass2String.Add(SqlObjClass.Rule, "Rule");
            s_sqlObjClass2String.Add(SqlObjClass.Schema, "Schema");
            s_sqlObjClass2String.Add(SqlObjClass.Service, "Service");
            s_sqlObjClass2String.Add(SqlObjClass.SymmetricKey, "Symmetric key");
            s_sqlObjClass2String.Add(SqlObjClass.Synonym, "Synonym");
            s_sqlObjClass2String.Add(SqlObjClass.Table, "Table");
            s_sqlObjClass2String.Add(SqlObjClass.Trigger, "Trigger");
            s_sqlObjClass2String.Add(SqlObjClass.User, "User");
            s_sqlObjClass2String.Add(SqlObjClass.View, "View");
            s_sqlObjClass2String.Add(SqlObjClass.XmlSchemaCollection, "Xml Schema Collection");
        }

        /// <summary>
        /// Decides whether text can be written without brackets by reading it as a sequence of
        /// plain parts and quoted parts. Plain parts may hold letters, digits, "_", "@" and "$". A
        /// quoted part opens with a double quote or "[" and closes with the same quote or "]",
        /// where a doubled closer stands for one literal closer. "Orders" and "[Order Lines]" give
        /// true, "Order Lines" and "a.b" give false, and an empty string gives true.
        /// </summary>
        private static bool IsIdentifier(string text)
        {
            int index = 0;
            while (index < text.Length)
            {
                char current = text[index];
                if (current == '"' || current == '[')
                {
                    // A double quote closes a double-quoted part and "]" closes a bracketed one. A
                    // "[" inside either kind is plain content.
                    char closing = (current == '"') ? '"' : ']';
                    index++;
                    while (index < text.Length)
                    {
                        if (text[index] == closing)
                        {
                            // A closer that is the last character ends the text inside a valid
                            // quoted part, so the whole text passes. Any earlier plain parts have
                            // already been checked.
                            if (index == text.Length - 1)
                            {
                                return true;
                            }

                            // A closer not followed by a second closer ends the quoted part, and
                            // scanning resumes after it: "[a]b" continues at "b".
                            if (text[index + 1] != closing)
                            {
                                index++;
                                break;
                            }

                            // Two closers in a row are an escaped literal. This step and the
                            // increment below move past both, so "[a]]b]" stays inside one quoted
                            // part until its final "]".
                            index++;
                        }

                        // Reaching the end of the text inside an unclosed quoted run gives false
                        // below. Example: "[abc" gives false.
                        index++;
                    }

                    if (index >= text.Length)
                    {
                        return false;
                    }
                }
                else
                {
                    // A plain part stops at the next opening quote, so mixed text such as
                    // "abc[def]" is checked as a plain part followed by a quoted part.
                    // Char.IsLetterOrDigit accepts any Unicode letter or digit, and a leading
                    // digit is not rejected.
                    while (index < text.Length && text[index] != '"' && text[index] != '[')
                    {
                        if (!Char.IsLetterOrDigit(text[index]) &&
                            text[index] != '_' &&
                            text[index] != '@' &&
                            text[index] != '$')
                        {
                            return false;
                        }

                        index++;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Reads each child of the options element by its "id" attribute and, for simple settings,
        /// its "val" attribute, writing into options or the filter. Children without an id are
        /// skipped, and unknown ids are ignored. Entries apply in document order, so a later entry
        /// overwrites anything an earlier one set on the same property.
        /// </summary>
        private static void LoadOptionsNode(XmlNode optionNode, DocOptions options, Filter filter)
        {
            foreach (XmlNode node in optionNode.ChildNodes)
            {
                XmlElement elem = node as XmlElement;
                // For elements, GetAttribute returns an empty string when "id" is absent, and the
                // check below then skips the node.
                string id = (elem != null) ? elem.GetAttribute("id") : node.Attributes["id"].Value;
                if (!String.IsNullOrEmpty(id))
                {
                    XmlAttribute attrVal = node.Attributes["val"];
                    // A missing "val" attribute leaves val null. The numeric entries then throw in
                    // Int32.Parse, while the text entries store null.
                    string val = (attrVal == null) ? null : attrVal.Value;

                    switch (id)
                    {
                        //Document
                        case "Info":
                            // Numeric flags are true only for the value 1. "0", "2" or "-1" all
                            // give false, and non-numeric text throws FormatException.
                            options.DbOptions.DbDetails.DatabaseSummaryInfo = Int32.Parse(val, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "IncludeSystemObjects":
                            // IncludeSystemObjects is also set by the "PerformanceIntensive" bit
                            // mask below, so whichever of the two entries comes later in the file
                            // decides it. The same holds for "DDL".
                            options.DbOptions.PerfomanceIntensive.IncludeSystemObjects = Int32.Parse(val, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "DocTitleTemplate":
                            options.DocTitleTemplate = val;
                            break;
                        case "TopContent":
                            options.TopContent = val;
                            break;
                        case "BottomContent":
                            options.BottomContent = val;
                            break;
                        case "CopyrightLink":
                            options.CopyrightLink = val;
                            break;
                        case "CopyrightText":
                            options.CopyrightText = val;
                            break;
                        case "CopyrightAuthor":
                            options.CopyrightAuthor = val;
                            break;
                        case "CopyrightComments":
                            options.CopyrightComments = val;
                            break;
                        case "ExtPropName":
                            options.DbOptions.ExtPropName = val;
                            break;
                        case "ShowEmptySections":
                            options.ShowEmptySections = Int32.Parse(val, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "ShowEmptyNodes":
                            options.ShowEmptyNodes = Int32.Parse(val, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "ShowSrvNode":
                            options.ShowSrvNode = Int32.Parse(val, CultureInfo.InvariantCulture) == 1;
                            break;
                        //Sections
                        case "ExtProperties":
                            options.DbOptions.ExtProperties = Int32.Parse(val, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "DataModels":
                            options.DbOptions.DataModels = Int32.Parse(val, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "ResultSet":
                            options.DbOptions.ResultSet = Int32.Parse(val, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "Glossary":
                            options.DbOptions.Glossary = Int32.Parse(val, CultureInfo.InvariantCulture) == 1;
                            break;
                        //Database
                        case "ShowDefaultOwner":
                            options.DbOptions.OptionalItems.ShowDefaultOwner = Int32.Parse(val, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "DDL":
                            options.DbOptions.PerfomanceIntensive.Ddl = Int32.Parse(val, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "GroupOwner":
                            options.DbOptions.GroupOwner = Int32.Parse(val, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "GroupFilegroup":
                            options.DbOptions.GroupFileGroup = Int32.Parse(val, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "GroupPartitionScheme":
                            options.DbOptions.GroupPartitionScheme = Int32.Parse(val, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "GraphicalScale":
                            // Integer settings are stored without a range check.
                            options.DbOptions.GraphicDependencyScale = Int32.Parse(val, CultureInfo.InvariantCulture);
                            break;
                        case "MaxChildrenDepthLevel":
                            options.DbOptions.MaxChildrenDepthLevel = Int32.Parse(val,CultureInfo.InvariantCulture);
                            break;
                        case "ShowWordToc":
                            options.DbOptions.ShowWordToc = Int32.Parse(val,CultureInfo.InvariantCulture) == 1;
                            break;
                        case "GraphicalDependencyType":
                            // The integer is cast straight to the enum, so a number with no named
                            // member is stored as it is.
                            options.DbOptions.GraphicDependencyType = (DependencyDisplayType)Int32.Parse(val, CultureInfo.InvariantCulture);
                            break;
                        case "GraphicalDependencyLayout":
                            options.DbOptions.GraphicDependencyLayout = (LayoutType)Int32.Parse(val,CultureInfo.InvariantCulture);
                            break;
                        case "DependencyUseShortName":
                            options.DbOptions.DependencyUseShortName = Int32.Parse(val, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "PerformanceIntensive":
                            // Unpacks a bit mask: 1 syntax highlighting, 2 graphic dependencies, 8
                            // dependencies, 16 explicit parsing, 32 statistical analysis, 64
                            // system objects, 128 DDL and 1024 extra attributes. For example, 138
                            // is 128 + 8 + 2, which turns on Ddl, Dependencies and
                            // GraphicDependencies and clears the other five. Other bits are
                            // ignored.
                            int intVal = Int32.Parse(val, CultureInfo.InvariantCulture);
                            options.DbOptions.PerfomanceIntensive.SyntaxHighlighting = (intVal & 1) > 0;
                            options.DbOptions.PerfomanceIntensive.StatisticalDataAnalysis = (intVal & 32) > 0;
                            options.DbOptions.PerfomanceIntensive.ExtraAttributes = (intVal & 1024) > 0;
                            options.DbOptions.PerfomanceIntensive.IncludeSystemObjects = (intVal & 64) > 0;
                            options.DbOptions.PerfomanceIntensive.Ddl = (intVal & 128) > 0;
                            options.DbOptions.PerfomanceIntensive.ExplicitlyParse = (intVal & 16) > 0;
                            options.DbOptions.PerfomanceIntensive.Dependencies = (intVal & 8) > 0;
                            options.DbOptions.PerfomanceIntensive.GraphicDependencies = (intVal & 2) > 0;
                            break;
                        //FILTER VALUES
                        case "Table":
                            // Per-type filter entries hand the whole node to the matching option
                            // object, which reads its own attributes.
                            options.DbOptions.TableOptions.ImportFromXml(node);
                            break;
                        case "View":
                            options.DbOptions.ViewOptions.ImportFromXml(node);
                            break;
                        case "Trigger":
                            options.DbOptions.TriggerOptions.ImportFromXml(node);
                            break;
                        case "Procedure":
                            options.DbOptions.ProcedureOptions.ImportFromXml(node);
                            break;
                        case "Function":
                            options.DbOptions.FunctionOptions.ImportFromXml(node);
                            break;
                        case "Datatype":
                            options.DbOptions.DatatypeOptions.ImportFromXml(node);
                            break;
                        case "Rule":
                            options.DbOptions.RuleOptions.ImportFromXml(node);
                            break;
                        case "Default":
                            options.DbOptions.DefaultOptions.ImportFromXml(node);
                            break;
                        case "User":
                            options.DbOptions.UserOptions.ImportFromXml(node);
                            break;
                        case "Role":
                            options.DbOptions.RoleOptions.ImportFromXml(node);
                            break;
                        case "Assembly":
                            options.DbOptions.AssemblyOptions.ImportFromXml(node);
                            break;
                        case "Synonym":
                            options.DbOptions.SynonymOptions.ImportFromXml(node);
                            break;
                        case "PartitionFunction":
                            options.DbOptions.PartitionFunctionOptions.ImportFromXml(node);
                            break;
                        case "PartitionScheme":
                            options.DbOptions.PartitionSchemeOptions.ImportFromXml(node);
                            break;
                        case "FullTextCatalog":
                            options.DbOptions.FullTextCatalogOptions.ImportFromXml(node);
                            break;
                        case "FullTextStoplist":
                            options.DbOptions.FullTextStopListOptions.ImportFromXml(node);
                            break;
                        case "Schema":
                            options.DbOptions.SchemaOptions.ImportFromXml(node);
                            break;
                        case "XMLSchemaCollection":
                            options.DbOptions.XmlSchemaCollectionOptions.ImportFromXml(node);
                            break;
                        case "DDLTrigger":
                            options.DbOptions.DdlTriggerOptions.ImportFromXml(node);
                            break;
                        case "MessageType":
                            options.DbOptions.MessageTypeOptions.ImportFromXml(node);
                            break;
                        case "Contract":
                            options.DbOptions.ContractOptions.ImportFromXml(node);
                            break;
                        case "Queue":
                            options.DbOptions.QueueOptions.ImportFromXml(node);
                            break;
                        case "Service":
                            options.DbOptions.ServiceOptions.ImportFromXml(node);
                            break;
                        case "Route":
                            options.DbOptions.RouteOptions.ImportFromXml(node);
                            break;
                        case "EventNotification":
                            options.DbOptions.EventNotificationOptions.ImportFromXml(node);
                            break;
                        case "RemoteServiceBinding":
                            options.DbOptions.RemoteServiceBindingOptions.ImportFromXml(node);
                            break;
                        case "AsymmetricKey":
                            options.DbOptions.AsymmetricKeyOptions.ImportFromXml(node);
                            break;
                        case "Certificate":
                            options.DbOptions.CertificateOptions.ImportFromXml(node);
                            break;
                        case "SymmetricKey":
                            options.DbOptions.SymmetricKeyOptions.ImportFromXml(node);
                            break;
                        case "SearchPropertyList":
                            options.DbOptions.SearchPropertyListOptions.ImportFromXml(node);
                            break;
                        case "Sequence":
                            options.DbOptions.SequenceOptions.ImportFromXml(node);
                            break;
                        //Server
                        case "Server":
                            // Server, SSIS, SSAS, SSRS and Tableau settings are likewise read from
                            // the node by their own option objects.
                            options.ServerOptions.ImportFromXml(node);
                            break;
                        //SSIS
                        case "SSIS":
                            options.SsisOptions.ImportFromXml(node);
                            break;
                        //SSAS
                        case "SSAS":
                            options.SsasOptions.ImportFromXml(node);
                            break;
                        //SSRS    
                        case "SSRS":
                            options.SsrsOptions.ImportFromXml(node);
                            break;
                        //Tableau
                        case "Tableau":
                            options.TableauOptions.ImportFromXml(node);
                            break;
                        //FILTER
                        case "DbNames":
                            filter.LoadDbNames(node, IsLegacyProjectFile);
                            break;
                        case "SelectedObjects":
                            // Selections for database objects, server-level objects and
                            // server-engine-level objects go to three separate filter loaders.
                            filter.LoadSelectedObjects(node);
                            break;
                        case "SelectedServerLevelObjects":
                            filter.LoadSelectedServerLevelObjects(node);
                            break;
                        case "SelectedServerEngineLevelObjects":
                            filter.LoadSelectedServerEngineLevelObjects(node);
                            break;
                        case "DocumentServerProperties":
                            // "true" in any letter case gives true. Any other text, "1" included,
                            // gives false, and a missing val throws NullReferenceException.
                            options.DocumentServerProperties = val.ToUpperInvariant() == "TRUE";
                            break;
                        case "DocumentServerObjects":
                            options.DocumentServerObjects = val.ToUpperInvariant() == "TRUE";
                            break;
                        case "DbObjectOptions":
                            // Per-object options are read by the collection's own FromXml rather
                            // than ImportFromXml.
                            options.DbOptions.DbObjectOptionCollection.FromXml(node);
                            break;
                        case "SharePoint":
                            options.SharePointOptions.ImportFromXml(node);
                            break;
                        case "SharePointObjects":
                            options.SharePointObjects.ImportFromXml(node);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Shared pattern read by FormatDate. It starts as "MM/dd/yyyy", and only SetDateFormat
        /// changes it, for every caller at once.
        /// </summary>
        internal static string DateFormat { get; private set; } = "MM/dd/yyyy";
    }
}
