namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// FILESTREAM non-transacted access of a database (sys.database_filestream_options.non_transacted_access).
	/// </summary>
	public enum FileStreamNonTransactedAccessLevel
	{
		Unspecified = -1,
		Off = 0,
		ReadOnly = 1,
		Full = 2
	}
}
