// The exception the gen-A layer throws for a failed repository response.
using System;
using SelsaRen.Common.SourceControl.Interfaces;

namespace SelsaRen.SourceControl.SC.Interfaces
{
    public class SourceControlOperationFailedException : Exception
    {
        public SourceControlOperationFailedException(ISourceControlResponse response)
            : base(string.IsNullOrEmpty(response.ErrorDisplayMessage) ? response.ErrorMessage : response.ErrorDisplayMessage)
        {
            Response = response;
        }

        public ISourceControlResponse Response { get; private set; }
    }
}
