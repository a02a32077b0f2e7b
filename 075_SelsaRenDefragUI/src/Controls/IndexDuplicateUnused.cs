namespace SelsaRen.Defrag.UI.Controls
{
	/// <summary>
	/// Declare constants for duplicated and unused index
	/// </summary>
	public enum IndexDuplicateUnused
	{
		/// <summary>
		/// No is zero, so a default value reads as No.
		/// </summary>
		No,
		Yes
	}
}
