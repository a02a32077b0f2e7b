namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// An enum type of possible server versions
	/// </summary>
	public enum ServerVersions
	{
		/// <summary>
		/// Support for SQL Server 2000
		/// </summary>
		Sql2000,

		/// <summary>
		/// Support for SQL Server 2005
		/// </summary>
		Sql2005,

		/// <summary>
		/// Support for SQL Server 2008
		/// </summary>
		Sql2008,

		/// <summary>
		/// Support for SQL Server 2012
		/// </summary>
		Sql2012,

		/// <summary>
		/// Support for SQL Server 2014
		/// </summary>
		Sql2014,
		
		/// <summary>
		/// Support for SQL Server 2016
		/// </summary>
		Sql2016,

		/// <summary>
		/// Support for SQL Server 2017
		/// </summary>
		Sql2017,

		/// <summary>
		/// Support for SQL Server 2019
		/// </summary>
		Sql2019
	}
}
