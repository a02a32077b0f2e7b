/*
 * Joins the messages of an exception and its chain of inner exceptions, outermost first, one per
 * line, skipping empty messages. The result ends with a line break whenever at least one message
 * was added.
 */
using System;
using System.Text;

namespace SelsaRen.Monitor.Reporting.InputOutput
{
    public static class ExceptionExtensions
    {
        public static string AllNestedMessages( this System.Exception exp )
        {
            var sb = new StringBuilder();

            var currentException = exp;
            do
            {
                if( !string.IsNullOrEmpty( currentException.Message ) )
                    sb.AppendLine( currentException.Message );
                currentException = currentException.InnerException;
            } while( currentException != null );

            return sb.ToString();
        }
    }
}
