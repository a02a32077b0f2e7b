using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace SelsaRen.Common.Scripting 
{
	/// <summary>
	/// Summary description for Sql2005User.
	/// </summary>
	public interface ISql2005User:ISql2005DatabasePrincipal
	{
		/// <summary>
		/// UserType is the raw type text; UserTypeCode is the parsed value.
		/// </summary>
		string UserType {get;set;}
		Sql2005UserType UserTypeCode{get;}
		/// <summary>
		/// Login the user maps to.
		/// </summary>
		string Login {get;set;}
	}
}
