/*
 * Resolves SQL object kinds to the .NET types the enforcement engine works with, and gives static
 * access to naming, path, parent and initialization helpers inherited from the Enforce base class.
 * Two parallel switches map a SqlObjectTypeScope value to a type. GetEnforceRuleTypeFor returns
 * the closed GenericEnforceRule<T> for that kind. GetMetaDataObjectType returns the bare object
 * type, and hands statement kinds it does not list to Statement.GetTypeByScope. The remaining
 * members forward to base-class internals, adding empty-string results for null input where they
 * check for it. ShowDefaultSchemaQualification exposes one static flag shared by every caller in
 * the process.
 */
using System;
using System.Linq;
using SelsaRen.Enforce.SqlMetaData;
using SelsaRen.Enforce.SqlScript;
using SelsaRen.Enforce.SqlServer;
using SelsaRen.Enforce.SqlServer.Broker;
using SelsaRen.Enforce.Source;

namespace SelsaRen.Enforce.Engine.Model
{
    /// <summary>
    /// Sealed and made only of static members, so it is used as a facade rather than instantiated
    /// for its own state. Deriving from Enforce.SqlMetaData.Enforce lets the unqualified calls
    /// below reach UseDefaultSchemaQualification, Initialize and the various ...Internal helpers
    /// without naming the base type.
    /// </summary>
    public sealed class EnforceApplicationObject : Enforce.SqlMetaData.Enforce
    {
        /// <summary>
        /// A static wrapper, so setting it changes the flag for every caller in the process, not
        /// for one object. The getter and setter pass straight through to the inherited
        /// UseDefaultSchemaQualification with no validation or side effects. Nothing in this class
        /// reads the value itself.
        /// </summary>
        public static bool ShowDefaultSchemaQualification
        {
            get { return UseDefaultSchemaQualification; }
            set { UseDefaultSchemaQualification = value; }
        }

        /// <summary>
        /// A null object yields string.Empty instead of reaching the internal helper, so callers
        /// can bind this directly to display fields. Any other object goes through
        /// GetDisplayNameInternal with useParentForSubObjects fixed to true, the same result as
        /// calling the two-argument overload with true.
        /// </summary>
        public static string GetDisplayName(IRuledObjectBase obj)
        {
            return obj == null ? string.Empty : GetDisplayNameInternal(obj, true);
        }

        /// <summary>
        /// Behaves like the one-argument overload, including the string.Empty result for null, but
        /// lets the caller decide whether sub-objects are named using their parent. Passing true
        /// gives exactly the same result as GetDisplayName(obj).
        /// </summary>
        public static string GetDisplayName(IRuledObjectBase obj, bool useParentForSubObjects)
        {
            return obj == null ? string.Empty : GetDisplayNameInternal(obj, useParentForSubObjects);
        }

        /// <summary>
        /// There is no null check here: reading SqlObjectType on a null anObject throws
        /// NullReferenceException before the switch runs. For a non-null object the answer depends
        /// only on its SqlObjectType, so two objects of the same kind always get the same rule
        /// type.
        /// </summary>
        public static Type GetEnforceRuleTypeFor(IRuledObjectBase anObject)
        {
            return GetEnforceRuleTypeFor(anObject.SqlObjectType);
        }

        /// <summary>
        /// Maps each listed scope to a closed GenericEnforceRule&lt;T&gt;. For example, Column
        /// gives GenericEnforceRule&lt;Column&gt;, and Contract gives
        /// GenericEnforceRule&lt;ServiceContract&gt;. The switch has no default branch, so any
        /// scope without a case leaves the result null. Callers must check for null before using
        /// the type, for example before constructing a rule from it.
        /// </summary>
        public static Type GetEnforceRuleTypeFor(SqlObjectTypeScope typeScope)
        {
            // Starts as null and stays null when no case below matches typeScope.
            Type returnValue = null;
            switch (typeScope)
            {
                // The first block covers server and database metadata objects. The later block,
                // starting at SqlScript, covers parsed script elements and statements.
                case SqlObjectTypeScope.Server:
                    returnValue = typeof(GenericEnforceRule<Server>);
                    break;
                case SqlObjectTypeScope.Database:
                    returnValue = typeof(GenericEnforceRule<Database>);
                    break;
                case SqlObjectTypeScope.ApplicationRole:
                    returnValue = typeof(GenericEnforceRule<ApplicationRole>);
                    break;
                case SqlObjectTypeScope.Assembly:
                    returnValue = typeof(GenericEnforceRule<SqlAssembly>);
                    break;
                case SqlObjectTypeScope.AsymmetricKey:
                    returnValue = typeof(GenericEnforceRule<AsymmetricKey>);
                    break;
                case SqlObjectTypeScope.Certificate:
                    returnValue = typeof(GenericEnforceRule<Certificate>);
                    break;
                case SqlObjectTypeScope.Check:
                    returnValue = typeof(GenericEnforceRule<Check>);
                    break;
                case SqlObjectTypeScope.Column:
                    returnValue = typeof(GenericEnforceRule<Column>);
                    break;
                case SqlObjectTypeScope.Contract:
                    returnValue = typeof(GenericEnforceRule<ServiceContract>);
                    break;
                case SqlObjectTypeScope.Credential:
                    returnValue = typeof(GenericEnforceRule<Credential>);
                    break;
                case SqlObjectTypeScope.DatabaseDdlTrigger:
                    returnValue = typeof(GenericEnforceRule<DatabaseDdlTrigger>);
                    break;
                case SqlObjectTypeScope.DatabaseRole:
                    returnValue = typeof(GenericEnforceRule<DatabaseRole>);
                    break;
                case SqlObjectTypeScope.Default:
                    returnValue = typeof(GenericEnforceRule<Default>);
                    break;
                case SqlObjectTypeScope.Endpoint:
                    returnValue = typeof(GenericEnforceRule<Endpoint>);
                    break;
                case SqlObjectTypeScope.EventNotification:
                    returnValue = typeof(GenericEnforceRule<EventNotification>);
                    break;
                case SqlObjectTypeScope.ForeignKey:
                    returnValue = typeof(GenericEnforceRule<ForeignKey>);
                    break;
                case SqlObjectTypeScope.FullTextCatalog:
                    returnValue = typeof(GenericEnforceRule<FullTextCatalog>);
                    break;
                case SqlObjectTypeScope.FullTextStoplist:
                    returnValue = typeof(GenericEnforceRule<FullTextStoplist>);
                    break;
                case SqlObjectTypeScope.Index:
                    returnValue = typeof(GenericEnforceRule<Index>);
                    break;
                case SqlObjectTypeScope.Login:
                    returnValue = typeof(GenericEnforceRule<Login>);
                    break;
                case SqlObjectTypeScope.MessageType:
                    returnValue = typeof(GenericEnforceRule<MessageType>);
                    break;
                case SqlObjectTypeScope.Queue:
                    returnValue = typeof(GenericEnforceRule<ServiceQueue>);
                    break;
                case SqlObjectTypeScope.PartitionFunction:
                    returnValue = typeof(GenericEnforceRule<PartitionFunction>);
                    break;
                case SqlObjectTypeScope.PartitionScheme:
                    returnValue = typeof(GenericEnforceRule<PartitionScheme>);
                    break;
                // PrimaryKey deliberately reuses the Index rule type, so primary-key scopes and
                // index scopes resolve to the same GenericEnforceRule<Index>.
                // GetMetaDataObjectType maps PrimaryKey to Index in the same way.
                case SqlObjectTypeScope.PrimaryKey:
                    returnValue = typeof(GenericEnforceRule<Index>);
                    break;
                case SqlObjectTypeScope.RemoteServiceBinding:
                    returnValue = typeof(GenericEnforceRule<RemoteServiceBinding>);
                    break;
                case SqlObjectTypeScope.Route:
                    returnValue = typeof(GenericEnforceRule<ServiceRoute>);
                    break;
                case SqlObjectTypeScope.Rule:
                    returnValue = typeof(GenericEnforceRule<Rule>);
                    break;
                case SqlObjectTypeScope.Schema:
                    returnValue = typeof(GenericEnforceRule<Schema>);
                    break;
                case SqlObjectTypeScope.StoredProcedure:
                    returnValue = typeof(GenericEnforceRule<StoredProcedure>);
                    break;
                // The two parameter scopes fall through to one case, so procedure and function
                // parameters share GenericEnforceRule<Parameter>. The scope value alone still
                // tells them apart.
                case SqlObjectTypeScope.StoredProcedureParameter:
                case SqlObjectTypeScope.UserDefinedFunctionParameter:
                    returnValue = typeof(GenericEnforceRule<Parameter>);
                    break;
                case SqlObjectTypeScope.Table:
                    returnValue = typeof(GenericEnforceRule<Table>);
                    break;
                case SqlObjectTypeScope.Trigger:
                    returnValue = typeof(GenericEnforceRule<Trigger>);
                    break;
                case SqlObjectTypeScope.ServerDdlTrigger:
                    returnValue = typeof(GenericEnforceRule<ServerDdlTrigger>);
                    break;
                case SqlObjectTypeScope.ServerRole:
                    returnValue = typeof(GenericEnforceRule<ServerRole>);
                    break;
                case SqlObjectTypeScope.Service:
                    returnValue = typeof(GenericEnforceRule<BrokerService>);
                    break;
                case SqlObjectTypeScope.Statistic:
                    returnValue = typeof(GenericEnforceRule<Statistic>);
                    break;
                case SqlObjectTypeScope.SymmetricKey:
                    returnValue = typeof(GenericEnforceRule<SymmetricKey>);
                    break;
                case SqlObjectTypeScope.Synonym:
                    returnValue = typeof(GenericEnforceRule<Synonym>);
                    break;
                case SqlObjectTypeScope.User:
                    returnValue = typeof(GenericEnforceRule<User>);
                    break;
                case SqlObjectTypeScope.UserDefinedDataType:
                    returnValue = typeof(GenericEnforceRule<UserDefinedDataType>);
                    break;
                case SqlObjectTypeScope.UserDefinedTableType:
                    returnValue = typeof(GenericEnforceRule<UserDefinedTableType>);
                    break;
                case SqlObjectTypeScope.UserDefinedFunction:
                    returnValue = typeof(GenericEnforceRule<UserDefinedFunction>);
                    break;
                case SqlObjectTypeScope.View:
                    returnValue = typeof(GenericEnforceRule<View>);
                    break;
                case SqlObjectTypeScope.XmlSchemaCollection:
                    returnValue = typeof(GenericEnforceRule<XmlSchemaCollection>);
                    break;
                // From here on, the cases cover script-level objects: whole scripts, batches and
                // individual statement kinds. Several enum names differ from their type names. For
                // example, TryCatch maps to TryCatchStatement and BeginTransaction maps to
                // TransactionStatement.
                case SqlObjectTypeScope.SqlScript:
                    returnValue = typeof(GenericEnforceRule<SQLScript>);
                    break;
                case SqlObjectTypeScope.Batch:
                    returnValue = typeof(GenericEnforceRule<Batch>);
                    break;
                case SqlObjectTypeScope.SelectStatement:
                    returnValue = typeof(GenericEnforceRule<SelectStatement>);
                    break;
                case SqlObjectTypeScope.InsertStatement:
                    returnValue = typeof(GenericEnforceRule<InsertStatement>);
                    break;
                case SqlObjectTypeScope.UpdateStatement:
                    returnValue = typeof(GenericEnforceRule<UpdateStatement>);
                    break;
                case SqlObjectTypeScope.DeleteStatement:
                    returnValue = typeof(GenericEnforceRule<DeleteStatement>);
                    break;
                case SqlObjectTypeScope.MergeStatement:
                    returnValue = typeof(GenericEnforceRule<MergeStatement>);
                    break;
                case SqlObjectTypeScope.ExecStatement:
                    returnValue = typeof(GenericEnforceRule<ExecStatement>);
                    break;
                case SqlObjectTypeScope.CursorDeclare:
                    returnValue = typeof(GenericEnforceRule<CursorDeclare>);
                    break;
                case SqlObjectTypeScope.DynamicSQL:
                    returnValue = typeof(GenericEnforceRule<DynamicSQL>);
                    break;
                case SqlObjectTypeScope.ScriptError:
                    returnValue = typeof(GenericEnforceRule<ScriptError>);
                    break;
                case SqlObjectTypeScope.DeclareTable:
                    returnValue = typeof(GenericEnforceRule<DeclareTable>);
                    break;
                case SqlObjectTypeScope.CreateTable:
                    returnValue = typeof(GenericEnforceRule<CreateTable>);
                    break;
                case SqlObjectTypeScope.CreateProcedure:
                    returnValue = typeof(GenericEnforceRule<CreateProcedure>);
                    break;
                case SqlObjectTypeScope.CreateTrigger:
                    returnValue = typeof(GenericEnforceRule<CreateTrigger>);
                    break;
                case SqlObjectTypeScope.CreateFunction:
                    returnValue = typeof(GenericEnforceRule<CreateFunction>);
                    break;
                case SqlObjectTypeScope.CreateView:
                    returnValue = typeof(GenericEnforceRule<CreateView>);
                    break;
                case SqlObjectTypeScope.CallProc:
                    returnValue = typeof(GenericEnforceRule<CallProc>);
                    break;
                case SqlObjectTypeScope.Declaration:
                    returnValue = typeof(GenericEnforceRule<Declaration>);
                    break;
                case SqlObjectTypeScope.SetStatement:
                    returnValue = typeof(GenericEnforceRule<SetStatement>);
                    break;
                case SqlObjectTypeScope.AssignVarExpr:
                    returnValue = typeof(GenericEnforceRule<AssignVarExpr>);
                    break;
                case SqlObjectTypeScope.AlterTable:
                    returnValue = typeof(GenericEnforceRule<AlterTable>);
                    break;
                case SqlObjectTypeScope.DropStatement:
                    returnValue = typeof(GenericEnforceRule<DropStatement>);
                    break;
                case SqlObjectTypeScope.CreateIndex:
                    returnValue = typeof(GenericEnforceRule<CreateIndex>);
                    break;
                case SqlObjectTypeScope.CreateType:
                    returnValue = typeof(GenericEnforceRule<CreateType>);
                    break;
                case SqlObjectTypeScope.DMLStatement:
                    returnValue = typeof(GenericEnforceRule<DMLStatement>);
                    break;
                case SqlObjectTypeScope.DDLStatement:
                    returnValue = typeof(GenericEnforceRule<DDLStatement>);
                    break;
                case SqlObjectTypeScope.TryCatch:
                    returnValue = typeof(GenericEnforceRule<TryCatchStatement>);
                    break;
                case SqlObjectTypeScope.BeginTransaction:
                    returnValue = typeof(GenericEnforceRule<TransactionStatement>);
                    break;
                case SqlObjectTypeScope.Rollback:
                    returnValue = typeof(GenericEnforceRule<RollbackStatement>);
                    break;
                case SqlObjectTypeScope.Commit:
                    returnValue = typeof(GenericEnforceRule<CommitStatement>);
                    break;
                case SqlObjectTypeScope.IfElse:
                    returnValue = typeof(GenericEnforceRule<IfElseStatement>);
                    break;
                case SqlObjectTypeScope.While:
                    returnValue = typeof(GenericEnforceRule<WhileStatement>);
                    break;
                case SqlObjectTypeScope.Print:
                    returnValue = typeof(GenericEnforceRule<PrintStatement>);
                    break;
                case SqlObjectTypeScope.Raiserror:
                    returnValue = typeof(GenericEnforceRule<RaiserrorStatement>);
                    break;
                case SqlObjectTypeScope.READTEXT:
                    returnValue = typeof(GenericEnforceRule<READTEXTStatement>);
                    break;
                case SqlObjectTypeScope.WRITETEXT:
                    returnValue = typeof(GenericEnforceRule<WRITETEXTStatement>);
                    break;
                case SqlObjectTypeScope.UPDATETEXT:
                    returnValue = typeof(GenericEnforceRule<UPDATETEXTStatement>);
                    break;
                case SqlObjectTypeScope.GoTo:
                    returnValue = typeof(GenericEnforceRule<GoToStatement>);
                    break;
                case SqlObjectTypeScope.SetUser:
                    returnValue = typeof(GenericEnforceRule<SetUserStatement>);
                    break;
                case SqlObjectTypeScope.Waitfor:
                    returnValue = typeof(GenericEnforceRule<WaitforStatement>);
                    break;
                case SqlObjectTypeScope.DBCC:
                    returnValue = typeof(GenericEnforceRule<DBCCStatement>);
                    break;
                case SqlObjectTypeScope.Label:
                    returnValue = typeof(GenericEnforceRule<LabelStatement>);
                    // The last listed case. A new scope added to the enum without a case here
                    // makes this method return null for that scope.
                    break;
            }

            // Null means the scope has no rule type in this mapping.
            return returnValue;
        }

        /// <summary>
        /// Returns the plain object type for a scope, without the GenericEnforceRule&lt;&gt;
        /// wrapper. Server-side metadata kinds, SqlScript and Batch are resolved by explicit cases.
        /// Every other scope goes through Statement.GetTypeByScope in the default branch. For
        /// example, Table returns typeof(Table), while a statement scope such as SelectStatement
        /// depends entirely on what GetTypeByScope returns for it.
        /// </summary>
        public static Type GetMetaDataObjectType(SqlObjectTypeScope anObjectTypeValue)
        {
            // Stays null when neither an explicit case nor the Statement lookup produces a type.
            Type returnType = null;
            switch (anObjectTypeValue)
            {
                case SqlObjectTypeScope.Server:
                    returnType = typeof(Server);
                    break;
                case SqlObjectTypeScope.Database:
                    returnType = typeof(Database);
                    break;
                case SqlObjectTypeScope.ApplicationRole:
                    returnType = typeof(ApplicationRole);
                    break;
                case SqlObjectTypeScope.AsymmetricKey:
                    returnType = typeof(AsymmetricKey);
                    break;
                case SqlObjectTypeScope.Assembly:
                    returnType = typeof(SqlAssembly);
                    break;
                case SqlObjectTypeScope.Certificate:
                    returnType = typeof(Certificate);
                    break;
                case SqlObjectTypeScope.Check:
                    returnType = typeof(Check);
                    break;
                case SqlObjectTypeScope.Column:
                    returnType = typeof(Column);
                    break;
                case SqlObjectTypeScope.Contract:
                    returnType = typeof(ServiceContract);
                    break;
                case SqlObjectTypeScope.Credential:
                    returnType = typeof(Credential);
                    break;
                case SqlObjectTypeScope.DatabaseDdlTrigger:
                    returnType = typeof(DatabaseDdlTrigger);
                    break;
                case SqlObjectTypeScope.DatabaseRole:
                    returnType = typeof(DatabaseRole);
                    break;
                case SqlObjectTypeScope.Default:
                    returnType = typeof(Default);
                    break;
                case SqlObjectTypeScope.Endpoint:
                    returnType = typeof(Endpoint);
                    break;
                case SqlObjectTypeScope.EventNotification:
                    returnType = typeof(EventNotification);
                    break;
                case SqlObjectTypeScope.ForeignKey:
                    // These cases qualify the type with the SqlServer namespace. They name the
                    // type in that namespace explicitly rather than relying on the using
                    // directives at the top to pick it.
                    returnType = typeof(SqlServer.ForeignKey);
                    break;
                case SqlObjectTypeScope.FullTextCatalog:
                    returnType = typeof(SqlServer.FullTextCatalog);
                    break;
                case SqlObjectTypeScope.FullTextStoplist:
                    returnType = typeof(SqlServer.FullTextStoplist);
                    break;
                case SqlObjectTypeScope.Index:
                    returnType = typeof(Index);
                    break;
                case SqlObjectTypeScope.Login:
                    returnType = typeof(SqlServer.Login);
                    break;
                case SqlObjectTypeScope.MessageType:
                    returnType = typeof(MessageType);
                    break;
                case SqlObjectTypeScope.PartitionFunction:
                    returnType = typeof(PartitionFunction);
                    break;
                case SqlObjectTypeScope.PartitionScheme:
                    returnType = typeof(PartitionScheme);
                    break;
                // As in the rule-type switch, PrimaryKey resolves to the Index type, so primary
                // keys and indexes share one metadata type.
                case SqlObjectTypeScope.PrimaryKey:
                    returnType = typeof(SqlServer.Index);
                    break;
                case SqlObjectTypeScope.Queue:
                    returnType = typeof(ServiceQueue);
                    break;
                case SqlObjectTypeScope.RemoteServiceBinding:
                    returnType = typeof(RemoteServiceBinding);
                    break;
                case SqlObjectTypeScope.Route:
                    returnType = typeof(ServiceRoute);
                    break;
                case SqlObjectTypeScope.Rule:
                    returnType = typeof(SqlServer.Rule);
                    break;
                case SqlObjectTypeScope.Schema:
                    returnType = typeof(SqlServer.Schema);
                    break;
                case SqlObjectTypeScope.ServerDdlTrigger:
                    returnType = typeof(ServerDdlTrigger);
                    break;
                case SqlObjectTypeScope.ServerRole:
                    returnType = typeof(ServerRole);
                    break;
                case SqlObjectTypeScope.Service:
                    returnType = typeof(BrokerService);
                    break;
                case SqlObjectTypeScope.Statistic:
                    returnType = typeof(Statistic);
                    break;
                case SqlObjectTypeScope.StoredProcedure:
                    returnType = typeof(StoredProcedure);
                    break;
                // Both parameter scopes resolve to the single Parameter type, mirroring the
                // fall-through in GetEnforceRuleTypeFor.
                case SqlObjectTypeScope.StoredProcedureParameter:
                case SqlObjectTypeScope.UserDefinedFunctionParameter:
                    returnType = typeof(Parameter);
                    break;
                case SqlObjectTypeScope.SymmetricKey:
                    returnType = typeof(SymmetricKey);
                    break;
                case SqlObjectTypeScope.Synonym:
                    returnType = typeof(Synonym);
                    break;
                case SqlObjectTypeScope.Table:
                    returnType = typeof(Table);
                    break;
                case SqlObjectTypeScope.Trigger:
                    returnType = typeof(Trigger);
                    break;
                case SqlObjectTypeScope.User:
                    returnType = typeof(User);
                    break;
                case SqlObjectTypeScope.UserDefinedDataType:
                    returnType = typeof(UserDefinedDataType);
                    break;
                case SqlObjectTypeScope.UserDefinedTableType:
                    returnType = typeof(UserDefinedTableType);
                    break;
                case SqlObjectTypeScope.UserDefinedFunction:
                    returnType = typeof(UserDefinedFunction);
                    break;
                case SqlObjectTypeScope.View:
                    returnType = typeof(View);
                    break;
                case SqlObjectTypeScope.XmlSchemaCollection:
                    returnType = typeof(XmlSchemaCollection);
                    break;
                case SqlObjectTypeScope.SqlScript:
                    returnType = typeof(SQLScript);
                    break;
                case SqlObjectTypeScope.Batch:
                    returnType = typeof(Batch);
                    break;
                // Every scope not listed above, including each statement kind, is resolved through
                // Statement.GetTypeByScope. Any exception from that lookup is caught and
                // discarded, so a scope it cannot handle comes back as null rather than throwing.
                default:
                    try
                    {
                        // Only reached for scopes that have no explicit case. A scope listed
                        // above, such as Server or Batch, never reaches this call.
                        returnType = Statement.GetTypeByScope(anObjectTypeValue);
                    }
                    catch
                    {
                    }
                    break;
            }

            // Null means neither mapping knew the scope, or the statement lookup failed.
            return returnType;
        }

        /// <summary>
        /// Passes the object straight to GetParentForSqlObjectInternal with no extra checks.
        /// GetSchemaName relies on this to look one level up when the object itself carries no
        /// schema.
        /// </summary>
        public static IRuledObjectBase GetParentFor(IRuledObjectBase anObject)
        {
            return GetParentForSqlObjectInternal(anObject);
        }

        /// <summary>
        /// A thin public forwarder to GetPathForObjectInternal. Unlike GetDisplayName, it adds no
        /// null check, so handling of a null obj is left to the internal method.
        /// </summary>
        public static string GetPathForObject(IRuledObjectBase obj)
        {
            return GetPathForObjectInternal(obj);
        }

        /// <summary>
        /// Forwards the active object and active rule to the inherited Initialize in the same
        /// order, with nothing done before or after the call.
        /// </summary>
        public static void Init(IRuledObjectBase activeObject, IRuleProvider activeRule)
        {
            Initialize(activeObject, activeRule);
        }

        /// <summary>
        /// Internal and limited to SqlServerSubObject. A null obj yields string.Empty without
        /// calling GetNameForGridInternal, matching the null handling of GetDisplayName.
        /// </summary>
        internal static string GetNameForGrid(SqlServerSubObject obj)
        {
            return obj == null ? string.Empty : GetNameForGridInternal(obj);
        }

        /// <summary>
        /// Finds a schema name by checking the object itself first, then its direct parent, and
        /// nothing further up. If neither is a SchemaSqlObject, the result is string.Empty. For
        /// example, an object that is not schema-scoped but whose parent is returns the parent's
        /// Schema. An object whose schema-scoped ancestor is two levels up gets an empty string.
        /// </summary>
        internal static string GetSchemaName(IRuledObjectBase obj)
        {
            // The ?? order matters: GetParentFor is only called when obj is not itself a
            // SchemaSqlObject, so an object's own schema always takes priority over its parent's.
            var o = obj as SchemaSqlObject ?? GetParentFor(obj) as SchemaSqlObject;
            // An empty string, not null, signals that no schema-scoped object was found. This lets
            // callers concatenate or display the result directly.
            return o == null ? string.Empty : o.Schema;
        }
    }
}
