using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;
using SelsaRen.DataDiff.Engine.Metadata;
using SelsaRen.DataDiff.Engine.Model;

namespace SelsaRen.DataDiff.Engine
{
	/// <summary>
	/// Data diff project interface.
	/// </summary>
	public interface ICoreProject
	{
		/// <summary>
		/// Gets the catalog.
		/// </summary>
		/// <value>The catalog.</value>
		ICatalog Catalog { get;}

		/// <summary>
		/// Gets the compatibility level for script generation in case of data comparison or synchronization.
		/// </summary>
		ScriptCompatibilityLevel ComparisonCompatibilityLevel { get;}

		/// <summary>
		/// Gets or sets the schema comparison direction.
		/// </summary>
		ComparisonDirection ComparisonDirection { get; set;}

		/// <summary>
		/// Gets the caption of the current object
		/// </summary>
		string CurrentOwnerCaption { get;}

		/// <summary>
		/// Gets the catalog with data objects.
		/// </summary>
		/// <value>
		///     The catalog with data objects.
		/// </value>
		IDataCatalog Data { get;}

		/// <summary>
		/// Metadata from Database #1
		/// </summary>
		DatabaseMetadataCatalog Database1 { get;}

		/// <summary>
		/// Metadata from Database #2
		/// </summary>
		DatabaseMetadataCatalog Database2 { get;}

		/// <summary>
		/// Gets or sets the number of compared data rows
		/// </summary>
		int DataRowCount { get; set;}
        /// <summary>
        /// Version of Database 1
        /// </summary>
		int DB1Version { get; set;}
		
        /// <summary>
        /// Version of database 2
        /// </summary>
		int DB2Version { get; set;}

		/// <summary>
		/// Gets the delimiter used to join database and schema name.
		/// </summary>
		string Delimiter { get; }

		/// <summary>
		/// Destination Database Metadata.
		/// </summary>
		DatabaseMetadataCatalog DestinationDatabase { get; }
        /// <summary>
        /// File name
        /// </summary>
		string FileName { get; set;}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is console mode.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is console mode; otherwise, <c>false</c>.
		/// </value>
		bool IsConsoleMode { get; set;}

		/// <summary>
		/// Is database 1 is 2005
		/// </summary>
		bool IsDB2005 { get; }
        /// <summary>
        /// Is database 2 is 2005
        /// </summary>
		bool IsDB2005Indirect { get; }
        /// <summary>
        /// Checks if project is saved and match current data
        /// </summary>
		bool IsDirty { get; set;}
		
        /// <summary>
		/// Gets or sets a value indicating whether this instance exists.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance exists; otherwise, <c>false</c>.
		/// </value>
		bool IsExists { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is graphical user interface's mode.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is GUI mode; otherwise, <c>false</c>.
		/// </value>
		bool IsGuiMode { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is new.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is new; otherwise, <c>false</c>.
		/// </value>
		bool IsNew { get; set;}

        /// <summary>
        /// Gets if this instance is master the supported save on 2005.
        /// </summary>
        bool IsMasterServer2005Compatible { get; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is recomparing.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is recomparing; otherwise, <c>false</c>.
		/// </value>
		bool IsRecomparing { get; set;}

		/// <summary>
		/// Is one of the connected servers is running on SQL Server 2005.
		/// </summary>
		bool IsSql2005 { get; }

		/// <summary>
		/// Is either target database(master database) is SQL Server 2005
		/// </summary>
		bool IsSql2005Indirect { get; }

        /// <summary>
        /// Gets if this instance is target the supported save on 2005.
        /// </summary>
        bool IsTargetServer2005Compatible 
        { 
            // A get-only member, so implementations must compute the value rather than accept it.
            get; 
        }

        /// <summary>
		/// Last saved option values
		/// </summary>
		string LastSavedOptions { get; }

		/// <summary>
		/// Flag that specifies if both de servers are connected
		/// </summary>
		bool LoggedIntoDBs { get; }

		/// <summary>
		/// Specifies mapping between database type and file name
		/// </summary>
		ScriptFolder.DbTypeToFileNameMap MapDbTypeToFileName1 { get; set; }

		/// <summary>
		/// Specifies mapping between database type and file name
		/// </summary>
		ScriptFolder.DbTypeToFileNameMap MapDbTypeToFileName2 { get; set; }
		
        /// <summary>
		/// Source is source when true
		/// </summary>
		bool Master2Target { get; set;}

		/// <summary>
		/// Gets the previous saved compatibility level for script generation in case of data comparison or synchronization.
		/// </summary>
		ScriptCompatibilityLevel MatchingCompatibilityLevel { get;}
		
        /// <summary>
        /// This can be used to get a maximum version of both servers
        /// </summary>
		ScriptCompatibilityLevel MaxCompatibilityLevel { get; }
		
        /// <summary>
        /// This can be used to determine the minimum version of both databases
        /// </summary>
		ScriptCompatibilityLevel MinCompatibilityLevel { get; }

		/// <summary>
		/// ScriptExecutor reads the pre- and post-processing script settings from here, so the
		/// returned value should not be null.
		/// </summary>
		Options Options { get; }

        /// <summary>
		/// Gets the name of the DataDiff project.
		/// </summary>
		/// <value>The name of the DataDiff project.</value>
		string ProjectName { get; }

		/// <summary>
		/// Version of server 1
		/// </summary>
		int Server1Version { get; set;}

        /// <summary>
        /// Version of server 2
        /// </summary>
		int Server2Version { get; set;}

		/// <summary>
		/// Source Database Metadata.
		/// </summary>
		DatabaseMetadataCatalog SourceDatabase { get; }
		
        /// <summary>
		/// Specifies the compatibility level post-comparison script generation in case of data comparison or synchronization.
		/// </summary>
		ScriptCompatibilityLevel SynchronizeCompatibilityLevel { get; }
		
        /// <summary>
		/// Gets the total progress.
		/// </summary>
		/// <value>The total progress.</value>
		IProgressInfo TotalProgress { get; }

		/// <summary>
		/// Produces backup scripts.
		/// </summary>
		/// <param name="scriptBackup">The create dump.</param>
		/// <param name="scriptRestore">The data dump.</param>
		void BackupScript(out string scriptBackup, out string scriptRestore);

        /// <summary>
        /// Builds the script folder action.
        /// </summary>
        /// <param name="connection">The database info.</param>
        /// <param name="map">The map db type to file name.</param>
        /// <returns>List of <see cref="ScriptFolderAction"/> objects</returns>
		List<SelsaRen.DataDiff.Engine.ScriptFolder.ScriptFolderAction> BuildScriptFolderAction(DataDiffDatabaseInfo connection, SelsaRen.DataDiff.Engine.ScriptFolder.DbTypeToFileNameMap map);
		
        /// <summary>
		/// Checks the cancel.
		/// </summary>
		void CheckCancel();

        /// <summary>
        /// Get catalog of database metadata.
        /// </summary>
        /// <param name="srvtype">Type of database.</param>
        /// <returns></returns>
		DatabaseMetadataCatalog Databases(ConnectionIndex srvtype);

		/// <summary>
		/// Frees data of the collection.
		/// </summary>
		void FreeCatalogData();
		/// <summary>
		/// Gets the qualified name.
		/// </summary>
		/// <param name="owner">The owner name.</param>
		/// <param name="name">The item name.</param>
		/// <returns> A qualified name. </returns>
		/// <example>
		/// [owner].[name]
		/// </example>
		string GetQualifiedName(string owner, string name);

		/// <summary>
		/// Handles the cancel.
		/// </summary>
		/// <param name="exception">The exception.</param>
		void HandleCancel(ECancelException exception);

        /// <summary>
        /// Initializes the total progress.
        /// </summary>
        /// <param name="progressText">The progress text.</param>
        /// <param name="min">The min.</param>
        /// <param name="max">The max.</param>
		void InitTotalProgress(string progressText, int min, int max);

        /// <summary>
		/// Shows the message.
		/// </summary>
		/// <param name="msg">The string message.</param>
		void Message(string msg);

		/// <summary>
		/// Occurs when a line is written to the console.
		/// </summary>
		event DelegateOnConsoleWriteLine OnConsoleWriteLine;

		/// <summary>
		/// Resets the cancel.
		/// </summary>
		void ResetCancel();

		/// <summary>
		/// Saves the database settings info.
		/// </summary>
		void SaveDatabaseSettingsInfo();

		/// <summary>
		/// Sets the cancel flag.
		/// </summary>
		void SetCancel();

		/// <summary>
		/// Sets the progress info.
		/// </summary>
		/// <param name="total">The total info.</param>
		void SetProgressInfo(IProgressInfo total);

		/// <summary>
		/// Sets the progress info.
		/// </summary>
		/// <param name="total">The total info.</param>
		/// <param name="subprogress">The sub-progress info.</param>
		void SetProgressInfo(IProgressInfo total, IProgressInfo subprogress);

		/// <summary>
		/// Updates the total progress.
		/// </summary>
		/// <param name="progressText">The progress text.</param>
		void UpdateTotalProgress(string progressText);
			
        /// <summary>
		/// Updates the total progress.
		/// </summary>
		void UpdateTotalProgress();
	}
}
