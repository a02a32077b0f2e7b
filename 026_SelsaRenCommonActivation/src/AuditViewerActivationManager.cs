using System;

namespace SelsaRen.Common.Activation
{
	/// <summary>
	/// Manages SelsaRen Audit activation for the GUI viewer
	/// </summary>
	public sealed partial class AuditViewerActivationManager : ExeActivationManager
	{
		#region Singleton stuff
		/// <summary>
		/// Created only on first access through Instance, so no activation work runs before some
		/// caller asks for it.
		/// </summary>
		private static AuditViewerActivationManager m_Instance = null;
		private static Object m_SyncRoot = new Object();

		/// <summary>
		/// Gets application activation manager
		/// </summary>
		public static AuditViewerActivationManager Instance
		{
			get
			{
				// The lock makes sure two threads asking at once still get one shared instance.
				lock(m_SyncRoot)
				{
					if(m_Instance == null)
						m_Instance = new AuditViewerActivationManager();
					return m_Instance;
				}
			}
		}
		#endregion
	}
}
