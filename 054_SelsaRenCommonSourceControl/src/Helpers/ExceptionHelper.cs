using System;
using System.Text;

namespace SelsaRen.Common.SourceControl.Helpers
{
    public static class ExceptionHelper
    {
        /// <summary>
        /// Message and stack trace of the exception and of each inner exception
        /// </summary>
        public static string GetExceptionInfo(this Exception exception)
        {
            if (exception == null)
            {
                return string.Empty;
            }

            var result = new StringBuilder();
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
