/*
 * A column with a qualified name, precision, scale, and a native type given both by id and by
 * name.
 */
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace SelsaRen.Common.Scripting 
{
	public interface ISqlColumn:ITopObjectColumn
	{
		string QualifiedName {get;}
		int Precision {get;set;}
		int Scale {get;set;}
		int NativeTypeId {get;set;}
		string NativeTypeName {get;set;}
	}
}
