namespace SelsaRen.Common.Extensibility.Enums
{
	/// <summary>
	/// IDE color themes
	/// </summary>
	public enum Theme : int
	{
		/// <summary>
		/// Values are explicit and start at 0; VS2010 is the zero default.
		/// </summary>
		VS2010 = 0,
		VS2012Blue = 1,
		VS2012White = 2,
		VS2012Dark = 3,
		VS2017BlueEC = 4
	}
}
