namespace SelsaRen.DataDiff.Engine
{
	/// <summary>
	/// Enumerates possible source/destination types in the data diff comparisons
	/// </summary>
    [System.Flags]
	public enum DataDiffSourceType
	{
	    /// <summary>
	    /// Only database
	    /// </summary>
	    Database = 1,
	    /// <summary>
	    /// Database snapshot
	    /// </summary>
	    Snapshot = 2,
	    /// <summary>
	    /// Only database's backup
	    /// </summary>
	    Backup = 4,
	    /// <summary>
	    /// Only source control
	    /// </summary>
	    SourceControl = 8,
	    /// <summary>
	    /// Only script folder
	    /// </summary>
	    ScriptFolder = 16,
	}
}
