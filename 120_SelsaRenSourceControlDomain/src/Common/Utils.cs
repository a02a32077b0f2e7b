using System;

namespace SelsaRen.SourceControl.Domain.Common
{
    public static class Utils
    {
        /// <summary>
        /// Runs the action; a failure is logged and goes no further.
        /// </summary>
        public static void SafeExecute(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                AddinLogger.Instance.Exception(exception);
            }
        }
    }
}
