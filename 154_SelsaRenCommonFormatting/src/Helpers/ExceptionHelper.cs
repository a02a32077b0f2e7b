/*
 * Turns an exception into readable text: its message, its stack trace when present, then the same
 * text for each inner exception in turn, each introduced by an InnerException line. A null
 * exception gives an empty string.
 */
using System;
using System.Text;

namespace SelsaRen.Common.Formatting.Helpers
{
    public static class ExceptionHelper
    {
        public static string GetExceptionInfo(Exception exception)
        {
            if (exception == null)
            {
                return string.Empty;
            }

            StringBuilder result = new StringBuilder();

            result.AppendFormat("Message: {0}{1}", exception.Message, Environment.NewLine);

            if (exception.StackTrace != null)
            {
                result.AppendFormat("StackTrace: {0}{1}", exception.StackTrace, Environment.NewLine);
            }
            if (exception.InnerException != null)
            {
                result.AppendFormat("InnerException{0}{1}", Environment.NewLine, GetExceptionInfo(exception.InnerException));
            }

            return result.ToString();
        }
    }
}
