/*
 * Models one database object as a parsed T-SQL statement plus its name, and turns pairs of such
 * objects (old and new) into ALTER, DROP or comment fragments for a synchronization script. The
 * constructor captures the statement, checks that the name matches the expected object type, and
 * records the original source text from the statement's token stream. The expression keeps two
 * deduplicated sets of related objects, dependencies and provided names, which callers fill
 * through the Add and Remove methods. The GetAlterStatements and GetDropStatements entry points
 * handle the null and empty cases, then call virtual Create hooks that subclasses override. A
 * large family of static ValuesEqual helpers, plus AddChangedOrNewToList and SelectChanges,
 * compare script-DOM fragments, either field by field or by rendering them to SQL text through an
 * ISqlGenerator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Common.SyncScriptBuilder.Exceptions;
using SelsaRen.Common.SyncScriptBuilder.Properties;
using SelsaRen.Common.SyncScriptBuilder.Sql.Dependencies;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    /// <summary>
    /// Base class for all objects (tables, views, procedures, etc)
    /// </summary>
    public abstract class BaseExpression : IBaseExpression
    {
        /// <summary>
        /// Taken from the name, so the name's statement type is the one that counts unless a
        /// subclass overrides this.
        /// </summary>
        internal virtual StatementType StatementType
        {
            get { return Name.StatementType; }
        }
        /// <summary>
        /// Name of the object
        /// </summary>
        public IObjectName Name { get; protected set; }
        /// <summary>
        /// Sub type of the object
        /// </summary>
        protected internal string SubType { get; protected set; }
        /// <summary>
        /// Returns objects that the object depends on
        /// </summary>
        public IEnumerable<IDependentExpression> Dependencies
        {
            get
            {
                // Returns the live list field; RemoveDependencyByName replaces that field, so an
                // enumerable read before a removal keeps the old contents.
                return m_dependencies;
            }
        }
        /// <summary>
        /// Returns objects that are provided by the current object
        /// </summary>
        public IEnumerable<IDependentExpression> Provided
        {
            get
            {
                return m_provided;
            }
        }

        /// <summary>
        /// Names already present in m_dependencies, kept in step with it so that duplicate checks
        /// compare names only; each add or remove touches both lists.
        /// </summary>
        private readonly List<IObjectName> m_dependenciesKeys = new List<IObjectName>();
        /// <summary>
        /// Parallel name list for m_provided, used the same way for duplicate detection.
        /// </summary>
        private readonly List<IObjectName> m_providedKeys = new List<IObjectName>();
        private List<DependentExpression> m_dependencies = new List<DependentExpression>();
        private List<DependentExpression> m_provided = new List<DependentExpression>();

        /// <summary>
        /// The statement may be null, in which case SubType stays null and OriginalScript becomes
        /// the empty string; a null name or a name whose ObjectType differs from expectedObjectType
        /// throws ArgumentException.
        /// </summary>
        protected BaseExpression(TSqlFragment statement, IObjectName name, ObjectType expectedObjectType)
        {
            OriginalStatement = statement;
            if(name == null)
                throw new ArgumentNullException("name");
            if(expectedObjectType!=name.ObjectType)
                throw new ArgumentException(string.Format("{0} {1}", Resources.Name_object_type_and_expected_object_type_must_be_equal, expectedObjectType), "name");
            Name = name;
            // OriginalScript is built from the token stream before TokensRefererencesCleaner.Clean
            // is called on the statement.
            OriginalScript = BuildOriginalSource(OriginalStatement);
            if(statement!=null)
                SubType = statement.GetType().Name;
            TokensRefererencesCleaner.Clean(OriginalStatement, true);
        }

        /// <summary>
        /// true if Name is a schema level name
        /// </summary>
        protected bool IsSchemaLevel
        {
            get
            {
                return Name is ISchemaLevelName;
            }
        }
        /// <summary>
        /// Indicates whether the script allows transactions
        /// </summary>
        public virtual bool AllowsTransaction { get { return true; } }
        /// <summary>
        /// Indicates whether the ALTER script allows transactions
        /// </summary>
        public virtual bool AlterAllowsTransaction { get { return AllowsTransaction; } }
        /// <summary>
        /// Indicates whether the DROP script allows transactions
        /// </summary>
        public virtual bool DropAllowsTransaction { get { return AllowsTransaction; } }
        /// <summary>
        /// Indicates whether the script appends semicolon
        /// </summary>
        public virtual bool AppendSemicolon { get { return false; } }
        /// <summary>
        /// Indicates whether the name of this object can be changed
        /// </summary>
        public virtual bool AllowsNameChange { get { return false; } }
        internal TSqlFragment OriginalStatement { get; private set; }
        internal string OriginalScript { get; private set; }
        public virtual bool CanAlterViaCreateReplacementFromOriginalScript
        {
            get { return false; }
        }

        /// <summary>
        /// Skips a dependency that names this object itself, and any name already recorded, so the
        /// first expression added for a given name is the one kept; name matching uses the name's
        /// Equals.
        /// </summary>
        internal void AddDependency(DependentExpression dependentExpression)
        {
            if(dependentExpression == null)
                throw new ArgumentNullException("dependentExpression");
            if (dependentExpression.Name.Equals(Name))
                return;
            if (m_dependenciesKeys.Contains(dependentExpression.Name))
            {
                return;
            }
            m_dependencies.Add(dependentExpression);
            m_dependenciesKeys.Add(dependentExpression.Name);
        }
        /// <summary>
        /// Empties both the expression list and its parallel name list, so the next AddDependency
        /// accepts any name again.
        /// </summary>
        internal void ClearDependencies()
        {
            m_dependencies.Clear();
            m_dependenciesKeys.Clear();
        }
        /// <summary>
        /// Builds a new filtered list instead of removing in place; the name list holds each name
        /// at most once, so one Remove is enough to keep the two lists in step.
        /// </summary>
        internal void RemoveDependencyByName(IObjectName name)
        {
            m_dependencies = m_dependencies.Where(d => !d.Name.Equals(name)).ToList();
            m_dependenciesKeys.Remove(name);
        }

        /// <summary>
        /// Same rules as AddDependency: null throws, self references and already known names are
        /// ignored.
        /// </summary>
        internal void AddProvided(DependentExpression providedExpression)
        {
            if (providedExpression == null)
                throw new ArgumentNullException("providedExpression");
            if (providedExpression.Name.Equals(Name))
                return;
            if (m_providedKeys.Contains(providedExpression.Name))
            {
                return;
            }
            m_provided.Add(providedExpression);
            m_providedKeys.Add(providedExpression.Name);
        }

        /// <summary>
        /// Mirrors RemoveDependencyByName for the provided list, including the replacement of the
        /// list instance.
        /// </summary>
        internal void RemoveProvidedByName(IObjectName name)
        {
            m_provided = m_provided.Where(d => !d.Name.Equals(name)).ToList();
            m_providedKeys.Remove(name);
        }

        public override string ToString()
        {
            return Name.ToString();
        }

        /// <summary>
        /// Without convertToAlter the original CREATE statement is returned unchanged, or null when
        /// there is none. With convertToAlter a null statement throws, and the result comes from
        /// the single-argument CreateAlterStatements hook. If the hook returns nothing, the result
        /// is a "not changed" comment when debug comments are on, otherwise null.
        /// </summary>
        internal virtual TSqlFragment[] GetAlterStatements(ISqlGenerator sqlGenerator, BuildOptions options, bool convertToAlter=false)
        {
            if(!convertToAlter)
            {
                if(OriginalStatement == null)
                    return null;
                return new[] { OriginalStatement };
            }
            if(OriginalStatement == null)
                throw new SyncScriptBuilderException(Resources.Can_not_create_alter_script_for_the_null_statement);
            var fragments =  CreateAlterStatements(options);
            if(fragments!=null && fragments.Length>0)
                return fragments;
            if (options.GenerateDebugComments)
                return new[] { ObjectNotChangedComment(Name) };
            return null;
        }
        /// <summary>
        /// Compares this (new) expression with oldExpression and returns the fragments that move
        /// the old definition to this one, or null when nothing has to be emitted. A null old
        /// expression yields null.
        /// </summary>
        internal virtual TSqlFragment[] GetAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            if(OriginalStatement == null)
                throw new SyncScriptBuilderException(Resources.Can_not_create_alter_script_for_the_null_statement);
            if(oldExpression == null)
                return null;
            var t = GetType();
            var oldType = oldExpression.GetType();
            bool newIsEmpty = false;
            bool oldIsEmpty = false;
            // Types may differ only when one side is EmptyExpression; for example a new view
            // paired with an old EmptyExpression passes this check with oldIsEmpty true.
            if (t != oldType )
            {
                newIsEmpty = (t == typeof (EmptyExpression));
                oldIsEmpty = (oldType == typeof(EmptyExpression));
                if(!newIsEmpty && !oldIsEmpty)
                    throw new SyncScriptBuilderException(Resources.Expressions_must_have_same_type);
            }
            // A new side that is EmptyExpression produces nothing here; dropping the old object is
            // left to other code.
            if(newIsEmpty)
                return null;
            // An old side that is EmptyExpression means the object is new, so this calls the other
            // overload with convertToAlter false, which returns the original CREATE statement as
            // is.
            if(oldIsEmpty)
                return GetAlterStatements(sqlGenerator, options);
            // This path runs only for types that opt in and when formatting must be kept. It
            // reuses the new object's own source text rather than generating SQL.
            if (CanAlterViaCreateReplacementFromOriginalScript && options.KeepOriginalFormating)
            {
                // Ordinal, case-sensitive comparison of the raw source, so a change in whitespace
                // or comments alone still counts as a change.
                if(StringsEqual(oldExpression.OriginalScript, OriginalScript))
                    return null;
                var createMatch = Regex.Match(OriginalScript, @"CREATE\s", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                int i = createMatch.Success ? createMatch.Index : -1;
                // Rewrites only the first "CREATE" (any case) followed by whitespace into "ALTER",
                // keeping that whitespace and everything before it, such as leading comments,
                // verbatim. 6 is the length of "CREATE". If the script has no such "CREATE", i is
                // -1 and Substring(0, -1) throws.
                var str = string.Format("{0}ALTER{1}", OriginalScript.Substring(0, i), OriginalScript.Substring(i + 6));
                return new TSqlFragment[] { new TSqlStatementSnippet() { Script = str } };
            }
            // Type-specific comparison; the base hook returns only a debug comment, so subclasses
            // that support ALTER override it.
            var result = CreateAlterStatements(sqlGenerator, oldExpression, options);
            if (result != null && result.Length > 0)
                return result;
            if (options.GenerateDebugComments)
                return new[] { ObjectNotChangedComment(Name) };
            return null;
        }

        /// <summary>
        /// A null statement throws; an empty array from the hook is turned into null, so callers
        /// only need to test for null.
        /// </summary>
        internal TSqlFragment[] GetDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            if (OriginalStatement == null)
                throw new SyncScriptBuilderException(Resources.Can_not_create_drop_script_for_the_null_statement);
            var fragments = CreateDropStatements(sqlGenerator, options);
            return fragments == null || fragments.Length==0? null : fragments;
        }

        /// <summary>
        /// Hook for subclasses to add dependencies that can only be found with name resolution or
        /// by looking at the old expression; the base does nothing.
        /// </summary>
        internal virtual void EvalAdditionalDependencies(INamesResolver resolver, ISqlGenerator sqlGenerator, StatementType type, BaseExpression oldExpression = null)
        {
        }

        /// <summary>
        /// Default for the convert-to-ALTER case: a single "not supported" comment line when debug
        /// comments are on, otherwise null. Because the result is non-empty, GetAlterStatements
        /// returns it instead of the "not changed" comment.
        /// </summary>
        protected virtual TSqlFragment[] CreateAlterStatements(BuildOptions options)
        {
            if (!options.GenerateDebugComments)
                return null;
            return new[] { CreateCommentLineFragment(string.Format("{0} \"{1}\"", Resources.Single_script_conversion_to_ALTER_script_not_suported_for_the_object_, Name)) };
        }
        /// <summary>
        /// Default for the old-versus-new case, with the same behaviour as the overload above but
        /// with a different message.
        /// </summary>
        protected virtual TSqlFragment[] CreateAlterStatements(ISqlGenerator sqlGenerator, BaseExpression oldExpression, BuildOptions options)
        {
            if (!options.GenerateDebugComments)
                return null;
            return new[] { CreateCommentLineFragment(string.Format("{0} \"{1}\"", Resources.Alter_script_creation_not_supported_for_the, Name)) };
        }

        /// <summary>
        /// Default is null, so GetDropStatements returns null for every type that does not override
        /// this.
        /// </summary>
        protected virtual TSqlFragment[] CreateDropStatements(ISqlGenerator sqlGenerator, BuildOptions options)
        {
            return null;
        }
        /// <summary>
        /// Lets a subclass refuse to be paired with a given old expression; the base accepts every
        /// pairing.
        /// </summary>
        internal virtual bool CanBeUsedAsPair(ISqlGenerator sqlGenerator, BaseExpression oldExpression)
        {
            return true;
        }

        #region builder util methods
        /// <summary>
        /// Builds the name of an element that lives inside a table, such as a column or constraint,
        /// by copying the table's database, schema and object name and adding the element name.
        /// </summary>
        protected static TableLevelName CreateTableElementName(StatementType type, SchemaLevelName tableName, ObjectType tableObjectType, string name)
        {
            return new TableLevelName(type, tableObjectType, tableName.Database, tableName.Schema, tableName.ObjectName, name);
        }

        /// <summary>
        /// Debug comment emitted when an ALTER was requested but no change fragments came back.
        /// </summary>
        protected static TSqlStatementSnippet ObjectNotChangedComment(IObjectName name)
        {
            return CreateCommentLineFragment(string.Format("{0} {1}", Resources.Ignored_alter_script_creation_for_object, name));
        }
        /// <summary>
        /// Produces a raw snippet of the form "-- text" followed by the platform newline, so the
        /// next fragment starts on a new line.
        /// </summary>
        protected static TSqlStatementSnippet CreateCommentLineFragment(string commentText)
        {
            return new TSqlStatementSnippet { Script = string.Format("-- {0}{1}", commentText, Environment.NewLine) };
        }

        /// <summary>
        /// A null principal sets ToSchemaOwner, so the target is given back to the schema owner
        /// instead of a named principal. The target is a one-part name made of the given
        /// identifier.
        /// </summary>
        protected static AlterAuthorizationStatement CreateAlterAuthorizationStatement(Identifier principal, SecurityObjectKind kind, Identifier identifier)
        {
            return new AlterAuthorizationStatement
            {
                PrincipalName = principal,
                ToSchemaOwner = principal == null,
                SecurityTargetObject = new SecurityTargetObject
                {
                    ObjectKind = kind,
                    ObjectName = new SecurityTargetObjectName
                    {
                        MultiPartIdentifier = new MultiPartIdentifier { Identifiers = { identifier } }
                    }
                }
            };
        }

        /// <summary>
        /// Returns null when the owners compare equal (both null or the same case-sensitive value).
        /// It also returns null when the new owner is null and the object is not schema level,
        /// because there is no schema owner to fall back to in that case.
        /// </summary>
        protected AlterAuthorizationStatement TryCreateAlterAuthorizationStatement(
            SecurityObjectKind objectType, Identifier name, Identifier oldOwner, Identifier newOwner)
        {
            if (ValuesEqual(oldOwner, newOwner))
                return null;
            if(newOwner == null && !IsSchemaLevel)
                return null;
            return CreateAlterAuthorizationStatement(newOwner, objectType, name);
        }

        /// <summary>
        /// A single statement is returned unwrapped; zero or several statements go into one
        /// TSqlBatch in the given order.
        /// </summary>
        protected static TSqlFragment CreateBatchIfRequired(params TSqlStatement[] statements)
        {
            if(statements.Length == 1)
                return statements[0];
            var batch = new TSqlBatch();
            foreach (var s in statements)
            {
                batch.Statements.Add(s);
            }
            return batch;
        }

        /// <summary>
        /// spName is placed as a raw snippet, so it is emitted exactly as given, without quoting.
        /// Parameters, when supplied, are appended in list order.
        /// </summary>
        protected static ExecuteStatement CreateProcedureExecuteStatement(string spName, IList<ExecuteParameter> parameters=null)
        {
            var procedure = new ExecutableProcedureReference()
                {
                    ProcedureReference = new ProcedureReferenceName
                    {
                        ProcedureReference = new ProcedureReference()
                                {
                                    Name = new SchemaObjectNameSnippet { Script = spName }
                                }
                        }
                };
            if (parameters != null)
            {
                foreach (var p in parameters)
                {
                    procedure.Parameters.Add(p);
                }
            }
            return new ExecuteStatement()
            {
                ExecuteSpecification = new ExecuteSpecification
                {
                    ExecutableEntity = procedure
                }
            };
        }

        /// <summary>
        /// Identifiers are compared when both sides have one. In any other case the literal Value
        /// strings are compared, so an identifier on one side and a value on the other is usually a
        /// mismatch unless both values are null.
        /// </summary>
        internal static bool ValuesEqual(IdentifierOrValueExpression value1, IdentifierOrValueExpression value2)
        {
            if(value1 == null || value2==null)
                return value1 == value2;
            if (value1.Identifier != null && value2.Identifier != null)
                return ValuesEqual(value1.Identifier, value2.Identifier);
            return StringsEqual(value1.Value, value2.Value);
        }
        /// <summary>
        /// Case-sensitive by default; ignoreCase switches to an invariant-culture case-insensitive
        /// comparison. Two nulls are equal, and one null is not.
        /// </summary>
        internal static bool ValuesEqual(Identifier identifier1, Identifier identifier2, bool ignoreCase=false)
        {
            if (identifier1 == null || identifier2 == null)
                return identifier1 == identifier2;
            return StringsEqual(identifier1.Value, identifier2.Value, ignoreCase);
        }
        internal static bool ValuesEqual(ISqlGenerator sqlGenerator, DataTypeReference dataTypeReference1, DataTypeReference dataTypeReference2)
        {
            return ValuesEqual<DataTypeReference>(sqlGenerator, dataTypeReference1, dataTypeReference2);
        }
        internal static bool ValuesEqual(ISqlGenerator sqlGenerator, Literal literal1, Literal literal2)
        {
            return ValuesEqual<Literal>(sqlGenerator, literal1, literal2);
        }
        internal static bool ValuesEqual(ISqlGenerator sqlGenerator, SelectStatement statement1, SelectStatement statement2)
        {
            return ValuesEqual<SelectStatement>(sqlGenerator, statement1, statement2);
        }
        /// <summary>
        /// Compares generated SQL text; a null source renders as an empty string, so two nulls
        /// compare equal.
        /// </summary>
        internal static bool ValuesEqual(ISqlGenerator sqlGenerator, EncryptionSource keySource1, EncryptionSource keySource2)
        {
            var src1 = BuildSqlFragmentString(sqlGenerator, keySource1);
            var src2 = BuildSqlFragmentString(sqlGenerator, keySource2);
            return StringsEqual(src1, src2);
        }


        /// <summary>
        /// Shared by the typed overloads: both null is equal, one null is not, otherwise the
        /// generator's SQL output for each side is compared ordinally.
        /// </summary>
        private static bool ValuesEqual<T>(ISqlGenerator sqlGenerator, T value1, T value2)
            where T : TSqlFragment
        {
            if (value1 == null || value2 == null)
                return value1 == value2;
            var src1 = BuildSqlFragmentString(sqlGenerator, value1);
            var src2 = BuildSqlFragmentString(sqlGenerator, value2);
            return StringsEqual(src1, src2);
        }
        /// <summary>
        /// Null expressions render as empty strings, so two nulls are equal and a null never equals
        /// a non-empty expression.
        /// </summary>
        internal static bool ValuesEqual(ISqlGenerator sqlGenerator, ScalarExpression expression1, ScalarExpression expression2)
        {
            var src1 = BuildSqlFragmentString(sqlGenerator, expression1);
            var src2 = BuildSqlFragmentString(sqlGenerator, expression2);
            return src1.Equals(src2);
        }
        /// <summary>
        /// All four parts must match case-sensitively; for example dbo.T and DBO.T differ.
        /// </summary>
        protected static bool ValuesEqual(SchemaObjectName name1, SchemaObjectName name2)
        {
            if (name1 == null || name2 == null)
                return name1 == name2;

            if (!ValuesEqual(name1.ServerIdentifier, name2.ServerIdentifier))
                return false;
            if (!ValuesEqual(name1.DatabaseIdentifier, name2.DatabaseIdentifier))
                return false;
            if (!ValuesEqual(name1.SchemaIdentifier, name2.SchemaIdentifier))
                return false;
            return ValuesEqual(name1.BaseIdentifier, name2.BaseIdentifier);
        }
        protected static bool ValuesEqual(ISqlGenerator sqlGenerator, ExecuteAsClause executeAsClause1, ExecuteAsClause executeAsClause2)
        {
            if (executeAsClause1 == null || executeAsClause2 == null)
                return executeAsClause1 == executeAsClause2;
            if (executeAsClause1.ExecuteAsOption != executeAsClause2.ExecuteAsOption)
                return false;
            if (!ValuesEqual(sqlGenerator, executeAsClause1.Literal, executeAsClause2.Literal))
                return false;
            return true;
        }
        /// <summary>
        /// A missing option counts as defaultValue, and NotSet is mapped to defaultValue before
        /// comparing. For example, with defaultValue On, NotSet and On compare equal because s1 and
        /// s2 are both On.
        /// </summary>
        protected static bool ValuesEqual(OnOffPrincipalOption opt1, OnOffPrincipalOption opt2, OptionState defaultValue = OptionState.NotSet)
        {
            if (opt1 == null)
                return opt2 == null || opt2.OptionState == defaultValue;
            if (opt2 == null)
                return opt1.OptionState == defaultValue;
            var s1 = opt1.OptionState == OptionState.NotSet ? defaultValue : opt1.OptionState;
            var s2 = opt2.OptionState == OptionState.NotSet ? defaultValue : opt2.OptionState;
            return s1 == s2;
        }
        /// <summary>
        /// Parameters are keyed by variable name, and a match also needs the same index and the
        /// same generated SQL. Moving a parameter to another position therefore counts as a
        /// difference even when its definition is unchanged.
        /// </summary>
        protected static bool ValuesEqual(ISqlGenerator sqlGenerator, IList<ProcedureParameter> list1, IList<ProcedureParameter> list2)
        {
            if (list1 == null || list2 == null)
                return list1 == list2;
            // The count check comes first because AddChangedOrNewToList only looks at keys in the
            // second list and would not notice a key that is only in the first.
            if (list1.Count != list2.Count)
                return false;
            var nodeChanges = new List<ProcedureParameter>();
            AddChangedOrNewToList(list1, list2, nodeChanges, (ind, v) => v.VariableName.Value,
                (vals, v) => vals.Where(val => v.Index == val.Index && ValuesEqual(sqlGenerator, val.Entry, v.Entry)).FirstOrDefault() != null
                , null);
            return nodeChanges.Count == 0;
        }
        protected static bool ValuesEqual(ISqlGenerator sqlGenerator, IList<ColumnWithSortOrder> list1, IList<ColumnWithSortOrder> list2)
        {
            if (list1 == null || list2 == null)
                return list1 == list2;
            if (list1.Count != list2.Count)
                return false;
            var nodeChanges = new List<ColumnWithSortOrder>();
            // Columns are keyed by their generated SQL, and a match may sit at any position, so
            // the same columns in a different order compare equal; the whole entry, sort order
            // included, must render the same.
            AddChangedOrNewToList(list1, list2, nodeChanges, (ind, v) => BuildSqlFragmentString(sqlGenerator, v.Column),
                (vals, v) => vals.Where(val => ValuesEqual(sqlGenerator, val.Entry, v.Entry)).FirstOrDefault() != null
                , null);
            return nodeChanges.Count == 0;
        }
        protected static bool ValuesEqual(ISqlGenerator sqlGenerator, IList<IndexOption> list1, IList<IndexOption> list2)
        {
            if (list1 == null || list2 == null)
                return list1 == list2;
            if (list1.Count != list2.Count)
                return false;
            var changes = new List<IndexOption>();
            // Options are keyed by OptionKind, and each option's generated SQL must match one old
            // option of the same kind; position is ignored.
            AddChangedOrNewToList(list1, list2, changes, (ind, v) => v.OptionKind,
                (vals, v) => vals.Where(val => ValuesEqual(sqlGenerator, val.Entry, v.Entry)).FirstOrDefault() != null
                , null);
            return changes.Count == 0;
        }
        protected static bool ValuesEqual(ISqlGenerator sqlGenerator, IndexOption option1, IndexOption option2)
        {
            return ValuesEqual<IndexOption>(sqlGenerator, option1, option2);
        }
        /// <summary>
        /// Assembly, class and method names are compared as identifiers, each case-sensitively.
        /// </summary>
        protected static bool ValuesEqual(MethodSpecifier method1, MethodSpecifier method2)
        {
            if (method1 == null || method2 == null)
                return method1 == method2;
            if (!ValuesEqual(method1.AssemblyName, method2.AssemblyName))
                return false;
            if (!ValuesEqual(method1.ClassName, method2.ClassName))
                return false;
            if (!ValuesEqual(method1.MethodName, method2.MethodName))
                return false;
            return true;
        }
        /// <summary>
        /// Statements are compared pairwise by position using generated SQL, so reordering the same
        /// statements counts as a change.
        /// </summary>
        protected static bool ValuesEqual(ISqlGenerator sqlGenerator, StatementList sl1, StatementList sl2)
        {
            if(sl1==null || sl2 == null)
                return sl1 == sl2;
            if (sl1.Statements.Count != sl2.Statements.Count)
                return false;
            for (int i = 0; i < sl1.Statements.Count; i++)
            {
                var src1 = BuildSqlFragmentString(sqlGenerator, sl1.Statements[i]);
                var src2 = BuildSqlFragmentString(sqlGenerator, sl2.Statements[i]);
                if(!StringsEqual(src1, src2))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Index columns and options are compared without regard to order (see the list overloads).
        /// The index type kind, the name and the storage location must also match.
        /// </summary>
        internal static bool ValuesEqual(ISqlGenerator sqlGenerator, IndexDefinition index1, IndexDefinition index2)
        {
            if (index1 == null || index2 == null)
                return index1 == index2;
            if (!ValuesEqual(sqlGenerator, index1.Columns, index2.Columns))
                return false;
            if (!ValuesEqual(index1.FileStreamOn, index2.FileStreamOn))
                return false;
            if (!ValuesEqual(sqlGenerator, index1.IndexOptions, index2.IndexOptions))
                return false;
            if (index1.IndexType.IndexTypeKind != index2.IndexType.IndexTypeKind)
                return false;
            if (!ValuesEqual(index1.Name, index2.Name))
                return false;
            if (!ValuesEqual(index1.OnFileGroupOrPartitionScheme, index2.OnFileGroupOrPartitionScheme))
                return false;
            return true;
        }
        /// <summary>
        /// Only the FILESTREAM flag and the sparse option are compared.
        /// </summary>
        internal static bool ValuesEqual(ColumnStorageOptions value1, ColumnStorageOptions value2)
        {
            if (value1 == null || value2 == null)
                return value1 == value2;
            if(value1.IsFileStream != value2.IsFileStream)
                return false;
            return value1.SparseOption == value2.SparseOption;
        }
        /// <summary>
        /// The partition-scheme column list is compared without regard to order by the private
        /// Identifier list overload.
        /// </summary>
        internal static bool ValuesEqual(FileGroupOrPartitionScheme onFileGroupOrPartitionScheme1,
                                          FileGroupOrPartitionScheme onFileGroupOrPartitionScheme2)
        {
            if (onFileGroupOrPartitionScheme1 == null || onFileGroupOrPartitionScheme2 == null)
                return onFileGroupOrPartitionScheme1 == onFileGroupOrPartitionScheme2;
            if (!ValuesEqual(onFileGroupOrPartitionScheme1.Name, onFileGroupOrPartitionScheme2.Name))
                return false;
            if (!ValuesEqual(onFileGroupOrPartitionScheme1.PartitionSchemeColumns, onFileGroupOrPartitionScheme2.PartitionSchemeColumns))
                return false;
            return true;
        }

        /// <summary>
        /// Identifiers are keyed and matched by exact value, so the order of the list does not
        /// matter once the counts agree.
        /// </summary>
        private static bool ValuesEqual(IList<Identifier> list1, IList<Identifier> list2)
        {
            if (list1 == null || list2 == null)
                return list1 == list2;
            if (list1.Count != list2.Count)
                return false;
            var changes = new List<Identifier>();
            AddChangedOrNewToList(list1, list2, changes, (ind, v) => v.Value,
                (vals, v) => vals.Where(val => ValuesEqual(val.Entry, v.Entry)).FirstOrDefault() != null
                , null);
            return changes.Count == 0;
        }
        /// <summary>
        /// A default constraint counts as unchanged only when its column, its expression (compared
        /// as generated SQL) and its WITH VALUES flag all match.
        /// </summary>
        internal static bool ValuesEqual(ISqlGenerator sqlGenerator, DefaultConstraintDefinition constraint1,
                                         DefaultConstraintDefinition constraint2)
        {
            if (constraint1 == null || constraint2 == null)
                return constraint1 == constraint2;
            if (!ValuesEqual(constraint1.Column, constraint2.Column))
                return false;
            if (!ValuesEqual(sqlGenerator, constraint1.Expression, constraint2.Expression))
                return false;
            if (constraint1.WithValues != constraint2.WithValues)
                return false;
            return true;
        }

        /// <summary>
        /// Null fragments map to the empty string; everything else is rendered by the supplied
        /// generator.
        /// </summary>
        protected internal static string BuildSqlFragmentString(ISqlGenerator sqlGenerator, TSqlFragment fragment)
        {
            if(fragment==null)
                return string.Empty;
            return sqlGenerator.BuildSql(fragment);
        }
        /// <summary>
        /// Without ignoreCase this is string.Equals, an ordinal case-sensitive comparison.
        /// </summary>
        protected static bool StringsEqual(string value1, string value2, bool ignoreCase=false)
        {
            if(value1==null || value2 == null)
                return value1 == value2;
            if (ignoreCase)
                return value1.Equals(value2, StringComparison.InvariantCultureIgnoreCase);
            return value1.Equals(value2);
        }

        /// <summary>
        /// Unwraps each entry, dropping its recorded index, and appends the values in enumeration
        /// order.
        /// </summary>
        internal static void AddToList<T>(IList<T> destinationList, IEnumerable<ValueEntry<T>> sourceList)
        {
            foreach (var i in sourceList)
            {
                destinationList.Add(i.Entry);
            }
        }
        protected static void AddToList<T>(IList<T> destinationList, IEnumerable<T> sourceList)
        {
            foreach (var i in sourceList)
            {
                destinationList.Add(i);
            }
        }
        /// <summary>
        /// Collects into changedOrNewValues every new value whose key is absent from the old list,
        /// and every new value with a known key for which isValueExists finds no matching old
        /// entry. Values present only in the old list are not reported. isValueSupported is checked
        /// only for keys that exist on both sides, and a rejected value throws
        /// NotSupportedException.
        /// </summary>
        internal static void AddChangedOrNewToList<K, V>(IList<V> oldValues, IList<V> newValues, IList<V> changedOrNewValues,
            Func<int, V, K> getKey, Func<IList<ValueEntry<V>>, ValueEntry<V>, bool> isValueExists, Func<V, bool> isValueSupported=null)
        {
            if(isValueSupported == null)
                isValueSupported = (v) => true;
            var oldValuesMap = CreateListDictionary(oldValues, getKey);
            var newValuesMap = CreateListDictionary(newValues, getKey);
            foreach (var k in newValuesMap.Keys)
            {
                var newVals = newValuesMap[k];
                if (!oldValuesMap.ContainsKey(k))
                {
                    AddToList(changedOrNewValues, newVals);
                    continue;
                }
                var oldsVals = oldValuesMap[k];
                foreach (var v in newVals)
                {
                    if(!isValueSupported(v.Entry))
                        throw new NotSupportedException();
                    if (!isValueExists(oldsVals, v))
                        changedOrNewValues.Add(v.Entry);
                }
            }
        }

        // create dictionary of all values from the list that has same key(s)
        // dictionary gives list of [index, entry] for certain key
        internal static Dictionary<K, IList<ValueEntry<V>>> CreateListDictionary<K, V>(IList<V> values, Func<int, V, K> getKey)
        {
            var valuesMap = new Dictionary<K, IList<ValueEntry<V>>>();
            for(int i=0; i<values.Count; i++)
            {
                var column = values[i];
                var key = getKey(i, column);
                if (!valuesMap.ContainsKey(key))
                    valuesMap.Add(key, new List<ValueEntry<V>>());
                valuesMap[key].Add(new ValueEntry<V>(i, column));
            }
            return valuesMap;
        }

        /// <summary>
        /// Splits the differences between two lists into drops, additions and changes, and reports
        /// each one to the container. Keys come from container.GetKey on index-and-value entries,
        /// so a key may depend on position.
        /// </summary>
        internal static void SelectChanges<K, V>(IList<V> oldValues, IList<V> newValues, IValuesHandler<K, V> container)
        {
            var oldValueEntries = oldValues.Select((value, index) => new ValueEntry<V>(index, value)).ToList();
            var newValueEntries = newValues.Select((value, index) => new ValueEntry<V>(index, value)).ToList();
            // The key functions look up the entry lists built just above by index, so both maps
            // use the same entries that the loops pass to the container.
            var oldValuesMap = CreateListDictionary(oldValues, (index, v) => container.GetKey(oldValueEntries[index]));
            var newValuesMap = CreateListDictionary(newValues, (index, v) => container.GetKey(newValueEntries[index]));

            // iterate through columns of old expression
            foreach (var o in oldValueEntries)
            {
                var key = container.GetKey(o);
                if (oldValuesMap.ContainsKey(key) && !newValuesMap.ContainsKey(key))
                {
                    // object is not in new expression; needs to be dropped
                    container.AddDropValues(o.Entry);
                }
            }
            // iterate through columns of new expression
            foreach (var n in newValueEntries)
            {
                var key = container.GetKey(n);
                if (oldValuesMap.ContainsKey(key) && newValuesMap.ContainsKey(key))
                {
                    // old object and new object has basic info that is required in order to match objects
                    var oldChangedOrdered = oldValuesMap[key];
                    // For each old value under a shared key, checks whether any new value matches
                    // it; this check runs once for each new entry with that key, so the container
                    // can be asked to drop the same old value more than once.
                    foreach (var o in oldChangedOrdered)
                    {
                        if (container.GetMatchingValue(newValueEntries, o)==null)
                            container.AddDropValues(o.Entry);
                    }
                    // Matching is delegated to the container; with no match the new value is an
                    // addition, otherwise it is reported as a change only when IsValueChanged says
                    // so.
                    var oldValue = container.GetMatchingValue(oldChangedOrdered, n);
                    if (oldValue == null)
                        // no matching old value, so the new one needs to be added
                        container.AddNewValue(n.Entry);
                    else if(container.IsValueChanged(oldValue, n.Entry))
                        container.AddValueChange(oldValue, n.Entry);
                }
                else if(!oldValuesMap.ContainsKey(key) && newValuesMap.ContainsKey(key))
                {
                    // value don't exists, so it needs to be added
                    container.AddNewValue(n.Entry);
                }
            }
        }

        /// <summary>
        /// Treats an unset ON/OFF option as ON, so NotSet and On compare equal after normalization.
        /// </summary>
        protected static OptionState GetNormalizedOnOffOption(OptionState option)
        {
            if (option == OptionState.NotSet)
                return OptionState.On;
            return option;
        }
        #endregion

        /// <summary>
        /// Returns the first element that is of type T, or null for a null or empty list or when no
        /// element matches.
        /// </summary>
        internal static T SelectByType<BT, T>(IList<BT> list)
            where T: class, BT
        {
            if(list == null || list.Count==0)
                return default(T);
            return (from o in list where o is T select o).Select(o => (T) o).FirstOrDefault();
        }

        /// <summary>
        /// Names that contain a backslash are wrapped in square brackets; for example a\b becomes
        /// [a\b] and dbo.T stays unchanged.
        /// </summary>
        protected static SchemaObjectNameSnippet CreateSchemaObjectName(string objectName)
        {
            var o = objectName.Contains('\\') ? string.Format("[{0}]", objectName) : objectName;
            return new SchemaObjectNameSnippet { Script = o };
        }

        /// <summary>
        /// Concatenates the text of every token from the fragment's first to last token index
        /// inclusive, which reproduces the statement's source with its spacing and inner comments.
        /// A null fragment or a missing token stream gives the empty string.
        /// </summary>
        private static string BuildOriginalSource(TSqlFragment fragment)
        {
            if(fragment == null || fragment.ScriptTokenStream == null)
                return string.Empty;
            var sb = new StringBuilder();
            for (int ind = fragment.FirstTokenIndex; ind <= fragment.LastTokenIndex; ind++)
            {
                sb.Append(fragment.ScriptTokenStream[ind].Text);
            }
            return sb.ToString();
        }
    }
}
