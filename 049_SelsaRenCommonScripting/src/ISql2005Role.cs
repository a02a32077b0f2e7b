/*
 * A 2005 database principal that also carries a role type string.
 */
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace SelsaRen.Common.Scripting {
	public interface ISql2005Role:ISql2005DatabasePrincipal
	{
		string RoleType{get;set;}
	}
}
