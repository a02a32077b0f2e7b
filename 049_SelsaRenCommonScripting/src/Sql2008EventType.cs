namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// SQL Server 2008 event type.
	/// </summary>
	public class Sql2008EventType : Sql2005EventType
	{
		#region construction: internal constructor
		internal Sql2008EventType() {}
		#endregion
	}
}
