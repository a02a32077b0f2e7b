using System.Reflection;

namespace SelsaRen.Backup
{
	/// <summary>
	/// Log message level
	/// </summary>
	[Obfuscation(ApplyToMembers = true, Exclude = true)]
	public enum LogMessageLevel
	{
		/// <summary>
		/// None
		/// </summary>
		None = 0x1fffffff,
		/// <summary>
		/// Trace messages
		/// </summary>
		Trace = 0x00000001,
		/// <summary>
		/// Debug messages
		/// </summary>
		Debug = 0x00000002,
		/// <summary>
		/// Default messages 
		/// </summary>
		Info = 0x00000003,
		/// <summary>
		/// Warnings
		/// </summary>
		Warn = 0x00000004,
		/// <summary>
		/// Errors
		/// </summary>
		Error = 0x00000005,
		/// <summary>
		/// Fatal
		/// </summary>
		Fatal = 0x00000006,
	}
}
