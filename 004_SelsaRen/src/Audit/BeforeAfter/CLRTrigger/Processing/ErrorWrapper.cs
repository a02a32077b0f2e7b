/*
 * Pairs a message about the activity under way with the exception tied to it.
 */
using System;

namespace SelsaRen.Audit.BeforeAfter.CLRTrigger.Processing
{
    public class ErrorWrapper
    {
        public string ActivityMessage { get; set; }

        public Exception ErrorDetails { get; set; }
    }
}
