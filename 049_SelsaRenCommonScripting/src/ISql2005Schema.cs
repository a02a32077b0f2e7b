using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace SelsaRen.Common.Scripting 
{
	/// <summary>
	/// Summary description for Sql2005Schema.
	/// </summary>	
	public interface ISql2005Schema:ISql2005Object
	{
		/// <summary>
		/// A schema and the principal that owns it.
		/// </summary>
		int PrincipalId{get;set;}
		ISql2005DatabasePrincipal OwningPrincipal {get;set;}
	}
}
