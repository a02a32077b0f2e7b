using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace SelsaRen.Common.Scripting.Types
{
    /// <summary>
    /// Helper class for generating sript of objects.
    /// </summary>
    internal static class AddObjectHelper
    {
        /*!
        * \fn static private Dictionary<SqlObjClass, string> FilterByTypes
        * 
        * \brief
        * Gets filter by types.
        *
        * \returns 
        * Dictionary object with filter.
        *
        * Gets filter by types.
        * */
        /// <summary> Gets filter by types. </summary>
        ///
        /// <value> The filter by types. </value>
        private static Dictionary<SqlObjClass, string> FilterByTypes
        {
            // The filter table is built lazily on first use. Two threads racing here may each
            // build a dictionary and one result is kept; the contents are identical and never
            // modified, so either result is equivalent.
            get { return s_filterByTypes ?? (s_filterByTypes = InitializeFilterByTypes()); }
        }

        /*!
        * \fn internal static bool IsSql2005(int serverVersion)
        *
        * \brief
        * Query if SQL 2005 version
        * 
        * \param serverVersion
        * Current SQL Server version
        *
        * \returns 
        * true if SQL 2005, false if not
        *
        * Query if SQL 2005 version
        * */
        /// <summary> Query if this object is s q l 2005. </summary>
        ///
        /// <param name="serverVersion"> Version of the server. </param>
        ///
        /// <returns> true if s q l 2005, false if not. </returns>
        internal static bool IsSql2005(int serverVersion)
        {
            // Version numbers are major version times ten: 90 is 9.0, 100 is 10.0, and so on. Each
            // IsSqlNNNN range is half-open, so a value falls into exactly one release bucket.
            return serverVersion >= 90 && serverVersion < 100;
        }

        /*!
        * \fn internal static bool IsSql2008(int serverVersion)
        *
        * \brief
        * Query if SQL 2008 version
        * 
        * \param serverVersion
        * Current SQL Server version
        *
        * \returns 
        * true if SQL 2008, false if not
        *
        * Query if SQL 2008 version.
        * */
        /// <summary> Query if this object is s q l 2008. </summary>
        ///
        /// <param name="serverVersion"> Version of the server. </param>
        ///
        /// <returns> true if s q l 2008, false if not. </returns>
        internal static bool IsSql2008(int serverVersion)
        {
            return serverVersion >= 100 && serverVersion < 110;
        }

        /*!
        * \fn internal static bool IsSql2012(int serverVersion)
        *
        * \brief
        * Query if SQL 2012 version
        * 
        * \param serverVersion
        * Current SQL Server version
        *
        * \returns 
        * true if SQL 2012, false if not
        *
        * Query if SQL 2012 version.
        * */
        /// <summary> Query if this object is s q l 2012. </summary>
        ///
        /// <param name="serverVersion"> Version of the server. </param>
        ///
        /// <returns> true if s q l 2012, false if not. </returns>
        internal static bool IsSql2012(int serverVersion)
        {
            return serverVersion >= 110 && serverVersion < 120;
        }

        /*!
        * \fn internal static bool IsSql2014(int serverVersion)
        *
        * \brief
        * Query if SQL 2014 version
        * 
        * \param serverVersion
        * Current SQL Server version
        *
        * \returns 
        * true if SQL 2014, false if not
        *
        * Query if SQL 2014 version.
        * */
        /// <summary> Query if this object is s q l 2014. </summary>
        ///
        /// <param name="serverVersion"> Version of the server. </param>
        ///
        /// <returns> true if s q l 2014, false if not. </returns>
        internal static bool IsSql2014(int serverVersion)
        {
            return serverVersion >= 120 && serverVersion < 130;
        }

        /*!
        * \fn internal static bool IsSql2014Compatible(int serverVersion)
        *
        * \brief
        * Query if SQL server is compatible with SQL2014 sql syntax and features
        *
        * \param serverVersion
        *
        * \returns 
        * true if it is compatible
        *
        * Query if SQL server is compatible with SQL2014 sql syntax and features
        * */
        /// <summary> Query if this object is s q l 2014 compatible. </summary>
        ///
        /// <param name="serverVersion"> Version of the server. </param>
        ///
        /// <returns> true if s q l 2014 compatible, false if not. </returns>
        internal static bool IsSql2014Compatible(int serverVersion)
        {
            // The "Compatible" checks have no upper bound, so they also hold for every later
            // release. For example, 150 passes IsSql2014Compatible, IsSql2016Compatible and
            // IsSql2017Compatible.
            return serverVersion >= 120;
        }

        /*!
        * \fn internal static bool IsSql2016(int serverVersion)
        *
        * \brief
        * Query if SQL 2016 version
        * 
        * \param serverVersion
        * Current SQL Server version
        *
        * \returns 
        * true if SQL 2016, false if not
        *
        * Query if SQL 2016 version.
        * */
        /// <summary> Query if this object is s q l 2016. </summary>
        ///
        /// <param name="serverVersion"> Version of the server. </param>
        ///
        /// <returns> true if s q l 2016, false if not. </returns>
        internal static bool IsSql2016(int serverVersion)
        {
            return serverVersion >= 130 && serverVersion < 140;
        }

        /*!
        * \fn internal static bool IsSql2017(int serverVersion)
        *
        * \brief
        * Query if this object is s q l 2017.
        *
        * \param serverVersion
        * Version of the server.
        *
        * \returns 
        * true if s q l 2017, false if not.
        *
        * Query if this object is s q l 2017.
        * */
        /// <summary> Query if this object is s q l 2017. </summary>
        ///
        /// <param name="serverVersion"> Version of the server. </param>
        ///
        /// <returns> true if s q l 2017, false if not. </returns>
        internal static bool IsSql2017(int serverVersion)
        {
            return serverVersion >= 140 && serverVersion < 150;
        }

        /*!
        * \fn internal static bool IsSql2019(int serverVersion)
        *
        * \brief
        * Query if this object is s q l 2019.
        *
        * \param serverVersion
        * Version of the server.
        *
        * \returns 
        * true if s q l 2019, false if not.
        *
        * Query if this object is s q l 2019.
        * */
        /// <summary> Query if this object is s q l 2019. </summary>
        ///
        /// <param name="serverVersion"> Version of the server. </param>
        ///
        /// <returns> true if s q l 2019, false if not. </returns>
        internal static bool IsSql2019(int serverVersion)
        {
            // Unlike the other release checks, this one is open-ended, so any version of 150 or
            // more counts here.
            return serverVersion >= 150;
        }

        /*!
        * \fn internal static bool IsSql2016Compatible(int serverVersion)
        *
        * \brief
        * Query if SQL server is compatible with SQL2016 sql syntax and features
        *
        * \param serverVersion
        *
        * \returns 
        * true if it is compatible
        *
        * Query if SQL server is compatible with SQL2016 sql syntax and features
        * */
        /// <summary> Query if this object is s q l 2016 compatible. </summary>
        ///
        /// <param name="serverVersion"> Version of the server. </param>
        ///
        /// <returns> true if s q l 2016 compatible, false if not. </returns>
        internal static bool IsSql2016Compatible(int serverVersion)
        {
            return serverVersion >= 130;
        }

        /*!
        * \fn internal static bool IsSql2017Compatible(int serverVersion)
        *
        * \brief
        * Query if SQL server is compatible with SQL2017 sql syntax and features.
        *
        * \param serverVersion
        * Version of the server.
        *
        * \returns 
        * true if it is compatible.
        *
        * Query if SQL server is compatible with SQL2017 sql syntax and features.
        * */
        /// <summary> Query if this object is s q l 2017 compatible. </summary>
        ///
        /// <param name="serverVersion"> Version of the server. </param>
        ///
        /// <returns> true if s q l 2017 compatible, false if not. </returns>
        internal static bool IsSql2017Compatible(int serverVersion)
        {
            return serverVersion >= 140;
        }

        /*!
        * \fn internal static bool IsSql2019Compatible(int serverVersion)
        *
        * \brief
        * Query if SQL server is compatible with SQL2019 sql syntax and features.
        *
        * \param serverVersion
        * Version of the server.
        *
        * \returns 
        * true if it is compatible.
        *
        * Query if SQL server is compatible with SQL2019 sql syntax and features.
        * */
        /// <summary> Query if this object is s q l 2019 compatible. </summary>
        ///
        /// <param name="serverVersion"> Version of the server. </param>
        ///
        /// <returns> true if s q l 2019 compatible, false if not. </returns>
        internal static bool IsSql2019Compatible(int serverVersion)
        {
            return serverVersion >= 150;
        }

        /*!
        * \fn internal static bool IsAzure(int serverVersion)
        *
        * \brief
        * Query if SQL Azure version
        * 
        * \param serverVersion
        * Current SQL Server version
        *
        * \returns 
        * true if SQL Azure version, false if not SQL Azure
        *
        * Query if SQL Azure version.
        * */
        /// <summary> Query if this object is azure. </summary>
        ///
        /// <param name="serverVersion"> Version of the server. </param>
        ///
        /// <returns> true if azure, false if not. </returns>
        internal static bool IsAzure(int serverVersion)
        {
            // Azure is encoded as a negative version, so every release range check above is false
            // for it. GetQueryIdTemplate therefore picks the 2005 templates for Azure.
            return serverVersion < 0;
        }

        /*!
        * \fn internal static bool IsAzureV11(int serverVersion)
        *
        * \brief
        * Query if this object is azure v11.
        *
        * \param serverVersion
        * Version of the server.
        *
        * \returns 
        * true if azure v11, false if not.
        *
        * Query if this object is azure v11.
        * */
        /// <summary> Query if this object is azure v11. </summary>
        ///
        /// <param name="serverVersion"> Version of the server. </param>
        ///
        /// <returns> true if azure v11, false if not. </returns>
        internal static bool IsAzureV11(int serverVersion)
        {
            // Only the exact values -110 and -120 identify these Azure generations; other negative
            // values count as Azure here but as neither v11 nor v12.
            return serverVersion == -110;
        }

        /*!
        * \fn internal static bool IsAzureV12(int serverVersion)
        *
        * \brief
        * Query if this object is azure v12.
        *
        * \param serverVersion
        * Version of the server.
        *
        * \returns 
        * true if azure v12, false if not.
        *
        * Query if this object is azure v12.
        * */
        /// <summary> Query if this object is azure v12. </summary>
        ///
        /// <param name="serverVersion"> Version of the server. </param>
        ///
        /// <returns> true if azure v12, false if not. </returns>
        internal static bool IsAzureV12(int serverVersion)
        {
            return serverVersion == -120;
        }

        /*!
        * \fn internal static bool IsSql2000(int serverVersion, int dbVersion)
        *
        * \brief
        * Query if SQL 2000 version
        * 
        * \param serverVersion
        * Current SQL Server version
        * 
        * \param dbVersion
        * Database version
        *
        * \returns 
        * true if SQL2000 version, false if not
        *
        * Query if SQL Server version.
        * */
        /// <summary> Query if this object is s q l 2000. </summary>
        ///
        /// <param name="serverVersion"> Version of the server. </param>
        /// <param name="dbVersion"> Database version. </param>
        ///
        /// <returns> true if s q l 2000, false if not. </returns>
        internal static bool IsSql2000(int serverVersion, int dbVersion)
        {
            // The dbVersion bound stops a server in the 80 range whose database reports 90 or more
            // from being treated as 2000. Callers in this file pass serverVersion for both
            // arguments.
            return serverVersion >= 80 && serverVersion < 90 && dbVersion < 90;
        }

        /*!
        * \fn internal static bool IsSql70(int serverVersion, int dbVersion)
        *
        * \brief
        * Query if SQL 7.0 version
        * 
        * \param serverVersion
        * Current SQL Server version
        * 
        * \param dbVersion
        * Database version
        *
        * \returns 
        * true if SQL70 version, false if not
        *
        * Query if SQL 7.0 version.
        * */
        /// <summary> Query if this object is s q l 70. </summary>
        ///
        /// <param name="serverVersion"> Version of the server. </param>
        /// <param name="dbVersion"> Database version. </param>
        ///
        /// <returns> true if s q l 70, false if not. </returns>
        internal static bool IsSql70(int serverVersion, int dbVersion)
        {
            // Here the database version decides the range and the server version must be below 80.
            // With the same value passed twice, this matches the range 70 to 79.
            return dbVersion >= 70 && dbVersion < 80 && serverVersion < 80;
        }

        /// <summary> Sql quoted. </summary>
        ///
        /// <param name="name"> The name. </param>
        ///
        /// <returns> A string. </returns>
        internal static string SqlQuoted(string name)
        {
            // Single quotes are doubled so the name stays inside the literal; for example O'Neil
            // becomes 'O''Neil'. A null name yields the bare keyword NULL, unquoted.
            return name != null ? string.Format(CultureInfo.InvariantCulture, "'{0}'", name.Replace("'", "''")) : "NULL";
        }

        /// <summary> Square quoted. </summary>
        ///
        /// <param name="name"> The name. </param>
        ///
        /// <returns> A string. </returns>
        internal static string SquareQuoted(string name)
        {
            // A closing bracket is doubled; for example a]b becomes [a]]b]. Unlike SqlQuoted, a
            // null name throws here.
            return string.Format(CultureInfo.InvariantCulture, "[{0}]", name.Replace("]", "]]"));
        }

        /*!
        * \fn internal static string GetQueryId(int serverVersion, SqlObjClass objectClass, string schema, string name, string parentQualifiedName)
        *
        * \brief
        * Gets the query identifier.
        *
        * \param serverVersion
        * Version of the server.
        *
        * \param objectClass
        * The object class.
        *
        * \param schema
        * The schema.
        *
        * \param name
        * The name.
        *
        * \param parentQualifiedName
        * Name of the parent qualified.
        *
        * \returns
        * The query identifier.
        *
        * We are going to retrive object ID and than re-create reload script if it is missing.
        * */
        /// <summary> Gets the query identifier. </summary>
        ///
        /// <param name="serverVersion">         Version of the server. </param>
        /// <param name="objectClass">           The object class. </param>
        /// <param name="schema">                The schema. </param>
        /// <param name="name">                  The name. </param>
        /// <param name="parentQalifiedName"> Name of the parent qualified. </param>
        ///
        /// <returns> The query identifier. </returns>
        internal static string GetQueryId(int serverVersion, SqlObjClass objectClass, string schema,
            string name, string parentQalifiedName)
        {
            // The two parent fragments are used differently. parentQuery fills the %parent
            // placeholder, while parentQuery1 is appended to the end of the query as an extra AND
            // condition.
            string parentQuery;
            string parentQuery1 = parentQuery = string.Empty;
            // The N prefix makes the literal nvarchar. A null name gives "NNULL", which is not
            // valid SQL, so callers must pass a name.
            var objectNameParam = "N" + SqlQuoted(name);
            // If schema is null, %schema is left unreplaced in templates that contain it, and the
            // resulting query will not parse.
            var schemaNameParam = schema != null ? "N" + SqlQuoted(schema) : string.Empty;
            switch (objectClass)
            {
                case SqlObjClass.Default:
                    // Defaults and default constraints share type 'D', so IsDefaultCnst=0 excludes
                    // the constraints. The id column was renamed object_id in the catalog views,
                    // hence the two variants.
                    parentQuery1 = IsSql70(serverVersion, serverVersion) || IsSql2000(serverVersion, serverVersion)
                        ? " AND\tobjectproperty(id,'IsDefaultCnst')=0"
                        : " AND\tobjectproperty(object_id,'IsDefaultCnst')=0";
                    break;
                case SqlObjClass.Role:
                    // On 7.0 and 2000, roles, application roles and users all live in sysusers and
                    // are told apart by these flags. On later versions the %type filter does that
                    // job instead.
                    if (IsSql70(serverVersion, serverVersion) || IsSql2000(serverVersion, serverVersion))
                        parentQuery1 = " AND issqlrole=1";
                    break;

                case SqlObjClass.AppRole:
                    if (IsSql70(serverVersion, serverVersion) || IsSql2000(serverVersion, serverVersion))
                        parentQuery1 = " AND isapprole=1";
                    break;

                case SqlObjClass.User:
                    if (IsSql70(serverVersion, serverVersion) || IsSql2000(serverVersion, serverVersion))
                        parentQuery1 = " AND isapprole=0 AND issqlrole=0";
                    break;

                case SqlObjClass.EventNotification:
                    // Without a parent, parent_id=0 is matched, which selects notifications not
                    // bound to any object.
                    parentQuery = !string.IsNullOrEmpty(parentQalifiedName)
                                      ? string.Format(CultureInfo.InvariantCulture, "OBJECT_ID(N{0})", SqlQuoted(parentQalifiedName))
                                      : "0";
                    break;
            }
            string typeFilter;
            // A class without an entry leaves typeFilter null, so %type stays in the template.
            // Only classes whose template contains %type have entries.
            FilterByTypes.TryGetValue(objectClass, out typeFilter);
            // Placeholders are replaced in a single pass over the template, so a substituted value
            // is never scanned again for "%schema", "%parent" or "%type".
            var query = Regex.Replace(GetQueryIdTemplate(serverVersion, objectClass), "%(name|schema|parent|type)", m =>
            {
                string value;
                switch (m.Groups[1].Value)
                {
                    case "name": value = objectNameParam; break;
                    case "schema": value = schemaNameParam; break;
                    case "parent": value = parentQuery; break;
                    default: value = typeFilter; break;
                }
                return string.IsNullOrEmpty(value) ? m.Value : value;
            });
            // This is appended after the template text, so it works only because every template
            // ends with its WHERE clause.
            if (!string.IsNullOrEmpty(parentQuery1))
                query += parentQuery1;
            return query;
        }

        /*!
        * \fn private static string GetQueryIdTemplate(int serverVersion, SqlObjClass objectClass)
        *
        * \brief
        * Gets the query identifier template.
        *
        * \param serverVersion
        * Version of the server.
        *
        * \param objectClass
        * The object class.
        *
        * \returns
        * The query identifier template.
        * */
        /// <summary> Gets the query identifier template. </summary>
        ///
        /// <param name="serverVersion"> Version of the server. </param>
        /// <param name="objectClass">   The object class. </param>
        ///
        /// <returns> The query identifier template. </returns>
        private static string GetQueryIdTemplate(int serverVersion, SqlObjClass objectClass)
        {
            switch (objectClass)
            {
                case SqlObjClass.Table:
                case SqlObjClass.Procedure:
                case SqlObjClass.View:
                case SqlObjClass.Function:
                case SqlObjClass.Default:
                case SqlObjClass.Rule:
                case SqlObjClass.Trigger:
                case SqlObjClass.Sequence:
                case SqlObjClass.Synonym:
                case SqlObjClass.Queue:
                    {
                        // Every version outside the 7.0 and 2000 ranges, including Azure and
                        // unknown values, gets the catalog-view form.
                        return IsSql2000(serverVersion, serverVersion) || IsSql70(serverVersion, serverVersion) ? OBJECTS2000 : OBJECTS2005;
                    }
                case SqlObjClass.DataType:
                    {
                        return IsSql2000(serverVersion, serverVersion) || IsSql70(serverVersion, serverVersion) ? TYPES2000 : TYPES2005;
                    }
                case SqlObjClass.User:
                case SqlObjClass.Role:
                case SqlObjClass.AppRole:
                    {
                        return IsSql2000(serverVersion, serverVersion) || IsSql70(serverVersion, serverVersion) ? USER2000 : USER2005;
                    }
                case SqlObjClass.FileGroup:
                case SqlObjClass.PartitionScheme:
                    {
                        return IsSql2000(serverVersion, serverVersion) || IsSql70(serverVersion, serverVersion) ? DATASPACES2000 : DATASPACES2005;
                    }
                case SqlObjClass.Schema:
                    {
                        // The classes that return a fixed template have no 2000 variant; the same
                        // query is returned for every server version.
                        return SCHEMA2005;
                    }
                case SqlObjClass.XmlSchemaCollection:
                    {
                        return XML_SCHEMA_COLLECTION2005;
                    }
                case SqlObjClass.FulltextCatalog:
                    {
                        return IsSql2000(serverVersion, serverVersion) || IsSql70(serverVersion, serverVersion) ? FULLTEXT_CATALOG2000 : FULLTEXT_CATALOG2005;
                    }
                case SqlObjClass.Credential:
                    {
                        return CREDENTIAL2005;
                    }
                case SqlObjClass.DDLTrigger:
                    {
                        return DDL_TRIGGER2005;
                    }
                case SqlObjClass.PartitionFunction:
                    {
                        return PARTITION_FUNCTION2005;
                    }
                case SqlObjClass.Service:
                    {
                        return SERVICES2005;
                    }
                case SqlObjClass.Route:
                    {
                        return ROUTES2005;
                    }
                case SqlObjClass.MessageType:
                    {
                        return MESSAGE_TYPES2005;
                    }
                case SqlObjClass.Contract:
                    {
                        return CONTRACTS2005;
                    }
                case SqlObjClass.Assembly:
                    {
                        return ASSEMBLIES2005;
                    }
                case SqlObjClass.Certificate:
                    {
                        return CERTIFIACTES2005;
                    }
                case SqlObjClass.EventNotification:
                    {
                        return EVENT_NOTIFICATIONS2005;
                    }
                case SqlObjClass.RemoteServiceBinding:
                    {
                        return REMOTE_SERVICE_BINDINGS2005;
                    }
                case SqlObjClass.SymmetricKey:
                    {
                        return SYMMETRIC_KEYS2005;
                    }
                case SqlObjClass.AsymmetricKey:
                    {
                        return ASYMMETRIC_KEYS2005;
                    }
                case SqlObjClass.FulltextStopList:
                    {
                        return FULLTEXT_STOPLIST2008;
                    }
                case SqlObjClass.SearchPropertyList:
                    {
                        return SEARCH_PROPERTY_LIST2012;
                    }
                default:
                    {
                        // Any class without a template raises ReloadingErrorException rather than
                        // returning an empty query.
                        throw new ReloadingErrorException(string.Format(CultureInfo.InvariantCulture, Properties.Resources.ADD_OBJECT_NOT_SUPPORTED_TYPE, objectClass));
                    }
            }
        }
        /*!
        * \fn private static Dictionary<SqlObjClass, string> InitializeFilterByTypes()
        *
        * \brief
        * Initialize query for object class types
        *
        * \returns 
        * The query for object class type
        *
        * We are going to retrive object ID and than recreate reload script if missing.
        * */
        /// <summary> Initializes the filter by types. </summary>
        ///
        /// <returns> A Dictionary&lt;SqlObjClass,string&gt; </returns>
        private static Dictionary<SqlObjClass, string> InitializeFilterByTypes()
        {
            // Values are inserted verbatim into "type in (%type)", so each entry must be a
            // comma-separated list of quoted codes. The 'R' code means a rule among objects but a
            // role among principals; the template decides which table the code is checked against.
            return new Dictionary<SqlObjClass, string>
                       {
                           {SqlObjClass.Table, "'U', 'S'"},
                           {SqlObjClass.Procedure, "'P', 'X', 'PC', 'RF'"},
                           {SqlObjClass.View, "'V'"},
                           {SqlObjClass.Function, "'IF', 'FN', 'TF', 'AF', 'FS', 'FT', 'AG'"},
                           {SqlObjClass.Default, "'D'"},
                           {SqlObjClass.Rule, "'R'"},
                           {SqlObjClass.Trigger, "'TR', 'TA'"},
                           {SqlObjClass.Sequence, "'SO'"},
                           {SqlObjClass.Synonym, "'SN'"},
                           {SqlObjClass.Queue, "'SQ'"},
                           {SqlObjClass.Role, "'R'"},
                           {SqlObjClass.AppRole, "'A'"},
                           {SqlObjClass.User, "'S', 'U', 'G', 'C', 'K'"},
                           {SqlObjClass.PartitionScheme, "'PS'"},
                           {SqlObjClass.FileGroup, "'FG', 'FD'"}
                       };
        }

        /// <summary>
        /// Query for getting user.
        /// #1 - user object ID.
        /// </summary>
        /// <summary> The 2000 query. </summary>
        private const string USER2000 = "SELECT uid FROM sysusers WHERE name=%name";

        /// <summary>
        /// Query for getting user.
        /// #1 - user object ID.
        /// </summary>
        /// <summary> The 2005 query. </summary>
        private const string USER2005 = "SELECT principal_id FROM sys.database_principals WHERE name=%name AND type in (%type)";

        /// <summary>
        /// Query for obtaining object ID.
        /// #1 - object type.
        /// #2 - object name.
        /// #3 - object schema ID.
        /// </summary>
        /// <summary> The 2005 query. </summary>
        private const string OBJECTS2005 = "SELECT object_id from sys.all_objects WHERE name=%name AND schema_id=SCHEMA_ID(%schema) and type in (%type)";
        /// <summary>
        /// Query for obtaining object ID.
        /// #1 - object type.
        /// #2 - object name.
        /// #3 - object schema ID.
        /// </summary>
        /// <summary> The 2000 query. </summary>
        private const string OBJECTS2000 = "SELECT id FROM sysobjects WHERE name=%name AND uid=USER_ID(%schema) AND type IN (%type)";
        /// <summary>
        /// Query for obtaining type id.
        /// #1 - object name.
        /// #2 - object schema ID.
        /// </summary>
        /// <summary> The 2000 query. </summary>
        private const string TYPES2000 = "SELECT xusertype FROM systypes WHERE name=%name AND uid=USER_ID(%schema)";
        /// <summary>
        /// Query for obtaining type id.
        /// #1 - object name.
        /// #2 - object schema ID.
        /// </summary>
        /// <summary> The 2005 query. </summary>
        private const string TYPES2005 = "SELECT user_type_id FROM sys.types WHERE name=%name AND schema_id=SCHEMA_ID(%schema)";

        /// <summary>
        /// Query for obtaining fulltext catalog id.
        /// #1 - object name.
        /// </summary>
        /// <summary> The full text catalog 2000 query. </summary>
        private const string FULLTEXT_CATALOG2000 = "SELECT ftcatid FROM sysfulltextcatalogs WHERE name=%name";
        /// <summary>
        /// Query for obtaining fulltext catalog id.
        /// #1 - object name.
        /// </summary>
        /// <summary> The full text catalog 2005 query. </summary>
        private const string FULLTEXT_CATALOG2005 = "SELECT fulltext_catalog_id FROM sys.fulltext_catalogs WHERE name=%name";
        /// <summary>
        /// Query for obtaining dataspace(file group and partition scheme) id.
        /// #1 - object name.
        /// </summary>
        /// <summary> The dataspace 2000 query. </summary>
        private const string DATASPACES2000 = "SELECT groupid FROM dbo.sysfilegroups WHERE groupname=%name";
        /// <summary>
        /// Query for obtaining dataspace(file group and partition scheme) id.
        /// #1 - object name.
        /// </summary>
        /// <summary> The dataspace 2005 query. </summary>
        private const string DATASPACES2005 = "SELECT data_space_id FROM sys.data_spaces WHERE name=%name AND type in (%type)";
        /// <summary>
        /// Query for obtaining schemas id.
        /// #1 - object name.
        /// </summary>
        /// <summary> The schema 2005 query. </summary>
        private const string SCHEMA2005 = "SELECT schema_id FROM sys.schemas WHERE name=%name";
        /// <summary>
        /// Query for obtaining assembly id.
        /// #1 - object name.
        /// </summary>
        /// <summary> The assemblies 2005 query. </summary>
        private const string ASSEMBLIES2005 = "SELECT assembly_id FROM sys.assemblies WHERE name=%name";
        /// <summary>
        /// Query for obtaining symmetric key id.
        /// #1 - object name.
        /// </summary>
        /// <summary> The symmetric key 2005 query. </summary>
        private const string SYMMETRIC_KEYS2005 = "SELECT symmetric_key_id FROM sys.symmetric_keys WHERE name=%name";
        /// <summary>
        /// Query for obtaining asymmetric key id.
        /// #1 - object name.
        /// </summary>
        /// <summary> The asymmetric key 2005 query. </summary>
        private const string ASYMMETRIC_KEYS2005 = "SELECT asymmetric_key_id FROM sys.asymmetric_keys WHERE name=%name";
        /// <summary>
        /// Query for obtaining xml schema collection id.
        /// #1 - object name.
        /// #2 - schema name.
        /// </summary>
        /// <summary> The xml schema collection 2005 query. </summary>
        private const string XML_SCHEMA_COLLECTION2005 = "SELECT xml_collection_id FROM sys.xml_schema_collections WHERE name=%name AND schema_id=SCHEMA_ID(%schema)";
        /// <summary>
        /// Query for obtaining partition function id.
        /// #1 - object name.
        /// </summary>
        /// <summary> The partition function 2005 query. </summary>
        private const string PARTITION_FUNCTION2005 = "SELECT function_id FROM sys.partition_functions WHERE name=%name";
        /// <summary>
        /// Query for obtaining ddl trigger id.
        /// #1 - object name.
        /// </summary>
        /// <summary> The ddl trigger 2005 query. </summary>
        private const string DDL_TRIGGER2005 = "SELECT object_id FROM sys.triggers WHERE parent_class=0 AND name=%name";
        /// <summary>
        /// Query for obtaining message type id.
        /// #1 - object name.
        /// </summary>
        /// <summary> Type of the message 2005 query. </summary>
        private const string MESSAGE_TYPES2005 = "SELECT message_type_id FROM sys.service_message_types WHERE name=%name";
        /// <summary>
        /// Query for obtaining credential id.
        /// #1 - object name.
        /// </summary>
        /// <summary> The credential 2005 query. </summary>
        private const string CREDENTIAL2005 = "SELECT credential_id FROM sys.credentials WHERE name=%name";
        /// <summary>
        /// Query for obtaining service contract id.
        /// #1 - object name.
        /// </summary>
        /// <summary> The contracts 2005 query. </summary>
        private const string CONTRACTS2005 = "SELECT service_contract_id FROM sys.service_contracts WHERE name=%name";
        /// <summary>
        /// Query for obtaining event notifications id.
        /// #1 - object name.
        /// #2 - database object id (image) or dot net class(system type).
        /// </summary>
        /// <summary> The event notifications 2005 query. </summary>
        private const string EVENT_NOTIFICATIONS2005 = "SELECT object_id FROM sys.event_notifications WHERE name=%name and parent_id=%parent";
        /// <summary>
        /// Query for obtaining service id.
        /// #1 - object name.
        /// </summary>
        /// <summary> The services 2005 query. </summary>
        private const string SERVICES2005 = "SELECT service_id FROM sys.services WHERE name=%name";
        /// <summary>
        /// Query for obtaining routes id.
        /// #1 - object name.
        /// </summary>
        /// <summary> The routes 2005 query. </summary>
        private const string ROUTES2005 = "SELECT route_id FROM sys.routes WHERE name=%name";
        /// <summary>
        /// Query for obtaining services id.
        /// #1 - object name.
        /// </summary>
        /// <summary> The remote service bindings 2005 query. </summary>
        private const string REMOTE_SERVICE_BINDINGS2005 = "SELECT remote_service_binding_id FROM sys.remote_service_bindings WHERE name=%name";
        /// <summary>
        /// Query for obtaining service certificate id.
        /// #1 - object name.
        /// </summary>
        /// <summary> The certifiactes 2005 query. </summary>
        private const string CERTIFIACTES2005 = "SELECT certificate_id FROM sys.certificates WHERE name=%name";

        /// <summary>
        /// Query for obtaining service stoplist id.
        /// #1 - object name.
        /// </summary>
        /// <summary> The full text stoplist 2008 query. </summary>
        private const string FULLTEXT_STOPLIST2008 = "SELECT stoplist_id FROM sys.fulltext_stoplists WHERE name=%name";

        /// <summary>
        /// Query for obtaining search property list id.
        /// #1 - object name.
        /// </summary>
        /// <summary> The search property list 2012 query. </summary>
        private const string SEARCH_PROPERTY_LIST2012 = "select property_list_id from sys.registered_search_property_lists WHERE name=%name";

        /// <summary> List of filter by types. </summary>
        private static Dictionary<SqlObjClass, string> s_filterByTypes;
    }
}
