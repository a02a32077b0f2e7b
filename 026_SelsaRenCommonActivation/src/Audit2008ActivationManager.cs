using System;

namespace SelsaRen.Common.Activation
{
	/// <summary>
	/// Manages SelsaRen Audit activation for SSMS add-in
	/// </summary>
	public sealed partial class Audit2008ActivationManager : ExeActivationManager
	{
		#region Singleton stuff
		/// <summary>
		/// Created only on first access through Instance. Each edition keeps its own instance,
		/// apart from the other managers.
		/// </summary>
		private static Audit2008ActivationManager m_Instance = null;
		private static Object m_SyncRoot = new Object();

		/// <summary>
		/// Gets application activation manager
		/// </summary>
		public static Audit2008ActivationManager Instance
		{
			get
			{
				// The check and the creation happen under the same lock, so only one instance is
				// ever built.
				lock(m_SyncRoot)
				{
					if(m_Instance == null)
						m_Instance = new Audit2008ActivationManager();
					return m_Instance;
				}
			}
		}
		#endregion
	}
}
