using System;

namespace SelsaRen.Common.Activation
{
	/// <summary>
	/// Manages SelsaRen Audit Viewer activation for the GUI viewer
	/// </summary>
	public sealed partial class AuditViewer2008ActivationManager : ExeActivationManager
	{
		#region Singleton stuff
		/// <summary>
		/// Created only on first access through Instance, so no activation work runs before some
		/// caller asks for it, and it is kept apart from the other editions.
		/// </summary>
		private static AuditViewer2008ActivationManager m_Instance = null;
		private static Object m_SyncRoot = new Object();

		/// <summary>
		/// Gets application activation manager
		/// </summary>
		public static AuditViewer2008ActivationManager Instance
		{
			get
			{
				// The lock makes sure two threads asking at once still get one shared instance.
				lock(m_SyncRoot)
				{
					if(m_Instance == null)
						m_Instance = new AuditViewer2008ActivationManager();
					return m_Instance;
				}
			}
		}
		#endregion
	}
}
