/*
 * Combines the commented, secured and schema-scoped contracts and adds module settings: schema
 * binding, database collation use, recompile, null-on-null input, and the execute-as principal by
 * id and by name.
 */
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace SelsaRen.Common.Scripting 
{
	/// <summary>
	/// summary description for Sql2005ModuleObject
	/// </summary>
	public interface ISql2005ModuleObject:ISqlCommentedObject,ISecuredObject, ISql2005SchemaScopedObject
	{
		bool IsSchemaBound {get;set;}
		bool UsesDataBaseCollation{get;set;}
		bool IsRecompiled{get;set;}
		bool NullOnNullInput{get;set;}
		int ExecuteAsPrincipalId {get;set;}
		string ExecuteAsPrincipalName{get;set;}
	}
}
