namespace SelsaRen.Common.Extensibility.Enums
{
	/// <summary>
	/// Tool window docking states
	/// </summary>
	public enum WindowDocking : uint
	{
		/// <summary>
		/// Floating window
		/// </summary>
		Floating = 0,
		/// <summary>
		/// Tabbed window
		/// </summary>
		Tabbed = 5,
		/// <summary>
		/// Linked window
		/// </summary>
		Linked = 6
	}
}
