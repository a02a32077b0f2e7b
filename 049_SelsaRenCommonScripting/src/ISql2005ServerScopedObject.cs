/*
 * A server-level 2005 object with an owning principal that can be set by id or by object, a name
 * that is read-only, and an AlterAuthorization writer.
 */
using System.IO;

namespace SelsaRen.Common.Scripting 
{
	/// <summary>
	/// Summary description for Sql2005ServerScopedObject.
	/// </summary>
	public interface ISql2005ServerScopedObject:ISql2005Object
	{
		int PrincipalId {get;set;}
		ISql2005DatabasePrincipal OwningPrincipal {get;set;}
		string OwningPrincipalName {get;}
		bool AlterAuthorization( StreamWriter script );
	}
}
