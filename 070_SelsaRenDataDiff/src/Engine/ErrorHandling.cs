namespace SelsaRen.DataDiff.Engine
{
	/// <summary>
	/// Error handling type
	/// </summary>
	public enum ErrorHandling
	{
		/// <summary>
		/// Should abort after error
		/// </summary>
		Abort = 1,
        /// <summary>
        /// Should continue
        /// </summary>
        Ignore = 2,
        /// <summary>
        /// Should ask user how to continue
        /// </summary>
        AskForConfirm = 3,
	}
}
