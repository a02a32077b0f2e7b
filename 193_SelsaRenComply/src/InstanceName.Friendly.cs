namespace SelsaRen.Comply
{
	public partial class InstanceName
	{
		/// <summary>
		/// The SQL Server instance as a person names it: MSSQLSERVER for the default instance.
		/// </summary>
		public string FriendlySqlInstanceName
		{
			get { return IsDefaultInstance ? DEFAULT_INSTANCE_NAME : SqlInstanceName; }
		}
	}
}
