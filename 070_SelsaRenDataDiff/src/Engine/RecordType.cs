namespace SelsaRen.DataDiff.Engine
{
	/// <summary>
	/// Represents data comparison result
	/// </summary>
	public enum RecordType
	{
		/// <summary>
		/// No records set
		/// </summary>
		None,
		/// <summary>
		/// Data the same on both servers
		/// </summary>
		Equal,
		/// <summary>
		/// Data is different
		/// </summary>
		Different, 
		/// <summary>
		/// Record is only present on the destination server, but not on the source
		/// </summary>
		Additional,
		/// <summary>
		/// Record is only present on the source server, but not on the destination
		/// </summary>
		Missing,
	}
}
