/*
 * SQL Server 2008 CLR procedure whose only change is that CreateParameter returns Sql2008Parameter
 * objects instead of the base type.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2008CLRProcedure.
	/// </summary>
	public class Sql2008CLRProcedure : Sql2005CLRProcedure, ISql2008AssemblyModule
	{
		#region construction
		internal Sql2008CLRProcedure()
		{
		} 
		#endregion
		
		#region properties and methods		
		internal override SqlParameter CreateParameter()
		{			
			return new Sql2008Parameter();
		}
		#endregion
	}
}
