namespace SelsaRen.Common.SourceControl.Helpers.Types
{
	#region Enums

	/// <summary>
	/// Comparing of path types
	/// </summary>
	public enum CompareType
	{
		/// <summary>
		/// Paths are equal
		/// </summary>
		Equal,

		/// <summary>
		/// Source path contains destination path in beginning of string
		/// </summary>
		StartWith,

		/// <summary>
		/// Source path contains destination path in beginning of string, but they are not equals
		/// </summary>
		StartWithNotEqual,

		/// <summary>
		/// Destination path contains source path in beginning of string
		/// </summary>
		StartingWith,

		/// <summary>
		/// Destination path contains source path in beginning of string, but they are not equals
		/// </summary>
		StartingWithNotEqual,
	}

	#endregion
}
