using System;

namespace SelsaRen.Common.Activation
{
	/// <summary>
	/// Manages SelsaRen Doc activation for the Scenario runner application
	/// </summary>
	public sealed partial class DocActivationManager : ExeActivationManager
	{
		#region Singleton stuff
		/// <summary>
		/// Created only on first access through Instance. Each class in this file has its own field
		/// and lock, so the editions never share an instance.
		/// </summary>
		private static DocActivationManager m_Instance = null;
		private static Object m_SyncRoot = new Object();

		/// <summary>
		/// Gets application activation manager
		/// </summary>
		public static DocActivationManager Instance
		{
			get
			{
				// The lock makes sure two threads asking at once still get one shared instance.
				lock(m_SyncRoot)
				{
					if(m_Instance == null)
						m_Instance = new DocActivationManager();
					return m_Instance;
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Manages SelsaRen Doc activation for SSMS add-in
	/// </summary>
	public sealed partial class Doc2008ActivationManager : ExeActivationManager
	{
		#region Singleton stuff
		/// <summary>
		/// A separate singleton from DocActivationManager, built lazily on first access.
		/// </summary>
		private static Doc2008ActivationManager m_Instance = null;
		private static Object m_SyncRoot = new Object();

		/// <summary>
		/// Gets application activation manager
		/// </summary>
		public static Doc2008ActivationManager Instance
		{
			get
			{
				// The check and creation happen under the same lock, so only one instance is
				// built.
				lock(m_SyncRoot)
				{
					if(m_Instance == null)
						m_Instance = new Doc2008ActivationManager();
					return m_Instance;
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Manages SelsaRen Doc activation for SSMS add-in
	/// </summary>
	public sealed partial class Doc2010ActivationManager : ExeActivationManager
	{
		#region Singleton stuff
		/// <summary>
		/// A separate singleton for this edition, built lazily on first access.
		/// </summary>
		private static Doc2010ActivationManager m_Instance = null;
		private static Object m_SyncRoot = new Object();

		/// <summary>
		/// Gets application activation manager
		/// </summary>
		public static Doc2010ActivationManager Instance
		{
			get
			{
				// The lock makes sure two threads asking at once still get one shared instance.
				lock(m_SyncRoot)
				{
					if(m_Instance == null)
						m_Instance = new Doc2010ActivationManager();
					return m_Instance;
				}
			}
		}
		#endregion
	}
}
