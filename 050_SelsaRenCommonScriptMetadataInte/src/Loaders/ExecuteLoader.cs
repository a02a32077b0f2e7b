/*
 * Turns T-SQL EXEC statements that call certain system stored procedures into changes on the
 * metadata store held by a MetadataSource. LoadObject hands any nested EXEC expression to the
 * loader the source supplies. It then extracts the procedure name and the argument nodes and
 * passes them to ParseSpecificFunction, which matches the name against the constants below and
 * calls one Parse method. Each Parse method reads its arguments through GetParameterByNameOrIndex,
 * which accepts either the @name form or the position, and turns them into text or typed values
 * through the expression helpers. Results are added to, changed in or removed from
 * m_source.DataObjectsStore, and problems are recorded with SaveError rather than thrown.
 * m_currentRoot is set by LoadObject and read by the extended-property methods, so those methods
 * depend on LoadObject having run first for the same statement.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// Implements ILoader for EXEC statements. An instance keeps the MetadataSource it was built
    /// with, plus the root of the statement it is loading at the moment.
    /// </summary>
    class ExecuteLoader : ILoader
    {
        #region Const stored procedures

        /// <summary>
        /// Procedure names that ParseSpecificFunction compares with the unqualified procedure name.
        /// The comparison is ordinal, and it ignores case only when the source description is case
        /// insensitive.
        /// </summary>
        private const string ADD_APPLICATION_ROLE = "sp_addapprole";
        private const string ADD_EXTENDED_PROPERTY = "sp_addextendedproperty";
        private const string ADD_ROLE = "sp_addrole";
        private const string ADD_ROLE_MEMBER = "sp_addrolemember";
        private const string ADD_TYPE = "sp_addtype";
        private const string ADD_USER = "sp_adduser";
        private const string BIND_DEFAULT = "sp_bindefault";
        private const string BIND_RULE = "sp_bindrule";
        private const string CDC_DISABLE_DB = "sp_cdc_disable_db";
        private const string CDC_DISABLE_TABLE = "sp_cdc_disable_table";
        private const string CDC_ENABLE_DB = "sp_cdc_enable_db";
        private const string CDC_ENABLE_TABLE = "sp_cdc_enable_table";
        private const string DROP_EXTENDED_PROPERTY = "sp_dropextendedproperty";
        private const string EXECUTE_SQL = "sp_executesql";
        private const string FULLTEXT_ACTION_ACTIVATE = "ACTIVATE";
        private const string FULLTEXT_ACTION_BACKGROUND_UPDATE_INDEX = "START_BACKGROUND_UPDATEINDEX";
        private const string FULLTEXT_ACTION_DEACTIVATE = "DEACTIVATE";
        private const string FULLTEXT_ACTION_DROP = "DROP";
        private const string FULLTEXT_ACTION_START_CHANGE_TRACKING = "START_CHANGE_TRACKING";
        private const string FULLTEXT_ACTION_STOP_CHANGE_TRACKING = "STOP_CHANGE_TRACKING";
        private const string FULLTEXT_ACTION_UPDATE_INDEX = "UPDATE_INDEX";
        private const string FULLTEXT_CATALOG = "sp_fulltext_catalog";
        private const string FULLTEXT_TABLE = "sp_fulltext_table";
        private const string FULTEXT_COLUMN = "sp_fulltext_column";
        private const string GRANT_DB_ACCESS = "sp_grantdbaccess";
        private const string RENAME = "sp_rename";
        private const string SET_TRIGGER_ORDER = "sp_settriggerorder";
        private const string UNBIND_DEFAULT = "sp_unbindefault";
        private const string UNBIND_RULE = "sp_unbindrule";
        private const string UPDATE_EXTENDED_PROPERTY = "sp_updateextendedproperty";

        #endregion

        /// <summary>
        /// Supplies the object store, the database description with its case rule and CDC flag, the
        /// current user and the loaders for nested expressions; every Parse method reads from or
        /// writes through it.
        /// </summary>
        private readonly MetadataSource m_source;
        /// <summary>
        /// Root of the EXEC statement being loaded, replaced at the start of each LoadObject call;
        /// the extended-property methods put its text and the location of its leftmost terminal
        /// into their error messages.
        /// </summary>
        private NonterminalToken m_currentRoot;

        public ExecuteLoader(MetadataSource source)
        {
            m_source = source;
        }

        /// <summary>
        /// Load EXEC statement
        /// </summary>
        /// <param name="root">Root of tree</param>
        public void LoadObject(NonterminalToken root)
        {
            // Stored before anything else so that error messages raised by the Parse methods refer
            // to this statement and not to the one loaded before it.
            m_currentRoot = root;

            // A nested EXEC_EXPRESSION is handed to whichever loader the source returns for that
            // token, and is skipped when it returns none. Loading does not stop there, so the
            // procedure-name search below still runs on the same root.
            var expression = root.FindTokenNonRecursive(NonTerminal.EXEC_EXPRESSION);
            if (expression != null)
            {
                ILoader loader;
                if (m_source.GetLoaderForToken(expression.AsNonterminal, out loader))
                {
                    loader.LoadObject(expression.AsNonterminal);
                }
            }

            // normal procedure
            var tokenTypes = new List<int>();
            // The procedure name is searched for as a REF_IDENTIFIER using the
            // EXECUTABLE_IDENTIFIER and SIMPLE_INDEX token list; when nothing is found there is no
            // procedure to dispatch and the method returns.
            tokenTypes.Add(NonTerminal.EXECUTABLE_IDENTIFIER);
            tokenTypes.Add(NonTerminal.SIMPLE_INDEX);
            var foundTokens =
                ParsedTreeHelper.FindTokens(root, NonTerminal.REF_IDENTIFIER, tokenTypes);
            if (foundTokens.Count <= 0)
            {
                return;
            }

            // Only the first match becomes the procedure name; its schema part decides in
            // ParseSpecificFunction whether the call is handled at all.
            var procName = ObjectName.GetObjectName(foundTokens[0]);

            // The same list is reused for the argument search, now with EXECUTABLE_IDENTIFIER and
            // PARAMETER under EXEC_BODY; positional lookups in GetParameterByNameOrIndex index
            // straight into the list this returns.
            tokenTypes.Clear();
            tokenTypes.Add(NonTerminal.EXECUTABLE_IDENTIFIER);
            tokenTypes.Add(NonTerminal.PARAMETER);
            var parameters = ParsedTreeHelper.FindTokens(root, NonTerminal.EXEC_BODY, tokenTypes);

            ParseSpecificFunction(procName, parameters);
        }

        #region Loading procedures

        private void ParseAddAppRole(IList<Token> parameters)
        {
            Token param = GetParameterByNameOrIndex(parameters, "@rolename", 0);
            if (param == null)
            {
                return;
            }
            string roleName = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            if (string.IsNullOrEmpty(roleName))
            {
                return;
            }
            var role = new Principal(m_source.DataObjectsStore);
            role.Name = roleName;
            role.PrincipalType = "A";
            role.SchemaName = role.Name;
            // The id is requested for SqlTypes.AppRole, while ParseAddRole requests one for
            // SqlTypes.Role.
            role.Id = GeneratingHelper.GetNextId(SqlTypes.AppRole);
            m_source.DataObjectsStore.AddDataObject(role);
        }

        private void ParseAddExtendedProperty(IList<Token> parameters)
        {
            var exProperty = new ExProperty(m_source);
            Token param = GetParameterByNameOrIndex(parameters, "@name", 0);
            if (param != null)
            {
                exProperty.PropertyName = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }

            param = GetParameterByNameOrIndex(parameters, "@value", 1);
            if (param != null)
            {
                exProperty.PropertyValue = GetExPropertyValue(param.AsNonterminal);
            }

            param = GetParameterByNameOrIndex(parameters, "@level0type", 2);
            if (param != null)
            {
                exProperty.Level0ObjectType = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }

            param = GetParameterByNameOrIndex(parameters, "@level0name", 3);
            if (param != null)
            {
                exProperty.Level0ObjectName = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }

            param = GetParameterByNameOrIndex(parameters, "@level1type", 4);
            if (param != null)
            {
                exProperty.Level1ObjectType = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }

            param = GetParameterByNameOrIndex(parameters, "@level1name", 5);
            if (param != null)
            {
                exProperty.Level1ObjectName = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }

            param = GetParameterByNameOrIndex(parameters, "@level2type", 6);
            if (param != null)
            {
                exProperty.Level2ObjectType = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }

            param = GetParameterByNameOrIndex(parameters, "@level2name", 7);
            if (param != null)
            {
                exProperty.Level2ObjectName = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }

            // A level counts as present when its type differs from string.Empty. A level-2 type
            // needs both lower types, and a level-1 type needs a level-0 type. For example,
            // level0type 'SCHEMA' with level2type 'COLUMN' but no level1type is rejected. Only the
            // types are checked here, not the names.
            if ((exProperty.Level2ObjectType != string.Empty && (exProperty.Level1ObjectType == string.Empty || exProperty.Level0ObjectType == string.Empty)) ||
                 (exProperty.Level1ObjectType != string.Empty && exProperty.Level0ObjectType == string.Empty))
            {
                // The rejection is saved with the whole statement text and its start location, and
                // nothing is added to the store.
                m_source.DataObjectsStore.SaveError(string.Format("Extended Property ignored. Error in script ‘{0}’ at location {1}",
                   m_currentRoot.TextWithGarbage, m_currentRoot.LeftmostTerminal.Location));
                return;
            }

            m_source.DataObjectsStore.AddDataObject(exProperty);
        }

        private void ParseAddRole(IList<Token> parameters)
        {
            var role = new Principal(m_source.DataObjectsStore);
            Token param = GetParameterByNameOrIndex(parameters, "@rolename", 0);
            if (param == null)
            {
                return;
            }
            string roleName = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            if (string.IsNullOrEmpty(roleName))
            {
                return;
            }
            role.Name = roleName;

            param = GetParameterByNameOrIndex(parameters, "@ownername", 1);
            // Without an owner argument the role belongs to the source's current user. The owner
            // is read from the raw argument text through ExtractQuoteString, not through
            // GetStringOrObjectNameFromExpression as the role name is.
            role.OwningPrincipalName = param == null ? m_source.CurrentUser : StringHelper.ExtractQuoteString(param.Text);

            // Type "R" is a database role, as opposed to "A" for the application roles from
            // ParseAddAppRole and "S" for the users made by ParseUser.
            role.PrincipalType = "R";

            role.Id = GeneratingHelper.GetNextId(SqlTypes.Role);
            m_source.DataObjectsStore.AddDataObject(role);
        }

        private void ParseAddRoleMember(IList<Token> parameters)
        {
            if (parameters.Count == 2)
            {
                RoleMember roleMemeber = null;
                Token param = GetParameterByNameOrIndex(parameters, "@rolename", 0);
                if (param != null)
                {
                    string roleName = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
                    if (!string.IsNullOrEmpty(roleName))
                    {
                        roleMemeber = new RoleMember(m_source.DataObjectsStore);
                        roleMemeber.RolePrincipalName = roleName;
                    }
                }

                if (roleMemeber == null)
                {
                    return;
                }

                param = GetParameterByNameOrIndex(parameters, "@membername", 1);
                if (param != null)
                {
                    string memberName = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
                    if (!string.IsNullOrEmpty(memberName))
                    {
                        roleMemeber.MemberPrincipalName = memberName;
                        // The entry is named after the role, so every member entry of one role
                        // carries the same Name; the id drawn here and MemberPrincipalName are
                        // what differ between them.
                        roleMemeber.Id = GeneratingHelper.GetNextId(SqlTypes.RoleMember);
                        roleMemeber.Name = roleMemeber.RolePrincipalName;
                        m_source.DataObjectsStore.AddDataObject(roleMemeber);
                    }
                }
            }
        }

        private void ParseAddType(IList<Token> parameters)
        {
            var sqlType = new SqlType(m_source.DataObjectsStore);
            Token param = GetParameterByNameOrIndex(parameters, "@typename", 0);
            if (param == null)
            {
                return;
            }
            sqlType.Name = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            sqlType.SchemaName = string.Empty; // create sql type in default schema

            param = GetParameterByNameOrIndex(parameters, "@phystype", 1);
            if (param == null)
            {
                return;
            }
            // The base type text is parsed by SqlDataType.GetSqlDataType. Its name and schema are
            // then used to find the matching DataType already in the store, with dbo as the schema
            // when the parsed type has none.
            var sqlDataType = SqlDataType.GetSqlDataType(GetStringOrObjectNameFromExpression(param.AsNonterminal, false), m_source);
            sqlType.NativeTypeName = sqlDataType.Name;
            var typeSchemaName = string.IsNullOrEmpty(sqlDataType.SchemaName) ? "dbo" : sqlDataType.SchemaName;
            var type = m_source.DataObjectsStore.FindObject(SqlTypes.DataType, typeSchemaName, sqlDataType.Name)
                            as SqlType;
            // TypeLoader.SetSqlType fills the new type from the parsed base type and the stored
            // one; the stored one is null when the lookup above found no DataType of that name.
            TypeLoader.SetSqlType(sqlType, type, sqlDataType);

            param = GetParameterByNameOrIndex(parameters, "@nulltype", 2);
            if (param != null)
            {
                // Only the exact text 'not null', after quote stripping and lower-casing, clears
                // IsNullable. 'null', any other text or a missing argument leaves whatever value
                // the constructor or SetSqlType gave it.
                string nullable = StringHelper.ExtractQuoteString(param.Text).ToLower();
                if (nullable.Equals("not null"))
                {
                    sqlType.IsNullable = false;
                }
            }

            sqlType.Id = GeneratingHelper.GetNextId(SqlTypes.DataType);
            sqlType.IsUserType = true;
            m_source.DataObjectsStore.AddDataObject(sqlType);
        }

        private void ParseAddUser(IList<Token> parameters)
        {
            ParseUser(parameters, false);
        }

        private void ParseBindDefault(IList<Token> parameters, bool isDefault, bool isUnbind)
        {
            var bindObject = new TempBindObject(m_source.DataObjectsStore);
            var paramName = isDefault ? "@defname" : "@rulename";
            Token param = GetParameterByNameOrIndex(parameters, paramName, 0);
            if (param != null)
            {
                bindObject.DefaultName = new ObjectName(GetStringOrObjectNameFromExpression(param.AsNonterminal, false));
                // Whether the name is a default or a rule, it is stored in DefaultName;
                // SetIsBindDefault records which of the two it is.
                bindObject.SetIsBindDefault(isDefault);
            }
            else
            {
                return;
            }

            // A bind needs @objname (second argument) and stops without it, while an unbind goes
            // on without it.
            param = GetParameterByNameOrIndex(parameters, "@objname", 1);
            if (param != null)
            {
                bindObject.ObjectName = new ObjectName(GetStringOrObjectNameFromExpression(param.AsNonterminal, false));
            }
            else
            {
                if (!isUnbind)
                {
                    return;
                }
            }

            // A bind is only recorded: the TempBindObject with both names is added to the store as
            // it stands.
            if (!isUnbind)
            {
                m_source.DataObjectsStore.AddDataObject(bindObject);
            }
            else
            {
                // For an unbind, the name read from the first argument is moved into ObjectName
                // and its source field is cleared. The store object with that name is then looked
                // up and removed. When no such object exists, an error naming it is saved instead.
                if (isDefault)
                {
                    bindObject.ObjectName = bindObject.DefaultName;
                    bindObject.DefaultName = null;
                }
                else
                {
                    bindObject.ObjectName = bindObject.RuleName;
                    bindObject.RuleName = null;
                }
                var dataObject = m_source.DataObjectsStore.FindObjectNamed(bindObject.ObjectName);
                if (dataObject == null)
                {
                    m_source.DataObjectsStore.SaveError(string.Format("Object {0} ‘{1}.{2}’ not found.",
                        bindObject.ObjectName, bindObject.ObjectName.SchemaName, bindObject.ObjectName.Name));
                }
                else
                {
                    m_source.DataObjectsStore.RemoveDataObject(dataObject);
                }
            }
        }

        private void ParseCdcDisableTable(IList<Token> parameters)
        {
            if (parameters.Count < 3)
            {
                return;
            }
            string str = null;
            Token param = GetParameterByNameOrIndex(parameters, "@capture_instance", 2);
            if (param != null)
            {
                str = StringHelper.ExtractQuoteString(param.Text);
            }
            if (string.IsNullOrEmpty(str))
            {
                return;
            }
            string instance = str;
            str = null;
            if (m_source.EqualsString(instance, "all"))
            {
                // For 'all', @source_schema (first) and @source_name (second) are both required,
                // and an empty one returns without removing anything.
                param = GetParameterByNameOrIndex(parameters, "@source_schema", 0);
                if (param != null)
                {
                    str = StringHelper.ExtractQuoteString(param.Text);
                }
                if (string.IsNullOrEmpty(str))
                {
                    return;
                }
                var sourceSchema = str;
                str = null;
                param = GetParameterByNameOrIndex(parameters, "@source_name", 1);
                if (param != null)
                {
                    str = StringHelper.ExtractQuoteString(param.Text);
                }
                if (string.IsNullOrEmpty(str))
                {
                    return;
                }
                var sourceName = str;

                var name = new ObjectName();
                name.SchemaName = sourceSchema;
                name.Name = sourceName;

                // All CdcTable sub-objects of schema.table are collected first and then removed
                // one at a time.
                var cdcs = m_source.DataObjectsStore.FindAllSubObjects(SqlTypes.CdcTable, name, true);
                foreach (var dataObject in cdcs)
                {
                    m_source.DataObjectsStore.RemoveDataObject(dataObject);
                }
            }
            else
            {
                // Any other value is looked up directly as a CdcTable name, and when nothing
                // matches there is nothing to remove.
                var obj = m_source.DataObjectsStore.FindObject(SqlTypes.CdcTable, instance);
                if (obj != null)
                {
                    m_source.DataObjectsStore.RemoveDataObject(obj);
                }
            }
        }

        private void ParseCdcEnableTable(IList<Token> parameters)
        {
            if (parameters.Count < 3)
            {
                return;
            }

            var capture = new CdcTable(m_source.DataObjectsStore);
            string str = null;
            Token param = GetParameterByNameOrIndex(parameters, "@source_schema", 0);
            if (param != null)
            {
                str = StringHelper.ExtractQuoteString(param.Text);
            }
            if (string.IsNullOrEmpty(str))
            {
                return;
            }
            capture.SourceSchema = str;
            str = null;

            param = GetParameterByNameOrIndex(parameters, "@source_name", 1);
            if (param != null)
            {
                str = StringHelper.ExtractQuoteString(param.Text);
            }
            if (string.IsNullOrEmpty(str))
            {
                return;
            }
            capture.SourceName = str;
            str = null;

            param = GetParameterByNameOrIndex(parameters, "@role_name", 2);
            if (param != null)
            {
                str = StringHelper.ExtractQuoteString(param.Text);
            }
            if (string.IsNullOrEmpty(str))
            {
                return;
            }
            capture.RoleName = str;
            str = null;

            param = GetParameterByNameOrIndex(parameters, "@capture_instance", 3);
            if (param != null)
            {
                str = StringHelper.ExtractQuoteString(param.Text);
            }
            // CaptureInstance is assigned even when the argument is absent and str is still null,
            // while the later fields are only set when their text is non-empty.
            capture.CaptureInstance = str;

            param = GetParameterByNameOrIndex(parameters, "@supports_net_changes", 4);
            if (param != null)
            {
                str = param.Text;
                if (!string.IsNullOrEmpty(str))
                {
                    int netChanges;
                    // The flag is read as an integer after quote stripping: any value above zero
                    // gives true, zero or a negative gives false, and text that is not an integer
                    // leaves the field as constructed.
                    if (int.TryParse(StringHelper.ExtractQuoteString(str), out netChanges))
                    {
                        capture.SupportsNetChanges = netChanges > 0;
                    }
                }
            }

            param = GetParameterByNameOrIndex(parameters, "@index_name", 5);
            if (param != null)
            {
                str = StringHelper.ExtractQuoteString(param.Text);
                if (!string.IsNullOrEmpty(str))
                {
                    capture.IndexName = str;
                }
            }

            param = GetParameterByNameOrIndex(parameters, "@captured_column_list", 6);
            if (param != null)
            {
                str = StringHelper.ExtractQuoteString(param.Text);
                if (!string.IsNullOrEmpty(str))
                {
                    // The column list text is passed whole to ProcessCapturedColumns.
                    capture.ProcessCapturedColumns(str);
                }
            }

            param = GetParameterByNameOrIndex(parameters, "@filegroup_name", 7);
            if (param != null)
            {
                str = StringHelper.ExtractQuoteString(param.Text);
                if (!string.IsNullOrEmpty(str))
                {
                    capture.FilegroupName = str;
                }
            }

            capture.Id = GeneratingHelper.GetNextId(SqlTypes.Table);
            m_source.DataObjectsStore.AddDataObject(capture);
        }

        private void ParseDropExtendedProperty(IList<Token> parameters)
        {
            var exProperty = new ExProperty(m_source);
            Token param = GetParameterByNameOrIndex(parameters, "@name", 0);
            if (param != null)
            {
                exProperty.PropertyName = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }

            param = GetParameterByNameOrIndex(parameters, "@level0type", 1);
            if (param != null)
            {
                exProperty.Level0ObjectType = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }

            param = GetParameterByNameOrIndex(parameters, "@level0name", 2);
            if (param != null)
            {
                exProperty.Level0ObjectName = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }

            param = GetParameterByNameOrIndex(parameters, "@level1type", 3);
            if (param != null)
            {
                exProperty.Level1ObjectType = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }

            param = GetParameterByNameOrIndex(parameters, "@level1name", 4);
            if (param != null)
            {
                exProperty.Level1ObjectName = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }

            param = GetParameterByNameOrIndex(parameters, "@level2type", 5);
            if (param != null)
            {
                exProperty.Level2ObjectType = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }

            param = GetParameterByNameOrIndex(parameters, "@level2name", 6);
            if (param != null)
            {
                exProperty.Level2ObjectName = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }

            if ((exProperty.Level2ObjectType != string.Empty && (exProperty.Level1ObjectType == string.Empty || exProperty.Level0ObjectType == string.Empty)) ||
                 (exProperty.Level1ObjectType != string.Empty && exProperty.Level0ObjectType == string.Empty))
            {
                m_source.DataObjectsStore.SaveError(string.Format("Extended Property ignored. Error in script ‘{0}’ at location {1}",
                   m_currentRoot.TextWithGarbage, m_currentRoot.LeftmostTerminal.Location));
                return;
            }

            // The lookup is given the property name together with every level type and name read
            // above, including those that stayed unset.
            var extProperty = m_source.DataObjectsStore.FindExtendedProperty(exProperty.PropertyName,
                    exProperty.Level0ObjectName, exProperty.Level0ObjectType, exProperty.Level1ObjectName,
                    exProperty.Level1ObjectType, exProperty.Level2ObjectName, exProperty.Level2ObjectType);

            if (extProperty == null)
            {
                m_source.DataObjectsStore.SaveError("Object " + exProperty.PropertyName + " not found");
                return;
            }
            m_source.DataObjectsStore.RemoveDataObject(extProperty);
        }

        private void ParseExecuteSql(IList<Token> parameters)
        {
            Token param = GetParameterByNameOrIndex(parameters, "@stmt", 0) ?? GetParameterByNameOrIndex(parameters, "@statement", 0);
            string query;
            if (param != null)
            {
                var varHelper = new VariableHelper(m_source.DataObjectsStore);
                // VariableHelper, built on the store, evaluates the argument expression. When it
                // gives no value, the empty string is used, so ProcessExecSql is still called.
                query = varHelper.GetExpressionValue(param as NonterminalToken) ?? string.Empty;
            }
            else
            {
                return;
            }

            // The resulting text and this same source are passed to
            // ExecuteSqlLoader.ProcessExecSql.
            ExecuteSqlLoader.ProcessExecSql(query, m_source);
        }

        private void ParseFullTextCatalog(IList<Token> parameters)
        {
            if (parameters.Count < 2)
            {
                return;
            }

            ObjectName catalogName = null;

            Token param = GetParameterByNameOrIndex(parameters, "@ftcat", 0);
            if (param != null)
            {
                catalogName = new ObjectName(GetStringOrObjectNameFromExpression(param.AsNonterminal, false));
            }

            param = GetParameterByNameOrIndex(parameters, "@action", 1);
            if (param == null || catalogName == null)
            {
                return;
            }

            // The action is lower-cased so 'CREATE' and 'Create' both match 'create'; the drop
            // test compares it, ignoring case, with the upper-case constant.
            var action = GetStringOrObjectNameFromExpression(param.AsNonterminal, false).ToLower();
            if (action == "create")
            {
                var catalog = new FulltextCatalog(m_source.DataObjectsStore);
                catalog.Name = catalogName.Name;
                catalog.Id = GeneratingHelper.GetNextId(SqlTypes.FulltextCatalog);

                if (parameters.Count == 3)
                {
                    param = GetParameterByNameOrIndex(parameters, "@path", 2);
                    if (param != null)
                    {
                        catalog.FulltextCatalogPath = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
                    }
                }
                m_source.DataObjectsStore.AddDataObject(catalog);
            }
            else
            {
                // The existing catalog is looked up by name only, with a null schema.
                var catalog = m_source.DataObjectsStore.FindObject(SqlTypes.FulltextCatalog, null, catalogName.Name) as FulltextCatalog;
                if (catalog == null)
                {
                    return;
                }

                if (string.Equals(action, FULLTEXT_ACTION_DROP, StringComparison.OrdinalIgnoreCase))
                {
                    // Dropping is delegated to DropStatementLoader.DropObject with the catalog
                    // name as read from the argument.
                    DropStatementLoader.DropObject(m_source, SqlTypes.FulltextCatalog, catalogName);
                }
            }
        }

        private void ParseFullTextColumn(IList<Token> parameters)
        {
            if (parameters.Count < 3)
            {
                return;
            }

            FulltextIndex fulltextIndex = null;

            ObjectName tableName = null;
            Token param = GetParameterByNameOrIndex(parameters, "@tabname", 0);
            if (param != null)
            {
                tableName = new ObjectName(GetStringOrObjectNameFromExpression(param.AsNonterminal, false));
            }
            var finds = m_source.DataObjectsStore.FindAllSubObjectsWithDefaultParentSchema(SqlTypes.FulltextIndex, tableName, true);
            if (finds.Count == 1)
            {
                fulltextIndex = finds[0] as FulltextIndex;
            }

            param = GetParameterByNameOrIndex(parameters, "@action", 2);
            if (fulltextIndex == null || param == null)
            {
                return;
            }
            var action = GetStringOrObjectNameFromExpression(param.AsNonterminal, false).ToLower();
            if (action == "add")
            {
                var indexCol = new FulltextIndexColumn(m_source.DataObjectsStore);
                param = GetParameterByNameOrIndex(parameters, "@colname", 1);
                if (param != null)
                {
                    indexCol.ColumnName = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
                }
                if (string.IsNullOrEmpty(indexCol.ColumnName))
                {
                    return;
                }

                // Language and type column are read only when four or more arguments were passed;
                // with exactly three the new column keeps its defaults.
                if (parameters.Count >= 4)
                {
                    param = GetParameterByNameOrIndex(parameters, "@language", 3);
                    if (param != null)
                    {
                        var lgId = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
                        if (!string.IsNullOrEmpty(lgId))
                        {
                            // The language argument text is converted by
                            // GeneratingHelper.GetFullTextLanguageId, and an empty value leaves
                            // LanguageId as constructed.
                            indexCol.LanguageId = GeneratingHelper.GetFullTextLanguageId(lgId);
                        }
                    }

                    param = GetParameterByNameOrIndex(parameters, "@type_colname", 4);
                    if (param != null)
                    {
                        var typeColumn = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
                        if (!string.IsNullOrEmpty(typeColumn))
                        {
                            indexCol.TypeColumnName = typeColumn;
                        }
                    }
                }
                // Adding a column also marks the index enabled, whatever its state was before.
                fulltextIndex.IsEnabled = true;
                fulltextIndex.Columns.Add(indexCol);
            }
            else if (action == "drop")
            {
                string colName = null;
                param = GetParameterByNameOrIndex(parameters, "@colname", 1);
                if (param != null)
                {
                    colName = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
                }
                if (string.IsNullOrEmpty(colName))
                {
                    return;
                }

                // Every column matching the name is removed, so a name that appears twice is
                // cleared entirely; no match leaves the index unchanged.
                var items = fulltextIndex.GetColoumnsByName(colName);
                foreach (var item in items)
                {
                    fulltextIndex.Columns.Remove(item);
                }
            }
        }

        private void ParseFullTextTable(IList<Token> parameters)
        {
            if (parameters.Count < 2)
            {
                return;
            }

            FulltextIndex index = null;

            ObjectName tableName = null;
            Token param = GetParameterByNameOrIndex(parameters, "@tabname", 0);
            if (param != null)
            {
                tableName = new ObjectName(GetStringOrObjectNameFromExpression(param.AsNonterminal, false));
            }

            param = GetParameterByNameOrIndex(parameters, "@action", 1);
            if (param == null)
            {
                return;
            }

            // Upper-cased with the invariant culture so the switch cases, which use the upper-case
            // constants, match whatever casing the script used.
            var action = GetStringOrObjectNameFromExpression(param.AsNonterminal, false).ToUpperInvariant();
            if (action == "CREATE")
            {
                index = new FulltextIndex(m_source.DataObjectsStore);
                index.TableName = tableName;
                SetFullTextIndexParams(index, parameters);
                // A new index starts disabled; ACTIVATE here, or adding a column through
                // sp_fulltext_column, enables it.
                index.IsEnabled = false;
                m_source.DataObjectsStore.AddDataObject(index);
            }
            else
            {
                if (tableName != null)
                {
                    var finds = m_source.DataObjectsStore.FindAllSubObjectsWithDefaultParentSchema(SqlTypes.FulltextIndex, tableName, true);
                    if (finds.Count == 1)
                    {
                        index = finds[0] as FulltextIndex;
                    }
                }

                if (index == null)
                {
                    return;
                }

                // Any action text not listed in the cases falls out of the switch with no effect.
                switch (action)
                {
                    case FULLTEXT_ACTION_DROP:
                        DropStatementLoader.DropObject(m_source, SqlTypes.FulltextIndex, tableName);
                        break;

                    case FULLTEXT_ACTION_ACTIVATE:
                        index.IsEnabled = true;
                        break;

                    case FULLTEXT_ACTION_DEACTIVATE:
                        index.IsEnabled = false;
                        break;

                    case FULLTEXT_ACTION_START_CHANGE_TRACKING:
                        index.ChangeTrackingState = "A"; // auto
                        break;

                    case FULLTEXT_ACTION_STOP_CHANGE_TRACKING:
                        index.ChangeTrackingState = "O"; // off
                        break;

                    case FULLTEXT_ACTION_UPDATE_INDEX:
                    case FULLTEXT_ACTION_BACKGROUND_UPDATE_INDEX:
                        // Both update actions re-read @ftcat and @keyname through
                        // SetFullTextIndexParams, so they can replace the catalog and key index
                        // the index records.
                        SetFullTextIndexParams(index, parameters);
                        break;
                }
            }
        }

        private void ParseGrantDbAccess(IList<Token> parameters)
        {
            // sp_grantdbaccess uses ParseUser with the flag that names the user after the login by
            // default and leaves @grpname unread.
            ParseUser(parameters, true);
        }

        private void ParseSetTriggerOrder(IList<Token> parameters)
        {
            var tempTriggerOrder = new TempTriggerOrderObject(m_source.DataObjectsStore);
            Token param = GetParameterByNameOrIndex(parameters, "@triggername", 0);
            if (param != null)
            {
                tempTriggerOrder.TriggerName = new ObjectName(GetStringOrObjectNameFromExpression(param.AsNonterminal, false));
            }
            else
            {
                return;
            }

            param = GetParameterByNameOrIndex(parameters, "@order", 1);
            if (param != null)
            {
                tempTriggerOrder.Order = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }
            else
            {
                return;
            }

            param = GetParameterByNameOrIndex(parameters, "@stmttype", 2);
            if (param != null)
            {
                tempTriggerOrder.StatementType = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }
            else
            {
                return;
            }

            param = GetParameterByNameOrIndex(parameters, "@namespace", 3);
            if (param != null)
            {
                tempTriggerOrder.TriggerNamespace = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }

            m_source.DataObjectsStore.AddDataObject(tempTriggerOrder);
        }

        /// <summary>
        /// Dispatches on the procedure name, but only for names with no schema or with schema dbo
        /// or sys; a call such as sales.sp_addrole is ignored. The schema test and each name test
        /// are ordinal, ignoring case only when the source description is case insensitive.
        /// Unlisted names, and sp_rename, produce no change.
        /// </summary>
        private void ParseSpecificFunction(ObjectName procName, IList<Token> parameters)
        {
            var comp = m_source.Description.IsCaseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            var schema = procName.SchemaName;
            // An empty schema means the call was written without a schema prefix.
            if (schema == string.Empty || string.Equals(schema, "dbo", comp) || string.Equals(schema, "sys", comp))
            {
                var name = procName.Name;

                if (string.Equals(name, BIND_DEFAULT, comp))
                {
                    ParseBindDefault(parameters, true, false);
                }
                else if (string.Equals(name, BIND_RULE, comp))
                {
                    ParseBindDefault(parameters, false, false);
                }
                else if (string.Equals(name, UNBIND_DEFAULT, comp))
                {
                    ParseBindDefault(parameters, true, true);
                }
                else if (string.Equals(name, UNBIND_RULE, comp))
                {
                    ParseBindDefault(parameters, false, true);
                }
                else if (string.Equals(name, ADD_TYPE, comp))
                {
                    ParseAddType(parameters);
                }
                else if (string.Equals(name, ADD_ROLE, comp))
                {
                    ParseAddRole(parameters);
                }
                else if (string.Equals(name, ADD_ROLE_MEMBER, comp))
                {
                    ParseAddRoleMember(parameters);
                }
                else if (string.Equals(name, FULTEXT_COLUMN, comp))
                {
                    ParseFullTextColumn(parameters);
                }
                else if (string.Equals(name, FULLTEXT_CATALOG, comp))
                {
                    ParseFullTextCatalog(parameters);
                }
                else if (string.Equals(name, FULLTEXT_TABLE, comp))
                {
                    ParseFullTextTable(parameters);
                }
                else if (string.Equals(name, ADD_USER, comp))
                {
                    ParseAddUser(parameters);
                }
                else if (string.Equals(name, ADD_APPLICATION_ROLE, comp))
                {
                    ParseAddAppRole(parameters);
                }
                else if (string.Equals(name, GRANT_DB_ACCESS, comp))
                {
                    ParseGrantDbAccess(parameters);
                }
                else if (string.Equals(name, RENAME, comp))
                {
                    // not implemented
                }
                else if (string.Equals(name, ADD_EXTENDED_PROPERTY, comp))
                {
                    ParseAddExtendedProperty(parameters);
                }
                else if (string.Equals(name, UPDATE_EXTENDED_PROPERTY, comp))
                {
                    ParseUpdateExtendedProperty(parameters);
                }
                else if (string.Equals(name, DROP_EXTENDED_PROPERTY, comp))
                {
                    ParseDropExtendedProperty(parameters);
                }
                else if (string.Equals(name, SET_TRIGGER_ORDER, comp))
                {
                    ParseSetTriggerOrder(parameters);
                }
                else if (string.Equals(name, EXECUTE_SQL, comp))
                {
                    ParseExecuteSql(parameters);
                }
                else if (string.Equals(name, CDC_ENABLE_DB, comp))
                {
                    // Enabling or disabling CDC for the database only sets the description flag;
                    // CdcTable objects already in the store are left as they are.
                    m_source.Description.IsCDCEnabled = true;
                }
                else if (string.Equals(name, CDC_DISABLE_DB, comp))
                {
                    m_source.Description.IsCDCEnabled = false;
                }
                else if (string.Equals(name, CDC_ENABLE_TABLE, comp))
                {
                    ParseCdcEnableTable(parameters);
                }
                else if (string.Equals(name, CDC_DISABLE_TABLE, comp))
                {
                    ParseCdcDisableTable(parameters);
                }
            }
        }

        /// <summary>
        /// Handles sp_updateextendedproperty, with the same argument positions as
        /// sp_addextendedproperty. The parsed values are used only to find the existing property.
        /// When it is found, only its value is replaced, and when it is not found an error is
        /// saved.
        /// </summary>
        private void ParseUpdateExtendedProperty(IList<Token> parameters)
        {
            var exProperty = new ExProperty(m_source);
            Token param = GetParameterByNameOrIndex(parameters, "@name", 0);
            if (param != null)
            {
                exProperty.PropertyName = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }

            param = GetParameterByNameOrIndex(parameters, "@value", 1);
            if (param != null)
            {
                exProperty.PropertyValue = GetExPropertyValue(param.AsNonterminal);
            }

            param = GetParameterByNameOrIndex(parameters, "@level0type", 2);
            if (param != null)
            {
                exProperty.Level0ObjectType = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }

            param = GetParameterByNameOrIndex(parameters, "@level0name", 3);
            if (param != null)
            {
                exProperty.Level0ObjectName = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }

            param = GetParameterByNameOrIndex(parameters, "@level1type", 4);
            if (param != null)
            {
                exProperty.Level1ObjectType = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }

            param = GetParameterByNameOrIndex(parameters, "@level1name", 5);
            if (param != null)
            {
                exProperty.Level1ObjectName = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }

            param = GetParameterByNameOrIndex(parameters, "@level2type", 6);
            if (param != null)
            {
                exProperty.Level2ObjectType = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }

            param = GetParameterByNameOrIndex(parameters, "@level2name", 7);
            if (param != null)
            {
                exProperty.Level2ObjectName = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
            }

            if (exProperty.Level2ObjectType != string.Empty && (exProperty.Level1ObjectType == string.Empty || exProperty.Level0ObjectType == string.Empty) ||
                 exProperty.Level1ObjectType != string.Empty && exProperty.Level0ObjectType == string.Empty)
            {
                m_source.DataObjectsStore.SaveError(string.Format("Extended Property ignored. Error in script ‘{0}’ at location {1}",
                   m_currentRoot.TextWithGarbage, m_currentRoot.LeftmostTerminal.Location));
                return;
            }

            var extProperty = m_source.DataObjectsStore.FindExtendedProperty(exProperty.PropertyName, exProperty.Level0ObjectName,
                                     exProperty.Level0ObjectType, exProperty.Level1ObjectName,
                                     exProperty.Level1ObjectType, exProperty.Level2ObjectName, exProperty.Level2ObjectType);

            if (extProperty == null)
            {
                m_source.DataObjectsStore.SaveError("Object " + exProperty.PropertyName + " not found");
                return;
            }

            ((ExProperty)extProperty).PropertyValue = exProperty.PropertyValue;
        }

        private void ParseUser(IList<Token> parameters, bool isDbAccess)
        {
            Principal user = null;
            Token param = GetParameterByNameOrIndex(parameters, "@loginame", 0);
            if (param != null)
            {
                string login = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
                if (!string.IsNullOrEmpty(login))
                {
                    user = new Principal(m_source.DataObjectsStore) { LoginName = login };
                }
            }
            if (user == null)
            {
                return;
            }

            param = GetParameterByNameOrIndex(parameters, "@name_in_db", 1);
            // For sp_grantdbaccess the user is named after the login by default. When @name_in_db
            // is present, that default holds only if the token after the argument is a
            // SIMPLE_IDENTIFIER, and otherwise the given name is used. For sp_adduser the flag is
            // false throughout, so a given name is always used.
            bool createDefaultSchema = isDbAccess;
            if (param != null)
            {
                Token tempGrParam = ParsedTreeHelper.GetNextToken(param);
                createDefaultSchema = isDbAccess && tempGrParam != null &&
                                      tempGrParam.Symbol.Index == NonTerminal.SIMPLE_IDENTIFIER;
            }
            // Example: sp_grantdbaccess 'login1' has one argument, so the user and its schema are
            // both named login1, while sp_adduser 'login1', 'user1' names them user1.
            user.Name = param == null || createDefaultSchema ? user.LoginName : StringHelper.ExtractQuoteString(param.Text);
            if (!isDbAccess)
            {
                param = GetParameterByNameOrIndex(parameters, "@grpname", 2);
                // Only sp_adduser reads @grpname (third argument) as the owning principal; without
                // it the owner is the empty string, not the current user as in ParseAddRole.
                user.OwningPrincipalName = param == null ? string.Empty : StringHelper.ExtractQuoteString(param.Text);
            }
            user.PrincipalType = "S";
            user.SchemaName = user.Name;
            // The id is requested for SqlTypes.User and SqlTypes.Schema together, and the schema
            // below reuses it both as its own id and as its principal id.
            user.Id = GeneratingHelper.GetCommonId(SqlTypes.User, SqlTypes.Schema);
            m_source.DataObjectsStore.AddDataObject(user);

            var schema = new Schema(m_source.DataObjectsStore);
            schema.Id = user.Id;
            schema.Name = user.Name;
            schema.PrincipalId = user.Id;
            schema.PrincipalName = user.Name;
            m_source.DataObjectsStore.AddDataObject(schema);
        }

        #endregion

        #region Helpers

        private static object GetExPropertyValue(NonterminalToken expr)
        {
            if (ParsedTreeHelper.FindToken(expr, NonTerminal.NULL) != null)
            {
                return DBNull.Value;
            }
            var value = GetValueFromExpression(expr);
            return value;
        }

        /// <summary>
        /// Returns the comment-free text of the REF_IDENTIFIER found in the expression when exactly
        /// one is found, and the empty string for zero or several; the caller unquotes the text.
        /// </summary>
        private static string GetObjectNameFromExpression(NonterminalToken expr)
        {
            string result = string.Empty;
            var tokenTypes = new List<int>();
            tokenTypes.Add(NonTerminal.REF_IDENTIFIER);
            var idents = ParsedTreeHelper.FindTokens(expr, tokenTypes, null, tokenTypes);
            if (idents.Count == 1)
            {
                result = ParsedTreeHelper.GetTextWithoutComment(idents[0]);
            }
            return result;
        }

        /// <summary>
        /// Get function parameter token by its name or position index(if default function parameter naming;leftmost one)
        /// </summary>
        /// <param name="parameters">Function parameters</param>
        /// <param name="name">Parameter internal name</param>
        /// <param name="index">Parameter index</param>
        /// <returns>Found function parameter expression token</returns>
        private static Token GetParameterByNameOrIndex(IList<Token> parameters, string name, int index)
        {
            // Named arguments are checked first: each argument's PARAMETER_NAME text is
            // lower-cased and compared with name, which must therefore be passed in lower case,
            // and the first match gives its EXPRESSION.
            Token exprToken = null;
            foreach (NonterminalToken parameter in parameters)
            {
                Token names = ParsedTreeHelper.FindToken(parameter, NonTerminal.PARAMETER_NAME, false);
                if (names != null && names.Text.ToLower() == name)
                {
                    exprToken = ParsedTreeHelper.FindToken(parameter, NonTerminal.EXPRESSION, false);
                    break;
                }
            }

            // Only when no argument carries the name is the position tried. For EXEC sp_addrole
            // 'r1', @ownername = 'o1', the lookup of @rolename at 0 finds no name and takes 'r1'
            // by position, while @ownername is found by name. Null comes back when the list has
            // index or fewer entries.
            if (exprToken == null && parameters.Count > index)
            {
                exprToken = ParsedTreeHelper.FindToken((NonterminalToken)parameters[index], NonTerminal.EXPRESSION, false);
                //if named, default won't fit!
                if (ParsedTreeHelper.FindToken((NonterminalToken)parameters[index], NonTerminal.PARAMETER_NAME, false) != null)
                {
                    exprToken = null;
                }
            }

            return exprToken;
        }

        /// <summary>
        /// Accepts the expression only when its non-comment terminals are exactly one string
        /// literal or unsigned integer. It returns that value without its quotes, wrapped in square
        /// brackets when needQuote is set. Any other terminal, or a second one, gives the empty
        /// string: 'abc' yields abc, while 'a' + 'b' or -1 yields empty.
        /// </summary>
        private static string GetStringFromExpression(NonterminalToken expr, bool needQuote)
        {
            string result = string.Empty;
            var terminalTokens = ParsedTreeHelper.FindAllTerminals(expr, null, null);
            bool firstNewToken = true;
            foreach (var tockenTerminal in terminalTokens)
            {
                if (tockenTerminal is CommentToken)
                {
                    continue;
                }

                if (firstNewToken && (tockenTerminal.Symbol.Index == S.LITERAL_STRING || tockenTerminal.Symbol.Index == S.UNSIGNCED_INTEGER))
                {
                    result = needQuote ? StringHelper.QuoteString(StringHelper.ExtractQuoteString(tockenTerminal.Text), StringHelper.QuoteType.SquareBracket) : StringHelper.ExtractQuoteString(tockenTerminal.Text);
                    firstNewToken = false;
                }
                else
                {
                    return string.Empty;
                }
            }
            return result;
        }

        private static string GetStringOrObjectNameFromExpression(NonterminalToken expr, bool needQuote)
        {
            var name = GetStringFromExpression(expr, needQuote);
            // The empty string means the expression was not a single plain literal, so it is read
            // as an identifier and unquoted; an expression that is neither still ends as the empty
            // string.
            if (name == string.Empty)
            {
                name = StringHelper.UnquoteObjectName(GetObjectNameFromExpression(expr));
            }
            return name;
        }

        /// <summary>
        /// Builds a typed value from an expression made of one literal plus any number of plus and
        /// minus signs. Comments are dropped first, and a second terminal that is not a sign makes
        /// the result null. The literal is parsed according to its kind, and ProcessTerminals then
        /// applies the signs.
        /// </summary>
        private static object GetValueFromExpression(NonterminalToken expr)
        {
            object result = null;
            TerminalToken tokenValue = null;
            var terminalTokens1 = new List<TerminalToken>();
            foreach (var tockenTerminal in ParsedTreeHelper.FindAllTerminals(expr, null, null))
            {
                if (!(tockenTerminal is CommentToken))
                {
                    terminalTokens1.Add(tockenTerminal);
                }
            }

            foreach (var tockenTerminal in terminalTokens1)
            {
                switch (tockenTerminal.Symbol.Index)
                {
                    case S.PLUS:
                    case S.MINUS:
                        break;
                    default:
                        if (tokenValue != null)
                        {
                            return null;
                        }
                        tokenValue = tockenTerminal;
                        break;
                }
            }

            if (tokenValue != null)
            {
                bool ok = false;
                string str = tokenValue.Text;
                switch (tokenValue.Symbol.Index)
                {
                    // Integers are tried as int first and fall back to decimal on overflow, so
                    // 2147483647 stays an int and 2147483648 becomes a decimal; text that fails
                    // both parses leaves the result null.
                    case S.UNSIGNCED_INTEGER:
                        try
                        {
                            result = int.Parse(str);
                            ok = true;
                        }
                        catch (ArgumentNullException) { }
                        catch (FormatException) { }
                        catch (OverflowException) { }
                        if (!ok)
                        {
                            try
                            {
                                result = decimal.Parse(str);
                            }
                            catch (ArgumentNullException) { }
                            catch (FormatException) { }
                            catch (OverflowException) { }
                        }
                        break;

                    case S.BINARY_STRING:
                        // Binary literals drop their two-character prefix (as in 0xFF) and are
                        // read as hexadecimal, so 0xFF becomes 255. Past eight hex digits the int
                        // parse overflows, and the value is read as ulong and stored as decimal.
                        // Past sixteen digits both parses fail and the result is null.
                        str = str.Remove(0, 2);
                        try
                        {
                            result = int.Parse(str, NumberStyles.HexNumber);
                            ok = true;
                        }
                        catch (ArgumentNullException) { }
                        catch (FormatException) { }
                        catch (OverflowException) { }
                        if (!ok)
                        {
                            try
                            {
                                result = (decimal)ulong.Parse(str, NumberStyles.HexNumber);
                            }
                            catch (ArgumentNullException) { }
                            catch (FormatException) { }
                            catch (OverflowException) { }
                        }
                        break;

                    case S.MONEY_STRING:
                        // Money literals drop their first character and are parsed as double with
                        // the invariant culture, so '.' is always the decimal separator.
                        str = str.Remove(0, 1);
                        try
                        {
                            result = double.Parse(str, CultureInfo.InvariantCulture);
                        }
                        catch (ArgumentNullException) { }
                        catch (FormatException) { }
                        catch (OverflowException) { }
                        break;

                    case S.FLOAT:
                    case S.REAL16:
                    case S.REAL32:
                        try
                        {
                            // Float and real literals are parsed as double with the invariant
                            // culture; text that does not parse leaves the result null.
                            result = double.Parse(str, CultureInfo.InvariantCulture);
                        }
                        catch (ArgumentNullException) { }
                        catch (FormatException) { }
                        catch (OverflowException) { }
                        break;

                    case S.LITERAL_STRING:
                        // String literals keep only their unquoted text; ProcessTerminals returns
                        // strings unchanged, so a sign in front of one has no effect.
                        result = StringHelper.ExtractQuoteString(str);
                        break;
                }
            }

            return ProcessTerminals(terminalTokens1, result);
        }

        /// <summary>
        /// Negates the value once for each minus terminal in the list, ignoring plus signs, for
        /// int, decimal and double values. Any other value, including strings and null, is returned
        /// unchanged. Example: - -5 has two minus tokens and gives 5, and -2147483648 arrives as
        /// decimal 2147483648 and leaves as decimal -2147483648.
        /// </summary>
        private static object ProcessTerminals(IEnumerable<TerminalToken> terminalTokens, object value)
        {
            if (value is int)
            {
                var result = (int)value;
                foreach (var terminalToken in terminalTokens)
                {
                    if (terminalToken.Symbol.Index == S.MINUS)
                    {
                        result = -result;
                    }
                }
                return result;
            }
            else if (value is decimal)
            {
                var result = (decimal)value;
                foreach (var terminalToken in terminalTokens)
                {
                    if (terminalToken.Symbol.Index == S.MINUS)
                    {
                        result = -result;
                    }
                }
                return result;
            }
            else if (value is double)
            {
                var result = (double)value;
                foreach (var terminalToken in terminalTokens)
                {
                    if (terminalToken.Symbol.Index == S.MINUS)
                    {
                        result = -result;
                    }
                }
                return result;
            }
            return value;
        }

        private static void SetFullTextIndexParams(FulltextIndex index, IList<Token> parameters)
        {
            if (index == null)
            {
                return;
            }

            if (parameters.Count >= 3)
            {
                var param = GetParameterByNameOrIndex(parameters, "@ftcat", 2);
                if (param != null)
                {
                    var fulltextCatalogName = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
                    index.FullTextCatalogName = fulltextCatalogName;
                }
            }

            if (parameters.Count == 4)
            {
                var param = GetParameterByNameOrIndex(parameters, "@keyname", 3);
                if (param != null)
                {
                    var keyname = GetStringOrObjectNameFromExpression(param.AsNonterminal, false);
                    index.UniqueIndexName = keyname;
                }
            }
        }
        #endregion
    }
}
