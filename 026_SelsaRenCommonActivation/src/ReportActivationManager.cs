using System;

namespace SelsaRen.Common.Activation
{
	/// <summary>
	/// Manages SelsaRen Report activation for the Scenario runner application
	/// </summary>
	public sealed partial class ReportActivationManager : ExeActivationManager
	{
		#region Singleton stuff
		/// <summary>
		/// Created only on first access through Instance, so no activation work runs before some
		/// caller asks for it.
		/// </summary>
		private static ReportActivationManager m_Instance = null;
		private static Object m_SyncRoot = new Object();

		/// <summary>
		/// Gets application activation manager
		/// </summary>
		public static ReportActivationManager Instance
		{
			get
			{
				// The lock makes sure two threads asking at once still get one shared instance.
				lock(m_SyncRoot)
				{
					if(m_Instance == null)
						m_Instance = new ReportActivationManager();
					return m_Instance;
				}
			}
		}
		#endregion
	}
}
