using System;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Complete.Helpers
{
	/// <summary>
	/// Runs an action every interval on a background task until the token is cancelled (the periodic tab save of
	/// AddinIntegrator).
	/// </summary>
	public static class PeriodicTaskFactory
	{
		public static Task Start(Action action, int intervalInMilliseconds, CancellationToken cancelToken = default(CancellationToken))
		{
			if (action == null)
			{
				throw new ArgumentNullException("action");
			}

			return Task.Factory.StartNew(() =>
				{
					while (!cancelToken.WaitHandle.WaitOne(intervalInMilliseconds))
					{
						action();
					}
				}, cancelToken, TaskCreationOptions.LongRunning, TaskScheduler.Default);
		}
	}
}
