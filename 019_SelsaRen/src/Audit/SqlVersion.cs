namespace SelsaRen.Audit
{
	/// <summary>
	/// SQL Server version.
	/// </summary>
	public enum SqlVersion
	{
		/// <summary>
		/// Unknown is the unset default. Larger values mean newer versions, so members can be
		/// compared by ordering.
		/// </summary>
		Unknown = 0,

		/// <summary>
		/// SQL Server 7.0 or Sql Azure.
		/// </summary>
		Sql7 = 70,

		/// <summary>
		/// SQL Server 2000.
		/// </summary>
		Sql2000 = 80,

		/// <summary>
		/// SQL Server 2005.
		/// </summary>
		Sql2005 = 90,

		/// <summary>
		/// SQL Server 2008.
		/// </summary>
		Sql2008 = 100,

        /// <summary>
        /// SQL Server 2008 R2.
        /// </summary>
        Sql2008R2 = 105,

		/// <summary>
		/// SQL Server 2012.
		/// </summary>
		Sql2012 = 110,

		/// <summary>
		/// SQL Server 2014.
		/// </summary>
		Sql2014 = 120,
        /// <summary>
        /// SQL Server 2016.
        /// </summary>
        Sql2016 = 130,
    }
}
