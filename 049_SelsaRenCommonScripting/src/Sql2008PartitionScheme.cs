namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// SQL Server 2008 partition scheme.
	/// </summary>
	public class Sql2008PartitionScheme : Sql2005PartitionScheme, ISql2008Object
	{
		#region construction: internal constructor
		internal Sql2008PartitionScheme() {}
		#endregion
	}
}
