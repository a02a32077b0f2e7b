using System;

namespace SelsaRen.Common.Activation
{
	/// <summary>
	/// Manages SelsaRen DataDiff activation for SSMS add-in
	/// </summary>
	public sealed partial class DataDiff2008ActivationManager : ExeActivationManager
	{
		#region Singleton stuff
		/// <summary>
		/// Created only on first access through Instance. Each class in this file has its own field
		/// and lock, so the editions never share an instance.
		/// </summary>
		private static DataDiff2008ActivationManager m_Instance = null;
		private static Object m_SyncRoot = new Object();

		/// <summary>
		/// Gets application activation manager
		/// </summary>
		public static DataDiff2008ActivationManager Instance
		{
			get
			{
				// The lock makes sure two threads asking at once still get one shared instance.
				lock(m_SyncRoot)
				{
					if(m_Instance == null)
						m_Instance = new DataDiff2008ActivationManager();
					return m_Instance;
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Manages SelsaRen DataDiff activation for SSMS add-in
	/// </summary>
	public sealed partial class DataDiff2010ActivationManager : ExeActivationManager
	{
		#region Singleton stuff
		/// <summary>
		/// A separate singleton from the 2008 edition, built lazily on first access.
		/// </summary>
		private static DataDiff2010ActivationManager m_Instance = null;
		private static Object m_SyncRoot = new Object();

		/// <summary>
		/// Gets application activation manager
		/// </summary>
		public static DataDiff2010ActivationManager Instance
		{
			get
			{
				// The lock makes sure two threads asking at once still get one shared instance.
				lock(m_SyncRoot)
				{
					if(m_Instance == null)
						m_Instance = new DataDiff2010ActivationManager();
					return m_Instance;
				}
			}
		}
		#endregion
	}
}
