using SelsaRen.Common.Documenter.Internal.Options;
using SelsaRen.Common.Scripting;
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.Internal.DataSources
{
    /// <summary>
    /// Says where a datasource gets its data: Online reads from a live connection and Offline from
    /// a stored snapshot. Code that issues live queries can check this value first.
    /// </summary>
    internal enum DatabaseSourceType
    {
        Online,
        Offline
    }
    /// <summary>
    /// The contract every datasource meets, whether online or offline. The documenter reads all
    /// database objects through it, so output code does not depend on how the data was gathered.
    /// The list properties return SqlObject items grouped by kind. The Get methods find single
    /// objects by internal ID or by name, and the Load methods gather statistics according to
    /// DocOptions. GetFunctionColumns and GetReturnParameter are documented to return null when
    /// there is nothing, so callers must check for null rather than for an empty list. Table sizes
    /// and row counts are returned as strings, ready to display. The IsSql20xxCompatible flags and
    /// IsAzureCompatible tell callers which features they may rely on for the server behind the
    /// datasource. Any new member must be implemented by both the online and the offline
    /// datasource.
    /// </summary>
    internal interface IDatabaseDatasource
    {
        /// <summary>
        /// List of all users
        /// </summary>
        List<SqlObject> AllUsers { get; }

        /// <summary>
        /// List of all CLR assemblies
        /// </summary>
        List<SqlObject> Assemblies { get; }

        /// <summary>
        /// List of all Asymmetric keys
        /// </summary>
        List<SqlObject> AsymmetricKeys { get; }

        /// <summary>
        /// List of all certificates
        /// </summary>
        List<SqlObject> Certificates { get; }

        /// <summary>
        /// List of all service broker contracts
        /// </summary>
        List<SqlObject> Contracts { get; }

        /// <summary>
        /// The type of this database connection
        /// </summary>
        DatabaseSourceType DatabaseType { get; }

        /// <summary>
        /// The version of the database
        /// </summary>
        int DatabaseVersion { get; }

        /// <summary>
        /// List of all datatypes
        /// </summary>
        List<SqlObject> DataTypes { get; }

        /// <summary>
        /// List of all DDL triggers
        /// </summary>
        List<SqlObject> DdlTriggers { get; }

        /// <summary>
        /// List of all defaults
        /// </summary>
        List<SqlObject> Defaults { get; }

        /// <summary>
        /// List of all event notifications
        /// </summary>
        List<SqlObject> EventNotifications { get; }

        /// <summary>
        /// List of all fulltext catalogs
        /// </summary>
        List<SqlObject> FullTextCatalogs { get; }

        /// <summary>
        /// List of all fulltext stoplists
        /// </summary>
        List<SqlObject> FullTextStopLists { get; }

        /// <summary>
        /// List of all functions
        /// </summary>
        List<SqlObject> Functions { get; }

        /// <summary>
        /// Reference to the internal <see cref="Scripting"/> class
        /// </summary>
        Scripting.Scripting InternalScripting { get; }

        /// <summary>
        /// Denotes whether the datasource is backed by azure instance
        /// </summary>
        bool IsAzureCompatible { get; }

        /// <summary>
        /// Denotes whether the datasource is backed by a SQL server 2005 version
        /// </summary>
        bool IsSql2005Compatible { get; }

        /// <summary>
        /// Denotes whether the datasource is backed by a SQL server 2008 version
        /// </summary>
        bool IsSql2008Compatible { get; }

        /// <summary>
        /// Denotes whether the datasource is backed by a SQL server 2012 version
        /// </summary>
        bool IsSql2012Compatible { get; }

        /// <summary>
        /// Denotes whether the datasource is backed by a SQL server 2014 version
        /// </summary>
        bool IsSql2014Compatible { get; }

        /// <summary>
        /// Denotes whether the datasource is backed by a SQL server 2016 version
        /// </summary>
        bool IsSql2016Compatible { get; }

        /// <summary>
        /// List of all message types
        /// </summary>
        List<SqlObject> MessageTypes { get; }

        /// <summary>
        /// List of all partition functions in the current database
        /// </summary>
        List<SqlObject> PartitionFunctions { get; }

        /// <summary>
        /// List of all partition schemes in the current database
        /// </summary>
        List<SqlObject> PartitionSchemes { get; }

        /// <summary>
        /// List of all procedures
        /// </summary>
        List<SqlObject> Procedures { get; }

        /// <summary>
        /// List of all service broker queues
        /// </summary>
        List<SqlObject> Queues { get; }

        /// <summary>
        /// List of all service broker remote service bindings
        /// </summary>
        List<SqlObject> RemoteServiceBindings { get; }

        /// <summary>
        /// List of all roles
        /// </summary>
        List<SqlObject> Roles { get; }

        /// <summary>
        /// List of all service broker routes
        /// </summary>
        List<SqlObject> Routes { get; }

        /// <summary>
        /// List of all rules
        /// </summary>
        List<SqlObject> Rules { get; }

        /// <summary>
        /// List of all schemas
        /// </summary>
        List<SqlObject> Schemas { get; }

        /// <summary>
        /// List of all seafch property lists
        /// </summary>
        List<SqlObject> SearchPropertyLists { get; }

        /// <summary>
        /// List of all sequences
        /// </summary>
        List<SqlObject> Sequences { get; }

        /// <summary>
        /// Name of the server (as configured for the connection)
        /// </summary>
        string Server { get; }

        /// <summary>
        /// Version of the server
        /// </summary>
        int ServerVersion { get; }

        /// <summary>
        /// List of all service broker services
        /// </summary>
        List<SqlObject> Services { get; }

        /// <summary>
        /// List of all symmetric keys
        /// </summary>
        List<SqlObject> SymmetricKeys { get; }

        /// <summary>
        /// List of all synonyms
        /// </summary>
        List<SqlObject> Synonyms { get; }

        /// <summary>
        /// Name of the database (as configures for the connection)
        /// </summary>
        string Name { get; }

        /// <summary>
        /// List of all tables in the current database
        /// </summary>
        List<SqlObject> Tables { get; }

        /// <summary>
        /// List of all triggers in the current database
        /// </summary>
        List<SqlObject> Triggers { get; }

        /// <summary>
        /// List of all users in the current database
        /// </summary>
        List<SqlObject> Users { get; }

        /// <summary>
        /// List of all views in the current database
        /// </summary>
        List<SqlObject> Views { get; }

        /// <summary>
        /// List of all xml schema collections in the current database
        /// </summary>
        List<SqlObject> XmlSchemaCollections { get; }

        /// <summary>
        /// Gets an assembly by its internal ID value
        /// </summary>
        /// <param name="assemblyId">The assembly internal ID</param>
        /// <returns>The resulting <see cref="SqlObject"/></returns>
        SqlObject GetAssemblyById(int assemblyId);

        /// <summary>
        /// Gets a data type by its internal ID value
        /// </summary>
        /// <param name="id">The data type internal ID</param>
        /// <returns>The resulting <see cref="SqlObject"/></returns>
        SqlObject GetDataTypeById(int id);

        /// <summary>
        /// Gets a default by its internal ID value
        /// </summary>
        /// <param name="defaultId">The default internal ID</param>
        /// <returns>The resulting <see cref="SqlObject"/></returns>
        SqlObject GetDefaultById(int defaultId);

        /// <summary>
        /// Gets a list function columns by referencing its internal ID value
        /// </summary>
        /// <param name="functionId">The function internal ID</param>
        /// <returns>The function columns as a list of <see cref="ColumnedSubObject"/> or null if none</returns>
        List<ColumnedSubObject> GetFunctionColumns(int functionId);

        /// <summary>
        /// Returns the size of the specified index
        /// </summary>
        /// <param name="objectId">Table internal ID this index belongs to</param>
        /// <param name="indexId">The index internal ID</param>
        /// <returns>The index size</returns>
        int GetIndexSize(int objectId, int indexId);

        /// <summary>
        /// Gets a list of roles which the object is assigned to
        /// </summary>
        /// <param name="obj">A <see cref="SqlObject"/></param>
        /// <returns>A list of <see cref="SqlObject"/>s</returns>
        IEnumerable<SqlObject> GetListAssignedRoles(SqlObject obj);

        /// <summary>
        /// Gets a list of all database objects governed by the specified schema ID
        /// </summary>
        /// <param name="schemaId">The referenced ID value</param>
        /// <returns>A list of all relevant objects</returns>
        List<SqlObject> GetObjectsBySchemaId(int schemaId);

        /// <summary>
        /// Gets a list of all database objects governed by the specified user ID
        /// </summary>
        /// <param name="userId">The referenced ID value</param>
        /// <returns>A list of all relevant objects</returns>
        List<SqlObject> GetObjectsByUserId(int userId);

        /// <summary>
        /// Gets a list of all owner permissions for the specified object
        /// </summary>
        /// <param name="owner">An item implementing <see cref="ISqlObject"/></param>
        /// <returns>A list of all relevant permissions</returns>
        IEnumerable GetOwnerPermissions(ISqlObject owner);

        /// <summary>
        /// Gets the length of a parameter (function)
        /// </summary>
        /// <param name="functionId">The function internal ID value</param>
        /// <param name="parameterId">The parameter internal ID value</param>
        /// <returns>The parameter length as integer</returns>
        int GetParameterLength(int functionId, int parameterId);

        /// <summary>
        /// Gets a list of all procedure recordsets as list of <see cref="SqlColumn"/>
        /// </summary>
        /// <param name="procedure">An item implementing <see cref="SqlProcedure"/></param>
        /// <returns>A list of <see cref="SqlColumn"/> for each recordset</returns>
        List<List<SqlColumn>> GetProcedureRecordsets(SqlProcedure procedure);

        /// <summary>
        /// Gets the return parameter of the specified function (by function id)
        /// </summary>
        /// <param name="functionId">The references internal function id</param>
        /// <returns>The return parameter (<see cref="ColumnedSubObject"/>) or null if none</returns>
        ColumnedSubObject GetReturnParameter(int functionId);

        /// <summary>
        /// Gets a rule by its internal id value
        /// </summary>
        /// <param name="ruleId">The rule internal id</param>
        /// <returns>The rule as <see cref="SqlObject"/></returns>
        SqlObject GetRuleById(int ruleId);

        /// <summary>
        /// Gets the data size of the specified table
        /// </summary>
        /// <param name="table">The table in question</param>
        /// <returns>The table's data size as a string value</returns>
        string GetTableDataSize(SqlTable table);

        /// <summary>
        /// Returns the total size of all indexes on a table
        /// </summary>
        /// <param name="table">The table in question</param>
        /// <returns>The index size as a string</returns>
        string GetTableIndexSize(SqlTable table);

        /// <summary>
        /// Gets the number of rows for the specified table
        /// </summary>
        /// <param name="table">The table in question</param>
        /// <returns>The number of rows as a string value</returns>
        string GetTableRowsCount(SqlTable table);

        /// <summary>
        /// Gets a user or role by its internal ID value
        /// </summary>
        /// <param name="ownerId">The lookup ID</param>
        /// <returns>A user as <see cref="SqlObject"/></returns>
        SqlObject GetUserOrRole(int ownerId);

        /// <summary>
        /// Gets a user or a role by its name
        /// </summary>
        /// <param name="name">The lookup name</param>
        /// <returns>A user as <see cref="SqlObject"/></returns>
        SqlObject GetUserOrRole(string name);

        /// <summary>
        /// Determines whether the specified function is deterministic in SQL server or not
        /// </summary>
        /// <param name="functionId">The function internal ID</param>
        /// <returns>True if it is deterministic or false if it is not</returns>
        bool IsDeterministicFunction(int functionId);

        /// <summary>
        /// Loads the indexes statistics for the specified indexes and options
        /// </summary>
        /// <param name="index">The index in question a instance of <see cref="SqlSubObject"/></param>
        /// <param name="options">Documenter options <see cref="DocOptions"/></param>
        /// <returns>An instance of <see cref="IndexStatistics"/></returns>
        IndexStatistics LoadIndexStatistics(SqlSubObject index, DocOptions options);

        /// <summary>
        /// Loads tables statistics for the specified tables and options
        /// </summary>
        /// <param name="tables">A list of tables (a list of <see cref="SqlObject"/>)</param>
        /// <param name="options">Documenter options <see cref="DocOptions"/></param>
        /// <returns>A list of <see cref="TableStatistics"/>, one for each supplied table objects</returns>
        List<TableStatistics> LoadTablesStatistics(List<SqlObject> tables, DocOptions options);

        /// <summary>
        /// Determines whether a table belongs to the pinned partitioning function and scheme or not
        /// </summary>
        /// <param name="tableId">The table internal ID</param>
        /// <returns>True if the table is pinned or false otherwise</returns>
        bool TableIsPinned(int tableId);
    }
}
