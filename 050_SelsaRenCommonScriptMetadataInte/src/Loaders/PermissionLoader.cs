/*
 * Turns a parsed GRANT, DENY or REVOKE statement into permission records in the metadata source's
 * object store. LoadObject first walks the root's direct children to gather the permission names,
 * the securable object, the grantee list and an optional grantor, and only then emits records,
 * permission by permission. Securable objects are resolved against the store through
 * GetSecurableObjectInfo, FillSecurableInfo and GetDataObject, and an ALL permission is expanded
 * into a list of names chosen by the object's kind. Every record goes through CommitPermission,
 * which removes it for a revoke and adds it otherwise. Lookup failures and unrecognised tokens are
 * reported through the store's SaveError.
 */
using System.Collections.Generic;
using System.Text;

using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

using Permission = SelsaRen.Common.ScriptMetadata.Internal.Objects.Permission;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// Loader for one permission statement per LoadObject call; it keeps no state between calls
    /// apart from the metadata source it writes into.
    /// </summary>
    internal class PermissionLoader : ILoader
    {
        /// <summary>
        /// Shared metadata source whose DataObjectsStore is used for every object lookup, every
        /// error message and every add or remove of a permission record.
        /// </summary>
        private readonly MetadataSource m_source;

        public PermissionLoader(MetadataSource source)
        {
            m_source = source;
        }

        /// <summary>
        /// Works in two phases: it collects everything first and emits afterwards, so each record
        /// sees the final securable object, grantee list and grantor whatever order the children
        /// appear in.
        /// </summary>
        public void LoadObject(NonterminalToken root)
        {
            // The state (Grant, GrantWithGrantOption, Deny or Revoke) comes from the root symbol
            // itself, not from its children, and is shared by every record this statement
            // produces.
            var stateType = GetPermissionType(root);
            var permissions = new List<PermissionInfo>();
            // Stays null when the statement names no securable object, or when the object is a
            // database or login or cannot be found; null later means the permission is recorded
            // with the Database class and object id 0.
            SecurableObjectInfo securableObject = null;
            var grantees = new List<string>();
            // The empty string is the grantor name written into records when the statement names
            // no grantor.
            var grantorName = string.Empty;

            // Only the root's direct children are inspected here; nested tokens are reached
            // through FindTokens inside each case.
            for (var i = 0; i < root.Tokens.Length; i++)
            {
                var token = root.Tokens[i];
                switch (token.Symbol.Index)
                {
                    // One PERMISSIONNAMES child can hold several comma-separated names, so each
                    // nested PERMISSIONNAME becomes its own PermissionInfo.
                    case (int)SymbolConstants.PERMISSIONNAMES:
                        foreach (var permissionToken in token.AsNonterminal.FindTokens((int)SymbolConstants.PERMISSIONNAME))
                        {
                            permissions.Add(GetPermissionInfo(permissionToken));
                        }

                        break;

                    case (int)SymbolConstants.SECURABLEOBJECTINFO:
                        securableObject = GetSecurableObjectInfo(token);
                        break;

                    // Each grantee in the list keeps only the Name part returned by
                    // ObjectName.GetObjectName.
                    case (int)SymbolConstants.GRANTEENAMELIST:
                        foreach (var granteeName in token.AsNonterminal.FindTokens((int)SymbolConstants.GRANTEENAME))
                        {
                            grantees.Add(ObjectName.GetObjectName(granteeName).Name);
                        }

                        break;

                    // A GRANTEENAME that sits directly under the root, rather than inside the
                    // grantee list, is taken as the grantor; if several appear, the last one wins.
                    case (int)SymbolConstants.GRANTEENAME:
                        {
                            grantorName = ObjectName.GetObjectName(token).Name;
                            break;
                        }
                }
            }

            // Each permission is emitted for every grantee, so two permissions and three grantees
            // give at least six records, or more when columns are involved.
            foreach (var permissionInfo in permissions)
            {
                // An ALL entry is expanded into concrete names or a revoke-all, while any other
                // entry is recorded under its own name.
                if (permissionInfo.IsAllPermissions)
                {
                    ProcessPermissionWithAllState(permissionInfo, stateType, securableObject, grantees, grantorName);
                }
                else
                {
                    ProcessPermission(permissionInfo, stateType, securableObject, grantees, grantorName);
                }
            }
        }

        /// <summary>
        /// The same record shape serves both directions: a revoke removes a matching record from
        /// the store, and grant or deny adds one.
        /// </summary>
        private void CommitPermission(DataObject permission, Permission.StateType stateType)
        {
            if (stateType == Permission.StateType.Revoke)
            {
                m_source.DataObjectsStore.RemoveDataObject(permission);
            }
            else
            {
                m_source.DataObjectsStore.AddDataObject(permission);
            }
        }

        /// <summary>
        /// Resolves an object name to a stored object and returns null after recording an error
        /// when none is found. The caller's type hint only narrows the search; on success it is
        /// replaced by the found object's ObjectClass. For example, an OBJECT:: prefix passes the
        /// combined Function|Queue|Procedure|Synonym|Table|View mask, and a found table leaves
        /// SqlType as that table's own class.
        /// </summary>
        private SecurableObjectInfo FillSecurableInfo(SqlTypes sqlType, string objectName)
        {
            var securableObjectInfo = new SecurableObjectInfo();

            securableObjectInfo.ObjectName = new ObjectName(objectName);
            var dataObject = GetDataObject(securableObjectInfo, sqlType);

            securableObjectInfo.DataObject = dataObject;
            
            // Without a resolved object there is no class or id for the permission, so the caller
            // gets null and the statement is treated like one with no securable object.
            if (securableObjectInfo.DataObject == null)
            {
                m_source.DataObjectsStore.SaveError("Permission object " + securableObjectInfo.ObjectName.Name + " not found.");
                return null;
            }

            // The concrete class drives GetClassType later, so this overwrite turns a combined or
            // Null hint into a single known kind.
            sqlType = securableObjectInfo.DataObject.ObjectClass;

            securableObjectInfo.SqlType = sqlType;
            securableObjectInfo.ObjectId = securableObjectInfo.DataObject.Id;

            return securableObjectInfo;
        }

        /// <summary>
        /// Expansion list for ALL when the statement has no securable object and the permission
        /// therefore applies at database level.
        /// </summary>
        private static string[] GetAllPermissionsForDatabase()
        {
            return new[]
            {
                "ALTER",
                "ALTER ANY ASYMMETRIC KEY",
                "ALTER ANY APPLICATION ROLE",
                "ALTER ANY ASSEMBLY",
                "ALTER ANY CERTIFICATE",
                "ALTER ANY DATASPACE",
                "ALTER ANY DATABASE EVENT NOTIFICATION",
                "ALTER ANY FULLTEXT CATALOG",
                "ALTER ANY MESSAGE TYPE",
                "ALTER ANY ROLE",
                "ALTER ANY ROUTE",
                "ALTER ANY REMOTE SERVICE BINDING",
                "ALTER ANY CONTRACT",
                "ALTER ANY SYMMETRIC KEY",
                "ALTER ANY SCHEMA",
                "ALTER ANY SERVICE",
                "ALTER ANY DATABASE DDL TRIGGER",
                "ALTER ANY USER",
                "AUTHENTICATE",
                "BACKUP DATABASE",
                "BACKUP LOG",
                "CONTROL",
                "CONNECT",
                "CONNECT REPLICATION",
                "CHECKPOINT",
                "CREATE AGGREGATE",
                "CREATE ASYMMETRIC KEY",
                "CREATE ASSEMBLY",
                "CREATE CERTIFICATE",
                "CREATE DATABASE",
                "CREATE DEFAULT",
                "CREATE DATABASE DDL EVENT NOTIFICATION",
                "CREATE FUNCTION",
                "CREATE FULLTEXT CATALOG",
                "CREATE MESSAGE TYPE",
                "CREATE PROCEDURE",
                "CREATE QUEUE",
                "CREATE ROLE",
                "CREATE ROUTE",
                "CREATE RULE",
                "CREATE REMOTE SERVICE BINDING",
                "CREATE CONTRACT",
                "CREATE SYMMETRIC KEY",
                "CREATE SCHEMA",
                "CREATE SYNONYM",
                "CREATE SERVICE",
                "CREATE TABLE",
                "CREATE TYPE",
                "CREATE VIEW",
                "CREATE XML SCHEMA COLLECTION",
                "DELETE",
                "EXECUTE",
                "INSERT",
                "REFERENCES",
                "SELECT",
                "SHOWPLAN",
                "SUBSCRIBE QUERY NOTIFICATIONS",
                "TAKE OWNERSHIP",
                "UPDATE",
                "VIEW DEFINITION",
                "VIEW DATABASE STATE"
            };
        }

        /// <summary>
        /// Procedures, CLR procedures included, expand ALL into a single name.
        /// </summary>
        private static string[] GetAllPermissionsForProcedure()
        {
            return new[]
                       {
                           "EXECUTE"
                       };
        }

        /// <summary>
        /// Chosen for SqlObject values whose ObjectType is "FN" or "FS".
        /// </summary>
        private static string[] GetAllPermissionsForScalarFunction()
        {
            return new[]
                       {
                           "EXECUTE",
                           "REFERENCES"
                       };
        }

        /// <summary>
        /// Used when the securable object is a Synonym instance.
        /// </summary>
        private static string[] GetAllPermissionsForSynonym()
        {
            return new[]
                       {
                           "DELETE",
                           "EXECUTE",
                           "INSERT",
                           "SELECT",
                           "UPDATE"
                       };
        }

        /// <summary>
        /// Shared by tables, views and objects with ObjectType "TF", "FT" or "IF". When the ALL
        /// entry itself lists columns, the shorter list is returned, so only these three names are
        /// emitted once per column.
        /// </summary>
        private static string[] GetAllPermissionsForTableType(bool isPermissionColumnSpecified)
        {
            if (!isPermissionColumnSpecified)
            {
                return new[]
                           {
                               "DELETE",
                               "INSERT",
                               "REFERENCES",
                               "SELECT",
                               "UPDATE"
                           };
            }

            return new[]
                       {
                           "REFERENCES",
                           "SELECT",
                           "UPDATE"
                       };
        }

        /// <summary>
        /// Maps a resolved SqlTypes value to the class stored on a permission record. The six
        /// object kinds share the ObjectOrColumn class; any type not listed, Endpoint included,
        /// records an error and yields None.
        /// </summary>
        private Permission.ClassType GetClassType(SqlTypes sqlType)
        {
            // Each test uses equality, so a combined flag value such as the OBJECT mask matches
            // none of them; FillSecurableInfo replaces such masks with the object's ObjectClass
            // before this runs.
            if (sqlType == SqlTypes.Function || sqlType == SqlTypes.Queue || sqlType == SqlTypes.Procedure || sqlType == SqlTypes.Synonym || sqlType == SqlTypes.Table || sqlType == SqlTypes.View)
            {
                return Permission.ClassType.ObjectOrColumn;
            }
            if (sqlType == SqlTypes.Schema)
            {
                return Permission.ClassType.Schema;
            }
            // Roles are given the User type during parsing, so they also land in
            // DatabasePrincipal.
            if (sqlType == SqlTypes.Principal || sqlType == SqlTypes.User)
            {
                return Permission.ClassType.DatabasePrincipal;
            }
            if (sqlType == SqlTypes.Assembly)
            {
                return Permission.ClassType.Assembly;
            }
            if (sqlType == SqlTypes.DataType)
            {
                return Permission.ClassType.Type;
            }
            if (sqlType == SqlTypes.XmlSchemaCollection)
            {
                return Permission.ClassType.XmlSchemaCollection;
            }
            if (sqlType == SqlTypes.MessageType)
            {
                return Permission.ClassType.MessageType;
            }
            if (sqlType == SqlTypes.Contract)
            {
                return Permission.ClassType.ServiceContract;
            }
            if (sqlType == SqlTypes.Service)
            {
                return Permission.ClassType.Service;
            }
            if (sqlType == SqlTypes.RemoteServiceBinding)
            {
                return Permission.ClassType.RemoteServiceBinding;
            }
            if (sqlType == SqlTypes.Route)
            {
                return Permission.ClassType.Route;
            }
            if (sqlType == SqlTypes.FulltextCatalog)
            {
                return Permission.ClassType.FullTextCatalog;
            }
            if (sqlType == SqlTypes.SymmetricKey)
            {
                return Permission.ClassType.SymmetricKey;
            }
            if (sqlType == SqlTypes.Certificate)
            {
                return Permission.ClassType.Certificate;
            }
            if (sqlType == SqlTypes.AsymmetricKey)
            {
                return Permission.ClassType.AsymmetricKey;
            }
            if (sqlType == SqlTypes.FulltextStopList)
            {
                return Permission.ClassType.FulltextStopList;
            }

            m_source.DataObjectsStore.SaveError(string.Format("Unknown type {0} in ClassType expression", sqlType));
            return Permission.ClassType.None;
        }

        /// <summary>
        /// Chooses the store lookup by the type hint. With no hint it tries a default-schema lookup
        /// over schemed objects using the mask SchemedObject &amp; DataType.Not(), then, if that
        /// finds nothing and the name has no schema part, a plain name lookup over all schemed
        /// objects. A schemed hint uses the default-schema lookup, and any other hint uses a plain
        /// name lookup.
        /// </summary>
        private DataObject GetDataObject(SecurableObjectInfo securableObjectInfo, SqlTypes sqlType)
        {
            if (sqlType == SqlTypes.Null)
            {
                var foundDataObject = m_source.DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.SchemedObject & SqlTypes.DataType.Not(), securableObjectInfo.ObjectName.SchemaName, securableObjectInfo.ObjectName.Name);
                if (foundDataObject != null)
                {
                    return foundDataObject;
                }

                // The fallback is skipped when a schema is written, so "dbo.X" that misses the
                // first lookup returns null, while a bare "X" gets a second chance.
                if (string.IsNullOrEmpty(securableObjectInfo.ObjectName.SchemaName))
                {
                    foundDataObject = m_source.DataObjectsStore.FindObject(SqlTypes.SchemedObject, securableObjectInfo.ObjectName.Name);
                }

                return foundDataObject;
            }

            // Any overlap with the SchemedObject flags counts, so a combined mask such as the
            // OBJECT one takes this branch as soon as one of its flags is schemed.
            if ((sqlType & SqlTypes.SchemedObject) > 0)
            {
                return m_source.DataObjectsStore.FindObjectWithDefaultSchema(sqlType, securableObjectInfo.ObjectName.SchemaName, securableObjectInfo.ObjectName.Name);
            }

            return m_source.DataObjectsStore.FindObject(sqlType, securableObjectInfo.ObjectName.Name);
        }

        /// <summary>
        /// Builds one PermissionInfo from a PERMISSIONNAME token and returns null after recording
        /// an error when the first non-comment child is neither ALL nor a keyword sequence.
        /// </summary>
        private PermissionInfo GetPermissionInfo(Token permissionToken)
        {
            var permissionInfo = new PermissionInfo();
            var token = permissionToken.AsNonterminal.FirstTokenNonComment;

            switch (token.Symbol.Index)
            {
                // ALL keeps its own text as the name, but the IsAllPermissions flag makes
                // LoadObject expand it rather than record it under that text.
                case (int)SymbolConstants.ALL:
                    permissionInfo.IsAllPermissions = true;
                    permissionInfo.Name = token.Text;
                    break;

                case (int)SymbolConstants.NONERESERVEDKEYWORDS:
                    // Multi-word permission names are rebuilt from their terminals with single
                    // spaces: the terminals VIEW and DEFINITION give "VIEW DEFINITION " and then
                    // "VIEW DEFINITION" after TrimEnd, which drops any comments or extra
                    // whitespace the source text held between the words.
                    var sb = new StringBuilder();
                    foreach (TerminalToken terminal in token.AsNonterminal.FindTerminals())
                    {
                        sb.AppendFormat("{0} ", ((Token)terminal).Text);
                    }

                    permissionInfo.Name = sb.ToString().TrimEnd();
                    break;

                default:
                    m_source.DataObjectsStore.SaveError("Unknown type " + permissionToken.Text + " in PermissionType expression");
                    return null;
            }

            // Columns written after the permission name, as in SELECT (a, b), are attached to this
            // permission and take precedence over columns written after the securable object.
            foreach (var columnName in permissionToken.AsNonterminal.FindTokens((int)SymbolConstants.COLUMNNAME))
            {
                permissionInfo.ColumnNames.Add(ObjectName.GetObjectName(columnName).Name);
            }

            return permissionInfo;
        }

        /// <summary>
        /// Only a GRANT root can carry the grant option, and only when the token after WITH is
        /// GRANT; WITH followed by anything else still gives a plain Grant. An unrecognised root
        /// records an error and falls back to Revoke.
        /// </summary>
        private Permission.StateType GetPermissionType(NonterminalToken root)
        {
            switch (root.Symbol.Index)
            {
                case (int)SymbolConstants.PERMISSION_GRANT:

                    var withOption = root.FindTokenNonRecursive((int)SymbolConstants.WITH);
                    if (withOption == null)
                    {
                        return Permission.StateType.Grant;
                    }

                    var grantToken = withOption.NextNonComment();
                    if (grantToken == null || grantToken.Symbol.Index != (int)SymbolConstants.GRANT)
                    {
                        return Permission.StateType.Grant;
                    }

                    return Permission.StateType.GrantWithGrantOption;
                case (int)SymbolConstants.PERMISSION_DENY:
                    return Permission.StateType.Deny;
                case (int)SymbolConstants.PERMISSION_REVOKE:
                    return Permission.StateType.Revoke;
                default:
                    m_source.DataObjectsStore.SaveError("Unknown type root.Text in PermissionType expression");
                    return Permission.StateType.Revoke;
            }
        }

        /// <summary>
        /// Walks the securable-object clause from left to right: class keywords set a type hint,
        /// the COLUMNNAME child supplies the object name and triggers the lookup, and a later
        /// COLUMNNAMELIST adds column names. The result stays null for DATABASE and LOGIN targets,
        /// for clauses with no name and for names that cannot be resolved.
        /// </summary>
        private SecurableObjectInfo GetSecurableObjectInfo(Token securableObjectToken)
        {
            SecurableObjectInfo info = null;
            // Null means no hint yet, which lets an A::B prefix in the name decide the type and
            // otherwise leaves GetDataObject to search all schemed objects.
            var sqlTypeSpecified = SqlTypes.Null;
            // Once set, it is never cleared, so every later COLUMNNAME in the same clause is
            // skipped and the result stays null, which makes the permission database-level.
            var needSkipTokens = false;

            for (var i = 0; i < securableObjectToken.AsNonterminal.Tokens.Length; i++)
            {
                var token = securableObjectToken.AsNonterminal.Tokens[i];
                switch (token.Symbol.Index)
                {
                    // The authorization clause adds nothing to the securable object and is passed
                    // over.
                    case (int)SymbolConstants.AUTHORIZATIONCLAUSE:
                        continue;

                    case (int)SymbolConstants.DATABASE_PRINCIPAL:
                        sqlTypeSpecified = SqlTypes.User;
                        continue;

                    case (int)SymbolConstants.ASYMMETRIC_KEY:
                        sqlTypeSpecified = SqlTypes.AsymmetricKey;
                        continue;

                    case (int)SymbolConstants.MESSAGETYPE:
                        sqlTypeSpecified = SqlTypes.MessageType;
                        continue;

                    case (int)SymbolConstants.REMOTESERVICEBINDING:
                        sqlTypeSpecified = SqlTypes.RemoteServiceBinding;
                        continue;

                    case (int)SymbolConstants.SYMMETRIC_KEY:
                        sqlTypeSpecified = SqlTypes.SymmetricKey;
                        continue;

                    case (int)SymbolConstants.XMLSCHEMACOLLECTION:
                        sqlTypeSpecified = SqlTypes.XmlSchemaCollection;
                        continue;

                    // Class keywords that the grammar groups under one symbol are told apart by
                    // their upper-cased, trimmed text; roles share the User type with users.
                    case (int)SymbolConstants.TYPE_ADDITIONAL:
                        var additionalValue = token.AsNonterminal.FirstTokenNonComment;
                        switch (additionalValue.Text.Trim().ToUpperInvariant())
                        {
                            case "ASSEMBLY":
                                sqlTypeSpecified = SqlTypes.Assembly;
                                break;

                            case "CERTIFICATE":
                                sqlTypeSpecified = SqlTypes.Certificate;
                                break;

                            case "CONTRACT":
                                sqlTypeSpecified = SqlTypes.Contract;
                                break;

                            case "TYPE":
                                sqlTypeSpecified = SqlTypes.DataType;
                                break;

                            // A database target has no stored object to look up, so the name that
                            // follows is skipped instead of resolved.
                            case "DATABASE":
                                needSkipTokens = true;
                                break;

                            case "ENDPOINT":
                                sqlTypeSpecified = SqlTypes.Endpoint;
                                break;

                            case "ROLE":
                                sqlTypeSpecified = SqlTypes.User;
                                break;

                            case "ROUTE":
                                sqlTypeSpecified = SqlTypes.Route;
                                break;

                            case "SCHEMA":
                                sqlTypeSpecified = SqlTypes.Schema;
                                break;

                            case "SERVICE":
                                sqlTypeSpecified = SqlTypes.Service;
                                break;

                            default:
                                m_source.DataObjectsStore.SaveError("Unknown type " + additionalValue.Text + " in " + token.Text + " expression");
                                break;
                        }

                        break;

                    // The object name may carry a class prefix such as SCHEMA::sales, in which the
                    // first child holds the class word and the last child holds the name actually
                    // looked up.
                    case (int)SymbolConstants.COLUMNNAME:                    
                        var firstToken = token.AsNonterminal.FirstTokenNonComment;
                        var typeToken = firstToken;

                        // The test is done on the whole token text; without "::" the full text,
                        // schema part included, is passed on as the object name.
                        if (token.Text.Contains("::"))
                        {
                            var lastToken = token.AsNonterminal.LastTokenNonComment;

                            if (firstToken.Symbol.Index == (int)SymbolConstants.GRANTEENAME)
                            {
                                // A class keyword seen earlier in the clause wins over the prefix,
                                // so the prefix text is only read when no hint has been set yet.
                                if (sqlTypeSpecified == SqlTypes.Null)
                                {
                                    switch (firstToken.Text.Trim().ToUpperInvariant())
                                    {
                                        case "ASSEMBLY":
                                            sqlTypeSpecified = SqlTypes.Assembly;
                                            break;

                                        case "CATALOG":
                                            sqlTypeSpecified = SqlTypes.FulltextCatalog;
                                            break;

                                        case "STOPLIST":
                                            sqlTypeSpecified = SqlTypes.FulltextStopList;
                                            break;

                                        case "CERTIFICATE":
                                            sqlTypeSpecified = SqlTypes.Certificate;
                                            break;

                                        case "CONTRACT":
                                            sqlTypeSpecified = SqlTypes.Contract;
                                            break;

                                        case "DATABASE":
                                            needSkipTokens = true;
                                            break;

                                        case "ENDPOINT":
                                            sqlTypeSpecified = SqlTypes.Endpoint;
                                            break;

                                        // Logins, like databases, are not resolved in the store,
                                        // so they end up as database-level permissions.
                                        case "LOGIN":
                                            needSkipTokens = true;
                                            break;

                                        // OBJECT:: covers several object kinds, so the combined
                                        // mask is passed on and the concrete type comes from
                                        // whatever object is found.
                                        case "OBJECT":
                                            sqlTypeSpecified = SqlTypes.Function | SqlTypes.Queue | SqlTypes.Procedure | SqlTypes.Synonym | SqlTypes.Table | SqlTypes.View;
                                            break;

                                        case "ROLE":
                                            sqlTypeSpecified = SqlTypes.User;
                                            break;

                                        case "ROUTE":
                                            sqlTypeSpecified = SqlTypes.Route;
                                            break;

                                        case "SCHEMA":
                                            sqlTypeSpecified = SqlTypes.Schema;
                                            break;

                                        case "SERVICE":
                                            sqlTypeSpecified = SqlTypes.Service;
                                            break;

                                        case "TYPE":
                                            sqlTypeSpecified = SqlTypes.DataType;
                                            break;

                                        case "USER":
                                            sqlTypeSpecified = SqlTypes.User;
                                            break;

                                        default:
                                            m_source.DataObjectsStore.SaveError("Unknown type " + firstToken.Text + " in " + token.Text + " expression");
                                            break;
                                    }
                                }

                                // Only the part after "::" is used as the name; if the first child
                                // is not a GRANTEENAME, typeToken stays on the first child.
                                typeToken = lastToken;
                            }
                        }
                        else
                        {
                            typeToken = token;
                        }

                        if (!needSkipTokens)
                        {
                            info = FillSecurableInfo(sqlTypeSpecified, typeToken.Text);
                        }

                        break;

                    // Columns are attached only to an object that was already resolved, so a list
                    // that precedes the name, or follows an unresolved or skipped one, is ignored.
                    case (int)SymbolConstants.COLUMNNAMELIST:

                        if (info != null)
                        {
                            foreach (var columnName in token.AsNonterminal.FindTokens((int)SymbolConstants.COLUMNNAME))
                            {
                                info.ColumnNames.Add(ObjectName.GetObjectName(columnName).Name);
                            }
                        }

                        break;
                }
            }

            return info;
        }

        /// <summary>
        /// Builds a detached record for one permission name, grantee and optional column; with no
        /// securable object it takes the Database class, a null object name and object id 0.
        /// </summary>
        private Permission InitializePermission(string permissionName, Permission.StateType stateType, SecurableObjectInfo securableObjectInfo, string granteeName, string grantorName)
        {
            return new Permission(m_source.DataObjectsStore)
                       {
                           State = stateType,
                           Class = securableObjectInfo == null ? Permission.ClassType.Database : GetClassType(securableObjectInfo.SqlType),
                           GrantorName = grantorName,
                           GranteeName = granteeName,
                           ObjectName = securableObjectInfo == null ? null : securableObjectInfo.ObjectName,
                           ObjectId = securableObjectInfo == null ? 0 : securableObjectInfo.ObjectId,
                           PermissionName = permissionName
                       };
        }

        /// <summary>
        /// Fans one permission out to every grantee; an empty grantee list produces no records.
        /// </summary>
        private void ProcessPermission(PermissionInfo permissionInfo, Permission.StateType stateType, SecurableObjectInfo securableObjectInfo, IEnumerable<string> granteeNames, string grantorName)
        {
            foreach (var granteeName in granteeNames)
            {
                ProcessPermissionForGrantee(permissionInfo, stateType, securableObjectInfo, granteeName, grantorName);
            }
        }

        /// <summary>
        /// Emits one record when no columns apply, or one record per column otherwise. Columns
        /// named on the permission win over columns named on the object; for example SELECT (a) ON
        /// T (b, c) yields a single record for column a.
        /// </summary>
        private void ProcessPermissionForGrantee(PermissionInfo permissionInfo, Permission.StateType stateType, SecurableObjectInfo securableObjectInfo, string granteeName, string grantorName)
        {
            var permission = InitializePermission(permissionInfo.Name, stateType, securableObjectInfo, granteeName, grantorName);
            IEnumerable<string> columnsNames;

            if (permissionInfo.ColumnNames.Count > 0)
            {
                columnsNames = permissionInfo.ColumnNames;
            }
            else if (securableObjectInfo != null && securableObjectInfo.ColumnNames.Count > 0)
            {
                columnsNames = securableObjectInfo.ColumnNames;
            }
            else
            {
                CommitPermission(permission, stateType);
                return;
            }

            foreach (var columnName in columnsNames)
            {
                // A fresh record is built for each column because each is committed to the store
                // as its own entry.
                permission = InitializePermission(permissionInfo.Name, stateType, securableObjectInfo, granteeName, grantorName);
                permission.ColumnName = columnName;
                CommitPermission(permission, stateType);
            }
        }

        /// <summary>
        /// Expands ALL into concrete permission names for the target kind, or, for a revoke, asks
        /// the store to revoke everything the grantor gave each grantee on that target. The type
        /// tests run in sequence and later matches overwrite earlier ones, so an object that passes
        /// several tests gets the last matching list.
        /// </summary>
        private void ProcessPermissionWithAllState(PermissionInfo permissionInfo, Permission.StateType stateType, SecurableObjectInfo securableObjectInfo, IEnumerable<string> granteeNames, string grantorName)
        {
            string[] permissionNames = null;

            // A statement without a securable object expands to the database-level list.
            if (securableObjectInfo == null)
            {
                permissionNames = GetAllPermissionsForDatabase();
            }
            else
            {
                if (securableObjectInfo.DataObject == null)
                {
                    m_source.DataObjectsStore.SaveError("Object " + securableObjectInfo.ObjectName.Name + " not found");
                    return;
                }

                // Only SqlObject values carry an ObjectType code, so functions are recognised here
                // by their code rather than by their .NET type.
                var sqlObject = securableObjectInfo.DataObject as SqlObject;
                if (sqlObject != null)
                {
                    if (sqlObject.ObjectType == "FN" || sqlObject.ObjectType == "FS")
                    {
                        permissionNames = GetAllPermissionsForScalarFunction();
                    }

                    if (sqlObject.ObjectType == "TF" || sqlObject.ObjectType == "FT" || sqlObject.ObjectType == "IF")
                    {
                        permissionNames = GetAllPermissionsForTableType(permissionInfo.ColumnNames.Count > 0);
                    }
                }

                if (securableObjectInfo.DataObject is Table || securableObjectInfo.DataObject is View)
                {
                    permissionNames = GetAllPermissionsForTableType(permissionInfo.ColumnNames.Count > 0);
                }

                if (securableObjectInfo.DataObject is Procedure || securableObjectInfo.DataObject is ClrProcedure)
                {
                    permissionNames = GetAllPermissionsForProcedure();
                }

                // A queue gets an empty list: ALL grants or denies nothing on it, while a revoke
                // still runs because revocation does not read the list.
                if (securableObjectInfo.DataObject is Queue)
                {
                    permissionNames = new string[] { };
                }

                if (securableObjectInfo.DataObject is Synonym)
                {
                    permissionNames = GetAllPermissionsForSynonym();
                }
            }

            // No test matched, so the object's kind has no ALL expansion; it is reported and
            // nothing is emitted.
            if (permissionNames == null)
            {
                m_source.DataObjectsStore.SaveError("Permission object " + securableObjectInfo.ObjectName.Name + " not found.");
                return;
            }

            // Revoking ALL is handed to the store per grantee, with id 0 and the Database class
            // for a database-level statement, and ignores any column list.
            if (stateType == Permission.StateType.Revoke)
            {
                foreach (var granteeName in granteeNames)
                {
                    m_source.DataObjectsStore.ExecRevokeAll(
                        securableObjectInfo == null ? 0 : securableObjectInfo.ObjectId,
                        securableObjectInfo == null ? Permission.ClassType.Database : GetClassType(securableObjectInfo.SqlType),
                        grantorName,
                        granteeName);
                }
            }
            else
            {
                // The shared PermissionInfo is renamed for each expanded name and keeps its column
                // list, so a synonym with two grantees and no columns gives five names times two
                // grantees, ten records.
                foreach (var name in permissionNames)
                {
                    permissionInfo.Name = name;
                    foreach (var granteeName in granteeNames)
                    {
                        ProcessPermissionForGrantee(permissionInfo, stateType, securableObjectInfo, granteeName, grantorName);
                    }
                }
            }
        }
    }
}
