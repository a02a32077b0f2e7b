/*
 * Turns a comparison-engine exception into one text entry. The entry holds an optional timestamp
 * and thread id, then severity, type, source and message separated by pipes. After that come the
 * messages of each inner exception on new lines, then the stack trace of the exception and of each
 * inner exception that has one. Derived formatters, such as the file formatter, wrap this result,
 * while the static overload stamps a plain message the same way without an exception.
 */
using System;
using System.Text;
using System.Threading;

namespace SelsaRen.Common.SsisLoader
{
    //<summary>
    // Provides base functionality for formatting provided errors/exceptions for the compare operation.
    //</summary>
    public abstract class MessageFormatter
    {
        private bool showTimeStamp;

        public virtual string Format(SsisPackageComparisonEngineException exception)
        {
            StringBuilder sb = new StringBuilder();

            if(showTimeStamp)
            {
                DateTime now = DateTime.Now;
                // Month, day, hour, minute and second are padded to two digits and milliseconds to
                // three, followed by the managed thread id in brackets and a pipe.
                sb.AppendFormat("[{0}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}.{6:000}] [{7}]|",
                                now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond,
                                Thread.CurrentThread.ManagedThreadId);
            }
            
            sb.Append(exception.ExceptionSeverity);
            sb.Append(" | ");
            sb.Append(exception.ExceptionType);
            sb.Append(" | ");
            sb.Append(exception.ExceptionSource);
            sb.Append(" | ");
            sb.Append(exception.Message);
            sb.Append(" | ");

            // inner exception(s)

            var innerException = exception.InnerException;

            // Each inner message starts on a new line right after the trailing " | ", walking the
            // chain from outermost to innermost.
            while (innerException != null)
            {
                sb.Append(Environment.NewLine);
                sb.Append(innerException.Message);

                innerException = innerException.InnerException;
            }

            // stacktrace
            
            var e = exception as Exception;

            // The chain is walked a second time so that every message comes before any stack
            // trace. Exceptions that were never thrown have a null trace and are skipped.
            while (e != null)
            {
                if (e.StackTrace != null)
                {
                    sb.AppendFormat("{0}=== stack trace ==={0}", Environment.NewLine);

                    sb.Append(e.StackTrace);
                }

                e = e.InnerException;
            }

            return sb.ToString();
        }

        public static string Format(string msg)
        {
            StringBuilder sb = new StringBuilder(16);
            DateTime now = DateTime.Now;
            // The timestamp is always added here, whatever ShowTimeStamp says, and the message
            // sits in its own brackets after the thread id.
            sb.AppendFormat("[{0}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}.{6:000}] [{7}] [{8}]",
                            now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond,
                            Thread.CurrentThread.ManagedThreadId, msg);

            return sb.ToString();
        }

        public bool ShowTimeStamp
        {
            get { return showTimeStamp; }
            set { showTimeStamp = value; }
        }

        protected MessageFormatter() { }
    }
}
