using System;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.Common.SC;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.Common.Db;
using SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions;

namespace SelsaRen.SourceControlTool.ObjectModels
{
    /// <summary>
    /// Source control database mapping (connection) information interface
    /// </summary>
    public interface ISqlDatabaseMappingConnectionInfo
    {
        /// <summary>
        /// Connection string for objects
        /// that can not be accessed from this database
        /// </summary>
        string ConnectionStringForSystemObjects
        {
            // Every member of this base interface is read-only, so code given only
            // ISqlDatabaseMappingConnectionInfo can read connection data but cannot change the
            // mapping's source control system, checker or options.
            get;
        }

        /// <summary>
        /// Database name without square brackets for objects
        /// that can not be accessed from this database
        /// </summary>
        string DatabaseForSystemObjectsWithoutSquareBrackets
        {
            get;
        }

        /// <summary>
        /// Connection information for the
        /// source control system of this database
        /// </summary>
        ISCConnectionInfo DatabaseSCConnectionInfo
        {
            get;
        }
    }
    /// <summary>
    /// Source control database mapping (connection) information interface
    /// </summary>
    public interface IDatabaseMappingInfo : ISqlDatabaseMappingConnectionInfo
    {
        /// <summary>
        /// An implementation of source control system
        /// for this database
        /// Containing the known metadata
        /// </summary>
        ISourceControlSystem SCSystemForDBWithoutConnection
        {
            // Getter only, unlike SourceControlSystemForDB below, so callers cannot replace this
            // instance through the interface and should use it just for metadata that needs no
            // live connection.
            get;
        }
        
        /// <summary>
        /// An implementation of source control system
        /// for this database
        /// </summary>
        ISourceControlSystem SourceControlSystemForDB
        {
            // Settable, so callers holding an earlier reference may keep using the previous system
            // after it is replaced; read it again where the current one matters.
            get;
            set;
        }

        /// <summary>
        /// A class that checks the connection to the
        /// source control repository on the specified path
        /// </summary>
        IRepositoryConnectionChecker RepoConnectionChecker
        {
            // Settable so the checker can be swapped; anything set here replaces it for every
            // later caller of this mapping.
            get;
            set;
        }

        /// <summary>
        /// Full source control path for this database
        /// Filtered by source control system
        /// </summary>
        string SourceControlPath
        {
            // Distinct from RepositoryPath: this value depends on the source control system in
            // use, so it can differ between systems for the same database.
            get;
        }

        /// <summary>
        /// Repository path for this database
        /// </summary>
        string RepositoryPath
        {
            get;
        }

        /// <summary>
        /// Current user for this database
        /// </summary>
        string CurrentUser
        {
            get;
        }

        /// <summary>
        /// Database information
        /// </summary>
        IDatabase DatabaseInfo
        {
            get;
        }

        /// <summary>
        /// Current session (Server, database connection) information
        /// </summary>
        IDatabaseInfo CurrentSession
        {
            get;
        }

        /// <summary>
        /// Loaded database settings information for this database
        /// </summary>
        /// <returns></returns>
        ILoadDatabaseSettingsInfo LoadDatabaseSettingsInfo();
     
        /// <summary>
        /// Migration scripts path in repository
        /// </summary>
        string MigrationScriptsPath
        {
            get;
        }

        /// <summary>
        /// Last changes path in repository
        /// </summary>
        string LastChangesPath
        {
            get;
        }

        /// <summary>
        /// Custom scripts path for this database
        /// </summary>
        string CustomScriptsPath
        {
            get;
        }

        /// <summary>
        /// Mapped objects for this database
        /// </summary>
        IMappedObjects MappedObjects
        {
            get;
        }

        /// <summary>
        /// Commit page datasource
        /// </summary>
        IList<ICommitPageObject> CommitPageDatasource
        {
            get;
            // The whole list can be replaced; code holding the old list keeps seeing the old rows.
            set;
        }

        /// <summary>
        /// Invalidates database metadata
        /// </summary>
        IInvalidateDatabaseMetadata InvalidateDatabase
        {
            get;
        }

        /// <summary>
        /// Generates object mapping info with 
        /// a new path for the moved or renamed object
        /// </summary>
        /// <param name="omi">Object mapping information
        /// for moving or renaming</param>
        /// <param name="type">Type of the object (table, view etc.)</param>
        /// <param name="schema">Schema of the new object</param>
        /// <param name="name">Name of the new object</param>
        IObjectMappingInfo NewName(IObjectMappingInfo omi, SqlObjClass type, string schema, string name);

        /// <summary>
        /// Maximum comment length
        /// </summary>
        int GetMaxCommentLength
        {
            get;
        }

        /// <summary>
        /// Comparison options for this database
        /// </summary>
        ComparisonOptions ComparisonOptions
        {
            get;
            // Replacing the options object affects every later comparison made through this
            // mapping.
            set;
        }

        /// <summary>
        /// Source control connection information
        /// </summary>
        ScConnectionInfoEx ScConnectionInfo
        {
            // The source control system and checker are separate settable members, so changing
            // this alone does not replace either of them.
            get;
            set;
        }

        /// <summary>
        /// Database type to file name map
        /// </summary>
        DbTypeToFileNameMap Map
        {
            // Replacing the map changes the file names used for objects from then on; names
            // resolved earlier do not follow.
            get;
            set;
        }

        /// <summary>
        /// Raise database version
        /// using database settings
        /// </summary>
        /// <param name="databaseSettingsInfo">Database settings</param>
        /// <param name="actionType">Enter the action type: Offline, online, or both</param>
        void RaiseDatabaseVersion(IDatabaseSettingsInfo databaseSettingsInfo, ActionType actionType);
    }
}
