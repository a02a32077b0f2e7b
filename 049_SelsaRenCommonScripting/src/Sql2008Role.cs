namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// SQL Server 2008 database role.
	/// </summary>
	public class Sql2008Role : Sql2005Role, ISql2008DatabasePrincipal
	{
		#region construction: internal constructor
		internal Sql2008Role() {}
		#endregion
	}
}
