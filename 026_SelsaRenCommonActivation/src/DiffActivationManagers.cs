using System;

namespace SelsaRen.Common.Activation
{
	/// <summary>
	/// Manages SelsaRen Diff activation for the Scenario runner application
	/// </summary>
	public sealed partial class DiffActivationManager : ExeActivationManager
	{
		#region Singleton stuff
		/// <summary>
		/// Created only on first access through Instance. Each class in this file has its own field
		/// and lock, so the editions never share an instance.
		/// </summary>
		private static DiffActivationManager m_Instance = null;
		private static Object m_SyncRoot = new Object();

		/// <summary>
		/// Gets application activation manager
		/// </summary>
		public static DiffActivationManager Instance
		{
			get
			{
				// The lock makes sure two threads asking at once still get one shared instance.
				lock(m_SyncRoot)
				{
					if(m_Instance == null)
						m_Instance = new DiffActivationManager();
					return m_Instance;
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Manages SelsaRen Diff activation for SSMS add-in
	/// </summary>
	public sealed partial class Diff2008ActivationManager : ExeActivationManager
	{
		#region Singleton stuff
		/// <summary>
		/// A separate singleton from DiffActivationManager, built lazily on first access.
		/// </summary>
		private static Diff2008ActivationManager m_Instance = null;
		private static Object m_SyncRoot = new Object();

		/// <summary>
		/// Gets application activation manager
		/// </summary>
		public static Diff2008ActivationManager Instance
		{
			get
			{
				// The check and creation happen under the same lock, so only one instance is
				// built.
				lock(m_SyncRoot)
				{
					if(m_Instance == null)
						m_Instance = new Diff2008ActivationManager();
					return m_Instance;
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Manages SelsaRen Diff activation for SSMS add-in
	/// </summary>
	public sealed partial class Diff2010ActivationManager : ExeActivationManager
	{
		#region Singleton stuff
		/// <summary>
		/// A separate singleton for this edition, built lazily on first access.
		/// </summary>
		private static Diff2010ActivationManager m_Instance = null;
		private static Object m_SyncRoot = new Object();

		/// <summary>
		/// Gets application activation manager
		/// </summary>
		public static Diff2010ActivationManager Instance
		{
			get
			{
				// The lock makes sure two threads asking at once still get one shared instance.
				lock(m_SyncRoot)
				{
					if(m_Instance == null)
						m_Instance = new Diff2010ActivationManager();
					return m_Instance;
				}
			}
		}
		#endregion
	}
}
