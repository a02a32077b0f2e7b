namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Define the including type for object within scope and outside of it
	/// .
	/// </summary>
	public enum IncludingType
	{
		/// <summary>
		/// The object is excluded from dependency analyses
		/// </summary>
		Exclude = -1,

		/// <summary>
		/// The object may be both included and excluded from dependency analyses
		/// </summary>
		None = 0,

		/// <summary>
		/// The object is included into dependency analyses
		/// </summary>
		Include = 1
	}
}
