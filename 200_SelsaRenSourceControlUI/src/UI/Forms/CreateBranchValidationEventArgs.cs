// The message of a branch or merge dialog whose input was refused.
using System;

namespace SelsaRen.SourceControlUI.UI.Forms
{
    public class CreateBranchValidationEventArgs : EventArgs
    {
        public CreateBranchValidationEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }
}
