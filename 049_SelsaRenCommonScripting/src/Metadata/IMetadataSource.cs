/*
 * Declares a database metadata provider that connects, disconnects and runs fill steps for data
 * tables, the object list and metadata, and raises a cancellation-check event. Callers narrow what
 * is read through an object filter and an object class filter, then read each catalog category
 * through its own DbDataReader property. It also reports server and database identity and version,
 * holds decryption switches and a Decryptor, and describes the current and available databases.
 */
using System.Data.Common;
using Component = System.ComponentModel.Component;
using Decryptor = SelsaRen.Common.Decry.Decryptor;

namespace SelsaRen.Common.Scripting.Metadata
{
	public interface IMetadataSource
	{
		event OnCheckCancel OnCheckCancel;

		bool TryConnect();

		void CloseConnection();

		void FillDataTables();

		void FillObjectsList();

		void FillMetadata();

		ISqlObject[] ObjectsFilter { get; set; }

		/// <summary>
		/// SqlObjClass.All is 0, so that filter carries no bits and ANDs to zero against anything;
		/// single classes can be OR-ed into one mask, e.g. Table (0x8) | View (0x4) gives 0xC.
		/// </summary>
		SqlObjClass ObjectClassFilter { get; set; }

		bool IsOffline { get; }

		/// <summary>
		/// Each catalog category is exposed as a DbDataReader, a forward-only cursor, so its rows
		/// are read in order and only once per reader.
		/// </summary>
		DbDataReader DatabaseInfo { get; }

		DbDataReader Objects { get; }

		DbDataReader ObjectsMetadata { get; }

		DbDataReader Users { get; }

		DbDataReader Types { get; }

		DbDataReader Files { get; }

		DbDataReader Filegroups { get; }

		DbDataReader Tables { get; }

		DbDataReader Views { get; }

		DbDataReader TablesColumns { get; }

		DbDataReader Triggers { get; }

		DbDataReader Statistics { get; }

		DbDataReader Permissions { get; }

		DbDataReader Subobjects { get; }

		DbDataReader ExtendedProperties { get; }

		DbDataReader ObjectsBodies { get; }

		DbDataReader EncryptedObjectsBodies { get; }

		DbDataReader EncryptedObjects { get; }

		DbDataReader RoleMembers { get; }

		DbDataReader Parameters { get; }

		DbDataReader CheckConstraints { get; }

		DbDataReader DefaultConstraints { get; }

		DbDataReader Indexes { get; }

		DbDataReader IndexesKeys { get; }

		DbDataReader References { get; }

		DbDataReader Schemas { get; }

		DbDataReader Assemblies { get; }

		DbDataReader AssembliesFiles { get; }

		DbDataReader XmlSchemaCollections { get; }

		DbDataReader Synonyms { get; }

		DbDataReader FullTextCatalogs { get; }

		DbDataReader PartitionFunctions { get; }
		
		DbDataReader PartitionFunctionsValues { get; }

		DbDataReader DdlTriggers { get; }

		DbDataReader TriggersEvents { get; }

		DbDataReader MessageTypes { get; }

		DbDataReader Credentials { get; }

		DbDataReader Contracts { get; }

		DbDataReader ContractsMessageUsages { get; }

		DbDataReader EventNotifications { get; }

		DbDataReader EventTypesForNotifications { get; }

		DbDataReader Services { get; }

		DbDataReader ServicesContractUsages { get; }

		DbDataReader RemoteServiceBindings { get; }

		DbDataReader Certificates { get; }
		
		DbDataReader AsymmetricKeys { get; }

		DbDataReader SymmetricKeys { get; }

		DbDataReader Queues { get; }

		DbDataReader Routes { get; }
		
		DbDataReader DataSpaces { get; }

		DbDataReader PartitionsSchemas { get; }

		DbDataReader NumberedProcedures { get; }

		DbDataReader XmlIndexes { get; }

		DbDataReader FullTextIndexes { get; }

		DbDataReader FullTextIndexesColumns { get; }

		DbDataReader PartitionColumns { get; }

		DbDataReader ForeignKeysColumns { get; }

		DbDataReader AssemblyModules { get; }

		DbDataReader Partitions { get; }

		DbDataReader FunctionOrderColumns { get; }

		DbDataReader FulltextStopList { get; }

		DbDataReader FulltextStopWords { get; }

		DbDataReader CDCTables { get; }

		DbDataReader CDCColumns { get; }

		DbDataReader Sequences { get; }

		DbDataReader SearchPropertyLists { get; }

		DbDataReader SearchProperties { get; }

		DbDataReader FileTablesList { get; }

		DbDataReader MemoryOptimizedTablesList { get; }

		DbDataReader ExternalDataSources { get; }

		DbDataReader ExternalFileFormats { get; }

		DbDataReader SecurityPolicies { get; }

		DbDataReader SecurityPolicyPredicates { get; }

		DbDataReader ExternalResourcePools { get; }

		DbDataReader ExternalResourcePoolAffinities { get; }

		DbDataReader DatabaseScopedCredentials { get; }

		DbDataReader XmlIndexNamespaces { get; }

		DbDataReader XmlIndexPaths { get; }

		IScriptFormatProvider FormatProvider { get; set; }

		bool IsSql70 { get; }
		
		bool IsSql2000 { get; }

		bool IsSql2005 { get; }
		
		bool IsSql2008 { get; }

		bool IsSql2012 { get; }

		/// <summary>
		/// Both decryption switches are settable while the Decryptor itself is get-only, so callers
		/// can turn decryption on or off but cannot replace the decryptor through this interface.
		/// </summary>
		bool UseDecrypt { get; set; }

		bool UseDecrypt2005 { get; set; }

		int DbVersion { get; }

		int ServerVersion { get; }

		string ServerName { get; }

		string ServerCase { get; }

		string DbName { get; }

		string CurrentUser { get; }

		bool IsDbo { get; }

		System.Guid DbGuid { get; }

		Decryptor Decryptor { get; }

		/// <summary>
		/// Description returns one DbDescription and Databases returns an array of them, so the
		/// current database and the database list are read separately.
		/// </summary>
		DbDescription Description { get; }

		DbDescription[] Databases { get; }

		/// <summary>
		/// Both hooks take an IScripting and return nothing, so their effects land on that object
		/// or on the source's own state.
		/// </summary>
		void PostProcess(IScripting scripting);

		void PostProcessMetadata(IScripting scripting);
	}
}
