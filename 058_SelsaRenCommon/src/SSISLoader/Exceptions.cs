namespace SelsaRen.Common.SsisLoader
{
	#region Enumerators

	/// <summary>
	/// Enumeration of different types of exceptions used in library code
	/// </summary>
	public enum ExceptionType
	{
		/// <summary>
		/// General exception which could not be classified under any type
		/// </summary>
		GeneralFault,

		/// <summary>
		/// Fault during initialization / setup 
		/// </summary>
		InitializationFault,

		/// <summary>
		/// Exception caused by insufficient privileges
		/// </summary>
		InsufficientPrivileges,

		/// <summary>
		/// Exception caused by corrupt package data
		/// </summary>
		BadDataFormat,

		/// <summary>
		/// Exception during package(s) loading phase (not related to privileges or data format)
		/// </summary>
		LoadingFault
	}

	/// <summary>
	/// Enumeration of different exception severity levels
	/// </summary>
	public enum ExceptionSeverity
	{
		/// <summary>
		/// Critical exception usually connected to inner library errors and faults
		/// </summary>
		CriticalError,

		/// <summary>
		/// Error occured but it doesn't necessarily mean that application couldn't run
		/// further without exception handler
		/// </summary>
		Error,

		/// <summary>
		/// Noncritical, warning exception
		/// </summary>
		Warning,

		/// <summary>
		/// Simple information notification
		/// </summary>
		Information
	}


	#endregion
}
