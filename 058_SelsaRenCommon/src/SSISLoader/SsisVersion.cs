namespace SelsaRen.Common.SsisLoader
{

    #region Enumerators
	/// <summary>
	/// Enumeration of SSIS version
	/// </summary>
	public enum SsisVersion
	{
		/// <summary>
		/// Incorrectly or unknown or uninitialized version
		/// </summary>
		Incorrect,

		/// <summary>
		/// Ms Ssis 2005
		/// </summary>
		MsSql2005,

		/// <summary>
		/// Ms Ssis 2008
		/// </summary>
		MsSql2008,

		/// <summary>
		/// Ms Ssis 2012
		/// </summary>
		MsSql2012,

        /// <summary>
		/// Ms Ssis 2014
		/// </summary>
		MsSql2014,

        /// <summary>
		/// Ms Ssis 2016
		/// </summary>
		MsSql2016,

        /// <summary>
		/// Ms Ssis 2017
		/// </summary>
		MsSql2017,

        /// <summary>
		/// Ms Ssis 2019
		/// </summary>
		MsSql2019,
	}

	#endregion
}
