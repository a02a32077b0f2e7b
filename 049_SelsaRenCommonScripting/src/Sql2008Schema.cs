namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// SQL Server 2008 schema.
	/// </summary>
	public class Sql2008Schema : Sql2005Schema, ISql2008Object
	{
		#region construction: internal constructor
		internal Sql2008Schema() {}
		#endregion
	}
}
