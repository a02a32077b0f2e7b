/*
 * Declares the scripting engine. It is set up from a live SQL connection, a snapshot file or a
 * metadata source. It reloads object lists and metadata, and writes scripts for every object, for
 * one object class, or for one named object, to a string, a stream or a file, with an optional
 * encoding. Loaded objects are exposed as one collection per object class, with lookups by class,
 * id, owner and name. Progress and cancellation are reported through events, and text formatting
 * goes through FormatProvider.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Xml;
using SelsaRen.Common.Scripting.Metadata;

namespace SelsaRen.Common.Scripting {

	/// <summary>
	/// interface to handle database objects scripting
	/// </summary>	
	public interface IScripting
	{
		//initialization			
		bool Init(SqlConnection connection);
		/// <summary>
		/// Takes a snapshot file, given by name, as the source instead of a connection.
		/// </summary>
		bool Init(string snapshotFileName);
		/// <summary>
		/// A third Init form, which takes an IMetadataSource instead of a connection or a file.
		/// </summary>
		bool Init(IMetadataSource metadataSource);
		void LoadDatabasesDescription();
		void Free();
		//properties
		bool UseDecry{get;set;}
		bool UseDecry2005{get;set;}
		//reloading
		bool ReloadObjectsList();
		/// <summary>
		/// Each reload member comes in two forms: one with no arguments and one limited to a single
		/// SqlObjClass.
		/// </summary>
		bool ReloadObjectsList(SqlObjClass objectClass);
		bool ReloadObjectsMetadata();
		bool ReloadObjectsMetadata(SqlObjClass objectClass);
		bool Reload();
		bool Reload(SqlObjClass objectClass);
		//scripting
		bool Script(out string script);
		bool Script(Stream script);
		bool Script(string destinationFileName);
		bool Script(Stream script, Encoding encoding);
		bool Script(string destinationFileName, Encoding encoding);

		/// <summary>
		/// The same five destinations as above, limited to one object class.
		/// </summary>
		bool Script(SqlObjClass objectClass, out string script);
		bool Script(SqlObjClass objectClass, Stream script);
		bool Script(SqlObjClass objectClass, string destinationFileName);
		bool Script(SqlObjClass objectClass, Stream script, Encoding encoding);
		bool Script(SqlObjClass objectClass, string destinationFileName, Encoding encoding);

		//these guys can only work with table, view, function,
		//proc
		bool Script(SqlObjClass objectClass, string objectOwner, string objectName,
			out string script);
		/// <summary>
		/// An owner plus a name pick out a single object, and the destinations match the other
		/// overload groups.
		/// </summary>
		bool Script(SqlObjClass objectClass, string objectOwner, string objectName,
			Stream script);
		bool Script(SqlObjClass objectClass, string objectOwner, string objectName,
			string destinationFileName);
		bool Script(SqlObjClass objectClass, string objectOwner, string objectName,
			Stream script, Encoding encoding);
		bool Script(SqlObjClass objectClass, string objectOwner, string objectName,
			string destinationFileName, Encoding encoding);

		bool FullLoadingMode{get;}

		//interception to comparison logic
		XmlDocument AsXml{get;set;}

		//lists of databse objects
		IObjectsCollection Tables {get;}
		IObjectsCollection Procedures {get;}
		IObjectsCollection Views {get;}
		IObjectsCollection Functions {get;}
		IObjectsCollection Triggers {get;}
		IObjectsCollection Rules {get;}
		IObjectsCollection Defaults {get;}
		IObjectsCollection Roles {get;}
		IObjectsCollection Users {get;}
		IObjectsCollection DataTypes {get;}
		IObjectsCollection Schemas {get;}
		IObjectsCollection Assemblies {get;}
		IObjectsCollection FulltextCatalogs {get;}
		IObjectsCollection XmlSchemaCollections {get;}
		IObjectsCollection Synonyms{get;}
		IObjectsCollection PartitionFunctions{get;}
		IObjectsCollection PartitionSchemes{get;}
		IObjectsCollection DDLTriggers {get;}
		IObjectsCollection MessageTypes{get;}
		IObjectsCollection Certificates {get;}
		IObjectsCollection Contracts{get;}
		IObjectsCollection Credentials{get;}
		IObjectsCollection EventNotifications{get;}
		IObjectsCollection Queues{get;}
		IObjectsCollection Routes{get;}
		IObjectsCollection Services{get;}
		IObjectsCollection RemoteServiceBindings{get;}
		IObjectsCollection SymmetricKeys{get;}
		IObjectsCollection AsymmetricKeys{get;}
		IObjectsCollection Permissions {get;}
		IObjectsCollection ExProperties {get;}
		/// <summary>
		/// Files and FileGroups are typed as the concrete ObjectsCollection, while the other
		/// collection properties use IObjectsCollection.
		/// </summary>
		ObjectsCollection Files {get;}
		ObjectsCollection FileGroups {get;}
		IObjectsCollection FulltextStopLists {get;}
		//2008 syupport
		IObjectsCollection Sequences {get;}
		IObjectsCollection SearchPropertyLists{get;}
		//2016 support
		IObjectsCollection ExternalDataSources {get;}
		IObjectsCollection ExternalFileFormats {get;}
		//	SQL 2000-2005	
		//2000 support
		IObjectsCollection Alerts {get;}
		IObjectsCollection Jobs {get;}
		IObjectsCollection JobHistories {get;}
		IObjectsCollection ServerRoles {get;}
		IObjectsCollection Operators {get;}
		IObjectsCollection BackupDevicies {get;}
		IObjectsCollection LinkedServers {get;}
		IObjectsCollection ServerLogins {get;}
		IObjectsCollection Objects{get;}

		/// <summary>
		/// Gets a collection by its object class instead of through one of the named properties.
		/// </summary>
		IObjectsCollection GetCollectionByObjectClass(SqlObjClass objectClass);

		/// <summary>
		/// Looks an object up by numeric id within a class; the overloads that follow use owner and
		/// name instead, some with a flag to ignore case.
		/// </summary>
		ISqlObject GetObject(SqlObjClass objectClass	, int objectId);
		ISqlObject GetObject(SqlObjClass objectClass	, string objectOwner, string objectName);
		//2000 helper
		ISqlObject GetObject(SqlObjClass objectClass, 
			string objectOwner, string objectName,bool ignoreCase);
		//2000 helper
		ISqlObject GetObject(SqlObjClass objectClass,				
			string objectName,bool ignoreCase); 


		/// <summary>
		/// retrieves object sch.name
		/// </summary>
		/// <param name="objectClass">object class</param>
		/// <param name="objectSchema">object schema</param>
		/// <param name="objectName">object name</param>
		/// <returns></returns>
		ISql2005SchemaScopedObject GetSchemaScopedObject(SqlObjClass objectClass, string objectSchema, string objectName );


			//progress event
		event OnCheckCancel OnCheckCancel;
		/// <summary>
		/// OnInitProgress passes text, step, max and a useLoop flag, while OnIncrementProgress
		/// passes only text.
		/// </summary>
		event OnInitProgress OnInitProgress;
		event OnIncrementProgress OnIncrementProgress;

		//properties			

		SqlObject GetTopObjectById(Int32 id);
		SqlObject GetMemberById(Int32 id);
		SqlObject GetParentObjectBySubObjectId(Int32 id);
		SqlObject GetSystemObjectById(Int32 id);
		SqlObjectType GetObjectType(string owner, string name);
		bool IsSystemObject(string owner, string name);
		bool IsUserObject(string owner, string name);

		/// <summary>
		/// check if object is system object or not
		/// keep in mind that only ids 0-99 are reserved 
		/// for system objects so they need to be treated
		/// those are pseudo "system objects"
		/// </summary>
		/// <param name="objectClass"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		bool IsSystemObject(SqlObjClass objectClass, string name);

		/// <summary>
		/// The excluded objects are offered both as a collection and, through the next member, as
		/// an array.
		/// </summary>
		IObjectsCollection ObjectsExcludedFromScript {get;}
		ISqlObject[] GetObjectsExcludedFromScript();
		//formatting
		IScriptFormatProvider FormatProvider{get;set;}
		/// <summary>
		/// Description holds a single DbDescription, and Databases holds an array of them.
		/// </summary>
		DbDescription Description {get;}
		DbDescription[] Databases {get;}

		/// <summary>
		/// Takes the snapshot as a Stream and returns user names as a string array.
		/// </summary>
		string[] GetUsersListFromSnapshot(Stream stream);

		/// <summary>
		/// A pair of members that return the scripts to disable and to enable DDL triggers as
		/// strings.
		/// </summary>
		string GetDisableDDLTriggersScript();
		string GetEnableDDLTriggersScript();


		/// <summary>
		/// adds fake database object used when parser needs
		/// unexisting database objects
		/// </summary>
		/// <param name="objectClass"></param>
		/// <param name="schema"></param>
		/// <param name="name"></param>
		/// <param name="parent"></param>
		/// <returns></returns>
		ISqlObject AddObject(SqlObjClass objectClass, 
			string schema, string name, ISqlObject parent);
		/// <summary>
		/// Counterpart of AddObject; it takes the same class, schema, name and parent arguments and
		/// returns success as a bool.
		/// </summary>
		bool RemoveObject(SqlObjClass objectClass, 
			string schema, string name, ISqlObject parent);

		/// <summary>
		/// Read-only and enumerable, so callers can read the errors but cannot add to them.
		/// </summary>
		IEnumerable<string> Errors { get;}	
		/// <summary>
		/// reloadSingleScript defaults to true, so callers may leave it out.
		/// </summary>
		void MakeObjectScriptToFile(SqlObjClass objectClass, string objectOwner,
			string objectName, string destinationPath, bool reloadSingleScript = true);
	}


}
