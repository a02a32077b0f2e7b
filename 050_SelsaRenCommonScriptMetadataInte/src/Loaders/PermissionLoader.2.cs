/*
 * Turns a parsed GRANT, REVOKE or DENY statement into permission objects in the shared data object
 * store. LoadObject walks the statement's top-level tokens once and collects four pieces: the
 * permission list, the securable object, the grantee names and the grantor. It then expands them:
 * each permission is paired with each grantee, and with each column when columns are given. ALL is
 * first replaced by a fixed list of permission names chosen by the kind of object. Revoke removes
 * matching permissions from the store, while grants and denies add them. Lookup and parse problems
 * are recorded through the store's SaveError and do not throw.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.ScriptMetadata.Internal.DataObjectsStore;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Extensions;
using SelsaRen.Common.ScriptMetadata.Properties;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// Loader for permission statements; every lookup, error record, add and remove goes through
    /// the DataObjectsStore of the source given at construction.
    /// </summary>
    internal class PermissionLoader : ILoader
    {
        /// <summary>
        /// Holds the store that is read to resolve securable objects and written with permissions
        /// and errors.
        /// </summary>
        private readonly MetadataSource source;

        public PermissionLoader(MetadataSource source)
        {
            this.source = source;
        }

        /// <summary>
        /// Works in two phases: first it collects all clauses, then it expands them. Expansion
        /// starts only after the loop, so the securable object and grantees are known before any
        /// permission is built, whatever order the tokens come in.
        /// </summary>
        public void LoadObject(NonterminalToken root)
        {
            // The state is found from the statement kind before any clause is read, and one state
            // applies to every permission built here.
            var stateType = GetPermissionType(root);

            List<PermissionInfo> permissionsInfo = new List<PermissionInfo>();
            SecurableObjectInfo securableObjectInfo = null;
            List<string> granteeNames = new List<string>();
            // Stays empty when no top-level ID token appears. When several appear, the last one
            // wins because each overwrites the one before.
            string grantorName = string.Empty;

            // Only the direct children of root are inspected here; nested lists are searched
            // through FindTokens inside each case. Tokens of any other symbol are ignored.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                var currentToken = root.Tokens[i];
                switch (currentToken.Symbol.Index)
                {
                    case (int)SqlSymbol.PERMISSION_EXPR_LIST:
                        var permissionTokens = currentToken.AsNonterminal.FindTokens((int)SqlSymbol.PERMISSION_EXPR);
                        foreach (var tokenPermission in permissionTokens)
                        {
                            permissionsInfo.Add(GetPermissionInfo(tokenPermission));
                        }
                        break;
                    case (int)SqlSymbol.SECURABLE_OBJECT_EXPR:
                        securableObjectInfo = GetSecurableObjectInfo(currentToken);
                        break;
                    case (int)SqlSymbol.PERMISSION_GRANTEE:
                        // Every ID inside the grantee clause becomes one grantee. For example, "TO
                        // u1, u2" gives two names, and each permission below is then committed
                        // once per name.
                        var tokenGranteeList = currentToken.AsNonterminal.FindTokens((int)SqlSymbol.ID);
                        foreach (var tokenGrantee in tokenGranteeList)
                        {
                            granteeNames.Add(ObjectName.GetObjectName(tokenGrantee).Name);
                        }
                        break;
                    case (int)SqlSymbol.ID:
                        grantorName = ObjectName.GetObjectName(currentToken).Name;
                        break;
                }
            }

            // Permissions are expanded in the order they were written. An ALL entry goes through
            // the per-object expansion, and a named one goes straight to the per-grantee step.
            foreach (var permissionInfo in permissionsInfo)
            {
                if (permissionInfo.IsAllPermissions) {
                    ProcessPermissionWithAllState(permissionInfo, stateType, securableObjectInfo, granteeNames, grantorName);
                }
                else {
                    ProcessPermission(permissionInfo, stateType, securableObjectInfo, granteeNames, grantorName);
                }
            }
        }

        /// <summary>
        /// Expands ALL into concrete permission names for the securable object, or for the database
        /// when there is no object, and applies them to every grantee. If the object has no
        /// resolved data object, or its kind matches none of the checks below, an error is recorded
        /// and nothing is committed.
        /// </summary>
        private void ProcessPermissionWithAllState(PermissionInfo permissionInfo, Permission.StateType stateType,
            SecurableObjectInfo securableObjectInfo, IEnumerable<string> granteeNames, string grantorName)
        {
            // Null here means no list matched the object's kind, and the check after the type
            // tests relies on that.
            string[] allPermissionsForObject = null;
            if (securableObjectInfo == null)
            {
                allPermissionsForObject = GetAllPermissionsForDatabase();
            }
            else
            {
                if (securableObjectInfo.DataObject == null)
                {
                    source.DataObjectsStore.SaveError(Resources.NotFoundObject, securableObjectInfo.ObjectName.Name);
                    return;
                }

                // These checks are independent ifs, not an else-if chain, so when more than one
                // matches, the later assignment wins. SqlObject type codes FN and FS use the
                // scalar-function list, and TF, FT and IF use the table-style list.
                SqlObject sqlObject = securableObjectInfo.DataObject as SqlObject;
                if (sqlObject != null)
                {
                    if (sqlObject.ObjectType == "FN" || sqlObject.ObjectType == "FS")
                    {
                        allPermissionsForObject = GetAllPermissionsForScalarFunction();
                    }

                    if (sqlObject.ObjectType == "TF" || sqlObject.ObjectType == "FT" || sqlObject.ObjectType == "IF")
                    {
                        allPermissionsForObject = GetAllPermissionsForTableType(permissionInfo.ColumnNames.Count > 0);
                    }
                }

                // Tables and views share the table-style list. Passing true when the ALL clause
                // named columns narrows the list to the column-level permissions.
                if (securableObjectInfo.DataObject is Table || securableObjectInfo.DataObject is View)
                {
                    allPermissionsForObject = GetAllPermissionsForTableType(permissionInfo.ColumnNames.Count > 0);
                }

                if (securableObjectInfo.DataObject is Procedure || securableObjectInfo.DataObject is ClrProcedure)
                {
                    allPermissionsForObject = GetAllPermissionsForProcedure();
                }

                // An empty array, unlike null, passes the not-found check below. So a revoke still
                // issues ExecRevokeAll for a queue, while a grant or deny commits nothing.
                if (securableObjectInfo.DataObject is Queue)
                {
                    // queues are PRIVATE SCHEMA objects - it is not possible to GRANT them any permissions
                    // https://docs.microsoft.com/en-us/sql/t-sql/statements/grant-schema-permissions-transact-sql?view=sql-server-ver15
                    allPermissionsForObject = new string[] { };
                }

                if (securableObjectInfo.DataObject is Synonym)
                {
                    allPermissionsForObject = GetAllPermissionsForSynonym();
                }
            }

            // Reached only with a non-null securableObjectInfo, because the database branch above
            // always assigns a list.
            if (allPermissionsForObject == null)
            {
                source.DataObjectsStore.SaveError(Resources.IgnoreObjectPermissionNotFound, securableObjectInfo.ObjectName.Name);
                return;
            }

            // Revoke ALL is not expanded into names. It makes one ExecRevokeAll call per grantee,
            // with object id 0 and the Database class when no object was given.
            if (stateType == Permission.StateType.Revoke)
            {
                foreach (string granteeName in granteeNames)
                {
                    source.DataObjectsStore.ExecRevokeAll(securableObjectInfo == null ? 0 : securableObjectInfo.ObjectId,
                        securableObjectInfo == null ? Permission.ClassType.Database : GetClassType(securableObjectInfo.SqlType),
                        grantorName, granteeName);
                }
            }
            else
            {
                // For a grant or deny, every name in the list is combined with every grantee. For
                // example, a procedure with two grantees gives one EXECUTE permission for each
                // grantee.
                foreach (string permissionBaseName in allPermissionsForObject)
                {
                    // The shared PermissionInfo is overwritten on each pass, so after the loop its
                    // Name holds the last name in the list instead of the original text of ALL.
                    permissionInfo.Name = permissionBaseName;
                    foreach (string granteeName in granteeNames)
                    {
                        ProcessPermissionForGrantee(permissionInfo, stateType, securableObjectInfo, granteeName, grantorName);
                    }
                }
            }
        }

        /// <summary>
        /// Handles a single named permission by committing it once for each grantee, with no
        /// expansion of names.
        /// </summary>
        private void ProcessPermission(PermissionInfo permissionInfo, Permission.StateType stateType,
            SecurableObjectInfo securableObjectInfo, IEnumerable<string> granteeNames, string grantorName)
        {
            foreach (string granteeName in granteeNames)
            {
                ProcessPermissionForGrantee(permissionInfo, stateType, securableObjectInfo, granteeName, grantorName);
            }
        }

        /// <summary>
        /// Builds and commits the Permission objects for one permission and one grantee. The result
        /// is one object without a column, or one object per column.
        /// </summary>
        private void ProcessPermissionForGrantee(PermissionInfo permissionInfo, Permission.StateType stateType, SecurableObjectInfo securableObjectInfo, string granteeName, string grantorName)
        {
            // if the securableObjectInfo is NULL then this is database level permission
            // otherwise it is table/view/routine level permission

            // if permission info has column names - use it
            // .. and if securable info has column names OR IsAllPermissions - create one permission for every column name
            // .. or just create one permission

            var permission = InitializePermission(permissionInfo.Name, stateType, securableObjectInfo, granteeName, grantorName);
            // Column names from the permission clause take priority over those after the object
            // name. For example, "SELECT (a) ON t(b, c)" uses only column a.
            List<string> tmpColumnNameList;

            if (permissionInfo.ColumnNames.Count > 0)
            {
                // permission has list of its column names
                tmpColumnNameList = permissionInfo.ColumnNames;
            }
            else if (securableObjectInfo != null && securableObjectInfo.ColumnNames.Count > 0)
            {
                // securable object has list of column names
                tmpColumnNameList = securableObjectInfo.ColumnNames;
            }
            else
            {
                CommitPermission(permission, stateType);
                return;
            }

            // The Permission built before the branch is not used on this path. Each column gets
            // its own new instance, because each committed object carries a single ColumnName.
            foreach (string columnName in tmpColumnNameList)
            {
                permission = InitializePermission(permissionInfo.Name, stateType, securableObjectInfo, granteeName, grantorName);
                permission.ColumnName = columnName;
                CommitPermission(permission, stateType);
            }
        }

        /// <summary>
        /// Fixed list of names that ALL expands to when the statement has no ON clause and so
        /// targets the database.
        /// </summary>
        private static string[] GetAllPermissionsForDatabase()
        {
            return new[] {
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
        /// ALL on a scalar function expands to these two names.
        /// </summary>
        private static string[] GetAllPermissionsForScalarFunction()
        {
            return new[] { "EXECUTE", "REFERENCES" };
        }

        private static string[] GetAllPermissionsForProcedure()
        {
            return new[] { "EXECUTE" };
        }

        /// <summary>
        /// With columns named, only permissions that can apply per column are kept. Without
        /// columns, DELETE and INSERT are added, giving five names.
        /// </summary>
        private static string[] GetAllPermissionsForTableType(bool isPermissionColumnSpecified)
        {
            return isPermissionColumnSpecified ? new[] { "REFERENCES", "SELECT", "UPDATE" } :
                new[] { "DELETE", "INSERT", "REFERENCES", "SELECT", "UPDATE" };
        }

        /// <summary>
        /// ALL on a synonym expands to these five names.
        /// </summary>
        private static string[] GetAllPermissionsForSynonym()
        {
            return new[] { "DELETE", "EXECUTE", "INSERT", "SELECT", "UPDATE" };
        }

        /// <summary>
        /// Creates a new Permission each time it is called, so separate commits never share an
        /// instance. A null securable object gives the Database class, a null object name and id 0.
        /// Otherwise the class comes from the resolved SqlType.
        /// </summary>
        private Permission InitializePermission(string permissionName, Permission.StateType stateType,
            SecurableObjectInfo securableObjectInfo, string granteeName, string grantorName)
        {
            return new Permission(source.DataObjectsStore)
            {
                State = stateType,
                Class = securableObjectInfo == null ? Permission.ClassType.Database : GetClassType(securableObjectInfo.SqlType),
                GrantorName = grantorName,
                GranteeName = granteeName,
                ObjectName = securableObjectInfo == null ? null : securableObjectInfo.ObjectName,
                ObjectId = securableObjectInfo == null ? 0 : securableObjectInfo.ObjectId,
                PermissionName = permissionName,
            };
        }

        /// <summary>
        /// The statement state decides whether the store drops the permission or keeps it. Revoke
        /// removes it; Grant, GrantWithGrantOption and Deny all add it.
        /// </summary>
        private void CommitPermission(DataObject permission, Permission.StateType stateType)
        {
            if (stateType == Permission.StateType.Revoke)
            {
                source.DataObjectsStore.RemoveDataObject(permission);
            }
            else
            {
                source.DataObjectsStore.AddDataObject(permission);
            }
        }

        /// <summary>
        /// Maps the statement symbol to a permission state. Only GRANT needs a closer look, to find
        /// out whether it carries the grant option.
        /// </summary>
        private Permission.StateType GetPermissionType(NonterminalToken root)
        {
            switch ((int)root.Symbol.Index)
            {
                case (int)SqlSymbol.GRANT_STMT:
                    // Only direct children are searched for WITH, so a WITH nested deeper in the
                    // statement does not affect the result.
                    var tokenWithOption = root.FindTokenNonRecursive((int) SqlTerminal.WITH);
                    if (tokenWithOption == null)
                    {
                        return Permission.StateType.Grant;
                    }

                    // Comments between WITH and the next keyword are skipped. WITH followed by
                    // GRANT gives GrantWithGrantOption, and WITH followed by anything else, or by
                    // nothing, stays a plain Grant.
                    var nextToken = tokenWithOption.NextNonComment();
                    if (nextToken == null || nextToken.Symbol.Index != (int)SqlTerminal.GRANT)
                    {
                        return Permission.StateType.Grant;
                    }

                    return Permission.StateType.GrantWithGrantOption;

                case (int)SqlSymbol.REVOKE_STMT:
                    return Permission.StateType.Revoke;
                case (int)SqlSymbol.DENY_STMT:
                    return Permission.StateType.Deny;
                // For an unrecognised statement symbol, an error is recorded and Revoke is
                // returned.
                default:
                    source.DataObjectsStore.SaveError(Resources.UnknownType, root.Text, "PermissionType");
                    return Permission.StateType.Revoke;
            }
        }

        // foo(c1,c2,..) partially restricted
        private PermissionInfo GetPermissionInfo(Token permissionToken)
        {
            // The first non-comment child decides the kind of entry. ALL marks the entry for
            // expansion and keeps the keyword's text as its name. A permission name is rebuilt
            // from its terminals, and anything else records an error and returns null.
            PermissionInfo info = new PermissionInfo();
            Token childToken = permissionToken.AsNonterminal.FirstTokenNonComment;
            switch ((int)childToken.Symbol.Index)
            {
                case (int)SqlTerminal.ALL:
                    info.IsAllPermissions = true;
                    info.Name = childToken.Text;
                    break;
                case (int)SqlSymbol.PERMISSION_NAME:
                    StringBuilder permission = new StringBuilder();
                    // Terminals are joined with single spaces and the trailing space is trimmed.
                    // For example, the terminals ALTER, ANY, USER give "ALTER ANY USER", however
                    // they were spaced in the script.
                    foreach (var terminal in childToken.AsNonterminal.FindTerminals())
                    {
                        permission.AppendFormat("{0} ", terminal.Text);
                    }
                    info.Name = permission.ToString().TrimEnd();
                    break;
                default:
                    source.DataObjectsStore.SaveError(Resources.UnknownType, permissionToken.Text, "PermissionType");
                    return null;
            }

            // Every ALLOW_BUILT_IN token under the permission expression is taken as a column
            // name. This is the list ProcessPermissionForGrantee prefers over the object's
            // columns.
            foreach (var tokenColumnName in permissionToken.AsNonterminal.FindTokens((int)SqlSymbol.ALLOW_BUILT_IN))
            {
                info.ColumnNames.Add(ObjectName.GetObjectName(tokenColumnName).Name);
            }

            return info;
        }

        /// <summary>
        /// Reads the ON clause into the object's kind, name and columns, then resolves it in the
        /// store. A null result means either that the target is the database (or a login) or that
        /// the lookup failed.
        /// </summary>
        private SecurableObjectInfo GetSecurableObjectInfo(Token securableObjectToken)
        {
            SecurableObjectInfo securableObjectInfo = null;
            SqlTypes sqlType = SqlTypes.Null;
            bool isDatabase = false;
            // sqlType and isDatabase carry over from one child to the next, so a class prefix seen
            // earlier decides how the later name token is looked up.
            for (int i = 0; i < securableObjectToken.AsNonterminal.Tokens.Length; i++)
            {
                var token = securableObjectToken.AsNonterminal.Tokens[i];
                switch ((int)token.Symbol.Index)
                {
                    case (int)SqlSymbol.DATABASE_PRINCIPAL:
                        break;
                    case (int)SqlSymbol.USER:
                        sqlType = SqlTypes.User;
                        break;
                    case (int)SqlSymbol.ASYMMETRIC_KEY:
                        sqlType = SqlTypes.AsymmetricKey;
                        break;
                    case (int)SqlSymbol.MESSAGE_TYPE:
                        sqlType = SqlTypes.MessageType;
                        break;
                    case (int)SqlSymbol.REMOTE_SERVICE_BINDING:
                        sqlType = SqlTypes.RemoteServiceBinding;
                        break;
                    case (int)SqlSymbol.SYMMETRIC_KEY:
                        sqlType = SqlTypes.SymmetricKey;
                        break;
                    case (int)SqlSymbol.XML_SCHEMA_COLLECTION:
                        sqlType = SqlTypes.XmlSchemaCollection;
                        break;
                    // The prefix keyword is compared after trimming and upper-casing, so "schema"
                    // and "SCHEMA" are treated the same. ROLE is mapped to the User type, and
                    // DATABASE sets only the isDatabase flag.
                    case (int)SqlSymbol.SECURABLE_PREFIX_OBJECT_EXPR:
                        var firstToken = token.AsNonterminal.FirstTokenNonComment;
                        switch (firstToken.Text.Trim().ToUpperInvariant())
                        {
                            case "ASSEMBLY":
                                sqlType = SqlTypes.Assembly;
                                break;
                            case "CERTIFICATE":
                                sqlType = SqlTypes.Certificate;
                                break;
                            case "CONTRACT":
                                sqlType = SqlTypes.Contract;
                                break;
                            case "TYPE":
                                sqlType = SqlTypes.DataType;
                                break;
                            case "DATABASE":
                                isDatabase = true;
                                break;
                            case "ENDPOINT":
                                sqlType = SqlTypes.Endpoint;
                                break;
                            case "ROLE":
                                sqlType = SqlTypes.User;
                                break;
                            case "ROUTE":
                                sqlType = SqlTypes.Route;
                                break;
                            case "SCHEMA":
                                sqlType = SqlTypes.Schema;
                                break;
                            case "SERVICE":
                                sqlType = SqlTypes.Service;
                                break;
                            default:
                                source.DataObjectsStore.SaveError(Resources.UnknownType, firstToken.Text, token.Text);
                                break;
                        }
                        break;
                    // Handles the object name itself, written either as "class::name" or as a bare
                    // name.
                    case (int)SqlSymbol.ALLOW_BUILT_IN:
                        var firstTokenObjectInScope = token.AsNonterminal.FirstTokenNonComment;
                        Token tokenObjectName = firstTokenObjectInScope;
                        // With "::", the class before it is read only when no earlier prefix set a
                        // type, and the last token becomes the name. If the first token is not an
                        // ID, the first token is kept as the name.
                        if (token.Text.Contains("::"))
                        {
                            var lastToken = token.AsNonterminal.LastTokenNonComment;
                            if (firstTokenObjectInScope.Symbol.Index == (int)SqlSymbol.ID)
                            {
                                if (sqlType == SqlTypes.Null)
                                {
                                    switch (firstTokenObjectInScope.Text.Trim().ToUpperInvariant())
                                    {
                                        case "ASSEMBLY":
                                            sqlType = SqlTypes.Assembly;
                                            break;
                                        case "CATALOG":
                                            sqlType = SqlTypes.FulltextCatalog;
                                            break;
                                        case "STOPLIST":
                                            sqlType = SqlTypes.FulltextStopList;
                                            break;
                                        case "CERTIFICATE":
                                            sqlType = SqlTypes.Certificate;
                                            break;
                                        case "CONTRACT":
                                            sqlType = SqlTypes.Contract;
                                            break;
                                        case "DATABASE":
                                            isDatabase = true;
                                            break;
                                        case "ENDPOINT":
                                            sqlType = SqlTypes.Endpoint;
                                            break;
                                        case "LOGIN":
                                            isDatabase = true;
                                            break;
                                        // OBJECT combines several object kinds into one flag set,
                                        // so the lookup can match any of them. The real type is
                                        // taken from the object that is found.
                                        case "OBJECT":
                                            sqlType = SqlTypes.Function | SqlTypes.Queue |
                                                  SqlTypes.Procedure | SqlTypes.Synonym | SqlTypes.Table | SqlTypes.View;
                                            break;
                                        case "ROLE":
                                            sqlType = SqlTypes.User;
                                            break;
                                        case "ROUTE":
                                            sqlType = SqlTypes.Route;
                                            break;
                                        case "SCHEMA":
                                            sqlType = SqlTypes.Schema;
                                            break;
                                        case "SERVICE":
                                            sqlType = SqlTypes.Service;
                                            break;
                                        case "TYPE":
                                            sqlType = SqlTypes.DataType;
                                            break;
                                        case "USER":
                                            sqlType = SqlTypes.User;
                                            break;
                                        default:
                                            source.DataObjectsStore.SaveError(Resources.UnknownType, firstTokenObjectInScope.Text, token.Text);
                                            break;
                                    }
                                }

                                tokenObjectName = lastToken;
                            }
                        }
                        else
                        {
                            tokenObjectName = token;
                        }

                        // tokenObjectName now contains securable object name
                        if (!isDatabase)
                        {
                            // No lookup is made for DATABASE or LOGIN targets. securableObjectInfo
                            // then stays null, and callers treat the permission as database-level.
                            securableObjectInfo = FillSecurableInfo(sqlType, tokenObjectName.Text);
                        }
                        break;
                    case (int)SqlSymbol.OBJECT_COLUMN_LIST:
                        foreach (var columnToken in token.AsNonterminal.FindTokens((int)SqlSymbol.ALLOW_BUILT_IN))
                        {
                            // The null-conditional drops column names when no object was resolved,
                            // for example after a failed lookup or a database target.
                            securableObjectInfo?.ColumnNames.Add(ObjectName.GetObjectName(columnToken).Name);
                        }
                        break;
                }
            }

            return securableObjectInfo;
        }

        /// <summary>
        /// Builds the object info and resolves it in the store. If nothing is found, it records an
        /// error and returns null, so callers see the same null as a database-level target.
        /// </summary>
        private SecurableObjectInfo FillSecurableInfo(SqlTypes sqlType, string objectName)
        {
            SecurableObjectInfo securableObjectInfo = new SecurableObjectInfo();
            securableObjectInfo.ObjectName = new ObjectName(objectName);
            DataObject dataObject = GetDataObject(securableObjectInfo, sqlType);
            securableObjectInfo.DataObject = dataObject;
            if (securableObjectInfo.DataObject == null)
            {
                source.DataObjectsStore.SaveError(Resources.IgnoreObjectPermissionNotFound, securableObjectInfo.ObjectName.Name);
                return null;
            }

            // The type is replaced by the found object's own class. Flag sets such as the one from
            // OBJECT:: are therefore reduced to a single value before GetClassType compares it by
            // equality.
            sqlType = securableObjectInfo.DataObject.ObjectClass;
            securableObjectInfo.SqlType = sqlType;
            securableObjectInfo.ObjectId = securableObjectInfo.DataObject.Id;
            return securableObjectInfo;
        }

        /// <summary>
        /// Chooses the lookup by how much is known about the type. Schema-scoped types are searched
        /// with the default schema, and other types by name only.
        /// </summary>
        private DataObject GetDataObject(SecurableObjectInfo securableObjectInfo, SqlTypes sqlType)
        {
            if (sqlType == SqlTypes.Null)
            {
                // With no type given, any schema-scoped object except a data type is searched
                // first, using the schema from the name or the default one.
                var dataObject = source.DataObjectsStore.FindObjectWithDefaultSchema(
                    SqlTypes.SchemedObject & SqlTypes.DataType.Not(),
                    securableObjectInfo.ObjectName.SchemaName, securableObjectInfo.ObjectName.Name);
                if (dataObject != null)
                {
                    return dataObject;
                }

                // The fallback runs only for names without a schema. It searches all schema-scoped
                // object types by bare name, data types included.
                if (String.IsNullOrEmpty(securableObjectInfo.ObjectName.SchemaName))
                {
                    // we check again, but without providing default schema name
                    dataObject = source.DataObjectsStore.FindObject(SqlTypes.SchemedObject, securableObjectInfo.ObjectName.Name);
                }
                return dataObject;
            }

            // A non-zero bitwise AND means at least one requested flag is schema-scoped, so the
            // search uses the schema from the name.
            if (((sqlType & SqlTypes.SchemedObject) > 0))
            {
                return source.DataObjectsStore.FindObjectWithDefaultSchema(sqlType, securableObjectInfo.ObjectName.SchemaName, securableObjectInfo.ObjectName.Name);
            }

            return source.DataObjectsStore.FindObject(sqlType, securableObjectInfo.ObjectName.Name);
        }

        /// <summary>
        /// Maps a single SqlTypes value to a permission class by exact equality. Combined flag
        /// values match no branch, so they must be reduced before this is called.
        /// </summary>
        private Permission.ClassType GetClassType(SqlTypes sqlType)
        {
            if (sqlType == SqlTypes.Function
                || sqlType == SqlTypes.Queue
                || sqlType == SqlTypes.Procedure
                || sqlType == SqlTypes.Synonym
                || sqlType == SqlTypes.Table
                || sqlType == SqlTypes.View)
            {
                return Permission.ClassType.ObjectOrColumn;
            }

            if (sqlType == SqlTypes.Schema)
            {
                return Permission.ClassType.Schema;
            }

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

            // Types with no mapping record an error and get ClassType.None, and the permission is
            // still built with that class.
            source.DataObjectsStore.SaveError(Resources.UnknownType, sqlType, "ClassType");
            return Permission.ClassType.None;
        }
    }
}
