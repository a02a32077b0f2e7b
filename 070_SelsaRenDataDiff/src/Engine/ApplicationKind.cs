namespace SelsaRen.DataDiff.Engine
{
	/// <summary>
	/// Application usage type options
	/// </summary>
	public enum ApplicationKind
    {
		/// <summary>
		/// This instance is used as command line utility
		/// </summary>
        CLI,
        /// <summary>
        /// Application is started as a standalone
        /// </summary>
        Standalone,
        /// <summary>
        /// Application is started as an add-in
        /// </summary>
        Addin,
    }
}
