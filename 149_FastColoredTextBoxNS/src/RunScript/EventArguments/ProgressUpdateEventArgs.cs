/*
 * Carries the outcome of one executed batch to ProgressUpdate handlers: whether it succeeded, the
 * line counter where the batch began, and the error message on failure.
 */
using System;

namespace RunScript.EventArguments
{
    public class ProgressUpdateEventArgs : EventArgs
    {
        public bool IsSuccessed { get; private set; }
        public ulong FirstLineNo { get; private set; }
        public string ErrorMessage { get; private set; }

        public ProgressUpdateEventArgs(bool isSuccessed, ulong firstLineNo, string errorMessage)
        {
            IsSuccessed = isSuccessed;
            FirstLineNo = firstLineNo;
            ErrorMessage = errorMessage;
        }

    }

}
