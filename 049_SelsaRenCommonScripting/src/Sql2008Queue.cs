namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// SQL Server 2008 queue.
	/// </summary>
	public class Sql2008Queue : Sql2005Queue, ISql2008Object
	{
		#region construction: internal constructor
		internal Sql2008Queue() {}
		#endregion
	}
}
