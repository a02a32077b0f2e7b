using System.ServiceProcess;

namespace SelsaRen.Comply
{
	/// <summary>
	/// Each kind of change has a before reason and an after reason.
	/// </summary>
	public enum HashSetChangedReason
	{
		Adding, Added,
		Removing, Removed,
		Clearing, Cleared,
		AddingRange, AddedRange,
		RemovingRange, RemovedRange,
	}

	/// <summary>
	/// Each value is the SQL Server major version times ten, e.g. 10.5 for 2008 R2 gives 105.
	/// Unknown is 0.
	/// </summary>
	public enum SqlVersion
	{
		Unknown = 0,

		/// <summary>
		/// SQL Server 7.0
		/// </summary>
		Sql7 = 70,
		/// <summary>
		/// SQL Server 2000
		/// </summary>
		Sql2000 = 80,
		/// <summary>
		/// SQL Server 2005
		/// </summary>
		Sql2005 = 90,
		/// <summary>
		/// SQL Server 2008
		/// </summary>
		Sql2008 = 100,
		/// <summary>
		/// SQL Server 2008 R2
		/// </summary>
		Sql2008R2 = 105,
		/// <summary>
		/// SQL Server 2012
		/// </summary>
		Sql2012 = 110,
		/// <summary>
		/// SQL Server 2014
		/// </summary>
		Sql2014 = 120,
	}

	public enum LogMessageTypes
	{
		Information,
		Warning,
		Error
	}
}
