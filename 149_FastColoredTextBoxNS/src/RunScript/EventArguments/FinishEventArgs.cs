/*
 * Carries the result of a script run to Finish handlers: whether it completed without an
 * exception, how many batches failed, and an error message.
 */
using System;

namespace RunScript.EventArguments
{
    public class FinishEventArgs : EventArgs
    {
        public bool IsSuccessed { get; private set; }
        public ulong ErrorCount { get; private set; }
        public string Message { get; private set; }

        public FinishEventArgs(bool isSuccessed, ulong errorCount, string message)
        {
            IsSuccessed = isSuccessed;
            ErrorCount = errorCount;
            Message = message;
        }
    }


}
