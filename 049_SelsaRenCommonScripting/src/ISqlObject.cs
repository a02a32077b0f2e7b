using System;
using System.IO;

namespace SelsaRen.Common.Scripting 
{
	/// <summary>
	/// Summary description for ISqlObject.
	/// </summary>
	public interface ISqlObject:IScriptableObject
	{
		/// <summary>
		/// Base contract for every top-level database object.
		/// </summary>
		int Id {get;set;}
		SqlObjClass ObjectClass {get;}
		SqlObjectId ObjectId {get;}
		string Name {get;set;}
		string Owner {get;set;}
		/// <summary>
		/// Key is used to look objects up in collections and to pair them during comparison.
		/// </summary>
		string Key {get;}
		string QualifiedName {get;}
		string ObjectClassName {get;}
		DateTime CreateDate { get; set;}		
		/// <summary>
		/// true indicates that object is neither user_created or part of 2000
		/// predefined set
		/// </summary>
		bool IsSystemObject {get;set;}
		//old scripting from strems
		bool ScriptCreate(out string script);
		/// <summary>
		/// The string overloads are an older form of the stream scripting methods.
		/// </summary>
		bool ScriptDrop(out string script);
		IScriptFormatProvider Formater {get;set;}
		/// <summary>
		/// Order and ScriptIndex together decide where the object appears in a generated script.
		/// </summary>
		long Order{get;set;}
		SubObjectsCollection Permissions {get;}
		string ExistsStatement {get;}
		/// <summary>
		/// script condition { if exists object, drop }
		/// </summary>
		/// <param name="script"></param>
		void ScriptCheckBeforeDrop(StreamWriter script);
		/// <summary>
		/// script condition { if exists object, create }
		/// </summary>
		/// <param name="script"></param>
		void ScriptCheckBeforeCreate(StreamWriter script);
		/// <summary>
		/// Owner that scripts use when UseMappedOwners is set.
		/// </summary>
		string MappedOwner {get;set;}
		int ScriptIndex { get;}
		/// <summary>
		/// Position of the object within its own class.
		/// </summary>
		int ObjectOrderNumber { get;}		
	}
}
