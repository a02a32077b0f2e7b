namespace SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces
{
	/// <summary>
	/// Common interface for index objects
	/// </summary>
	internal interface IIndex
	{
		/// <summary>
		/// Gets index fill factor
		/// </summary>
		byte FillFactor { get; set; }

		/// <summary>
		/// Indicates whether index is padded
		/// </summary>
		bool IsPadded { get; set; }

		/// <summary>
		/// Indicates whether index ignores dupkey
		/// </summary>
		bool IgnoreDupKey { get; set; }

		/// <summary>
		/// Indicates whether index disables recompute
		/// </summary>
		bool NoRecompute { get; set; }

		/// <summary>
		/// Indicates whether index allows row locks
		/// </summary>
		bool AllowRowLocks { get; set; }

		/// <summary>
		/// Indicates whether index allows page locks
		/// </summary>
		bool AllowPageLocks { get; set; }

		/// <summary>
		/// Indicates whether index is disabled
		/// </summary>
		bool IsDisabled { get; set; }
	}
}
