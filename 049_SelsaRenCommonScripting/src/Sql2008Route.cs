namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// SQL Server 2008 route.
	/// </summary>
	public class Sql2008Route : Sql2005Route, ISql2008ServerScopedObject
	{
		#region construction: internal constructor
		internal Sql2008Route() {}
		#endregion
	}
}
