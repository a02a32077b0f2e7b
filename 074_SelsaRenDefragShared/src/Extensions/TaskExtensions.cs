using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SelsaRen.Defrag.Shared.Extensions
{
	/// <summary>
	/// Waiting and running work over lists for the agent's jobs.
	/// </summary>
	public static class TaskExtensions
	{
		/// <summary>
		/// Waits for the given time; a zero or negative time does not wait. Cancelling throws
		/// OperationCanceledException.
		/// </summary>
		public static Task SafeDelay(this TimeSpan delay, CancellationToken cancellationToken)
		{
			cancellationToken.ThrowIfCancellationRequested();

			if (delay <= TimeSpan.Zero)
			{
				return Task.FromResult(0);
			}

			// Task.Delay takes at most int.MaxValue milliseconds, so longer waits are made of parts.
			var max = TimeSpan.FromMilliseconds(int.MaxValue);
			return delay <= max ? Task.Delay(delay, cancellationToken) : LongDelay(delay, max, cancellationToken);
		}

		private static async Task LongDelay(TimeSpan delay, TimeSpan max, CancellationToken cancellationToken)
		{
			while (delay > TimeSpan.Zero)
			{
				var part = delay > max ? max : delay;
				await Task.Delay(part, cancellationToken);
				delay -= part;
			}
		}

		/// <summary>
		/// Runs the action for each item in turn. A failure of one item does not stop the others;
		/// the failures are thrown together as one AggregateException at the end. An exception of
		/// one of the given types stops the loop at once and is thrown as it is.
		/// </summary>
		public static async Task ForEachAggregatingAsync<T>(this IEnumerable<T> items, Func<T, Task> action, params Type[] breakingExceptionTypes)
		{
			var exceptions = new List<Exception>();

			foreach (var item in items)
			{
				try
				{
					await action(item);
				}
				catch (Exception ex) when (!breakingExceptionTypes.Any(t => t.IsInstanceOfType(ex)))
				{
					exceptions.Add(ex);
				}
			}

			if (exceptions.Count > 0)
			{
				throw new AggregateException(exceptions);
			}
		}
	}
}
