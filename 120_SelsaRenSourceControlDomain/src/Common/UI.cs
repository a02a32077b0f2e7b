// Missing from the first commit: the message an exception shows the user, written from its caller in 121's PresentationLayer.
using System;

namespace SelsaRen.SourceControl.Domain.Common
{
    public static class UI
    {
        public static string FormatExceptionMessage(Exception ex)
        {
            return ex.InnerException == null ? ex.Message : ex.Message + Environment.NewLine + ex.InnerException.Message;
        }
    }
}
