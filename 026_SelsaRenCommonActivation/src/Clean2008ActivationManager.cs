using System;

namespace SelsaRen.Common.Activation
{
	/// <summary>
	/// Manages SelsaRen Clean 2008 activation for SSMS add-in
	/// </summary>
	public sealed partial class Clean2008ActivationManager : ExeActivationManager
	{
		#region Singleton stuff
		/// <summary>
		/// Created only on first access through Instance, so no activation work runs before some
		/// caller asks for it.
		/// </summary>
		private static Clean2008ActivationManager m_Instance = null;
		private static Object m_SyncRoot = new Object();

		/// <summary>
		/// Gets application activation manager
		/// </summary>
		public static Clean2008ActivationManager Instance
		{
			get
			{
				// The lock makes sure two threads asking at once still get one shared instance.
				lock(m_SyncRoot)
				{
					if(m_Instance == null)
						m_Instance = new Clean2008ActivationManager();
					return m_Instance;
				}
			}
		}
		#endregion
	}
}
