using System;

namespace SelsaRen.Common.Activation
{
	/// <summary>
	/// Manages SelsaRen Edit activation for the Scenario runner application
	/// </summary>
	public sealed partial class EditActivationManager : ExeActivationManager
	{
		#region Singleton stuff
		/// <summary>
		/// Created only on first access through Instance. Each class in this file has its own field
		/// and lock, so the editions never share an instance.
		/// </summary>
		private static EditActivationManager m_Instance = null;
		private static Object m_SyncRoot = new Object();

		/// <summary>
		/// Gets application activation manager
		/// </summary>
		public static EditActivationManager Instance
		{
			get
			{
				// The lock makes sure two threads asking at once still get one shared instance.
				lock(m_SyncRoot)
				{
					if(m_Instance == null)
						m_Instance = new EditActivationManager();
					return m_Instance;
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Manages SelsaRen Edit activation for SSMS add-in
	/// </summary>
	public sealed partial class Edit2008ActivationManager : ExeActivationManager
	{
		#region Singleton stuff
		/// <summary>
		/// A separate singleton from EditActivationManager, built lazily on first access.
		/// </summary>
		private static Edit2008ActivationManager m_Instance = null;
		private static Object m_SyncRoot = new Object();

		/// <summary>
		/// Gets application activation manager
		/// </summary>
		public static Edit2008ActivationManager Instance
		{
			get
			{
				// The check and creation happen under the same lock, so only one instance is
				// built.
				lock(m_SyncRoot)
				{
					if(m_Instance == null)
						m_Instance = new Edit2008ActivationManager();
					return m_Instance;
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Manages SelsaRen Edit activation for SSMS add-in
	/// </summary>
	public sealed partial class Edit2010ActivationManager : ExeActivationManager
	{
		#region Singleton stuff
		/// <summary>
		/// A separate singleton for this edition, built lazily on first access.
		/// </summary>
		private static Edit2010ActivationManager m_Instance = null;
		private static Object m_SyncRoot = new Object();

		/// <summary>
		/// Gets application activation manager
		/// </summary>
		public static Edit2010ActivationManager Instance
		{
			get
			{
				// The lock makes sure two threads asking at once still get one shared instance.
				lock(m_SyncRoot)
				{
					if(m_Instance == null)
						m_Instance = new Edit2010ActivationManager();
					return m_Instance;
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Manages SelsaRen Edit activation for DebugSsmsAddIn.exe
	/// </summary>
	public sealed partial class DebugSsmsAddIn2008ActivationManager : ExeActivationManager
	{
		#region Singleton stuff
		/// <summary>
		/// A singleton of its own, even though the summary ties it to Edit. It shares no state with
		/// the Edit managers.
		/// </summary>
		private static DebugSsmsAddIn2008ActivationManager m_Instance = null;
		private static Object m_SyncRoot = new Object();

		/// <summary>
		/// Gets application activation manager
		/// </summary>
		public static DebugSsmsAddIn2008ActivationManager Instance
		{
			get
			{
				// The lock makes sure two threads asking at once still get one shared instance.
				lock(m_SyncRoot)
				{
					if(m_Instance == null)
						m_Instance = new DebugSsmsAddIn2008ActivationManager();
					return m_Instance;
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Manages SelsaRen Edit activation for FormatSsmsAddIn.exe
	/// </summary>
	public sealed partial class FormatSsmsAddIn2008ActivationManager : ExeActivationManager
	{
		#region Singleton stuff
		/// <summary>
		/// A singleton of its own, even though the summary ties it to Edit. It shares no state with
		/// the Edit managers.
		/// </summary>
		private static FormatSsmsAddIn2008ActivationManager m_Instance = null;
		private static Object m_SyncRoot = new Object();

		/// <summary>
		/// Gets application activation manager
		/// </summary>
		public static FormatSsmsAddIn2008ActivationManager Instance
		{
			get
			{
				// The lock makes sure two threads asking at once still get one shared instance.
				lock(m_SyncRoot)
				{
					if(m_Instance == null)
						m_Instance = new FormatSsmsAddIn2008ActivationManager();
					return m_Instance;
				}
			}
		}
		#endregion
	}
}
