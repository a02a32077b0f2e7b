/*
 * Sorts object types into server, database, schema and table levels with flag masks, and offers
 * extra masks for principals, tables or views and synonym targets. Each Is...Level check passes
 * when the type shares any flag with the level's mask, so a combined type can pass several checks.
 * EventNotification sits in the server, database and schema masks, so it passes all three. The
 * name classes use these checks to reject a type in their constructors.
 */
namespace SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName
{
    internal class ObjectLevelControl
    {
        // server-level objects
        private const ObjectType SERVER_LEVEL_OBJECTS =
                ObjectType.WindowsLogin |
                ObjectType.SqlServerLogin |
                ObjectType.Endpoint |
                ObjectType.EventNotification |
                ObjectType.Database |
                ObjectType.Credential;

        // database level objects
        private const ObjectType DATABASE_LEVEL_OBJECTS =
                ObjectType.EventNotification |

                // permissions objects for databases
                ObjectType.Schema |
                ObjectType.ApplicationRole |
                ObjectType.Assembly |
                ObjectType.Role |
                ObjectType.User |

                // database objects
                ObjectType.AsymmetricKey |
                ObjectType.Certificate |
                ObjectType.PartitionScheme |
                ObjectType.Contract |
                ObjectType.MessageType |
                ObjectType.CryptographicProvider |
                ObjectType.Service |
                ObjectType.FullTextCatalog |
                ObjectType.FullTextIndex |
                ObjectType.FullTextStopList |
                ObjectType.RemoteServiceBinding |
                ObjectType.Route |
                ObjectType.SymmetricKey |
                ObjectType.PartitionFunction |
                ObjectType.SearchPropertyList;

        // schema level objects
        private const ObjectType SCHEMA_LEVEL_OBJECTS =
                ObjectType.EventNotification |

                ObjectType.Sequence |
                ObjectType.Table |
                ObjectType.Aggregate |
                ObjectType.XmlSchemaCollection |
                ObjectType.Type |
                ObjectType.Default |
                ObjectType.Queue |
                ObjectType.View |
                ObjectType.Function |
                ObjectType.StoredProcedure |
                ObjectType.Synonym |
                ObjectType.Rule |
                ObjectType.Trigger |
                ObjectType.ExecStatement;

        /// <summary>
        /// Every member here is also in SCHEMA_LEVEL_OBJECTS, so a type that matches this mask also
        /// passes IsSchemaLevel.
        /// </summary>
        internal const ObjectType SCHEMA_OBJECTS_WITH_PERMISSIONS =
                ObjectType.Table |
                ObjectType.Queue |
                ObjectType.View |
                ObjectType.Function |
                ObjectType.StoredProcedure |
                ObjectType.Synonym;

        // table level objects
        private const ObjectType TABLE_LEVEL_OBJECTS =
                ObjectType.ColumnStoreIndex |
                ObjectType.Index |
                ObjectType.TableConstraint |
                ObjectType.TableColumn;

        // user or role level objects
        internal const ObjectType USER_OR_ROLE =
                ObjectType.Role |
                ObjectType.User;

        /// <summary>
        /// The three principal masks nest: SERVER_PRINCIPAL adds SqlServerLogin to this one, and
        /// MACHINE_PRINCIPAL adds WindowsLogin on top of that.
        /// </summary>
        internal const ObjectType DATABASE_PRINCIPAL =
                ObjectType.ApplicationRole |
                ObjectType.Role |
                ObjectType.User;

        internal const ObjectType SERVER_PRINCIPAL =
                ObjectType.SqlServerLogin |
                ObjectType.ApplicationRole |
                ObjectType.Role |
                ObjectType.User;

        internal const ObjectType MACHINE_PRINCIPAL =
                ObjectType.WindowsLogin |
                ObjectType.SqlServerLogin |
                ObjectType.ApplicationRole |
                ObjectType.Role |
                ObjectType.User;

        internal const ObjectType TABLE_OR_VIEW =
                ObjectType.Table |
                ObjectType.View;

        /// <summary>
        /// All four members also appear in SCHEMA_OBJECTS_WITH_PERMISSIONS.
        /// </summary>
        internal const ObjectType SYNONYM_OBJECT =
                ObjectType.Table |
                ObjectType.View |
                ObjectType.Function |
                ObjectType.StoredProcedure;

        /// <summary>
        /// For example, Database passes here but fails IsDatabaseLevel, because the database mask
        /// does not hold it.
        /// </summary>
        public static bool IsServerLevel(ObjectType objectType)
        {
            return (SERVER_LEVEL_OBJECTS & objectType) > 0;
        }

        /// <summary>
        /// ApplicationRole passes here but not at server level, although SERVER_PRINCIPAL lists it.
        /// </summary>
        public static bool IsDatabaseLevel(ObjectType objectType)
        {
            return (DATABASE_LEVEL_OBJECTS & objectType) > 0;
        }

        /// <summary>
        /// For example, Table passes here and fails IsDatabaseLevel, so DatabaseLevelName refuses
        /// it while SchemaLevelName accepts it.
        /// </summary>
        public static bool IsSchemaLevel(ObjectType objectType)
        {
            return (SCHEMA_LEVEL_OBJECTS & objectType) > 0;
        }

        public static bool IsTableLevel(ObjectType objectType)
        {
            // Index, ColumnStoreIndex, TableConstraint and TableColumn are in none of the other
            // level masks, so only this check passes for them.
            return (TABLE_LEVEL_OBJECTS & objectType) > 0;
        }
    }
}
