/*
 * Describes a schema-scoped type by its base type id, nullability, domain, native type, precision,
 * scale, length and collation, with assembly class, id and name for assembly types.
 */
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace SelsaRen.Common.Scripting {
	public interface ISql2005Type:ISql2005SchemaScopedObject
	{		
		int XType{get; set;}		
		bool AllowNulls {get;set;}
		int Domain {get;set;}
		string NativeType {get;set;}
		int Precision {get; set;}		
		int Scale {get; set;}         		        
		int MaxLength {get; set;}
		string CollationName{get; set;}
		bool IsAssemblyType {get; set;}
		string AssemblyClass {get; set;}
		int AssemblyId {get; set; }
		string AssemblyName { get; set; }
	}
}
