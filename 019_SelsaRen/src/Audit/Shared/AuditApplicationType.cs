namespace SelsaRen.Audit.Shared
{
	/// <summary>
	/// SelsaRen Audit application type.
	/// </summary>
	public enum AuditApplicationType
	{
		/// <summary>
		/// Main GUI.
		/// </summary>
		MainGui = 0,

		/// <summary>
		/// Reports GUI.
		/// </summary>
		Reports = 1,
    }
}
