using System.Windows.Forms;
using SelsaRen.SourceControl.SC;

namespace SelsaRen.SourceControl.Ssms
{
	/// <summary>
	/// Object changes listening
	/// </summary>
	public class ChangesListener : IChangesListener
	{
		/// <summary>
		/// Listen for changes in objects
		/// </summary>
		/// <param name="listenForChanges">Turn on/off listening for changes in objects</param>
		public void SetChangesListenerState(bool listenForChanges)
		{
			SsmsCommandTarget.MonitorObjects.SetChangesListenerState(listenForChanges);
			// Monitoring is switched first, then the cache worker is paused, and the call blocks
			// until the worker reports it is no longer alive.
			if (Utility.CacheCore.CacheThreadInitialized && !listenForChanges)
			{
				//Suspend thread
				Utility.CacheCore.SuspendCacheThread();
				while (Utility.CacheCore.IsAlive) ;
			}
			// Resuming only applies to a worker that was initialized; otherwise only the
			// monitoring flag changes.
			if (Utility.CacheCore.CacheThreadInitialized && listenForChanges)
			{
				//Resume thread
				Utility.CacheCore.ResumeThread();
			}
		}
	}
}
