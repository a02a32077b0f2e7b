// The message an exception shows the user.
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
