namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// SQL Server 2008 service.
	/// </summary>
	public class Sql2008Service : Sql2005Service, ISql2008ServerScopedObject
	{
		#region construction: internal constructor
		internal Sql2008Service() {}
		#endregion
	}
}
