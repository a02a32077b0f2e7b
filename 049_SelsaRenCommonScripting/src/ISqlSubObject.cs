using System.IO;

namespace SelsaRen.Common.Scripting 
{
	/// <summary>
	/// Summary description for ISqlSubObject.
	/// </summary>
	public interface ISqlSubObject:IScriptableObject
	{
		/// <summary>
		/// An object that belongs to a parent, such as a constraint or an index.
		/// </summary>
		string ObjectClassName {get;}
		ISqlObject Parent {get;set;}
		/// <summary>
		/// ParentName comes from Parent, so Parent must be set before it is read.
		/// </summary>
		string ParentName {get;}
		string Name {get;set;}
		IScriptFormatProvider Formater {get;set;}
		string Key {get;}
		/// <summary>
		/// ScriptAlter writes the changes needed to turn this subobject into the other one.
		/// </summary>
		bool ScriptCreate(out string script);
		bool ScriptAlter(SqlSubObject anotherObject,out string script);
		bool ScriptDrop(out string script);
		//old streams scripting
		bool ScriptDropAll(StreamWriter script);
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
		/// These statements are the raw conditions that the check methods wrap around a script.
		/// </summary>
		string ExistsStatement {get;}
		string CheckBeforeDropStatement {get;}
		string CheckBeforeCreateStatement {get;}
	}
}
