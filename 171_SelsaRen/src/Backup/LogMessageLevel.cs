namespace SelsaRen.Backup
{
	/// <summary> Levels of error logging.</summary>
	public enum LogMessageLevel
	{
		/// <summary>
		/// When users want to see in the LOG file fatal errors and component will not execute.
		/// </summary>
		Fatal = (1 << 2)|(1 << 1),
		/// <summary>
		/// When users want to see in the LOG file error messages that component reported.
		/// </summary>
		Error = (1 << 2) | 1,
		/// <summary>
		/// When users want to see in the LOG file warning messages reported by component.
		/// </summary>
		Warn = 1 << 2,
		
		/// <summary>
		/// When users want to see in the LOG file informational messages that the component reports.
		/// Component parameters include: exact executed command, property values, file path, etc.
		/// </summary>
		Info = (1 << 1) | 1,
		/// <summary>
		/// When users want to see in the LOG file all messages that the component reports and specify no filter.
		/// </summary>
		None = (1 << 29) - 1
	}
}
