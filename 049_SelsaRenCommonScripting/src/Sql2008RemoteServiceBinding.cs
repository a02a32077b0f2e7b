namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// SQL Server 2008 remote service binding.
	/// </summary>
	public class Sql2008RemoteServiceBinding : Sql2005RemoteServiceBinding, ISql2008ServerScopedObject
	{
		#region construction: internal constructor
		internal Sql2008RemoteServiceBinding() {}
		#endregion
	}
}
