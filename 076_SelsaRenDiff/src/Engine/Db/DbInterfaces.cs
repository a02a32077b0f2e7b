/*
 * Declares the contracts of the comparison model. These cover catalogs that group matched objects
 * by SqlObjClass and script synchronization, objects that carry check flags, side membership and
 * paired names, and structure catalogs and collections with difference filters. They also cover
 * database connection info, script-folder settings and the data source kinds. The file holds only
 * interfaces and one enum, so all behavior comes from implementing classes.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Diff.Engine.Db {

	public interface ICatalog : Db.CatalogObjects.IMatchedObjectsCollection, ICollection {
		IMatchedObjectsCollection Objects { get; }
        IMatchedObjectsCollection Compared { get; }
        Hashtable CollectionsByObjectClass { get; }
        /// <summary>
        /// The indexer and CollectionByType both take an object class, which gives two routes to
        /// the collection for that class.
        /// </summary>
        Db.CatalogObjects.IMatchedObjectsCollection this[SqlObjClass objectClass] { get; }
		Db.CatalogObjects.IMatchedObjectsCollection CollectionByType(SqlObjClass objectType);
        bool Synchronize(Stream stream);
        bool Synchronize(string fileName);
        /// <summary>
        /// Returns the script text through the out parameter, alongside the bool result.
        /// </summary>
        bool Synchronize(out string script);
        /// <summary>
        /// isRollback defaults to false. Optional defaults are compiled into callers, so a change
        /// to the default takes effect only once the callers are rebuilt.
        /// </summary>
        bool Synchronize(string fileName, Encoding encoding, bool isRollback = false);
        bool Synchronize(Stream stream, Encoding encoding, bool isRollback = false);
		bool Reload(ArrayList objects);
	}
	// Structure objects compare interfaces

	public interface IChecked {
		/// <summary>
		/// Separate settable flags for comparison and for synchronization.
		/// </summary>
		bool CheckedForComparison { get; set; }
		bool CheckedForSynchronize { get; set; }
		string CheckedAsXml { get; }
		void XmlSpecificsProcessor(XmlElement element);
	}

	/// <summary>
	/// Exposes each side under both naming pairs, source/destination and master/target, plus the
	/// Only forms, InBoth and OneSide.
	/// </summary>
	public interface IDiffer {
		bool Different { get; }
		bool Equal { get; }
		bool InBoth { get; }
		bool InDestination { get; }
		bool InDestinationOnly { get; }
		bool InMaster { get; }
		bool InMasterOnly { get; }
		bool InSource { get; }
		bool InSourceOnly { get; }
		bool InTarget { get; }
		bool InTargetOnly { get; }
		bool OneSide { get; }
	}

	public interface IReserved {
		bool Reserved {get; set;}
	}
	
	public interface INamedObject {
		string Name { get; }
		string Owner { get; }
        string QualifiedName { get; }
	} 
	
	/// <summary>
	/// Names come in parallel forms: numbered 1 and 2, Source and Destination, and qualified
	/// versions of each. BuildCollectionKey turns an owner and a name into a key string.
	/// </summary>
	public interface IMatchedObject : IChecked, IDiffer {
		
		string CollectionKey {get;}
		bool Compared {get;}
		string DisplayOwner1 {get;}
		string DisplayOwner2 {get;}
		bool FilterMatched {get; set;}
	    bool FilterMatchedPrint {get; set;}
		string Name {get;}
		string Name1 {get;}
		string Name2 {get;}
		string NameDestination {get;}
		string NameSource {get;}
		SqlObjClass ObjectClass {get;}
		string ObjectType {get;}
		string Owner {get;}
		string Owner1 {get;}
		string Owner2 {get;}
		string OwnerDestination {get;}
		string OwnerSource { get; }
        string OwningPrincipal { get; }
        string QualifiedName1 { get; }
		string QualifiedName2 {get;}
        string QualifiedNameDestination { get; }
		string QualifiedNameSource {get;}
		string Schema {get;}
		/// <summary>
		/// Unsigned, so the ordering number cannot be negative.
		/// </summary>
		ulong SequenceOrder {get;}
		string BuildCollectionKey(string owner, string name);
		bool Compare();
        bool Synchronize(StreamWriter before, StreamWriter after);
    }

	/// <summary>
	/// Restating ICatalog's base interfaces is legal and adds no members.
	/// </summary>
	public interface IStructureCatalog : ICatalog, Db.CatalogObjects.IMatchedObjectsCollection, ICollection, IEnumerable {
		CatalogObjects.CatalogObject[] AllObjectsForSync {get;}
		CatalogObjects.CatalogObject[] DependentObjects {get;}
		string DifferencesFilterAsXml { get; set; }
		bool HasPushed { get; }
		CatalogObjects.CatalogObject[] ObjectsCheckedForSync { get; }
		OwnerFilter OwnersFilter { get; }
		OwnerMapping OwnersMap {get;}
		string SyncMessage { get; set; }
		void DisconnectAll();
		bool InvestigateOrderAndDependencies();
		bool Match(); 
		bool Match(SqlObjClass objectType);
		/// <summary>
		/// PopChecked, PushChecked and HasPushed form one group, and the interface itself sets no
		/// call order for them.
		/// </summary>
		void PopChecked();
		void PushChecked();
		/// <summary>
		/// The return type is void, so errors come back only through the out string.
		/// </summary>
		void ReloadAndParseScriptFolder(bool refresh, bool doRetrievingFromSC, out string errors);
		bool ReloadLight(SqlObjClass objectClass);
		bool ReloadUsers();
	}

	public interface IStructureCollection : Db.CatalogObjects.IMatchedObjectsCollection, ICollection, IEnumerable {
	    /// <summary>
	    /// Differences and DifferencesFilter are DiffItem values, and DifferencesFilterAsXml gives
	    /// the filter as a string.
	    /// </summary>
	    DiffItem Differences { get; }
		DiffItem DifferencesFilter {get; set;}
		string DifferencesFilterAsXml {get; set;}
		bool CheckFilter(CatalogObject obj);
        void SetLoaded(bool value);
    }

    public interface IDiffDatabaseInfo : SelsaRen.Common.Db.IDatabaseInfo {
        string DatabaseName { get; set; }
        string DatasourceDisplayName { get; }
        string DatasourceFileFriendlyName { get; }
        DiffDataSourceType DiffSourceType { get; set; }
        int ExecutionTimeout { get; set; }
        string ServerName { get; set; }
        string SnapshotFilename { get; }
        bool TrustedConnection { get; set; }
        void Clone(IDiffDatabaseInfo dbInfo);
        void ValidateSettings();
    }

    public interface IScriptFolderDatasource {
        ScriptCompatibilityLevel CompatibilityLevel { get; set; }
        string DefaultCollation { get; set; }
        string LocalScriptPath { get; set; }
    }

	[Flags]
    public enum DiffDataSourceType {
        Database,
        Snapshot,
        SourceControl,
        ScriptFolder,
        Backup
    }

}
