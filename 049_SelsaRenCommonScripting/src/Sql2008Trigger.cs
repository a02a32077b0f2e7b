namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// SQL Server 2008 trigger.
	/// </summary>
	public class Sql2008Trigger : Sql2005Trigger, ISql2008ModuleObject
	{
		#region construction: internal constructor
		internal Sql2008Trigger() {}
		#endregion
	}
}
