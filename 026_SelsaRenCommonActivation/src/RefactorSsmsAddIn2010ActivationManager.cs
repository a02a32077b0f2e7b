using System;

namespace SelsaRen.Common.Activation
{
	/// <summary>
	/// Manages SelsaRen Refactor activation for SSMS add-in
	/// </summary>
	public sealed partial class RefactorSsmsAddIn2010ActivationManager : ExeActivationManager
	{
		#region Singleton stuff
		/// <summary>
		/// Created only on first access through Instance, so no activation work runs before some
		/// caller asks for it.
		/// </summary>
		private static RefactorSsmsAddIn2010ActivationManager m_Instance = null;
		private static Object m_SyncRoot = new Object();

		/// <summary>
		/// Gets application activation manager
		/// </summary>
		public static RefactorSsmsAddIn2010ActivationManager Instance
		{
			get
			{
				// The lock makes sure two threads asking at once still get one shared instance.
				lock(m_SyncRoot)
				{
					if(m_Instance == null)
						m_Instance = new RefactorSsmsAddIn2010ActivationManager();
					return m_Instance;
				}
			}
		}
		#endregion
	}
}
