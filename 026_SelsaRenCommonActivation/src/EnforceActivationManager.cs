using System;

namespace SelsaRen.Common.Activation
{
	/// <summary>
	/// Manages SelsaRen Enforce activation for SSMS add-in
	/// </summary>
	public sealed partial class SourceControlActivationManager : ExeActivationManager
	{
		#region Singleton stuff
		/// <summary>
		/// The class name differs from the file's product name, but this is its own lazily built
		/// singleton, apart from EnforceActivationManager.
		/// </summary>
		private static SourceControlActivationManager m_Instance = null;
		private static Object m_SyncRoot = new Object();

		/// <summary>
		/// Gets application activation manager
		/// </summary>
		public static SourceControlActivationManager Instance
		{
			get
			{
				// The lock makes sure two threads asking at once still get one shared instance.
				lock(m_SyncRoot)
				{
					if(m_Instance == null)
						m_Instance = new SourceControlActivationManager();
					return m_Instance;
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Manages SelsaRen Enforce activation for the Server
	/// </summary>
	public sealed partial class EnforceActivationManager : ExeActivationManager
	{
		#region Singleton stuff
		/// <summary>
		/// Created only on first access through Instance, apart from
		/// SourceControlActivationManager.
		/// </summary>
		private static EnforceActivationManager m_Instance = null;
		private static Object m_SyncRoot = new Object();

		/// <summary>
		/// Gets application activation manager
		/// </summary>
		public static EnforceActivationManager Instance
		{
			get
			{
				// The lock makes sure two threads asking at once still get one shared instance.
				lock(m_SyncRoot)
				{
					if(m_Instance == null)
						m_Instance = new EnforceActivationManager();
					return m_Instance;
				}
			}
		}
		#endregion
	}
}
