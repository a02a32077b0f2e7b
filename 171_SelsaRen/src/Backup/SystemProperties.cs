#region Using Directives


using SelsaRen.Engine;

#endregion

namespace SelsaRen.Backup
{
	/// <summary>
	/// Singleton used to get SQL Server system properties such as collation, types, etc.
	/// </summary>
	public sealed class SystemProperties : SelsaRen.Engine.ISystemProperties
	{
		/// <summary>
		/// Returns an instance of offline system properties.
		/// </summary>
		/// <returns></returns>
		public static Backup.SystemProperties Instance()
		{
			// Creates a new object per call, so reference identity cannot be relied on.
			return new Backup.SystemProperties();
		}

		static SystemProperties()
		{
			// Runs once before first use; if the activation check throws, this type stays unusable
			// afterwards.
			Engine.EnforceActivationStatus();
		}

		private SystemProperties()
		{
		}
	}
}
