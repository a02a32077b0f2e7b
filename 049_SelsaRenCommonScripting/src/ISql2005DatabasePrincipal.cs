/*
 * Adds a default schema name and the owning principal's id and name.
 */
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace SelsaRen.Common.Scripting 
{
	public interface ISql2005DatabasePrincipal:ISql2005Object
	{
		string DefaultSchemaName{get;set;}
		int OwningPrincipalId{get;set;}
		string OwningPrincipalName{get;set;}
	}
}
