/*
 * Describes an object that belongs to a schema, which can be reached by schema object, id or name,
 * and that has an owning principal and published flags. The AlterAuthorization overloads write an
 * ownership change to a script stream; one forces it for the schema owner and one compares against
 * another object.
 */
using System.IO;

namespace SelsaRen.Common.Scripting 
{
	/// <summary>
	/// Summary description for Sql2005SchemaScopedObject.
	/// </summary>
	public interface ISql2005SchemaScopedObject:ISql2005Object
	{
		ISql2005Schema Schema {get;set;}
		/// <summary>
		/// Of the schema and owner data, only the two numeric ids carry the XmlSerializable
		/// attribute.
		/// </summary>
		[XmlSerializable]
		int SchemaId {get;set;}
		string SchemaName {get;set;}
        //these are deprecated use now schema properties
		ISql2005DatabasePrincipal OwningPrincipal{get;set;}
		[XmlSerializable]
		int OwningPrincipalId {get;set;}
		string OwningPrincipalName {get;set;}
		bool IsPublished {get;set;}
		bool IsSchemaPublished {get;set;}
		bool AlterAuthorization(StreamWriter script);
		bool AlterAuthorization(StreamWriter script, bool enforceForSchemaOwner);
		bool AlterAuthorization(object anotherObject, StreamWriter script);
	}
}
