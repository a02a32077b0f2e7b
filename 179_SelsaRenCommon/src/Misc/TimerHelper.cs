/*
 * Disposes a non-null timer through the Dispose overload that takes a wait handle, passing a new
 * InvalidWaitHandle.
 */
using System.Threading;

namespace SelsaRen.Common.Misc
{
    public class TimerHelper
    {
        public class InvalidWaitHandle : WaitHandle { }

        public static void JoinDisposeTimer(Timer timer)
        {
            if (timer != null)
            {
                timer.Dispose(new InvalidWaitHandle());
            }
        }
    }
}
