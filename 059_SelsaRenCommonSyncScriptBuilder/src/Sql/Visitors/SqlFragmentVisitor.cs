using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Exceptions;
using SelsaRen.Common.SyncScriptBuilder.Properties;
using SelsaRen.Common.SyncScriptBuilder.Sql.Dependencies;
using SelsaRen.Common.SyncScriptBuilder.Sql.Expressions;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Visitors
{
    /// <summary>
    /// Its fields change on every visit and carry the state of one walk, from the USE database down
    /// to the names created inside the current statement, so one instance follows one script in
    /// visiting order.
    /// </summary>
    internal class SqlFragmentVisitor: BaseSqlFragmentVisitor, INamesResolver
    {
        #region Fields

        /// <summary>
        /// Last-resort database for names that carry no database part when no USE statement has set
        /// one; read only by ResolveDatabaseName.
        /// </summary>
        private readonly string m_defaultDatabase;
        /// <summary>
        /// Last-resort schema for unqualified names when no procedure schema is in effect;
        /// AddSchemaDependency(Identifier) also falls back to it directly.
        /// </summary>
        private readonly string m_defaultSchema;
        /// <summary>
        /// Handed only to the ExecuteExpression objects built for EXEC statements.
        /// </summary>
        private readonly ISqlGenerator m_sqlGenerator;
        /// <summary>
        /// Target of AddDependency and RemoveDependency: an EmptyExpression after
        /// Visit(TSqlScript), a fresh UnknownExpression after each reset, and the last registered
        /// expression once AddExpression has run.
        /// </summary>
        private BaseExpression m_currentExpression;
        /// <summary>
        /// Set when the Expressions getter has put the placeholder into an empty list, so the next
        /// AddExpression removes that placeholder before adding a real expression.
        /// </summary>
        private bool m_clearExpressionsBeforeAdd;
        /// <summary>
        /// True once the current statement has registered an expression; from then on nested CREATE
        /// visitors only record their names and nested ALTER visitors return early.
        /// </summary>
        private bool m_initialized;
        /// <summary>
        /// Most recently visited FROM clause, read by Visit(FullTextPredicate) to map column
        /// aliases to tables; ResetState does not clear it.
        /// </summary>
        private FromClause m_lastFromClause;
        /// <summary>
        /// Last token index of the statement that last caused a reset; a statement starting before
        /// it lies inside that statement. Starting at -1 makes the first statement, whose
        /// FirstTokenIndex is at least 0, always reset.
        /// </summary>
        private int m_lastTokenIndex = -1;
        /// <summary>
        /// Database named by the most recent USE statement; it outlives ResetState, which copies it
        /// back into m_database for each new statement.
        /// </summary>
        private string m_useDatabase = string.Empty;
        /// <summary>
        /// Database used for names without a database part in the current statement; empty means
        /// fall back to m_defaultDatabase.
        /// </summary>
        private string m_database = string.Empty;
        /// <summary>
        /// Schema used for unqualified names within the current statement, set by
        /// UseAsDefaultSchema; empty means fall back to m_defaultSchema.
        /// </summary>
        private string m_schema = string.Empty;
        /// <summary>
        /// Registered expressions in visiting order, kept across statements and batches; ResetState
        /// never clears it.
        /// </summary>
        private readonly List<BaseExpression> m_expressions = new List<BaseExpression>();
        /// <summary>
        /// Names of objects created by statements nested in the current one;
        /// TryAddExternalDependency skips dependencies on them and on columns or constraints of
        /// tables among them.
        /// </summary>
        private readonly List<IObjectName> m_internalCreated = new List<IObjectName>();
        /// <summary>
        /// Names of common table expressions in the current statement, skipped by
        /// TryAddExternalDependency so a reference to a CTE is not taken for a real table or view.
        /// </summary>
        private readonly List<IObjectName> m_ignored = new List<IObjectName>();
        #endregion Fields

        #region Properties

        #region Private

        #endregion Private

        #region Internal

        /// <summary>
        /// Returns the expressions registered so far. When none has been registered, the getter
        /// inserts m_currentExpression (the script's EmptyExpression, or the last statement's
        /// UnknownExpression with whatever dependencies it gathered) and sets
        /// m_clearExpressionsBeforeAdd, so a read during the walk does not leave that placeholder
        /// in front of later real expressions. A second read does not add it again, because Count
        /// is then 1.
        /// </summary>
        internal override IList<BaseExpression> Expressions
        {
            get
            {
                if (m_expressions.Count == 0)
                {
                    m_expressions.Add(m_currentExpression);
                    m_clearExpressionsBeforeAdd = true;
                }

                return m_expressions;
            }
        }

        #endregion Internal
        #endregion Properties

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>        
        public SqlFragmentVisitor(ISqlGenerator sqlGenerator, string defaultDatabase, string defaultSchema)
        {
            // The defaults are readonly and used only as fallbacks when a name and the visitor
            // state supply no database or schema.
            m_defaultDatabase = defaultDatabase;
            m_defaultSchema = defaultSchema;
            m_sqlGenerator = sqlGenerator;
        }
        #endregion Constructors                     

        #region Public methods

        #region Utility types visitors

        /// <summary>
        /// The value survives later resets because ResetState copies m_useDatabase into m_database,
        /// so every following statement, in this batch or later ones, resolves unqualified names
        /// against this database until another USE.
        /// </summary>
        public override void Visit(UseStatement statement)
        {
            m_useDatabase = statement.DatabaseName.Value;
            m_database = m_useDatabase;
        }

        #endregion Utility types visitors

        #region Datatabase objects visitors

        #region Create statements

        /// <summary>
        /// Installs an EmptyExpression as the placeholder, so a script with no batches reports a
        /// single EmptyExpression through Expressions; each batch replaces it with an
        /// UnknownExpression through ResetState.
        /// </summary>
        public override void Visit(TSqlScript script)
        {
            m_currentExpression = new EmptyExpression();
        }

        /// <summary>
        /// Keeps m_lastTokenIndex, m_useDatabase and the collected expressions, so a USE from an
        /// earlier batch still applies to names in this one.
        /// </summary>
        public override void Visit(TSqlBatch batch)
        {
            //We don't need to process queries in several batches through this visitor.
            ResetState();
        }

        /// <summary>
        /// Runs for every statement node, including statements nested in a procedure, trigger or
        /// function body. A statement whose first token lies before the last token of the statement
        /// that last reset is nested, and state is kept so its objects count as internal. Example:
        /// a CREATE PROCEDURE spanning tokens 0 to 50 stores 50; an inner CREATE TABLE at 20 to 30
        /// has 20 &lt; 50 and returns; the next top-level statement starting at 52 resets and
        /// stores its own last index.
        /// </summary>
        public override void Visit(TSqlStatement statement)
        {
            if (statement.FirstTokenIndex < m_lastTokenIndex)
            {
                return;
            }

            ResetState();

            // Nested statements never move this value, so the end of the enclosing statement stays
            // the boundary for everything inside it.
            m_lastTokenIndex = statement.LastTokenIndex;
            
        }
        #endregion Create defaultDatabase objects visitors

        #region Table statements
                
        /// <summary>
        /// A top-level CREATE TABLE becomes the statement's expression and depends on its schema,
        /// resolved from the table name's own database and schema parts. A table created inside an
        /// already registered statement, such as a procedure body, is only recorded as internal so
        /// later references to it in that statement are not reported as external dependencies.
        /// </summary>
        public override void Visit(CreateTableStatement statement)
        {
            SchemaLevelName tableName = CreateSchemaLevelName(ObjectType.Table, statement.SchemaObjectName);
                        
            if (TryAddAsInternal(tableName))
                return;

            AddExpression(new CreateTableExpression(statement, tableName));

            AddSchemaDependency(statement.SchemaObjectName);
        }

        /// <summary>
        /// A nested ALTER TABLE is dropped entirely. Otherwise ProceedAlterTableStatement registers
        /// the alter, and each added column and each named constraint, whether declared on a column
        /// or on the table, is recorded as provided by it.
        /// </summary>
        public override void Visit(AlterTableAddTableElementStatement statement)
        {
            if (IsInternal())
                return;

            AlterTableExpression table = ProceedAlterTableStatement(statement);

            if (statement.Definition.ColumnDefinitions.Count > 0)
            {
                foreach (ColumnDefinition column in statement.Definition.ColumnDefinitions)
                {
                    // m_currentExpression and table are the same object here, because
                    // AddExpression inside ProceedAlterTableStatement made the alter current; the
                    // column is recorded as a table-level name under the altered table.
                    m_currentExpression.AddProvided(GetTableDependency(ObjectType.TableColumn, statement.SchemaObjectName, column.ColumnIdentifier));

                    foreach (ConstraintDefinition definition in column.Constraints)
                    {
                        //Unnamed constraints are not handled by sync process
                        if (definition.ConstraintIdentifier != null)
                            table.AddProvided(GetTableDependency(ObjectType.TableConstraint, statement.SchemaObjectName, definition.ConstraintIdentifier));
                    }
                }
            }

            if (statement.Definition.TableConstraints.Count > 0)
            {
                foreach (ConstraintDefinition column in statement.Definition.TableConstraints)
                {
                    //Unnamed constraints are not handled by sync process
                    if (column.ConstraintIdentifier != null)
                        table.AddProvided(GetTableDependency(ObjectType.TableConstraint, statement.SchemaObjectName, column.ConstraintIdentifier));
                }
            }
        }
        
        /// <summary>
        /// The remaining ALTER TABLE forms register the alter with a dependency on the Create-type
        /// table name and record nothing as provided; these overrides differ only in the ScriptDom
        /// node type they receive.
        /// </summary>
        public override void Visit(AlterTableAlterColumnStatement statement)
        {
            if (IsInternal())
                return;

            ProceedAlterTableStatement(statement);
        }

        public override void Visit(AlterTableChangeTrackingModificationStatement statement)
        {
            if (IsInternal())
                return;

            ProceedAlterTableStatement(statement);
        }

        public override void Visit(AlterTableConstraintModificationStatement statement)
        {
            if (IsInternal())
                return;

            ProceedAlterTableStatement(statement);
        }

        public override void Visit(AlterTableDropTableElementStatement statement)
        {
            if (IsInternal())
                return;

            ProceedAlterTableStatement(statement);
        }

        public override void Visit(AlterTableFileTableNamespaceStatement statement)
        {
            if (IsInternal())
                return;

            ProceedAlterTableStatement(statement);
        }
                       
        public override void Visit(AlterTableRebuildStatement statement)
        {
            if (IsInternal())
                return;

            ProceedAlterTableStatement(statement);
        }

        public override void Visit(AlterTableSetStatement statement)
        {
            if (IsInternal())
                return;

            ProceedAlterTableStatement(statement);
        }

        public override void Visit(AlterTableSwitchStatement statement)
        {
            if (IsInternal())
                return;

            ProceedAlterTableStatement(statement);
        }

        public override void Visit(AlterTableTriggerModificationStatement statement)
        {
            if (IsInternal())
                return;

            ProceedAlterTableStatement(statement);
        }

        #endregion Table statements
                
        #region Aggregate statements

        /// <summary>
        /// Schema-level create; the schema dependency uses only the name's schema part, so an
        /// unqualified aggregate depends on m_defaultSchema rather than on a procedure schema.
        /// </summary>
        public override void Visit(CreateAggregateStatement statement)
        {
            var aggregateName = CreateSchemaLevelName(ObjectType.Aggregate, statement.Name);

            if (TryAddAsInternal(aggregateName))
                return;

            AddExpression(new CreateAggregateExpression(statement, aggregateName));

            AddSchemaDependency(statement.Name.SchemaIdentifier);
        }
       
        #endregion Aggregate statements

        #region Application roles statements

        /// <summary>
        /// Database-level names take their database from the USE or default database; the role name
        /// itself has no database part.
        /// </summary>
        public override void Visit(CreateApplicationRoleStatement statement)
        {
            var roleName = CreateDatabaseLevelName(ObjectType.ApplicationRole, statement.Name);

            if (TryAddAsInternal(roleName))
                return;

            AddExpression(new CreateApplicationRoleExpression(statement, roleName));
        }

        /// <summary>
        /// ALTER visitors share one pattern: skip when nested, build the name with
        /// StatementType.Alter, and make the expression depend on a Create-type name of the same
        /// object, which ties the alter to the object it changes.
        /// </summary>
        public override void Visit(AlterApplicationRoleStatement statement)
        {
            if (IsInternal())
                return;

            var roleName = CreateDatabaseLevelName(ObjectType.ApplicationRole, statement.Name, StatementType.Alter);

            var query = new AlterApplicationRoleExpression(statement, roleName);

            query.AddDependency(GetDatabaseDependency(ObjectType.ApplicationRole, roleName.ObjectName));

            AddExpression(query);
        }       

        #endregion Application roles statements

        #region Assembly statements

        /// <summary>
        /// The owner may be a user or a role, so the dependency's type combines both flags.
        /// </summary>
        public override void Visit(CreateAssemblyStatement statement)
        {
            var assemblyName = CreateDatabaseLevelName(ObjectType.Assembly, statement.Name);

            if (TryAddAsInternal(assemblyName))
                return;

            AddExpression(new CreateAssemblyExpression(statement, assemblyName));
                
            //Dependency from owner
            if (statement.Owner != null)
                AddDependency(GetDatabaseDependency(ObjectType.User | ObjectType.Role, statement.Owner));            
        }

        /// <summary>
        /// The dependency is built from the alter name's object part, so it resolves to the same
        /// database as the alter name itself.
        /// </summary>
        public override void Visit(AlterAssemblyStatement statement)
        {
            if (IsInternal())
                return;

            var assemblyName = CreateDatabaseLevelName(ObjectType.Assembly, statement.Name, StatementType.Alter);

            var query = new AlterAssemblyExpression(statement, assemblyName);
            
            query.AddDependency(GetDatabaseDependency(ObjectType.Assembly, assemblyName.ObjectName));

            AddExpression(query);           
        }

        #endregion Assembly statements

        #region Asymmetric key statements        
        
        /// <summary>
        /// Unlike assemblies and contracts, the owner of a key is typed as a user only.
        /// </summary>
        public override void Visit(CreateAsymmetricKeyStatement statement)
        {
            var keyName = CreateDatabaseLevelName(ObjectType.AsymmetricKey, statement.Name);

            if (TryAddAsInternal(keyName))
                return;

            AddExpression(new CreateAsymmetricKeyExpression(statement, keyName));
                
            //Key depends on user
            if (statement.Owner != null)
                AddDependency(GetDatabaseDependency(ObjectType.User, statement.Owner));
        }

        /// <summary>
        /// Same alter pattern as assemblies, with the key's object name as the dependency.
        /// </summary>
        public override void Visit(AlterAsymmetricKeyStatement statement)
        {
            if (IsInternal())
                return;

            var assemblyName = CreateDatabaseLevelName(ObjectType.AsymmetricKey, statement.Name, StatementType.Alter);

            var query = new AlterAsymmetricKeyExpression(statement, assemblyName);

            query.AddDependency(GetDatabaseDependency(ObjectType.AsymmetricKey, assemblyName.ObjectName));

            AddExpression(query);
        }

        #endregion Asymmetric key statements 

        #region Certificate statements

        /// <summary>
        /// The owner of a certificate is typed as a user only; a nested certificate is only
        /// recorded as internal.
        /// </summary>
        public override void Visit(CreateCertificateStatement statement)
        {
            var certificateName = CreateDatabaseLevelName(ObjectType.Certificate, statement.Name);

            if (TryAddAsInternal(certificateName))
                return;

            AddExpression(new CreateCertificateExpression(statement, certificateName));
                
            //Create certificate depends on user...
            if (statement.Owner != null)
                AddDependency(GetDatabaseDependency(ObjectType.User, statement.Owner));
        }

        public override void Visit(AlterCertificateStatement statement)
        {
            if (IsInternal())
                return;

            var certificateName = CreateDatabaseLevelName(ObjectType.Certificate, statement.Name, StatementType.Alter);

            var query = new AlterCertificateExpression(statement, certificateName);

            query.AddDependency(GetDatabaseDependency(ObjectType.Certificate, certificateName.ObjectName));

            AddExpression(query);
        }
        #endregion Certificate statements
        
        #region Column store indexes statements

        /// <summary>
        /// The index name is table-level: database and schema come from the ON table, so an index
        /// CI on sales.T becomes sales.T.CI. A partitioned index, one whose ON clause lists
        /// partition columns, also depends on its partition scheme; a plain filegroup adds nothing.
        /// </summary>
        public override void Visit(CreateColumnStoreIndexStatement statement)
        {
            var columnStoreIndexName = CreateTableLevelName(ObjectType.ColumnStoreIndex, statement.OnName, statement.Name);

            if (TryAddAsInternal(columnStoreIndexName))
                return;

            AddExpression(new CreateColumnStoreIndexExpression(statement, columnStoreIndexName));
            AddDependency(GetSchemaDependency(ObjectType.Table, statement.OnName));

            if (statement.OnFileGroupOrPartitionScheme != null && statement.OnFileGroupOrPartitionScheme.PartitionSchemeColumns.Count > 0)
                AddDependency(GetDatabaseDependency(ObjectType.PartitionScheme, statement.OnFileGroupOrPartitionScheme.Name.Identifier));
        }

        #endregion Column store indexes statements

        #region Contract statements

        //Service Broker
        public override void Visit(CreateContractStatement statement)
        {
            // Contract names are database-level in the current database.
            var contractName = CreateDatabaseLevelName(ObjectType.Contract, statement.Name);

            if (TryAddAsInternal(contractName))
                return;

            AddExpression(new CreateContractExpression(statement, contractName));
                
            //Create contract depends on user...
            if (statement.Owner != null)
                AddDependency(GetDatabaseDependency(ObjectType.User | ObjectType.Role, statement.Owner));

            // Every message type listed in the contract becomes a database-level dependency.
            if (statement.Messages.Count > 0)
            {
                foreach (ContractMessage message in statement.Messages)
                {
                    AddDependency(GetDatabaseDependency(ObjectType.MessageType, message.Name));
                }
            }
        }

        #endregion Contract statements
        
        #region Credential statements
        
        public override void Visit(CreateCredentialStatement statement)
        {
            // Credentials are server-level names with no database part; a cryptographic provider,
            // when given, is resolved as a database-level object in the current database.
            var credentialName = CreateServerLevelName(ObjectType.Credential, statement.Name);

            if (TryAddAsInternal(credentialName))
                return;

            AddExpression(new CreateCredentialExpression(statement, credentialName));

            if (statement.CryptographicProviderName != null)
                AddDependency(GetDatabaseDependency(ObjectType.CryptographicProvider, statement.CryptographicProviderName));
        }

        /// <summary>
        /// The dependency is a Create-type server-level name of the same credential.
        /// </summary>
        public override void Visit(AlterCredentialStatement statement)
        {
            if (IsInternal())
                return;

            var assemblyName = CreateServerLevelName(ObjectType.Credential, statement.Name, StatementType.Alter);

            var query = new AlterCredentialExpression(statement, assemblyName);

            query.AddDependency(GetServerDependency(ObjectType.Credential, assemblyName.ObjectName));

            AddExpression(query);
        }

        #endregion Credential statements
        
        #region Default statements

        /// <summary>
        /// A nested default is only recorded as internal; a top-level one depends on its schema
        /// part or on m_defaultSchema.
        /// </summary>
        public override void Visit(CreateDefaultStatement statement)
        {
            var defaultName = CreateSchemaLevelName(ObjectType.Default, statement.Name);

            if (TryAddAsInternal(defaultName))
                return;

            AddExpression(new CreateDefaultExpression(statement, defaultName));
            AddSchemaDependency(statement.Name.SchemaIdentifier);           
        }

        #endregion Default statements

        #region Role statements

        /// <summary>
        /// Role owners may be roles or users, so the owner dependency carries both flags.
        /// </summary>
        public override void Visit(CreateRoleStatement statement)
        {
            var roleName = CreateDatabaseLevelName(ObjectType.Role, statement.Name);

            if (TryAddAsInternal(roleName))
                return;

            AddExpression(new CreateRoleExpression(statement, roleName));
            
            if (statement.Owner != null)
                AddDependency(GetDatabaseDependency(ObjectType.Role | ObjectType.User, statement.Owner));            
        }

        #endregion Role statements

        #region Endpoint statements
                
        //Service Broker
        public override void Visit(CreateEndpointStatement statement)
        {
            // Endpoint owners are logins, so the owner dependency is server-level and carries both
            // the Windows and SQL Server login flags.
            var endpointName = CreateServerLevelName(ObjectType.Endpoint, statement.Name);

            if (TryAddAsInternal(endpointName))
                return;

            AddExpression(new CreateEndpointExpression(statement, endpointName));
                
            //Create endpoint depends on owner...
            if (statement.Owner != null)
                AddDependency(GetServerDependency(ObjectType.WindowsLogin | ObjectType.SqlServerLogin, statement.Owner));
        }

        //Service Broker
        public override void Visit(AlterEndpointStatement statement)
        {
            // Endpoints are server-level, so the name and dependency ignore the current database.
            if (IsInternal())
                return;

            var endpointName = CreateServerLevelName(ObjectType.Endpoint, statement.Name, StatementType.Alter);

            var query = new AlterEndpointExpression(statement, endpointName);

            query.AddDependency(GetServerDependency(ObjectType.Endpoint, endpointName.ObjectName));

            AddExpression(query);
        }

        #endregion Endpoint statements

        #region Event notification statements
        //Event notifications
        public override void Visit(CreateEventNotificationStatement statement)
        {
            // The level of the notification's name follows its scope: server, database, or schema
            // for a queue. Only the queue scope yields a dependency on the watched queue, held
            // until after the internal check so a nested notification adds nothing.
            IObjectName notificationName = null;
            DependentExpression objectName = null;
            switch (statement.Scope.Target)
            {
                case EventNotificationTarget.Server:
                    notificationName = CreateServerLevelName(ObjectType.EventNotification, statement.Name);
                    break;
                case EventNotificationTarget.Database:
                    notificationName = CreateDatabaseLevelName(ObjectType.EventNotification, statement.Name);
                    break;
                case EventNotificationTarget.Queue:
                    notificationName = CreateSchemaLevelName(ObjectType.EventNotification, statement.Name);

                    if (statement.Scope.QueueName != null)
                        objectName = GetSchemaDependency(ObjectType.Queue, statement.Scope.QueueName);

                    break;
            }

            if (TryAddAsInternal(notificationName))
                return;

            AddExpression(new CreateEventNotificationExpression(statement, notificationName));

            // A target broker service, when present, is a database-level dependency named by its
            // literal value.
            if (statement.BrokerService != null)
                AddDependency(GetDatabaseDependency(ObjectType.Service, statement.BrokerService.Value));

            if (objectName != null)
                AddDependency(objectName);
        }

        #endregion Event notification statements

        #region View statements

        /// <summary>
        /// A top-level view depends on the schema given in its name, or on m_defaultSchema when
        /// unqualified.
        /// </summary>
        public override void Visit(CreateViewStatement statement)
        {
            var viewName = CreateSchemaLevelName(ObjectType.View, statement.SchemaObjectName);

            if (TryAddAsInternal(viewName))
                return;

            AddExpression(new CreateViewExpression(statement, viewName));

            AddSchemaDependency(statement.SchemaObjectName.SchemaIdentifier);
        }

        /// <summary>
        /// The dependency is the Create-type name of the same view, resolved with the same database
        /// and schema rules.
        /// </summary>
        public override void Visit(AlterViewStatement statement)
        {
            if (IsInternal())
                return;

            var viewName = CreateSchemaLevelName(ObjectType.View, statement.SchemaObjectName, StatementType.Alter);

            var query = new AlterViewExpression(statement, viewName);

            query.AddDependency(GetSchemaDependency(ObjectType.View, statement.SchemaObjectName));

            AddExpression(query);
        }

        #endregion View statements

        #region FullTextCatalog statements

        /// <summary>
        /// Catalog owners may be roles or users.
        /// </summary>
        public override void Visit(CreateFullTextCatalogStatement statement)
        {
            var fullTextCatalogName = CreateDatabaseLevelName(ObjectType.FullTextCatalog, statement.Name);
            
            if (TryAddAsInternal(fullTextCatalogName))
                return;

            AddExpression(new CreateFullTextCatalogExpression(statement, fullTextCatalogName));

            if (statement.Owner != null)
                AddDependency(GetDatabaseDependency(ObjectType.Role | ObjectType.User, statement.Owner));
        }

        public override void Visit(AlterFullTextCatalogStatement statement)
        {
            if (IsInternal())
                return;

            // The dependency is built from the same identifier as the alter name, so both resolve
            // to the current database.
            var viewName = CreateDatabaseLevelName(ObjectType.FullTextCatalog, statement.Name, StatementType.Alter);

            var query = new AlterFullTextCatalogExpression(statement, viewName);

            query.AddDependency(GetDatabaseDependency(ObjectType.FullTextCatalog, statement.Name));

            AddExpression(query);
        }

        #endregion FullTextCatalog statements
        
        #region FullTextIndex statements

        //Fulltext search
        public override void Visit(CreateFullTextIndexStatement statement)
        {
            // A full-text index has no name of its own, so the ON table name is used as its name;
            // as a multi-part identifier it goes through the overload that accepts one or two
            // parts only and throws NotSupportedException otherwise.
            var indexName = CreateDatabaseLevelName(ObjectType.FullTextIndex, statement.OnName);
                       
            if (TryAddAsInternal(indexName))
                return;

            AddExpression(new CreateFullTextIndexExpression(statement, indexName));
            
            // The key index may be an index, a constraint or a column of the ON table, so all
            // three flags are combined; the ON object may be a table or a view.
            AddDependency(GetTableDependency(ObjectType.Index | ObjectType.TableConstraint | ObjectType.TableColumn, statement.OnName, statement.KeyIndexName));
            AddDependency(GetSchemaDependency(ObjectType.Table | ObjectType.View, statement.OnName));
            // A catalog is only depended on when the statement names one.
            if (statement.CatalogAndFileGroup != null && statement.CatalogAndFileGroup.CatalogName != null)
                AddDependency(GetDatabaseDependency(ObjectType.FullTextCatalog, statement.CatalogAndFileGroup.CatalogName));
        }
                
        //Fulltext search
        public override void Visit(AlterFullTextIndexStatement statement)
        {
            if (IsInternal())
                return;

            // The alter name and its dependency both come from the ON table name, through the same
            // multi-part resolution as the create.
            var indexName = CreateDatabaseLevelName(ObjectType.FullTextIndex, statement.OnName, StatementType.Alter);

            var query = new AlterFullTextIndexExpression(statement, indexName);

            query.AddDependency(GetDatabaseDependency(ObjectType.FullTextIndex, statement.OnName));

            AddExpression(query);
        }

        #endregion FullTextIndex statements
        
        #region FullTextStopList statements

        public override void Visit(CreateFullTextStopListStatement statement)
        {
            var fullTextStopListName = CreateDatabaseLevelName(ObjectType.FullTextStopList, statement.Name);

            if (TryAddAsInternal(fullTextStopListName))
                return;

            AddExpression(new CreateFullTextStopListExpression(statement, fullTextStopListName));

            // A source stoplist may name another database; a null database identifier falls back
            // through ResolveDatabaseName to the current one.
            if (statement.SourceStopListName != null)
                AddDependency(GetDatabaseDependency(ObjectType.FullTextStopList, statement.DatabaseName, statement.SourceStopListName));

            // Stoplist owners may be application roles, roles or users.
            if (statement.Owner!= null)
                AddDependency(GetDatabaseDependency(ObjectType.ApplicationRole | ObjectType.Role | ObjectType.User, statement.Owner));
        }

        public override void Visit(AlterFullTextStopListStatement statement)
        {
            if (IsInternal())
                return;

            var fullTextStopListName = CreateDatabaseLevelName(ObjectType.FullTextStopList, statement.Name, StatementType.Alter);

            var query = new AlterFullTextStopListExpression(statement, fullTextStopListName);

            query.AddDependency(GetDatabaseDependency(ObjectType.FullTextStopList, statement.Name));
                        
            AddExpression(query);
        }

        #endregion FullTextStopList statements

        #region Function statements

        public override void Visit(CreateFunctionStatement statement)
        {
            // Functions are schema-level names; the database part of the name, when given, is
            // kept.
            var functionName = CreateSchemaLevelName(ObjectType.Function, statement.Name);

            if (TryAddAsInternal(functionName))
                return;

            AddExpression(new CreateFunctionExpression(statement, functionName));

            // This overload resolves both the database and the schema from the full function name,
            // unlike the schema-identifier overload used by most other creates.
            AddSchemaDependency(statement.Name);
        }

        public override void Visit(AlterFunctionStatement statement)
        {
            if (IsInternal())
                return;

            // A nested ALTER FUNCTION, such as one inside a procedure body, is skipped before any
            // name is built.
            var functionName = CreateSchemaLevelName(ObjectType.Function, statement.Name, StatementType.Alter);
            
            var query = new AlterFunctionExpression(statement, functionName);

            query.AddDependency(GetSchemaDependency(ObjectType.Function, statement.Name));

            AddExpression(query);
        }

        #endregion Function statements

        #region Index statements

        public override void Visit(CreateIndexStatement statement)
        {
            // The index name is table-level, its database and schema coming from the ON name.
            var indexName = CreateTableLevelName(ObjectType.Index, statement.OnName, statement.Name);
            
            if (TryAddAsInternal(indexName))
                return;

            AddExpression(new CreateIndexExpression(statement, indexName));

            // The indexed object may be a table or a view.
            AddDependency(GetSchemaDependency(ObjectType.Table | ObjectType.View, statement.OnName));

            if (statement.OnFileGroupOrPartitionScheme != null && statement.OnFileGroupOrPartitionScheme.PartitionSchemeColumns.Count > 0)
                AddDependency(GetDatabaseDependency(ObjectType.PartitionScheme, statement.OnFileGroupOrPartitionScheme.Name.Identifier));
        }

        /// <summary>
        /// Nested ALTER INDEX statements are skipped. ALTER INDEX ALL ON t has no index name, so
        /// the literal ALL is used as the table-level name and in the dependency; ALTER INDEX IX ON
        /// dbo.T gives dbo.T.IX.
        /// </summary>
        public override void Visit(AlterIndexStatement statement)
        {
            if (IsInternal())
                return;

            var name = statement.All ? "ALL" : statement.Name.Value;

            var indexName = CreateTableLevelName(ObjectType.Index, statement.OnName, name, StatementType.Alter);

            var query = new AlterIndexExpression(statement, indexName);

            query.AddDependency(GetTableDependency(ObjectType.Index, statement.OnName, name));

            AddExpression(query);
        }
        #endregion Index statements

        #region Login statements

        /// <summary>
        /// Logins are server-level, so the alter depends on a server-level Create-type login name.
        /// </summary>
        public override void Visit(AlterLoginStatement statement)
        {
            if (IsInternal())
                return;

            var loginName = CreateServerLevelName(ObjectType.SqlServerLogin, statement.Name, StatementType.Alter);

            var query = new AlterLoginExpression(statement, loginName);

            query.AddDependency(GetServerDependency(ObjectType.SqlServerLogin, statement.Name));

            AddExpression(query);
        }

        /// <summary>
        /// A login has no owner or container dependency; sources such as certificates or keys are
        /// added by Visit(CertificateCreateLoginSource) and Visit(AsymmetricKeyCreateLoginSource).
        /// </summary>
        public override void Visit(CreateLoginStatement statement)
        {
            var loginName = CreateServerLevelName(ObjectType.SqlServerLogin, statement.Name);

            if (TryAddAsInternal(loginName))
                return;

            AddExpression(new CreateLoginExpression(statement, loginName));
        }

        #endregion Login statements

        #region Schema statements

        public override void Visit(CreateSchemaStatement statement)
        {
            // Schema names are database-level objects in the current database.
            var schemaName = CreateDatabaseLevelName(ObjectType.Schema, statement.Name);
            
            if (TryAddAsInternal(schemaName))
                return;

            AddExpression(new CreateSchemaExpression(statement, schemaName));

            // Schema owners may be application roles, roles or users.
            if (statement.Owner != null)
                AddDependency(GetDatabaseDependency(ObjectType.ApplicationRole | ObjectType.Role | ObjectType.User, statement.Owner));
        }       

        #endregion Schema statements

        #region Security statements

        /// <summary>
        /// GRANT, DENY and REVOKE register no expression of their own; they add dependencies on
        /// each grantee and on the AS principal to the current expression, filtered through
        /// TryAddExternalDependency. The securable arrives through Visit(SecurityTargetObject).
        /// </summary>
        public override void Visit(GrantStatement grantStatement)
        {
            foreach (SecurityPrincipal principal in grantStatement.Principals)
            {
                TryAddExternalDependency(GetDatabaseDependency(ObjectType.ApplicationRole | ObjectType.Role | ObjectType.User, principal.Identifier));
            }

            if (grantStatement.AsClause != null)
                TryAddExternalDependency(GetDatabaseDependency(ObjectType.ApplicationRole | ObjectType.Role | ObjectType.User, grantStatement.AsClause));
        }

        /// <summary>
        /// Same principal handling as GRANT.
        /// </summary>
        public override void Visit(DenyStatement denyStatement)
        {
            foreach (SecurityPrincipal principal in denyStatement.Principals)
            {
                TryAddExternalDependency(GetDatabaseDependency(ObjectType.ApplicationRole | ObjectType.Role | ObjectType.User, principal.Identifier));
            }

            if (denyStatement.AsClause != null)
                TryAddExternalDependency(GetDatabaseDependency(ObjectType.ApplicationRole | ObjectType.Role | ObjectType.User, denyStatement.AsClause));
        }

        /// <summary>
        /// Same principal handling as GRANT.
        /// </summary>
        public override void Visit(RevokeStatement revokeStatement)
        {
            foreach (SecurityPrincipal principal in revokeStatement.Principals)
            {
                TryAddExternalDependency(GetDatabaseDependency(ObjectType.ApplicationRole | ObjectType.Role | ObjectType.User, principal.Identifier));
            }

            if (revokeStatement.AsClause != null)
                TryAddExternalDependency(GetDatabaseDependency(ObjectType.ApplicationRole | ObjectType.Role | ObjectType.User, revokeStatement.AsClause));
        }

        #endregion Security statements

        #region Message statements

        //Service Broker
        public override void Visit(CreateMessageTypeStatement statement)
        {
            // Message types are database-level names in the current database.
            var messageName = CreateDatabaseLevelName(ObjectType.MessageType, statement.Name);

            if (TryAddAsInternal(messageName))
                return;

            AddExpression(new CreateMessageTypeExpression(statement, messageName));
                
            //Create service depends on user...
            if (statement.Owner != null)
                AddDependency(GetDatabaseDependency(ObjectType.Role | ObjectType.User, statement.Owner));

            // A validating XML schema collection is a schema-level dependency, resolved like any
            // other schema object name.
            if (statement.XmlSchemaCollectionName != null)
                AddDependency(GetSchemaDependency(ObjectType.XmlSchemaCollection, statement.XmlSchemaCollectionName));
        }

        //Service Broker
        public override void Visit(AlterMessageTypeStatement statement)
        {
            if (IsInternal())
                return;

            // The dependency is the Create-type name of the same message type.
            var messageName = CreateDatabaseLevelName(ObjectType.MessageType, statement.Name, StatementType.Alter);

            var query = new AlterMessageTypeExpression(statement, messageName);
            
            query.AddDependency(GetDatabaseDependency(ObjectType.MessageType, statement.Name));

            AddExpression(query);
        }
        #endregion Message statements

        #region Partition statements

        public override void Visit(CreatePartitionFunctionStatement statement)
        {
            // Partition functions are database-level names and carry no further dependencies.
            var partitionFunctionName = CreateDatabaseLevelName(ObjectType.PartitionFunction, statement.Name);

            if (TryAddAsInternal(partitionFunctionName))
                return;

            AddExpression(new CreatePartitionFunctionExpression(statement, partitionFunctionName));
        }

        public override void Visit(AlterPartitionFunctionStatement statement)
        {
            if (IsInternal())
                return;

            // The dependency is the Create-type name of the same partition function.
            var functionName = CreateDatabaseLevelName(ObjectType.PartitionFunction, statement.Name, StatementType.Alter);

            var query = new AlterPartitionFunctionExpression(statement, functionName);

            query.AddDependency(GetDatabaseDependency(ObjectType.PartitionFunction, statement.Name));

            AddExpression(query);
        }

        /// <summary>
        /// A partition scheme always depends on the partition function it maps.
        /// </summary>
        public override void Visit(CreatePartitionSchemeStatement statement)
        {
            var partitionSchemeName = CreateDatabaseLevelName(ObjectType.PartitionScheme, statement.Name);

            if (TryAddAsInternal(partitionSchemeName))
                return;

            AddExpression(new CreatePartitionSchemeExpression(statement, partitionSchemeName));

            AddDependency(GetDatabaseDependency(ObjectType.PartitionFunction, statement.PartitionFunction));
        }
        #endregion Partition statements

        #region Procedure statements

        /// <summary>
        /// A numbered procedure (name;N) parses N with int.Parse into the name, so P;2 is a
        /// different name from P. After registering, the procedure's explicit schema becomes
        /// m_schema for the rest of the statement, so unqualified names in its body, visited after
        /// this node, resolve to it: CREATE PROCEDURE sales.P with SELECT * FROM T inside depends
        /// on sales.T. Without an explicit schema m_schema keeps its value.
        /// </summary>
        public override void Visit(CreateProcedureStatement statement)
        {
            SchemaLevelName procedureName;
            if (statement.ProcedureReference.Number == null)
                procedureName = CreateSchemaLevelName(ObjectType.StoredProcedure, statement.ProcedureReference.Name);
            else
                procedureName = CreateSchemaLevelName(ObjectType.StoredProcedure, statement.ProcedureReference.Name, int.Parse(statement.ProcedureReference.Number.Value));

            if (TryAddAsInternal(procedureName))
                return;

            AddExpression(new CreateProcedureExpression(statement, procedureName));

            AddSchemaDependency(statement.ProcedureReference.Name.SchemaIdentifier);
            UseAsDefaultSchema(statement.ProcedureReference.Name.SchemaIdentifier);
        }

        /// <summary>
        /// The dependency and the Alter name are built with the same number, so an alter of P;2
        /// depends on the Create-type name of P;2. Unlike CREATE, ALTER does not switch m_schema.
        /// </summary>
        public override void Visit(AlterProcedureStatement statement)
        {
            if (IsInternal())
                return;

            DependentExpression schemaDependency;
            SchemaLevelName procedureName;
            if (statement.ProcedureReference.Number == null)
            {
                schemaDependency = GetSchemaDependency(ObjectType.StoredProcedure, statement.ProcedureReference.Name);
                procedureName = CreateSchemaLevelName(ObjectType.StoredProcedure, statement.ProcedureReference.Name, StatementType.Alter);
            }
            else
            {
                schemaDependency = GetSchemaDependency(ObjectType.StoredProcedure, statement.ProcedureReference.Name, int.Parse(statement.ProcedureReference.Number.Value));
                procedureName = CreateSchemaLevelName(ObjectType.StoredProcedure, statement.ProcedureReference.Name, int.Parse(statement.ProcedureReference.Number.Value), StatementType.Alter);
            }

            var query = new AlterProcedureExpression(statement, procedureName);
            
            query.AddDependency(schemaDependency);

            AddExpression(query);
        }
        #endregion Procedure statements

        #region Queue statements

        //Service Broker
        public override void Visit(CreateQueueStatement statement)
        {
            // Queues are schema-level names.
            var queueName = CreateSchemaLevelName(ObjectType.Queue, statement.Name);

            if (TryAddAsInternal(queueName))
                return;

            AddExpression(new CreateQueueExpression(statement, queueName));

            AddSchemaDependency(statement.Name.SchemaIdentifier);

            // A queue name with a database part also depends on that database as a server-level
            // object.
            if (statement.Name.DatabaseIdentifier != null)
                AddDependency(GetServerDependency(ObjectType.Database, statement.Name.DatabaseIdentifier));
        }

        //Service Broker
        public override void Visit(AlterQueueStatement statement)
        {
            if (IsInternal())
                return;

            // The alter name and its dependency resolve the queue name the same way.
            var assemblyName = CreateSchemaLevelName(ObjectType.Queue, statement.Name, StatementType.Alter);

            var query = new AlterQueueExpression(statement, assemblyName);

            query.AddDependency(GetSchemaDependency(ObjectType.Queue, statement.Name));

            AddExpression(query);
        }

        #endregion Queue statements

        #region Remote service binding statements

        //Service Broker
        public override void Visit(CreateRemoteServiceBindingStatement statement)
        {
            // Remote service bindings are database-level names.
            var remoteBindingName = CreateDatabaseLevelName(ObjectType.RemoteServiceBinding, statement.Name);

            if (TryAddAsInternal(remoteBindingName))
                return;

            AddExpression(new CreateRemoteServiceBindingExpression(statement, remoteBindingName));
                
            if (statement.Owner != null)
                AddDependency(GetDatabaseDependency(ObjectType.Role | ObjectType.User, statement.Owner));
            
            // A binding always depends on the service it binds.
            AddDependency(GetDatabaseDependency(ObjectType.Service, statement.Service));
        }

        public override void Visit(AlterRemoteServiceBindingStatement statement)
        {
            if (IsInternal())
                return;

            // The dependency is the Create-type name of the same binding.
            var messageName = CreateDatabaseLevelName(ObjectType.RemoteServiceBinding, statement.Name, StatementType.Alter);

            var query = new AlterRemoteServiceBindingExpression(statement, messageName);
            
            query.AddDependency(GetDatabaseDependency(ObjectType.RemoteServiceBinding, statement.Name));
            
            AddExpression(query);
        }
        #endregion Remote service binding statements

        #region Search property list statements

        //Full-text search
        public override void Visit(CreateSearchPropertyListStatement statement)
        {
            // Search property lists are database-level names.
            var listName = CreateDatabaseLevelName(ObjectType.SearchPropertyList, statement.Name);

            if (TryAddAsInternal(listName))
                return;

            AddExpression(new CreateSearchPropertyListExpression(statement, listName));

            if (statement.Owner != null)
                AddDependency(GetDatabaseDependency(ObjectType.Role | ObjectType.User, statement.Owner));

            // Copying from a source list makes that list a dependency.
            if (statement.SourceSearchPropertyList != null)
                AddDependency(GetDatabaseDependency(ObjectType.SearchPropertyList, statement.SourceSearchPropertyList));
        }

        //Full-text search
        public override void Visit(AlterSearchPropertyListStatement statement)
        {
            if (IsInternal())
                return;

            // The dependency is the Create-type name of the same list.
            var listName = CreateDatabaseLevelName(ObjectType.SearchPropertyList, statement.Name, StatementType.Alter);

            var query = new AlterSearchPropertyListExpression(statement, listName);
            
            query.AddDependency(GetDatabaseDependency(ObjectType.SearchPropertyList, statement.Name));
            
            AddExpression(query);
        }
        #endregion Search property list statements

        #region User statements       

        public override void Visit(CreateUserStatement statement)
        {
            // Users are database-level names; a login, certificate or key behind the user is added
            // by Visit(UserLoginOption).
            var userName = CreateDatabaseLevelName(ObjectType.User, statement.Name);

            if (TryAddAsInternal(userName))
                return;

            AddExpression(new CreateUserExpression(statement, userName));            
        }

        public override void Visit(AlterUserStatement statement)
        {
            if (IsInternal())
                return;

            // The dependency is the Create-type name of the same user.
            var userName = CreateDatabaseLevelName(ObjectType.User, statement.Name, StatementType.Alter);

            var query = new AlterUserExpression(statement, userName);

            query.AddDependency(GetDatabaseDependency(ObjectType.User, statement.Name));

            AddExpression(query);
        }

        #endregion User statements

        #region Sequence statements

        public override void Visit(CreateSequenceStatement statement)
        {
            // Sequences are schema-level names; the schema dependency uses only the name's schema
            // part.
            var sequenceName = CreateSchemaLevelName(ObjectType.Sequence, statement.Name);

            if (TryAddAsInternal(sequenceName))
                return;

            AddExpression(new CreateSequenceExpression(statement, sequenceName));

            AddSchemaDependency(statement.Name.SchemaIdentifier);
        }

        public override void Visit(AlterSequenceStatement statement)
        {
            if (IsInternal())
                return;

            // The dependency is the Create-type name of the same sequence.
            var sequenceName = CreateSchemaLevelName(ObjectType.Sequence, statement.Name, StatementType.Alter);

            var query = new AlterSequenceExpression(statement, sequenceName);
            
            query.AddDependency(GetSchemaDependency(ObjectType.Sequence, statement.Name));
            
            AddExpression(query);
        }

        #endregion Sequence statements

        #region Xml schema collection statements

        public override void Visit(CreateXmlSchemaCollectionStatement statement)
        {
            // XML schema collections are schema-level names depending on their schema.
            var collectionName = CreateSchemaLevelName(ObjectType.XmlSchemaCollection, statement.Name);

            if (TryAddAsInternal(collectionName))
                return;

            AddExpression(new CreateXmlSchemaCollectionExpression(statement, collectionName));

            AddSchemaDependency(statement.Name.SchemaIdentifier);                      
        }
        
        #endregion  Xml schema collection statements

        #region Service statements

        //Service Broker
        public override void Visit(CreateServiceStatement statement)
        {
            // Services are database-level names.
            var serviceName = CreateDatabaseLevelName(ObjectType.Service, statement.Name);

            if (TryAddAsInternal(serviceName))
                return;

            AddExpression(new CreateServiceExpression(statement, serviceName));
                
            //Create service depends on user...
            if (statement.Owner != null)
                AddDependency(GetDatabaseDependency(ObjectType.Role | ObjectType.User, statement.Owner));

            // A service bound to a queue depends on that queue as a schema-level object.
            if (statement.QueueName != null)
                AddDependency(GetSchemaDependency(ObjectType.Queue, statement.QueueName));
        }

        //Service Broker
        public override void Visit(AlterServiceStatement statement)
        {
            if (IsInternal())
                return;

            // The dependency is the Create-type name of the same service.
            var serviceName = CreateDatabaseLevelName(ObjectType.Service, statement.Name, StatementType.Alter);

            var query = new AlterServiceExpression(statement, serviceName);
            
            query.AddDependency(GetDatabaseDependency(ObjectType.Service, statement.Name));
            
            AddExpression(query);
        }

        #endregion Service statements

        #region Rule statements

        public override void Visit(CreateRuleStatement statement)
        {
            // Rules are schema-level names depending on their schema.
            var ruleName = CreateSchemaLevelName(ObjectType.Rule, statement.Name);

            if (TryAddAsInternal(ruleName))
                return;

            AddExpression(new CreateRuleExpression(statement, ruleName));

            AddSchemaDependency(statement.Name.SchemaIdentifier);
        }

        #endregion Rule statements

        #region Route statements

        //Service Broker
        public override void Visit(CreateRouteStatement statement)
        {
            // Routes are database-level names; a mirror address is handled by Visit(RouteOption).
            var routeName = CreateDatabaseLevelName(ObjectType.Route, statement.Name);

            if (TryAddAsInternal(routeName))
                return;

            AddExpression(new CreateRouteExpression(statement, routeName));
                
            if (statement.Owner != null)
                AddDependency(GetDatabaseDependency(ObjectType.Role | ObjectType.User, statement.Owner));
        }
        
        //Service Broker
        public override void Visit(AlterRouteStatement statement)
        {
            if (IsInternal())
                return;

            // The dependency is the Create-type name of the same route.
            var assemblyName = CreateDatabaseLevelName(ObjectType.Route, statement.Name, StatementType.Alter);

            var query = new AlterRouteExpression(statement, assemblyName);

            query.AddDependency(GetDatabaseDependency(ObjectType.Route, statement.Name));

            AddExpression(query);
        }
        #endregion Route statements

        #region SymmetricKey statements

        public override void Visit(CreateSymmetricKeyStatement statement)
        {
            // Symmetric keys are database-level names.
            var keyName = CreateDatabaseLevelName(ObjectType.SymmetricKey, statement.Name);

            if (TryAddAsInternal(keyName))
                return;

            AddExpression(new CreateSymmetricKeyExpression(statement, keyName));
                           
            if (statement.Owner != null)
                AddDependency(GetDatabaseDependency(ObjectType.Role | ObjectType.User, statement.Owner));

            // A key backed by a cryptographic provider depends on that provider.
            if (statement.Provider != null)
                AddDependency(GetDatabaseDependency(ObjectType.CryptographicProvider, statement.Provider));
        }

        public override void Visit(AlterSymmetricKeyStatement statement)
        {
            if (IsInternal())
                return;

            // The dependency is built from the alter name's object part.
            var keyName = CreateDatabaseLevelName(ObjectType.SymmetricKey, statement.Name, StatementType.Alter);

            var query = new AlterSymmetricKeyExpression(statement, keyName);

            query.AddDependency(GetDatabaseDependency(ObjectType.SymmetricKey, keyName.ObjectName));

            AddExpression(query);
        }

        #endregion SymmetricKey statements

        #region Synonym statements

        public override void Visit(CreateSynonymStatement statement)
        {
            // Synonyms are schema-level names.
            var synonymName = CreateSchemaLevelName(ObjectType.Synonym, statement.Name);

            if (TryAddAsInternal(synonymName))
                return;

            AddExpression(new CreateSynonymExpression(statement, synonymName));
                
            AddSchemaDependency(statement.Name.SchemaIdentifier);
            
            // A synonym's target may be a table, view, function or procedure, so the dependency
            // carries all four flags.
            if (statement.ForName != null)
            {
                AddDependency(
                    GetSchemaDependency(ObjectType.Table | ObjectType.View | ObjectType.Function | ObjectType.StoredProcedure,
                    statement.ForName));
            }            
        }
        #endregion Synonym statements

        #region Trigger statements

        public override void Visit(CreateTriggerStatement statement)
        {
            // Triggers are schema-level names depending on their schema.
            var triggerName = CreateSchemaLevelName(ObjectType.Trigger, statement.Name);

            if (TryAddAsInternal(triggerName))
                return;

            AddExpression(new CreateTriggerExpression(statement, triggerName));

            AddSchemaDependency(statement.Name.SchemaIdentifier);

            // A DML trigger (Normal scope) depends on the table or view it is on; a
            // database-scoped trigger depends on the current database as a server-level object;
            // any other scope adds neither.
            if (statement.TriggerObject.TriggerScope == TriggerScope.Normal)
                AddDependency(GetSchemaDependency(ObjectType.Table | ObjectType.View, statement.TriggerObject.Name));

            if (statement.TriggerObject.TriggerScope == TriggerScope.Database)
                AddDependency(GetServerDependency(ObjectType.Database, ResolveDatabaseName()));
        }

        public override void Visit(AlterTriggerStatement statement)
        {
            if (IsInternal())
                return;

            // The dependency is the Create-type name of the same trigger.
            var triggerName = CreateSchemaLevelName(ObjectType.Trigger, statement.Name, StatementType.Alter);

            var query = new AlterTriggerExpression(statement, triggerName);
            
            query.AddDependency(GetSchemaDependency(ObjectType.Trigger, statement.Name));

            AddExpression(query);
        }

        #endregion Trigger statements
        
        #region Type statements
        
        /// <summary>
        /// The three CREATE TYPE forms share CreateTypeExpression and differ only in the ScriptDom
        /// node type they receive.
        /// </summary>
        public override void Visit(CreateTypeTableStatement statement)
        {
            var typeName = CreateSchemaLevelName(ObjectType.Type, statement.Name);

            if (TryAddAsInternal(typeName))
                return;

            AddExpression(new CreateTypeExpression(statement, typeName));

            AddSchemaDependency(statement.Name.SchemaIdentifier);
        }

        public override void Visit(CreateTypeUddtStatement statement)
        {
            var typeName = CreateSchemaLevelName(ObjectType.Type, statement.Name);

            if (TryAddAsInternal(typeName))
                return;

            AddExpression(new CreateTypeExpression(statement, typeName));

            AddSchemaDependency(statement.Name.SchemaIdentifier);
        }

        public override void Visit(CreateTypeUdtStatement statement)
        {
            var typeName = CreateSchemaLevelName(ObjectType.Type, statement.Name);

            if (TryAddAsInternal(typeName))
                return;

            AddExpression(new CreateTypeExpression(statement, typeName));

            AddSchemaDependency(statement.Name.SchemaIdentifier);
        }

        #endregion Type statements

        #region Database statements

        public override void Visit(CreateDatabaseStatement statement)
        {
            // Databases are server-level names.
            var databaseName = CreateServerLevelName(ObjectType.Database, statement.DatabaseName);

            if (TryAddAsInternal(databaseName))
                return;

            AddExpression(new CreateDatabaseExpression(statement, databaseName));
                        
            // A database snapshot depends on its source database.
            if (statement.DatabaseSnapshot != null)
                AddDependency(GetServerDependency(ObjectType.Database, statement.DatabaseSnapshot));
        }

        #endregion Database statements
       
        #endregion Datatabase objects visitors       
      
        #region Another visitors
        
        public override void Visit(ExecuteStatement statement)
        {
            // Only an EXEC of a procedure reference is analysed; any other executable entity falls
            // through to an UnknownExpression.
            ExecutableProcedureReference procedureReference = statement.ExecuteSpecification.ExecutableEntity as ExecutableProcedureReference;
            if (procedureReference != null)
            {
                SchemaObjectName schemaObjectName = ExecuteExpression.GetName(procedureReference);
                // When GetName returns null the statement also falls through to an
                // UnknownExpression.
                if (schemaObjectName != null)
                {
                    DependentExpression schemaDependency = GetSchemaDependency(ObjectType.StoredProcedure, schemaObjectName);

                    // The name uses the ExecStatement type so it differs from the procedure's own
                    // name, while schemaDependency points at the procedure itself.
                    SchemaLevelName objectName = CreateSchemaLevelName(ObjectType.ExecStatement, schemaObjectName, StatementType.Execute); //Implicit schema name

                    // An EXEC nested in an already registered statement only records its name as
                    // internal; no dependency on the procedure is added.
                    if (TryAddAsInternal(objectName))
                        return;

                    //Use explicit schema name, such is SqlServer behavior
                    if (!objectName.IsSchemaSpecifiedExplicitly
                        && ExecuteExpression.IsSystemStoredProcedure(objectName.ObjectName))
                        objectName = CreateSchemaLevelName(ObjectType.ExecStatement, schemaObjectName, "sys", StatementType.Execute);

                    // When the name had no explicit schema and
                    // ExecuteExpression.IsSystemStoredProcedure accepted it, the name was rebuilt
                    // under sys and marked explicit, so EXEC sp_x yields sys.sp_x while EXEC
                    // dbo.sp_x keeps dbo.
                    AddExpression(new ExecuteExpression(m_sqlGenerator, statement, objectName));

                    // The dependency on the executed procedure is still dropped when that
                    // procedure was created inside the same statement.
                    TryAddExternalDependency(schemaDependency);
                    return;
                }
            }

            // An UnknownExpression becomes the statement's expression, or is only recorded as
            // internal when the statement already has one.
            var expression = new UnknownExpression();

            if (TryAddAsInternal(expression.Name))
                return;

            AddExpression(expression);
        }

        /// <summary>
        /// The DEFAULT_SCHEMA option adds a schema dependency through AddDependency directly,
        /// bypassing the internal and ignored filters.
        /// </summary>
        public override void Visit(ApplicationRoleOption option)
        {
            if (option.OptionKind == ApplicationRoleOptionKind.DefaultSchema)
                AddSchemaDependency(option.Value.Identifier);
        }

        //AssemblyEncryptionSource
        public override void Visit(AssemblyEncryptionSource assembly)
        {
            // An assembly used as an encryption source is a database-level dependency.
            TryAddExternalDependency(GetDatabaseDependency(ObjectType.Assembly, assembly.Assembly));
        }

        //ForeignKeyConstraintDefinition
        public override void Visit(ForeignKeyConstraintDefinition constraint)
        {
            // A foreign key depends on the referenced table and on each referenced column, the
            // columns as table-level names; TryAddExternalDependency reduces them to their table
            // to drop them when that table was created inside the same statement.
            TryAddExternalDependency(GetSchemaDependency(ObjectType.Table, constraint.ReferenceTableName));

            foreach (Identifier column in constraint.ReferencedTableColumns)
            {
                TryAddExternalDependency(GetTableDependency(ObjectType.TableColumn, constraint.ReferenceTableName, column));
            }
        }

        public override void Visit(ProviderEncryptionSource provider)
        {
            // A cryptographic provider used as an encryption source is a database-level
            // dependency.
            TryAddExternalDependency(GetDatabaseDependency(ObjectType.CryptographicProvider, provider.Name));
        }

        public override void Visit(XmlDataTypeReference xmlReference)
        {
            // A plain xml type with no schema collection adds nothing.
            if (xmlReference.XmlSchemaCollection == null)
                return;

            TryAddExternalDependency(GetSchemaDependency(ObjectType.XmlSchemaCollection, xmlReference.XmlSchemaCollection));
        }
        
        public override void Visit(UserDataTypeReference typeReference)
        {
            // A user data type reference becomes a schema-level Type dependency, resolved with the
            // current schema when unqualified.
            TryAddExternalDependency(GetSchemaDependency(ObjectType.Type, typeReference.Name));
        }

        //Endpoint statements
        public override void Visit(AuthenticationPayloadOption option)
        {
            // Only endpoint authentication that names a certificate adds a dependency.
            if (option.Kind == PayloadOptionKinds.Authentication && option.Certificate != null)
                TryAddExternalDependency(GetDatabaseDependency(ObjectType.Certificate, option.Certificate.Value));
        }

        public override void Visit(NamedTableReference namedTableReference)
        {
            // Every table or view reference in any query becomes a dependency of the current
            // statement, unless it names an object created earlier in the same statement or a CTE
            // already registered by Visit(CommonTableExpression).
            TryAddExternalDependency(GetSchemaDependency(ObjectType.Table | ObjectType.View, namedTableReference.SchemaObject));
        }
                
        public override void Visit(StopListFullTextIndexOption option)
        {
            // A full-text index option that names a stoplist depends on it; the system or OFF
            // forms carry no name and add nothing.
            if (option.StopListName != null)
                TryAddExternalDependency(GetDatabaseDependency(ObjectType.FullTextStopList, option.StopListName));
        }

        public override void Visit(FunctionCall functionCall)
        {
            // Calls without a call target, built-in functions included, resolve to the current
            // database and schema; a call target supplies schema and database parts when present.
            TryAddExternalDependency(GetSchemaDependency(ObjectType.Function, functionCall.CallTarget, functionCall.FunctionName));
        }

        public override void Visit(SchemaObjectFunctionTableReference functionReference)
        {
            // A table-valued function in a FROM clause is a schema-level function dependency.
            TryAddExternalDependency(GetSchemaDependency(ObjectType.Function, functionReference.SchemaObject));
        }
        
        #region Security statements' objects

        public override void Visit(ExecuteAsClause executeAsClause)
        {
            // EXECUTE AS USER and the string form depend on the named user; other options add
            // nothing.
            if (executeAsClause.ExecuteAsOption == ExecuteAsOption.User || executeAsClause.ExecuteAsOption == ExecuteAsOption.String)
                TryAddExternalDependency(GetDatabaseDependency(ObjectType.User, executeAsClause.Literal.Value));
        }

        #endregion Security statements' objects
        
        public override void Visit(ProcedureReference procedureReference)
        {
            // Any procedure reference outside an EXEC analysed above becomes a schema-level
            // procedure dependency.
            TryAddExternalDependency(GetSchemaDependency(ObjectType.StoredProcedure, procedureReference.Name));
        }

        public override void Visit(IdentifierPrincipalOption identifierPrincipalOption)
        {
            // DEFAULT_DATABASE and CREDENTIAL are server-level dependencies and go through the
            // filter; DEFAULT_SCHEMA adds its schema directly.
            if (identifierPrincipalOption.OptionKind == PrincipalOptionKind.DefaultDatabase)
                TryAddExternalDependency(GetServerDependency(ObjectType.Database, identifierPrincipalOption.Identifier));

            if (identifierPrincipalOption.OptionKind == PrincipalOptionKind.Credential)
                TryAddExternalDependency(GetServerDependency(ObjectType.Credential, identifierPrincipalOption.Identifier));

            if (identifierPrincipalOption.OptionKind == PrincipalOptionKind.DefaultSchema)
                AddSchemaDependency(identifierPrincipalOption.Identifier);
        }

        //Login statements
        public override void Visit(CertificateCreateLoginSource certificateCreateLoginSource)
        {
            // A login created from a certificate depends on it as a database-level object in the
            // current database.
            TryAddExternalDependency(GetDatabaseDependency(ObjectType.Certificate, certificateCreateLoginSource.Certificate));
        }

        public override void Visit(AsymmetricKeyCreateLoginSource asymmetricKeyCreateLoginSource)
        {
            // A login created from an asymmetric key depends on it as a database-level object in
            // the current database.
            TryAddExternalDependency(GetDatabaseDependency(ObjectType.AsymmetricKey, asymmetricKeyCreateLoginSource.Key));
        }

        public override void Visit(SecurityTargetObject securityTargetObject)
        {
            // The securable of a GRANT, DENY or REVOKE is mapped by CreateDependency, which throws
            // NotSupportedException for kinds it does not list.
            DependentExpression objectDependency = CreateDependency(securityTargetObject.ObjectKind, securityTargetObject.ObjectName);

            TryAddExternalDependency(objectDependency);
        }
        
        //Queue statements
        public override void Visit(QueueProcedureOption queueProcedureOption)
        {
            // A queue's activation procedure is a schema-level procedure dependency.
            TryAddExternalDependency(GetSchemaDependency(ObjectType.StoredProcedure, queueProcedureOption.OptionValue));
        }
        
        public override void Visit(UserRemoteServiceBindingOption userRemoteServiceBindingOption)
        {
            // A remote service binding's user option depends on that user.
            TryAddExternalDependency(GetDatabaseDependency(ObjectType.User, userRemoteServiceBindingOption.User));
        }
        
        public override void Visit(UserLoginOption userLoginOption)
        {
            // FOR LOGIN, FOR CERTIFICATE and FOR ASYMMETRIC KEY each depend on the named object;
            // other option types add nothing.
            if (userLoginOption.UserLoginOptionType == UserLoginOptionType.Login)
                TryAddExternalDependency(GetServerDependency(ObjectType.SqlServerLogin, userLoginOption.Identifier));

            if (userLoginOption.UserLoginOptionType == UserLoginOptionType.Certificate)
                TryAddExternalDependency(GetDatabaseDependency(ObjectType.Certificate, userLoginOption.Identifier));

            if (userLoginOption.UserLoginOptionType == UserLoginOptionType.AsymmetricKey)
                TryAddExternalDependency(GetDatabaseDependency(ObjectType.AsymmetricKey, userLoginOption.Identifier));
        }

        public override void Visit(ServiceContract serviceContract)
        {
            // Each contract a service lists is a database-level dependency.
            TryAddExternalDependency(GetDatabaseDependency(ObjectType.Contract, serviceContract.Name));
        }

        public override void Visit(RouteOption routeOption)
        {
            // Only MIRROR_ADDRESS is recorded, as a remote service binding named by the literal;
            // GetDatabaseDependency(Literal) throws NotSupportedException when that literal is not
            // a string.
            if (routeOption.OptionKind == RouteOptionKind.MirrorAddress)
                TryAddExternalDependency(GetDatabaseDependency(ObjectType.RemoteServiceBinding, routeOption.Literal));
        }
        
        public override void Visit(CryptoMechanism cryptoMechanism)
        {
            // Each encryption mechanism that names a certificate, asymmetric key or symmetric key
            // depends on that object; passwords and other types add nothing.
            if (cryptoMechanism.CryptoMechanismType == CryptoMechanismType.Certificate)
                TryAddExternalDependency(GetDatabaseDependency(ObjectType.Certificate, cryptoMechanism.Identifier));

            if (cryptoMechanism.CryptoMechanismType == CryptoMechanismType.AsymmetricKey)
                TryAddExternalDependency(GetDatabaseDependency(ObjectType.AsymmetricKey, cryptoMechanism.Identifier));

            if (cryptoMechanism.CryptoMechanismType == CryptoMechanismType.SymmetricKey)
                TryAddExternalDependency(GetDatabaseDependency(ObjectType.SymmetricKey, cryptoMechanism.Identifier));
        }

        public override void Visit(AssemblyName assemblyName)
        {
            // Every assembly name reference is a database-level assembly dependency.
            TryAddExternalDependency(GetDatabaseDependency(ObjectType.Assembly, assemblyName.Name));
        }

        #region Full-text search

        /// <summary>
        /// Keeps the latest FROM clause so that a CONTAINS or FREETEXT predicate in the same query
        /// can resolve its aliases; this relies on the FROM clause being visited before the
        /// predicate, and a subquery's FROM replaces the outer one.
        /// </summary>
        public override void Visit(FromClause fromClause)
        {
            m_lastFromClause = fromClause;
        }
        
        /// <summary>
        /// A CONTAINS or FREETEXT predicate depends on a full-text index of each table whose
        /// columns it searches. Example: FROM dbo.Docs d WHERE CONTAINS(d.Body, 'x') maps d to
        /// Docs, and the dependency is on any full-text index on Docs.
        /// </summary>
        public override void Visit(FullTextPredicate predicate)
        {
            if (predicate.FullTextFunctionType == FullTextFunctionType.FreeText
                || predicate.FullTextFunctionType == FullTextFunctionType.Contains)
            {
                // Unaliased tables are keyed by the empty string.
                Dictionary<string, SchemaLevelName> usedTables = ExtractTablesAndAliases(m_lastFromClause);

                // Single-part columns yield the empty alias, so CONTAINS(Body, 'x') looks up the
                // unaliased table.
                foreach (string alias in ExtractAliases(predicate.Columns))
                {
                    // The dependency targets any full-text index on the table rather than one by
                    // name, since the predicate names no index.
                    TryAddExternalDependency(new DependentExpression(new AnyFullTextIndexName((usedTables[alias]))));
                }
            }
        }


        /// <summary>
        /// CONTAINSTABLE and FREETEXTTABLE name their table directly, so no FROM lookup is needed.
        /// </summary>
        public override void Visit(FullTextTableReference tableReference)
        {
            if (tableReference.FullTextFunctionType == FullTextFunctionType.FreeText
                || tableReference.FullTextFunctionType == FullTextFunctionType.Contains)
            {
                AnyFullTextIndexName fullTextName = new AnyFullTextIndexName(CreateSchemaLevelName(ObjectType.Table, tableReference.TableName));

                TryAddExternalDependency(new DependentExpression(fullTextName));
            }
        }

        public override void Visit(FileGroupOrPartitionScheme tableReference)
        {
            // Only an ON clause with partition columns refers to a partition scheme; a plain
            // filegroup name adds nothing.
            if (tableReference.PartitionSchemeColumns.Count > 0)
            {
                IObjectName partitionSchemeName = CreateDatabaseLevelName(ObjectType.PartitionScheme, tableReference.Name);
                TryAddExternalDependency(new DependentExpression(partitionSchemeName));
            }
        }

        /// <summary>
        /// Collects the tables of a FROM clause, walking joins, and throws ParseException when a
        /// top-level reference is neither a named table nor a join, for example a derived table.
        /// </summary>
        private Dictionary<string, SchemaLevelName> ExtractTablesAndAliases(FromClause fromClause)
        {
            //We assume that alias name is unique over one query
            Dictionary<string, SchemaLevelName> result = new Dictionary<string, SchemaLevelName>();

            foreach (TableReference reference in fromClause.TableReferences)
            {
                if (!ExtractTablesAndAliases(reference, result))
                    throw new ParseException(Resources.Not_supported_table_reference_type);
            }

            return result;
        }

        /// <summary>
        /// Adds one entry per named table under its alias, the empty string when it has none, and
        /// recurses into both sides of a join; Dictionary.Add throws ArgumentException on a
        /// repeated alias.
        /// </summary>
        private bool ExtractTablesAndAliases(TableReference tableReference, Dictionary<string, SchemaLevelName> result)
        {
            var namedTableReference = tableReference as NamedTableReference;
            if (namedTableReference != null)
            {
                string tableAlias = ResolveAlias(namedTableReference.Alias);
                result.Add(tableAlias, CreateSchemaLevelName(ObjectType.Table, namedTableReference.SchemaObject));
                return true;
            }
            
            var joinedTableReference = tableReference as JoinTableReference;
            if (joinedTableReference != null)
            {
                ExtractTablesAndAliases(joinedTableReference.FirstTableReference, result);
                ExtractTablesAndAliases(joinedTableReference.SecondTableReference, result);
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// A missing or empty alias becomes the empty string, the key under which unaliased tables
        /// are stored.
        /// </summary>
        private static string ResolveAlias(Identifier alias)
        {
            if (alias != null && string.IsNullOrEmpty(alias.Value) == false)
                return alias.Value;
            return string.Empty;
        }

        /// <summary>
        /// Column references without a MultiPartIdentifier are skipped, and each alias is kept
        /// once, so d.Title and d.Body give the single alias d and thus one dependency.
        /// </summary>
        private IEnumerable<string> ExtractAliases(IList<ColumnReferenceExpression> columns)
        {
            List<string> result = new List<string>();
            foreach (ColumnReferenceExpression expression in columns)
            {
                if (expression.MultiPartIdentifier != null)
                {
                    //Column reference has to contain 2 parts, first part is alias
                    string alias = ResolveAlias(expression.MultiPartIdentifier.Count > 1 ? expression.MultiPartIdentifier[0] : null);
                    if (!result.Contains(alias))
                        result.Add(alias);
                }
            }

            return result;
        }

        #endregion Full-text Search

        #region Common table expression

        /// <summary>
        /// The CTE name has no schema, so it resolves to the current or default schema with the
        /// Table and View flags, the same way Visit(NamedTableReference) resolves an unqualified
        /// reference, which lets the two names match.
        /// </summary>
        public override void Visit(CommonTableExpression commonTableExpression)
        {
            //we need to register table for filtering later in Visit(NamedTableReference namedTableReference). 
            //Visit method will handle with named table reference node and will try to create new external dependency
            //for this common table expression now.
            SchemaLevelName cteName = CreateSchemaLevelName(ObjectType.Table | ObjectType.View, commonTableExpression.ExpressionName);

            RemoveDependency(cteName);
            m_ignored.Add(cteName);
        }
        #endregion Common table expression

        #endregion Another visitors

        #region Private methods

        #region Visitors methods

        /// <summary>
        /// Prepares for a new top-level statement: clears internal and ignored names, installs a
        /// fresh UnknownExpression as the target for dependencies, restores the USE database and
        /// clears the procedure schema. The output list, the USE database, m_lastTokenIndex and
        /// m_lastFromClause are kept.
        /// </summary>
        private void ResetState()
        {
            m_initialized = false;
            m_internalCreated.Clear();                       
            m_ignored.Clear();
            m_currentExpression = new UnknownExpression();
            m_clearExpressionsBeforeAdd = false;
            m_database = m_useDatabase;
            m_schema = string.Empty;
        }

        /// <summary>
        /// A server-level name must have exactly one part; a two-part name throws
        /// NotSupportedException.
        /// </summary>
        private IObjectName CreateServerLevelName(ObjectType objectType, MultiPartIdentifier multiPartIdentifier)
        {
            if (multiPartIdentifier.Count != 1)
                throw new NotSupportedException();

            return CreateServerLevelName(objectType, multiPartIdentifier[0]);
        }

        /// <summary>
        /// Server-level names carry no database or schema, so nothing is resolved.
        /// </summary>
        private static ServerLevelName CreateServerLevelName(ObjectType objectType, Identifier name, StatementType statementType = StatementType.Create)
        {
            return new ServerLevelName(statementType, objectType, name.Value);
        }

        private static IObjectName CreateServerLevelName(ObjectType objectType, string name, StatementType statementType = StatementType.Create)
        {
            return new ServerLevelName(statementType, objectType, name);
        }

        /// <summary>
        /// Uses the given database when present, otherwise the statement's current one.
        /// </summary>
        private IObjectName CreateDatabaseLevelName(ObjectType objectType, Identifier databaseName, Identifier name, StatementType statementType = StatementType.Create)
        {
            var databaseNameValue = databaseName == null ? ResolveDatabaseName() : databaseName.Value;

            return new DatabaseLevelName(statementType, objectType, databaseNameValue, name.Value);
        }

        /// <summary>
        /// The database always comes from the current statement state or the default.
        /// </summary>
        private DatabaseLevelName CreateDatabaseLevelName(ObjectType objectType, Identifier name, StatementType statementType = StatementType.Create)
        {
            var databaseNameValue = ResolveDatabaseName();

            return new DatabaseLevelName(statementType, objectType, databaseNameValue, name.Value);
        }

        private DatabaseLevelName CreateDatabaseLevelName(ObjectType objectType, string name, StatementType statementType = StatementType.Create)
        {
            var databaseNameValue = ResolveDatabaseName();

            return new DatabaseLevelName(statementType, objectType, databaseNameValue, name);
        }

        /// <summary>
        /// A null or empty dbName falls back to the current or default database.
        /// </summary>
        private DatabaseLevelName CreateDatabaseLevelName(ObjectType objectType, string dbName, string name, StatementType statementType = StatementType.Create)
        {
            var databaseNameValue = ResolveDatabaseName(dbName);

            return new DatabaseLevelName(statementType, objectType, databaseNameValue, name);
        }

        /// <summary>
        /// One part names an object in the current database; two parts are database then object, so
        /// OtherDb.R names R in OtherDb. Any other count throws NotSupportedException.
        /// </summary>
        private DatabaseLevelName CreateDatabaseLevelName(ObjectType objectType, MultiPartIdentifier multiPartIdentifier, StatementType statementType = StatementType.Create)
        {
            Identifier name;
            string dbName;

            switch (multiPartIdentifier.Count)
            {
                case 1:
                    dbName = ResolveDatabaseName();
                    name = multiPartIdentifier.Identifiers[0];
                    break;
                case 2:
                    dbName = ResolveDatabaseName(multiPartIdentifier.Identifiers[0]);
                    name = multiPartIdentifier.Identifiers[1];
                    break;
                default:
                    throw new NotSupportedException();
            }

            return new DatabaseLevelName(statementType, objectType, dbName, name.Value);
        }

        /// <summary>
        /// Only the identifier form is accepted; a value such as a variable throws
        /// NotSupportedException.
        /// </summary>
        private IObjectName CreateDatabaseLevelName(ObjectType objectType, IdentifierOrValueExpression identifierOrValueExpression)
        {
            if (identifierOrValueExpression.Identifier == null)
                throw new NotSupportedException();

            return CreateDatabaseLevelName(objectType, identifierOrValueExpression.Identifier);
        }
        
        /// <summary>
        /// One part uses the current schema; two parts are schema then object. The database always
        /// comes from the current state, never from the identifier; other counts throw
        /// NotSupportedException.
        /// </summary>
        private SchemaLevelName CreateSchemaLevelName(ObjectType objectType, MultiPartIdentifier multiPartIdentifier, StatementType statementType = StatementType.Create)
        {
            Identifier name;
            string owner;
            bool schemaSpecifiedExplicitly;

            switch (multiPartIdentifier.Count)
            {
                case 1:
                    owner = ResolveSchemaName(out schemaSpecifiedExplicitly);
                    name = multiPartIdentifier.Identifiers[0];
                    break;
                case 2:
                    owner = ResolveSchemaName(out schemaSpecifiedExplicitly, multiPartIdentifier.Identifiers[0]);
                    name = multiPartIdentifier.Identifiers[1];
                    break;
                default:
                    throw new NotSupportedException();
            }
            string databaseName = ResolveDatabaseName();

            var result = new SchemaLevelName(statementType, objectType, databaseName, owner, name.Value, null);
            result.IsSchemaSpecifiedExplicitly = schemaSpecifiedExplicitly;

            return result;
        }

        /// <summary>
        /// Forces the schema to overrideSchemaName and marks it explicit, ignoring the name's own
        /// schema part; the database still comes from the name or state.
        /// </summary>
        private SchemaLevelName CreateSchemaLevelName(ObjectType objectType, SchemaObjectName schemaObjectName, string overrideSchemaName, StatementType statementType = StatementType.Create)
        {
            string databaseName = ResolveDatabaseName(schemaObjectName);

            var result = new SchemaLevelName(statementType, objectType, databaseName, overrideSchemaName, schemaObjectName.BaseIdentifier.Value, null);
            result.IsSchemaSpecifiedExplicitly = true;

            return result;
        }

        /// <summary>
        /// Database and schema come from the name when given, else from the statement state, else
        /// from the defaults. Example: after USE Sales, an unqualified T gives Sales, the default
        /// schema and T with IsSchemaSpecifiedExplicitly false, while Hr.dbo.T keeps all three
        /// parts and is explicit.
        /// </summary>
        public SchemaLevelName CreateSchemaLevelName(ObjectType objectType, SchemaObjectName schemaObjectName, StatementType statementType = StatementType.Create)
        {
            string databaseName = ResolveDatabaseName(schemaObjectName);

            bool schemaSpecifiedExplicitly;
            string owner = ResolveSchemaName(out schemaSpecifiedExplicitly, schemaObjectName);

            var result = new SchemaLevelName(statementType, objectType, databaseName, owner, schemaObjectName.BaseIdentifier.Value, null);
            result.IsSchemaSpecifiedExplicitly = schemaSpecifiedExplicitly;

            return result;
        }

        /// <summary>
        /// A null schemaName counts as unspecified; any other value, even empty, is taken as
        /// explicit.
        /// </summary>
        public SchemaLevelName CreateSchemaLevelName(ObjectType objectType, string schemaName, string name, StatementType statementType = StatementType.Create)
        {
            string databaseName = ResolveDatabaseName();
            bool schemaSpecifiedExplicitly;
            string owner = ResolveSchemaName(out schemaSpecifiedExplicitly, schemaName);

            var result = new SchemaLevelName(statementType, objectType, databaseName, owner, name, null);
            result.IsSchemaSpecifiedExplicitly = schemaSpecifiedExplicitly;

            return result;
        }

        /// <summary>
        /// Builds the name exactly as given with no resolution; the caller sets
        /// IsSchemaSpecifiedExplicitly.
        /// </summary>
        private static SchemaLevelName CreateSchemaLevelName(ObjectType objectType, string database, string schema, string schemaObjectName, StatementType statementType = StatementType.Create)
        {
            return new SchemaLevelName(statementType, objectType, database, schema, schemaObjectName, null);
        }        

        /// <summary>
        /// Same resolution as the SchemaObjectName overload, with the procedure number carried in
        /// the name.
        /// </summary>
        private SchemaLevelName CreateSchemaLevelName(ObjectType objectType, SchemaObjectName schemaObjectName, int number, StatementType statementType = StatementType.Create)
        {
            string databaseName = ResolveDatabaseName(schemaObjectName);

            bool schemaSpecifiedExplicitly;
            string owner = ResolveSchemaName(out schemaSpecifiedExplicitly, schemaObjectName);

            var result = new SchemaLevelName(statementType, objectType, databaseName, owner, schemaObjectName.BaseIdentifier.Value, number);
            result.IsSchemaSpecifiedExplicitly = schemaSpecifiedExplicitly;
            return result;
        }

        /// <summary>
        /// A single identifier has no schema part, so the schema always comes from state and is
        /// never explicit.
        /// </summary>
        private SchemaLevelName CreateSchemaLevelName(ObjectType objectType, Identifier name, StatementType statementType = StatementType.Create)
        {
            string databaseName = ResolveDatabaseName();
            bool schemaSpecifiedExplicitly;
            string owner = ResolveSchemaName(out schemaSpecifiedExplicitly);
            
            return new SchemaLevelName(statementType, objectType, databaseName, owner, name.Value, null) { IsSchemaSpecifiedExplicitly = schemaSpecifiedExplicitly };
        }
        
        private TableLevelName CreateTableLevelName(ObjectType objectType, SchemaObjectName schemaObjectName, Identifier name, StatementType statementType = StatementType.Create)
        {
            return CreateTableLevelName(objectType, schemaObjectName, name.Value, statementType);
        }

        /// <summary>
        /// Only the table part is resolved: database and schema come from the table name, so an
        /// index IX on sales.T becomes the current database, sales, T and IX.
        /// </summary>
        private TableLevelName CreateTableLevelName(ObjectType objectType, SchemaObjectName schemaObjectName, string name, StatementType statementType)
        {                
            string databaseName = ResolveDatabaseName(schemaObjectName);

            bool schemaSpecifiedExplicitly;
            string owner = ResolveSchemaName(out schemaSpecifiedExplicitly, schemaObjectName);

            var result = new TableLevelName(statementType, objectType, databaseName, owner, schemaObjectName.BaseIdentifier.Value, name);
            result.IsSchemaSpecifiedExplicitly = schemaSpecifiedExplicitly;
            return result;
        }

        /// <summary>
        /// The last part is always the object name, and any preceding parts fill table, schema and
        /// database from right to left, missing ones taken from tableName. With tableName Db.dbo.T,
        /// IX gives Db.dbo.T.IX, U.IX gives Db.dbo.U.IX, and s.U.IX gives Db.s.U.IX with the schema
        /// explicit. Zero or more than four parts throw NotSupportedException.
        /// </summary>
        public TableLevelName CreateTableLevelName(ObjectType objectType, SchemaLevelName tableName, MultiPartIdentifier multiPartIdentifier, StatementType statementType = StatementType.Create)
        {
            Identifier database = null;
            Identifier schema = null;
            Identifier table = null;

            switch (multiPartIdentifier.Count)
            {
                case 1:
                    break;
                case 2:
                    table = multiPartIdentifier.Identifiers[0];
                    break;
                case 3:
                    schema = multiPartIdentifier.Identifiers[0];
                    table = multiPartIdentifier.Identifiers[1];
                    break;
                case 4:
                    database = multiPartIdentifier.Identifiers[0];
                    schema = multiPartIdentifier.Identifiers[1];
                    table = multiPartIdentifier.Identifiers[2];
                    break;
                    default:
                    throw new NotSupportedException();
            }

            var database2 = database == null ? tableName.Database : database.Value;
            var schema2 = schema == null ? tableName.Schema : schema.Value;
            var table2 = table == null ? tableName.ObjectName : table.Value;
            var name2 = multiPartIdentifier.Identifiers.Last().Value;

            return new TableLevelName(statementType, objectType, database2, schema2, table2, name2){IsSchemaSpecifiedExplicitly = schema != null};
        }

        /// <summary>
        /// Requires a non-empty table name; the schema follows the string rule of ResolveSchemaName
        /// and the database is always the current one.
        /// </summary>
        public TableLevelName CreateTableLevelName(ObjectType objectType, string schemaName, string tableName, string name, StatementType statementType = StatementType.Create)
        {
            if (string.IsNullOrEmpty(tableName))
                throw new Exception("Table name can not be null");

            string databaseName = ResolveDatabaseName();

            bool schemaSpecifiedExplicitly;
            string owner = ResolveSchemaName(out schemaSpecifiedExplicitly, schemaName);

            var result = new TableLevelName(statementType, objectType, databaseName, owner, tableName, name);
            result.IsSchemaSpecifiedExplicitly = schemaSpecifiedExplicitly;
            return result;
        }

        /// <summary>
        /// Collects identifiers from a condition with a separate IdentifiersVisitor, leaving this
        /// visitor's state untouched.
        /// </summary>
        public IList<Identifier> SelectIdentifiers(BooleanExpression condition)
        {
            IdentifiersVisitor visitor = new IdentifiersVisitor();
            condition.Accept(visitor);
            return visitor.Identifiers;
        }
        #endregion Visitors methods

        #region Handling dependencies

        /// <summary>
        /// Server-level dependencies are built as Create-type names.
        /// </summary>
        private DependentExpression GetServerDependency(ObjectType objectType, Identifier objectId, StatementType statementType = StatementType.Create)
        {
            return new DependentExpression(CreateServerLevelName(objectType, objectId, StatementType.Create));
        }

        private DependentExpression GetServerDependency(ObjectType objectType, string objectId, StatementType statementType = StatementType.Create)
        {
            return new DependentExpression(CreateServerLevelName(objectType, objectId, StatementType.Create));
        }

        /// <summary>
        /// The object is placed under the table given by tableObjectName, resolved like
        /// CreateTableLevelName.
        /// </summary>
        private DependentExpression GetTableDependency(ObjectType objectType, SchemaObjectName tableObjectName, Identifier objectName, StatementType statementType = StatementType.Create)
        {
            return new DependentExpression(CreateTableLevelName(objectType, tableObjectName, objectName, statementType));
        }

        private DependentExpression GetTableDependency(ObjectType objectType, SchemaObjectName tableObjectName, string objectName, StatementType statementType = StatementType.Create)
        {
            return new DependentExpression(CreateTableLevelName(objectType, tableObjectName, objectName, statementType));
        }

        /// <summary>
        /// Resolves the dependency's database and schema from the name, then the state, then the
        /// defaults.
        /// </summary>
        private DependentExpression GetSchemaDependency(ObjectType objectType, SchemaObjectName schemaObjectName, StatementType statementType = StatementType.Create)
        {
            return new DependentExpression(CreateSchemaLevelName(objectType, schemaObjectName, statementType));
        }

        private DependentExpression GetSchemaDependency(ObjectType objectType, SchemaObjectName schemaObjectName, int number, StatementType statementType = StatementType.Create)
        {
            return new DependentExpression(CreateSchemaLevelName(objectType, schemaObjectName, number, statementType));
        }

        /// <summary>
        /// For dbo.fn() the call target has one part, taken as the schema; for Db.dbo.fn() it has
        /// two, the first taken as database and the second as schema. Parts the target does not
        /// give come from the current state; a target of another kind leaves both to state.
        /// </summary>
        private DependentExpression GetSchemaDependency(ObjectType objectType, CallTarget target, Identifier objectId, StatementType statementType = StatementType.Create)
        {
            string database = null;
            string owner = null;

            var multiPartIdentifierCallTarget = target as MultiPartIdentifierCallTarget;
            if (multiPartIdentifierCallTarget != null)
            {
                database = multiPartIdentifierCallTarget.MultiPartIdentifier.Count > 1 ?
                    multiPartIdentifierCallTarget.MultiPartIdentifier[multiPartIdentifierCallTarget.MultiPartIdentifier.Count - 2].Value : null;
                owner = multiPartIdentifierCallTarget.MultiPartIdentifier.Count > 0 ?
                    multiPartIdentifierCallTarget.MultiPartIdentifier[multiPartIdentifierCallTarget.MultiPartIdentifier.Count - 1].Value : null;
            }

            if (database == null)
                database = ResolveDatabaseName();

            bool schemaSpecifiedExplicitly = false;
            if (owner == null)
                owner = ResolveSchemaName(out schemaSpecifiedExplicitly);

            var schemeName = CreateSchemaLevelName(objectType, database, owner, objectId.Value);
            schemeName.IsSchemaSpecifiedExplicitly = schemaSpecifiedExplicitly;
            
            return new DependentExpression(schemeName);
        }

        /// <summary>
        /// A null databaseName falls back to the current database.
        /// </summary>
        private DependentExpression GetDatabaseDependency(ObjectType objectType, Identifier databaseName, Identifier objectId, StatementType statementType = StatementType.Create)
        {
            IObjectName dbName = CreateDatabaseLevelName(objectType, databaseName, objectId);
            return new DependentExpression(dbName);
        }

        /// <summary>
        /// Same part rules as CreateDatabaseLevelName for a multi-part identifier, with the given
        /// statement type.
        /// </summary>
        private DependentExpression GetDatabaseDependency(ObjectType objectType, MultiPartIdentifier multiPartIdentifier, StatementType statementType = StatementType.Create)
        {
            Identifier name;
            string dbName;

            switch (multiPartIdentifier.Count)
            {
                case 1:
                    dbName = ResolveDatabaseName();
                    name = multiPartIdentifier.Identifiers[0];
                    break;
                case 2:
                    dbName = ResolveDatabaseName(multiPartIdentifier.Identifiers[0]);
                    name = multiPartIdentifier.Identifiers[1];
                    break;
                default:
                    throw new NotSupportedException();
            }

            var dependency = new DatabaseLevelName(statementType, objectType, dbName, name.Value);
            return new DependentExpression(dependency);
        }

        /// <summary>
        /// Only string literals are accepted; other literal types throw NotSupportedException.
        /// </summary>
        private DependentExpression GetDatabaseDependency(ObjectType objectType, Literal objectId, StatementType statementType = StatementType.Create)
        {
            if (objectId.LiteralType != LiteralType.String)
                throw new NotSupportedException();

            return new DependentExpression(CreateDatabaseLevelName(objectType, objectId.Value));
        }

        private DependentExpression GetDatabaseDependency(ObjectType objectType, Identifier objectId, StatementType statementType = StatementType.Create)
        {
            return new DependentExpression(CreateDatabaseLevelName(objectType, objectId));
        }

        private DependentExpression GetDatabaseDependency(ObjectType objectType, string objectId, StatementType statementType = StatementType.Create)
        {
            return new DependentExpression(CreateDatabaseLevelName(objectType, objectId));
        }

        /// <summary>
        /// The schema dependency is a database-level name of type Schema whose object is the
        /// resolved schema; it goes straight to AddDependency, so it is not filtered against
        /// internal names.
        /// </summary>
        private void AddSchemaDependency (SchemaObjectName schemaObjectName, StatementType statementType = StatementType.Create)
        {
            string databaseName = ResolveDatabaseName(schemaObjectName);
            bool schemaSpecifiedExplicitly;
            string owner = ResolveSchemaName(out schemaSpecifiedExplicitly, schemaObjectName);
            var schemaName = new DatabaseLevelName(statementType, ObjectType.Schema, databaseName, owner);

            AddDependency(new DependentExpression(schemaName));
        }

        /// <summary>
        /// A missing schema part falls back directly to m_defaultSchema, not to a procedure schema
        /// held in m_schema.
        /// </summary>
        private void AddSchemaDependency (Identifier schemaIdentifier)
        {
            var schemaDependency = schemaIdentifier == null ? GetDatabaseDependency(ObjectType.Schema, m_defaultSchema) :
                                  GetDatabaseDependency(ObjectType.Schema, schemaIdentifier);

            AddDependency(schemaDependency);
        }

        private string ResolveDatabaseName(SchemaObjectName schemaObjectName)
        {
            Identifier databaseIdentifier = schemaObjectName == null ? null : schemaObjectName.DatabaseIdentifier;
            return ResolveDatabaseName(databaseIdentifier);
        }

        private string ResolveDatabaseName(Identifier identifier = null)
        {
            string identifierName = identifier == null ? null : identifier.Value;            
            return ResolveDatabaseName(identifierName);
        }

        /// <summary>
        /// Precedence is an explicit non-empty name, then the statement's database from USE, then
        /// the constructor default; an empty identifier counts as missing.
        /// </summary>
        private string ResolveDatabaseName(string identifier)
        {
            if (!string.IsNullOrEmpty(identifier))
                return identifier;

            if (!string.IsNullOrEmpty(m_database))
                return m_database;

            return m_defaultDatabase;
        }

        private string ResolveSchemaName(out bool specifiedExplicitly, Identifier identifier)
        {
            string schema = null;

            if (identifier != null)
                schema = identifier.Value;

            return ResolveSchemaName(out specifiedExplicitly, schema);
        }

        /// <summary>
        /// Precedence is an explicit schema, any non-null value and marked explicit, then the
        /// procedure schema in m_schema, then the default.
        /// </summary>
        private string ResolveSchemaName(out bool specifiedExplicitly, string schema)
        {
            specifiedExplicitly = false;

            if (schema != null)
            {
                specifiedExplicitly = true;
                return schema;
            }

            if (!string.IsNullOrEmpty(m_schema))
                return m_schema;

            return m_defaultSchema;
        }

        private string ResolveSchemaName(out bool specifiedExplicitly, SchemaObjectName schemaObjectName = null)
        {
            Identifier schemaIdentifier = schemaObjectName == null ? null : schemaObjectName.SchemaIdentifier;
            return ResolveSchemaName(out specifiedExplicitly, schemaIdentifier);
        }

        /// <summary>
        /// Adds a dependency unless its name, or for a table-level name the owning table, was
        /// created inside the current statement, or it names a CTE; comparisons use the names'
        /// Equals through List.Contains. Example: a procedure body that creates #t and then inserts
        /// into #t records #t as internal, so the insert's reference is dropped.
        /// </summary>
        private void TryAddExternalDependency(DependentExpression dependentExpression)
        {
            if (dependentExpression == null)
                return;

            IObjectName normalizedTableLevelName = null;
            //This check is necessary because external objects should be added as SchemaLevelNames, but can be derived as TableLevelName or ColumnLevelName
            if (dependentExpression.Name is TableLevelName)
            {
                var table = (TableLevelName)dependentExpression.Name;
                // The table part is rebuilt as a Table-type schema-level name, keeping the
                // statement type, so it can be compared with internally created tables.
                normalizedTableLevelName = CreateSchemaLevelName(ObjectType.Table, table.Database, table.Schema, table.Table, dependentExpression.Name.StatementType);
            }

            if (m_internalCreated.Contains(dependentExpression.Name)
                || normalizedTableLevelName != null && m_internalCreated.Contains(normalizedTableLevelName)
                || m_ignored.Contains(dependentExpression.Name))
                return;
                    
            AddDependency(dependentExpression);
        }

        /// <summary>
        /// Maps each securable kind to the name level of that object: database-level kinds accept
        /// one or two parts, server-level kinds exactly one, and NotSpecified, an object without a
        /// class prefix, becomes a schema-level name carrying every matching type flag.
        /// </summary>
        private DependentExpression CreateDependency(SecurityObjectKind objectKind, SecurityTargetObjectName objectName, StatementType statementType = StatementType.Create)
        {
            IObjectName dependentName;
            switch (objectKind)
            {
                case SecurityObjectKind.ApplicationRole:
                    dependentName = CreateDatabaseLevelName(ObjectType.ApplicationRole, objectName.MultiPartIdentifier, statementType);
                    break;
                case SecurityObjectKind.Assembly:
                    dependentName = CreateDatabaseLevelName(ObjectType.Assembly, objectName.MultiPartIdentifier, statementType);
                    break;
                case SecurityObjectKind.AsymmetricKey:
                    dependentName = CreateDatabaseLevelName(ObjectType.AsymmetricKey, objectName.MultiPartIdentifier, statementType);
                    break;
                case SecurityObjectKind.Certificate:
                    dependentName = CreateDatabaseLevelName(ObjectType.Certificate, objectName.MultiPartIdentifier, statementType);
                    break;
                case SecurityObjectKind.Contract:
                    dependentName = CreateDatabaseLevelName(ObjectType.Contract, objectName.MultiPartIdentifier, statementType);
                    break;
                case SecurityObjectKind.Database:
                    dependentName = CreateServerLevelName(ObjectType.Database, objectName.MultiPartIdentifier);
                    break;
                case SecurityObjectKind.Endpoint:
                    dependentName = CreateServerLevelName(ObjectType.Endpoint, objectName.MultiPartIdentifier);
                    break;
                case SecurityObjectKind.FullTextCatalog:
                    dependentName = CreateDatabaseLevelName(ObjectType.FullTextCatalog, objectName.MultiPartIdentifier, statementType);
                    break;
                case SecurityObjectKind.FullTextStopList:
                    dependentName = CreateDatabaseLevelName(ObjectType.FullTextStopList, objectName.MultiPartIdentifier, statementType);
                    break;
                case SecurityObjectKind.NotSpecified:
                    dependentName = CreateSchemaLevelName(ObjectType.Table | ObjectType.Queue | ObjectType.View
                                                          | ObjectType.Function | ObjectType.StoredProcedure | ObjectType.Synonym, objectName.MultiPartIdentifier, statementType);
                    break;
                case SecurityObjectKind.Login:
                    dependentName = CreateServerLevelName(ObjectType.SqlServerLogin, objectName.MultiPartIdentifier);
                    break;
                case SecurityObjectKind.MessageType:
                    dependentName = CreateDatabaseLevelName(ObjectType.MessageType, objectName.MultiPartIdentifier, statementType);
                    break;
                case SecurityObjectKind.RemoteServiceBinding:
                    dependentName = CreateDatabaseLevelName(ObjectType.RemoteServiceBinding, objectName.MultiPartIdentifier, statementType);
                    break;
                case SecurityObjectKind.Role:
                    dependentName = CreateDatabaseLevelName(ObjectType.Role, objectName.MultiPartIdentifier, statementType);
                    break;
                case SecurityObjectKind.Route:
                    dependentName = CreateDatabaseLevelName(ObjectType.Route, objectName.MultiPartIdentifier, statementType);
                    break;
                case SecurityObjectKind.Schema:
                    dependentName = CreateDatabaseLevelName(ObjectType.Schema, objectName.MultiPartIdentifier, statementType);
                    break;
                case SecurityObjectKind.SearchPropertyList:
                    dependentName = CreateDatabaseLevelName(ObjectType.SearchPropertyList, objectName.MultiPartIdentifier, statementType);
                    break;
                case SecurityObjectKind.Service:
                    dependentName = CreateDatabaseLevelName(ObjectType.Service, objectName.MultiPartIdentifier, statementType);
                    break;
                case SecurityObjectKind.SymmetricKey:
                    dependentName = CreateDatabaseLevelName(ObjectType.SymmetricKey, objectName.MultiPartIdentifier, statementType);
                    break;
                case SecurityObjectKind.Type:
                    dependentName = CreateSchemaLevelName(ObjectType.Type, objectName.MultiPartIdentifier, statementType);
                    break;
                case SecurityObjectKind.User:
                    dependentName = CreateDatabaseLevelName(ObjectType.User, objectName.MultiPartIdentifier, statementType);
                    break;
                case SecurityObjectKind.XmlSchemaCollection:
                    dependentName = CreateSchemaLevelName(ObjectType.XmlSchemaCollection, objectName.MultiPartIdentifier, statementType);
                    break;
                default:
                    // Kinds not listed above throw NotSupportedException with the kind appended to
                    // the resource message.
                    throw new NotSupportedException(string.Format("{0}: {1}", Resources.This_kind_of_security_object_not_supported, objectKind));
            }

            return new DependentExpression(dependentName);
        }

        #endregion Handling dependencies

        #region Module methods

        /// <summary>
        /// Removes the placeholder inserted by the Expressions getter if needed, appends the
        /// expression, makes it the target of later dependencies and marks the statement as
        /// initialized, so later nested creates count as internal.
        /// </summary>
        private void AddExpression(BaseExpression expression)
        {
            if (m_clearExpressionsBeforeAdd)
            {
                m_expressions.Clear();
                m_clearExpressionsBeforeAdd = false;
            }

            m_expressions.Add(expression);
            m_currentExpression = expression;
            m_initialized = true;
        }

        /// <summary>
        /// Adds without filtering; external references go through TryAddExternalDependency instead.
        /// </summary>
        private void AddDependency(DependentExpression dependency)
        {
            m_currentExpression.AddDependency(dependency);
        }

        /// <summary>
        /// Used by Visit(CommonTableExpression) to take back a dependency added before the CTE was
        /// known.
        /// </summary>
        private void RemoveDependency(IObjectName name)
        {
            m_currentExpression.RemoveDependencyByName(name);
        }

        /// <summary>
        /// True once the current top-level statement has registered an expression.
        /// </summary>
        private bool IsInternal()
        {
            return m_initialized;
        }

        /// <summary>
        /// Returns false for the first object of a statement so the caller registers it; for any
        /// later one it records the name as internal and returns true so the caller stops. Example:
        /// in CREATE PROCEDURE p AS CREATE TABLE #t(...), p is registered and #t is recorded.
        /// </summary>
        private bool TryAddAsInternal(IObjectName name)
        {
            if (!IsInternal())
                return false;

            m_internalCreated.Add(name);
            return true;
        }

        /// <summary>
        /// A null schema leaves m_schema as it is.
        /// </summary>
        private void UseAsDefaultSchema(Identifier schemaIdentifier)
        {
            if (schemaIdentifier == null)
                return;

            m_schema = schemaIdentifier.Value;
        }

        /// <summary>
        /// Shared by every ALTER TABLE visitor: registers an AlterTableExpression with an
        /// Alter-type name and a dependency on the Create-type table name, and returns it so
        /// callers can add provided objects.
        /// </summary>
        private AlterTableExpression ProceedAlterTableStatement(AlterTableStatement statement)
        {
            var tableName = CreateSchemaLevelName(ObjectType.Table, statement.SchemaObjectName, StatementType.Alter);

            var query = new AlterTableExpression(statement, tableName);

            query.AddDependency(GetSchemaDependency(ObjectType.Table, statement.SchemaObjectName));

            AddExpression(query);
            return query;
        }
        #endregion Module methods

        #endregion Private methods

        #endregion Public methods
    }
}
